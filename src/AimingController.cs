/*
 * Draws a dotted aiming line toward a screen position, bouncing it off the field's side edges and
 * ending it where raycasts hit a bubble or the roof. draw places pooled dots, and stopDraw hides
 * the dots from a given index onward. Update pulses the active dots and stops at the first hidden
 * one, so the active dots must form a prefix of the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using static Bubble;

public class AimingController : MonoBehaviour {
	// get from editor	
	public Camera camera;
	// private veriables values
	private float _curTime;
	private bool _reverseScale;
	private Vector3 _direction;
	private float _minScale = 10;
	private float _maxScale = 36;
	private float _timeScaling = 0.8f;
	/// <summary>
	/// Dot pool kept across draw calls; it only grows, and unused dots are hidden rather than
	/// destroyed.
	/// </summary>
	private List<GameObject> dots = new List<GameObject>();
	private int _countDots = 6;
	private float betweenAimingAndLemur = 60;
	private float betweenAimingDots = 45;
	private Dictionary<ColorBubble, string> colors = new Dictionary<ColorBubble, string>();

	void Awake() {
		colors.Add(ColorBubble.Blue, "waypoint_blue");
		colors.Add(ColorBubble.Cyan, "waypoint_cyan");
		colors.Add(ColorBubble.Green, "waypoint_green");
		colors.Add(ColorBubble.Nonreacting, "waypoint_boost_bomb");
		colors.Add(ColorBubble.Orange, "waypoint_orange");
		colors.Add(ColorBubble.Pink, "waypoint_pink");
		colors.Add(ColorBubble.Red, "waypoint_red");	
		colors.Add(ColorBubble.Universal, "waypoint_boost_matching");
		colors.Add(ColorBubble.Yellow, "waypoint_yellow");

		refreshCountDots ();
		BoostController.boostsRefreshed += refreshCountDots;
	}
	void OnDestroy() {
		BoostController.boostsRefreshed -= refreshCountDots;
	}
	
	// Public 'draw' function
	public void draw( int x, int y, ColorBubble color) {
		float dx = x - GameScreenConsts.AimingPoint.x;
		float dy = y - GameScreenConsts.AimingPoint.y;
		_direction = new Vector3(dx, dy, 0);
		_direction.Normalize();
		Vector3 position = new Vector3(0, GameScreenConsts.DistanceBetweenAimingPointAndLemur, 0);
		// Dots start 60 units from the lemur along the aim and are spaced 45 units apart.
		position += _direction * betweenAimingAndLemur;
		_direction *= betweenAimingDots;
		Vector3 startPosition = camera.ScreenToWorldPoint(GameScreenConsts.AimingPoint);
		float distance = calculateDrawDistance(startPosition, _direction);
		// Step back once so the first pass of the loop lands on the start offset.
		position -= _direction;
		for (int i = 0; i < _countDots; i++) {
			bool wasReflect = false;
			Vector3 currentPos = position;
			position += _direction;
			float leftEdge = - GameScreenConsts.WidthGameFieldPhysic / 2;
			float rightEdge = - leftEdge;

			// An outward overshoot moves the dot back along its step onto the edge and flips x;
			// e.g. dx 45 overshooting by 15 gives newDx 30 and k 1.5, which pulls y back by dy/3.
			if ((position.x < leftEdge && _direction.x < 0) || (position.x > rightEdge && _direction.x > 0)) {
				wasReflect = true;
				dx = System.Math.Abs(position.x - currentPos.x);
				dy = System.Math.Abs(position.y - currentPos.y);
				float newDx = dx - (System.Math.Abs(position.x) - rightEdge);
				float k = dx / newDx;
				float newDy = dy / k;
				position = new Vector3(
					System.Math.Sign(position.x) * rightEdge,
					position.y - System.Math.Sign(position.y) * (dy - newDy),
					position.z
				);
				_direction.x = _direction.x * (-1);
			}
			if (i < dots.Count) {
				dots[i].SetActive(true);
				dots[i].transform.localPosition = position;
			} else {
				addNewDot(position);
			}
			dots[i].GetComponent<UISprite>().spriteName = colors [color];
			
			// The dot that reaches the hit distance is hidden along with all later ones.
			if (Vector3.Distance(dots[i].transform.position, startPosition) >= distance) {
				stopDraw(i);
				return;
			}
                        if (wasReflect) {
				wasReflect = false;
				// After a bounce, the hit distance is measured again from the bounced dot along
				// the new direction.
				startPosition = dots[i].transform.position;
				distance = calculateDrawDistance(startPosition, _direction);
			}
                }
	}
	
	public void stopDraw(int index = 0) {
		for (int i = index; i < dots.Count; i++) {
			dots[i].SetActive(false);
		}
	}
	
	void Update() {
		_curTime += (_reverseScale ? -1 : 1) * Time.deltaTime;
		// Reflect the clock at its bounds: with _timeScaling 0.8, a forward value of 0.85 becomes
		// 0.75 and the clock turns back.
		if (_curTime > _timeScaling || _curTime < 0) {
			_curTime = _reverseScale ? - _curTime : 2 * _timeScaling - _curTime;
			_reverseScale = !_reverseScale;
		}
		bool reverse = _reverseScale;
		float time = _curTime;
		// Scale for dots
		for (int i = 0; i < dots.Count; i++) {
			if (dots[i].activeSelf) {
				// Scale runs linearly from 36 at time 0 to 10 at time 0.8; time 0.4 gives 23.
				float scale = ((_maxScale * (_timeScaling - time) + _minScale * time) / _timeScaling);
				dots[i].transform.localScale = new Vector3(scale, scale, 1);
			} else {
				break;
			}
			// Each later dot lags by a fifth of the period, so the pulse travels along the line.
			time += (reverse ? -1 : 1) * (_timeScaling / 5);
			if (time > _timeScaling || time < 0) {
				time = reverse ? - time : 2 * _timeScaling - time;
				reverse = !reverse;
			}
		}
	}
	
	private void addNewDot(Vector3 position) {
		GameObject dot = Instantiate(PrefabsStorage.runtime.AimDot) as GameObject;
		UISprite sprite = dot.GetComponent<UISprite>();
		// Local scale is restored after reparenting, which would otherwise change it to keep the
		// world scale.
		Vector3 tmpScale = dot.transform.localScale;		
		dot.transform.parent = transform;		
		dot.transform.localPosition = position;
		dot.transform.localScale = tmpScale;
		sprite.ParentHasChanged();
		sprite.depth = 20;
		dots.Add(dot);
	}
	
	private float calculateDrawDistance(Vector3 rayPos, Vector3 direction) {
		direction.Normalize();
		
		// Each cast is capped by the previous hit, so this returns the nearest hit of three
		// parallel rays, or 700 if none of them hits.
		Ray ray = new Ray(rayPos, direction);
		Vector3 shift = new Vector3(- direction.y, direction.x, 0) * 0.6f / 2.17f;
		RaycastHit testForBlock;
		Ray rayPara1 = new Ray(rayPos + shift, direction);
		Ray rayPara2 = new Ray(rayPos - shift, direction);
		float maxDistance = 700;
		if (Physics.Raycast(ray, out testForBlock, maxDistance, 1 << LayerMask.NameToLayer("Bubble") | 1 << LayerMask.NameToLayer("Roof"))) {
			maxDistance = testForBlock.distance;
		}
		if (Physics.Raycast(rayPara1, out testForBlock, maxDistance, 1 << LayerMask.NameToLayer("Bubble") | 1 << LayerMask.NameToLayer("Roof"))) {
			maxDistance = testForBlock.distance;
		}
		if (Physics.Raycast(rayPara2, out testForBlock, maxDistance, 1 << LayerMask.NameToLayer("Bubble") | 1 << LayerMask.NameToLayer("Roof"))) {
			maxDistance = testForBlock.distance;
		}
		return maxDistance;
	}
	
	private void refreshCountDots() {
		// Only raises the count; without the boost it keeps its current value, which starts at 6.
		if (BoostController.boostIsBought(BoostInfo.Type.B_LONG_LINE)) {
			_countDots = 38;
		}
	}
}
