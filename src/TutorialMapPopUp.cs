/*
 * Step-by-step map tutorial for a fixed set of levels. setUpData resets the step counter and calls
 * nextStep. Each nextStep call clears the previous step's arrows and shows the next message, plus
 * an arrow anchored to the energy label or a boost sprite where needed. When a level has no
 * further steps, end destroys the arrows and closes without animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialMapPopUp : AbstractPopUp
{
	public Transform parentStepObjects;

	/// <summary>
	/// Arrows created for the current step; emptied before every step and on end.
	/// </summary>
	List<GameObject> _curStepObjects = new List<GameObject>();
	int _indexLevel;
	/// <summary>
	/// Counts from 1 for the first step, since nextStep increments before branching.
	/// </summary>
	int _curStep;
	public GameObject prefab_arrow;
	public UILabel labelMessage;
	public UISprite[] spritesPlate;
	public UILabel labelEnergy;
	public UISprite[] spritesBoost;
	#region init
	public override void init()
	{
		init("TutorialMap", new AbstractPopUpButtonManager[] { 
			new TutorialMapPopUpButtonManager()
		});
	}
	#endregion
	
	#region process pop up data
	protected override void setUpData(PopUpShowEventArgs eventArgs) {
		_curStep = 0;
		_indexLevel = (eventArgs as PopUpTutorialMapShowEventArgs)._indexLevel;
		nextStep ();
	}

	public void nextStep() {
		destroyCurStepObjects ();

		_curStep++;
		// _indexLevel is zero-based, so index 4 selects the level 5 tutorial.
		int levelNum = _indexLevel + 1;
		// Level 5 has two steps, and the third call ends it; every other listed level has one step
		// and ends on the second call.
		if (levelNum == 5) {
			if(_curStep == 1) {
				string message = "It takes one Energy to play a level. Earn 2 Stars or better to win more!";
				showSimpleStep(message);
				// Shift 25 lowers the arrow's bob, and the anchor places it at the energy label.
				// The z rotation of 360 replaces the tilt createArrow applied with no tilt.
				GameObject arrow = createArrow(new Vector3(0, 0, 0), 25);
				UIAnchor anchor = arrow.AddComponent<UIAnchor>();
				anchor.widgetContainer = labelEnergy;
				arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 360));

			}
			else if(_curStep == 2) {
				string message = "If you run out, play again later! You earn more over time!";
				showSimpleStep(message);
			}
			else {
				end();
			}
		}
		else if (levelNum == 7) {
			if(_curStep == 1) {
				string message = "Buy boosts to help you beat hard levels. Try this one!";
				showBoostStep(0, message);
			}
			else {
				end();
			}
		}
		else if (levelNum == 9) {
			if(_curStep == 1) {
				string message = "You can gain extra bubbles to throw.";
				showBoostStep(1, message);
			}
			else {
				end();
			}
		}
		else if (levelNum == 11) {
			if(_curStep == 1) {
				string message = "Super Scorer doubles your final score so you can earn more Stars!";
				showBoostStep(2, message);
			}
			else {
				end();
			}
		}
		else if (levelNum == 17) {
			if(_curStep == 1) {
				string message = "Rainbow bubbles are like wild cards, they match every color!";
				showBoostStep(2, message);
			}
			else {
				end();
			}
		}
		else if (levelNum == 32) {
			if(_curStep == 1) {
				string message = "Anti-Toxin makes you immune to the effects of popped Toxic Bubbles!";
				showBoostStep(2, message);
			}
			else {
				end();
			}
		}
		else if (levelNum == 44) {
			if(_curStep == 1) {
				string message = "Bomb Bubbles blow up any bubble they touch, even Stone and Steel Bubbles!";
				showBoostStep(2, message);
			}
			else {
				end();
			}
		}
		else if (levelNum == 50) {
			if(_curStep == 1) {
				string message = "With Baby Barrier, Sludge Bubbles can't harm your babies!";
				showBoostStep(2, message);
			}
			else {
				end();
			}
		}
		else if (levelNum == 86) {
			if(_curStep == 1) {
				string message = "Doom Proof keeps you safe from pesky Doom Bubbles!";
				showBoostStep(2, message);
			}
			else {
				end();
			}
		}
		else {
			// A level without a tutorial is logged and closed at once.
			Debug.LogError("Levle " + levelNum + " not Have tutorial!");
			end();
		}
	}
	#endregion

	#region Show step
	void showBoostStep (int indexBoost, string message) {
		// Clamps the index into spritesBoost, e.g. -1 becomes 0, and 5 with three sprites becomes
		// 2.
		if (indexBoost < 0)
			indexBoost = 0;
		if (indexBoost >= spritesBoost.Length)
			indexBoost = spritesBoost.Length - 1;
		showSimpleStep (message);
		GameObject arrow = createArrow(new Vector3(0, 0, 0), 100);
		UIAnchor anchor = arrow.AddComponent<UIAnchor>();
		anchor.widgetContainer = spritesBoost[indexBoost];
		// Indices 0, 1 and 2 tilt the arrow -30, 0 and 30 degrees; any higher clamped index stays
		// at 0.
		Vector3 eulerArrow = new Vector3(0, 0, 0);
		if(indexBoost == 0) {
			eulerArrow = new Vector3(0, 0, -30);
		}
		else if(indexBoost == 1) {
			eulerArrow = new Vector3(0, 0, 0);
		}
		else if(indexBoost == 2) {
			eulerArrow = new Vector3(0, 0, 30);
		}
		arrow.transform.localRotation = Quaternion.Euler(eulerArrow);
	}
	void showSimpleStep(string message) {
		labelMessage.text = message;
		foreach(UISprite spritePlate in spritesPlate) {
			// Each plate takes the label's rendered size plus 70 units on both axes, e.g. a 300 by
			// 40 label gives a 370 by 110 plate.
			spritePlate.transform.localScale = new Vector3(labelMessage.relativeSize.x * labelMessage.transform.localScale.x + 70, labelMessage.relativeSize.y * labelMessage.transform.localScale.y + 70, 1f);
		}
	}
	#endregion

	GameObject createArrow(Vector3 position, Quaternion rotation){
		GameObject arrow = Instantiate (prefab_arrow) as GameObject;
		arrow.transform.parent = parentStepObjects;
		arrow.transform.localScale = Vector3.one;

		// The prefab must have a UISprite in its children, or indexing element 0 throws.
		arrow.GetComponentsInChildren<UISprite> (true) [0].MakePixelPerfect ();

		// Recorded so destroyCurStepObjects removes it on the next step or at end.
		_curStepObjects.Add (arrow);
		arrow.transform.localRotation = rotation;
		arrow.transform.position = position;
		// World position is set first, then local z is forced to 0 so the arrow sits at the
		// parent's depth.
		arrow.transform.localPosition = new Vector3(arrow.transform.localPosition.x, arrow.transform.localPosition.y, 0);

		return arrow;
	}

	GameObject createArrow(Vector3 position, float shiftDown = 0) {
		// Tilt follows the horizontal screen offset: viewport x of 0.9 gives 0.4 and 20 degrees,
		// and the centre gives 0.
		float x = UICamera.mainCamera.WorldToViewportPoint (position).x - 0.5f;
		Quaternion rotation = Quaternion.Euler (new Vector3 (0, 0, 50 * x));
		GameObject arrow = createArrow (position, rotation);
		TweenPosition tweenPosition = arrow.GetComponentsInChildren<TweenPosition> (true) [0];
		// shiftDown moves both ends of the bob tween down along y.
		tweenPosition.from -= new Vector3 (0, shiftDown, 0);
		tweenPosition.to -= new Vector3 (0, shiftDown, 0);
		return arrow;
	}


	void destroyCurStepObjects() {
		if (_curStepObjects.Count != 0) {
			_curStepObjects.ForEach((obj) => Destroy(obj));
			_curStepObjects.Clear();
		}
	}

	void end() {
		destroyCurStepObjects ();
		PopUpHideEventArgs args = new PopUpHideEventArgs();
		args.popUpAnimation = PopUpHideEventArgs.PopUpAnimation.None;
		args.shadowAnimation = PopUpHideEventArgs.ShadowAnimation.None;
		PopUpManager.Instance.Close(ID, args);
	}

	public static bool haveOnLevel(int numLevel) {
		// A level listed here without a branch in nextStep would only log an error and close.
		if (numLevel == 5
		    || numLevel == 7
		    || numLevel == 9
		    || numLevel == 11
		    || numLevel == 17
		    || numLevel == 44
		    || numLevel == 50
		    || numLevel == 32
		    || numLevel == 86)
			return true;
		return false;
	}
}
