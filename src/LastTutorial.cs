/*
 * Drives a one-off tutorial overlay for a fixed set of levels. It registers itself in a static
 * runtime field, and on Start it shows the first step. On each later click it advances through
 * steps chosen by the selected level number. A step sets the label text and may spawn arrow
 * prefabs pointing at the energy label or at a shop boost price. Arrows are tracked in a list and
 * destroyed before the next step. When the steps run out, the overlay destroys itself and pops the
 * menu's window stack.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class LastTutorial : MonoBehaviour {

	public static LastTutorial runtime;

	public UILabel label;
	public UISprite sprite_bg;
	public GameObject tutorialBird;
	public GameObject root;
	public GameObject prefab_arrow;
	/// <summary>
	/// Static, so the step count is shared across instances; nextStep increments it before choosing
	/// what to show, which makes the first shown step 1.
	/// </summary>
	public static int curStep = 0;

	public List<GameObject> curStepObjects;

	/// <summary>
	/// Lists the levels that nextStep has a branch for; any other level reaches its error branch
	/// and ends at once.
	/// </summary>
	public static bool haveOnLevel(int numLevel) {
		if (
			numLevel == 5 ||
			numLevel == 7 ||
			numLevel == 9 ||
			numLevel == 11 ||
			numLevel == 17 ||
			numLevel == 44 ||
			numLevel == 50 ||
			numLevel == 32 ||
			numLevel == 86
			)
			return true;
		return false;
	}

	void Awake() {
		runtime = this;
	}



	void Start () {
		root = transform.FindChild("root").gameObject;
		root.GetComponent<UIAnchor>().uiCamera = UICamera.mainCamera;
		nextStep();
	}

	/// <summary>
	/// Runs every frame so the background follows the label's text size with 70 units of padding,
	/// and the label anchor is offset by half that padding. For example, a label 200 units wide
	/// gives a background 270 wide and an x offset of 35/270, about 0.13.
	/// </summary>
	void Update () {
		sprite_bg.transform.localScale = new Vector3(
					label.relativeSize.x * label.transform.localScale.x + 70, 
					label.relativeSize.y * label.transform.localScale.x + 70, 1);
		UIAnchor anchor = label.GetComponent<UIAnchor>();
		Vector2 relativeOffsetCalc;
		relativeOffsetCalc = new Vector2();
		relativeOffsetCalc.x = 35.0f / sprite_bg.transform.localScale.x;
		relativeOffsetCalc.y = -35.0f / sprite_bg.transform.localScale.y;
		anchor.relativeOffset = relativeOffsetCalc;
	}

	void OnClick() {
		// On level 1 a click ends the tutorial directly instead of advancing a step.
		if (GlobalDataKeeper.runtime.selectedLevel.num == 1) {
			end();
		} else {
			nextStep();
		}
	}

	// ШАГИ ТУТОРИАЛА

	private void nextStep() {
		// The previous step's arrows are removed first, so each step starts with none on screen.
		destroyCurStepObjects();
		
		curStep++;
		tutorialBird.GetComponent<UIAnchor>().enabled = false;
		label.transform.parent.GetComponent<UIAnchor>().enabled = false;
		// Before each step, the bird and label anchors are switched off and the root is
		// re-anchored with a vertical offset of 0.16.
		root.GetComponent<UIAnchor>().relativeOffset.y = 0.16f;
		root.GetComponent<UIAnchor>().enabled = true;

		int currentLevel = GlobalDataKeeper.runtime.selectedLevel.num;
		if (currentLevel == 5) {
			if (curStep == 1) {
				string message = "It takes one Energy to play a level. Earn 2 Stars or better to win more!";
				showSimpleStep(message);
				// The integer 25 converts to float and selects the shiftDown overload; the
				// rotation it computes is then replaced by the fixed one set below.
				GameObject arrowObj = createArrow(new Vector3(0, 0, 0), 25);
				UIAnchor arrowAnchor = arrowObj.AddComponent<UIAnchor>();
				arrowAnchor.widgetContainer = WinMap.runtime.lbl_energy;
				arrowObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 360));
			} else if (curStep == 2) {
				string message = "If you run out, play again later! You earn more over time!";
				showSimpleStep(message);
			} else {
				end();
			}
		} else if (currentLevel == 7) {
			if (curStep == 1) {
				string message = "Buy boosts to help you beat hard levels. Try this one!";
				// The first argument is the boost button index; levels 11 and above all point at
				// index 2.
				showBoostStep(0, message);
			} else {
				end();
			}
		} else if (currentLevel == 9) {
			if (curStep == 1) {
				string message = "You can gain extra bubbles to throw.";
				showBoostStep(1, message);
			} else {
				end();
			}
		} else if (currentLevel == 11) {
			if (curStep == 1) {
				string message = "Super Scorer doubles your final score so you can earn more Stars!";
				showBoostStep(2, message);
			} else {
				end();
			}
		} else if (currentLevel == 17) {
			if (curStep == 1) {
				string message = "Rainbow bubbles are like wild cards, they match every color!";
				showBoostStep(2, message);
			} else {
				end();
			}
		} else if (currentLevel == 32) {
			if (curStep == 1) {
				string message = "Anti-Toxin makes you immune to the effects of popped Toxic Bubbles!";
				showBoostStep(2, message);
			} else {
				end();
			}
		} else if (currentLevel == 44) {
			if (curStep == 1) {
				string message = "Bomb Bubbles blow up any bubble they touch, even Stone and Steel Bubbles!";
				showBoostStep(2, message);
			} else {
				end();
			}
		} else if (currentLevel == 50) {
			if (curStep == 1) {
				string message = "With Baby Barrier, Sludge Bubbles can't harm your babies!";
				showBoostStep(2, message);
			} else {
				end();
			}
		} else if (currentLevel == 86) {
			if (curStep == 1) {
				string message = "Doom Proof keeps you safe from pesky Doom Bubbles!";
				showBoostStep(2, message);
			} else {
				end();
			}
		} else {
			Debug.LogError("Levle " + currentLevel  + " not Have tutorial!");
			end();
		}
		
	}

	/// <summary>
	/// The index is clamped to the shop's boost button range, so -1 becomes 0 and 5 with three
	/// buttons becomes 2. The arrow is then tilted -30, 0 or 30 degrees for indexes 0, 1 and 2.
	/// </summary>
	private void showBoostStep(int number, string message) {
		if(number < 0) {
			number = 0;
		}
		if(number >= WinShop.runtime.boostBtn.Count()) {
			number = WinShop.runtime.boostBtn.Count() - 1;
		}
		showSimpleStep(message);

		GameObject arrowObj = createArrow(new Vector3(0, 0, 0), 20);
		UIAnchor arrowAnchor = arrowObj.AddComponent<UIAnchor>();
		arrowAnchor.widgetContainer = WinShop.runtime.boostBtn[number].price;
		Vector3 angle = new Vector3(0, 0, 0);
		if(number == 0) {
			angle = new Vector3(0, 0, -30);
		} else if(number == 1) {
			angle = new Vector3(0, 0, 0);
		} else if(number == 2) {
			angle = new Vector3(0, 0, 30);
		} 
		arrowObj.transform.localRotation = Quaternion.Euler(angle);
	}

	private void showSimpleStep(string message) {
		label.text = message;
	}

	/// <summary>
	/// Creates the list on first use, because destroyCurStepObjects sets it to null. The arrow is
	/// parented under root at unit scale, then placed at the world position with its local z forced
	/// to 0.
	/// </summary>
	private GameObject createArrow(Vector3 position, Quaternion rotation) {
		if (curStepObjects == null) {
			curStepObjects = new List<GameObject>();
		}
		GameObject arrowObj = Instantiate(prefab_arrow) as GameObject;
		arrowObj.transform.parent = root.transform;
		arrowObj.transform.localScale = Vector3.one;
		arrowObj.GetComponentInChildren<UISprite>().MakePixelPerfect();
		curStepObjects.Add(arrowObj);
		arrowObj.transform.localRotation = rotation;
		arrowObj.transform.position = position;
		arrowObj.transform.localPosition = new Vector3(
			arrowObj.transform.localPosition.x,
			arrowObj.transform.localPosition.y,
			0
			);
		return arrowObj;
	}

	/// <summary>
	/// Tilts the arrow by how far the position lies from the screen's horizontal centre. For
	/// example, a viewport x of 0.7 gives 0.2 and a rotation of 10 degrees about z.
	/// </summary>
	private GameObject createArrow(Vector3 position, float shiftDown = 0) {
		float offsetFromCentre = UICamera.mainCamera.WorldToViewportPoint(position).x  - 0.5f;
		Quaternion rotation = Quaternion.Euler(0, 0,50f * offsetFromCentre);
		GameObject go = createArrow(position, rotation);
		TweenPosition tweenPosition = go.GetComponentInChildren<TweenPosition>();
		// Shifts both tween ends down by shiftDown.
		tweenPosition.from -= new Vector3(0, shiftDown, 0);
		tweenPosition.to -= new Vector3(0, shiftDown, 0);
		return go;
	}

	private void destroyCurStepObjects() {
		if (curStepObjects != null) {
			curStepObjects.ForEach( (a) => {
				Destroy(a);
			} );
			curStepObjects.Clear();
			curStepObjects = null;
		}
	}

	/// <summary>
	/// The tutorial is expected to be the top entry of openedWindows, since this pops it without
	/// checking.
	/// </summary>
	private void end() {
		destroyCurStepObjects();
		Destroy(gameObject);
		MenuController.runtime.openedWindows.Pop();
	}

	/// <summary>
	/// Clears the static reference so other code does not reach a destroyed instance.
	/// </summary>
	void OnDestroy() {
		runtime = null;
	}
}
