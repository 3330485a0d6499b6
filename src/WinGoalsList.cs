/*
 * Lists the open goals of the selected island as stacked rows and can slide down and back like a
 * drawer. Only one instance may exist: a second one logs an error and destroys itself. The same
 * happens when no goals controller is found. refreshGoals builds the rows and can be called again
 * to resync them. The close button toggles a position and rotation tween, and the position tween's
 * finish callback re-enables the button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WinGoalsList : BaseWindow
{
    public static WinGoalsList runtime = null;

	public GameObject GoalItemPrefab;

	private List<GoalsListItem> _listItems = new List<GoalsListItem>();
	
	private BaseButton _btnTurnPopUp;

	private GlobalGoalsController _goalsController = null;

	/// <summary>
	/// Zero-based island index, one less than GlobalDataKeeper.selectedIsland.
	/// </summary>
	private int _island;

	/// <summary>
	/// Rows are laid out downward from 147 in steps of 83: row 0 at 147, row 1 at 64, row 2 at -19.
	/// </summary>
	private float _currentPositionY;
	private float _firstPositionY = 147.0f;
	private float _deltaPositionY = 83.0f;

	private bool _isOpen = true;
	public bool isOpen() { return _isOpen; }

	private void Awake()
	{
		if (runtime != null)
		{
			Debug.LogError("Double Open GoalPopUpList");
			DestroySelf();
			return;
		}
		runtime = this;

		this._goalsController = GlobalDataKeeper.runtime.globalGoalsController;
		this._island = GlobalDataKeeper.selectedIsland - 1;
		if (_goalsController == null)
		{
			Debug.LogError("Not found GlobalGoalsController");			
			DestroySelf();
			return;
		}

		refreshGoals();

	}
	
	protected override void Start() {
		base.Start();
	}


	/// <summary>
	/// Reuses existing item objects and only creates new ones when the list grew; items beyond the
	/// new count are destroyed. An empty list destroys the window.
	/// </summary>
	public void refreshGoals()
	{
		List<GoalInfo> goalInfos = _goalsController.getOnPackOpen(_island);
		if(goalInfos.Count == 0) {
			DestroySelf();
		return;
		}
		// addGoal reads _currentPositionY, and the decrement after each row keeps it at row i's
		// slot. Reused rows keep their existing position.
		_currentPositionY = _firstPositionY;
		for(int i = 0; i < goalInfos.Count; i++) {
			if (i < _listItems.Count)
			{
				_listItems[i].init(goalInfos[i]);
			} else 
			{
				addGoal(goalInfos[i]);
			}
			_currentPositionY -= _deltaPositionY;
		}
		// Walks backward so that RemoveAt does not shift items still to be visited.
		for (int i = _listItems.Count - 1; i >= goalInfos.Count; i--) {
			UnityEngine.Object.Destroy(_listItems[i].gameObject);
			_listItems.RemoveAt(i);
		}
	}

	private void btnGoalsPlateCloseClick(BaseButton btn) {
		_btnTurnPopUp = btn;
		btn.GetComponent<BoxCollider>().enabled = false;
		float duration = 0.5f;
		// Both tweens are created on the first click and reused afterwards. Play(true) runs
		// forward and Play(false) runs back, so clicks alternate between sliding 190 units down
		// and back up.
		TweenPosition pos = transform.GetComponent<TweenPosition>();
		if (pos == null) {
			pos = gameObject.AddComponent<TweenPosition>();
			pos.from = transform.localPosition;
			pos.to = transform.localPosition - new Vector3(0.0f, 190.0f, 0.0f);
			pos.duration = duration;
			pos.method = UITweener.Method.EaseInOut;
			// Only the position tween re-enables the button; it runs 0.5 s, while the rotation
			// ends at 0.45 s.
			pos.onFinished = OnFinishAnimation;
		}
		TweenRotation rot = btn.GetComponent<TweenRotation>();
		if (rot == null) {
			rot = btn.gameObject.AddComponent<TweenRotation>();
			rot.from = new Vector3(0.0f, 0.0f, 0.0f);
			rot.to = new Vector3(0.0f, 0.0f, 180.0f);
			// The rotation starts after 10% of the duration and ends 10% early: a 0.05 s delay and
			// 0.4 s length within the 0.5 s slide.
			rot.delay = duration * 0.1f;
			rot.duration = duration - 2.0f * rot.delay;
			rot.method = UITweener.Method.EaseInOut;
		}
		pos.Play(_isOpen);
		rot.Play(_isOpen);
		_isOpen = !_isOpen;
	}

	private void OnFinishAnimation(UITweener tween) {
		_btnTurnPopUp.GetComponent<BoxCollider>().enabled = true;
	}

	private void addGoal(GoalInfo goal)
	{
		GameObject go = UnityEngine.Object.Instantiate(GoalItemPrefab) as GameObject;
		Vector3 scale = go.transform.localScale;
		
		// Scale is saved before reparenting and restored after, so the row keeps the prefab's own
		// local scale.
		go.transform.parent = transform;
		go.transform.localPosition = new Vector3(0.0f, _currentPositionY, 0.0f);
		go.transform.localScale = scale;
		
		GoalsListItem goalController = go.GetComponent<GoalsListItem>();
		goalController.init(goal);
		
		_listItems.Add(goalController);
	}

	 private void DestroySelf()
	{
		UnityEngine.Object.Destroy(this.gameObject);
	}

	private void OnDestroy()
	{
		// A second instance destroys itself, and the first one stays registered.
		if (runtime == this)
			runtime = null;
	}
}
