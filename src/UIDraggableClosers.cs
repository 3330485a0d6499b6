/*
 * Snaps a draggable panel to a horizontal grid once a drag has been released and its momentum has
 * nearly died out. OnPress arms the check on release and cancels any snap in progress on a new
 * press. Each frame, Update waits for momentum below 0.005, then eases the panel toward an x
 * rounded by MathUtil.roundOff to LevelShopConsts.DistanceBetweenAvatar.
 */
using UnityEngine;

public class UIDraggableClosers : MonoBehaviour {
	public UIDraggablePanel _draggablePanel;

	private bool _activeCheck;
	private bool _activeShift;
	/// <summary>
	/// Keeps a finished snap from restarting until the next press clears it.
	/// </summary>
	private bool _actionComplete;

	private Vector3? needPosition;
	private Vector3? prevPosition;

	private float speed = 10f;

	public void OnPress(bool press) {
		if (_activeCheck && press) {
			_actionComplete = false;
			cancelShifting();
		}
		_activeCheck = !press;
	}

	private void Update() {
		if (_activeShift) {
			// Target and start are fixed on the first frame of a shift and cleared by
			// cancelShifting.
			if (!needPosition.HasValue || !prevPosition.HasValue) {
				float xOffset = MathUtil.roundOff((int) _draggablePanel.transform.localPosition.x, (int) LevelShopConsts.DistanceBetweenAvatar);
				needPosition = new Vector3(xOffset, _draggablePanel.transform.localPosition.y, _draggablePanel.transform.localPosition.z);
				prevPosition = _draggablePanel.transform.localPosition;
			}
			// Covers a deltaTime*speed share of the remaining gap, e.g. about 0.17 per frame at 60
			// fps.
			prevPosition = Vector3.Lerp(prevPosition.Value, needPosition.Value, Time.deltaTime * speed);

			// Within 1 unit the panel jumps exactly onto the target and stops.
			if (Mathf.Abs(_draggablePanel.transform.localPosition.x - needPosition.Value.x) < 1f) {
				_draggablePanel.MoveRelative(needPosition.Value - _draggablePanel.transform.localPosition);
				_actionComplete = true;
				cancelShifting();
			} else {
				_draggablePanel.MoveRelative(prevPosition.Value - _draggablePanel.transform.localPosition);
			}
		}
		else if (_activeCheck && !_actionComplete) {
			if (_draggablePanel.currentMomentum.magnitude < 0.005f) {
				_activeShift = true;
				_draggablePanel.currentMomentum = Vector3.zero;
			}
		}  
	}

	private void cancelShifting() {
		_activeShift = false;
		prevPosition = null;
		needPosition = null;
	}
}
