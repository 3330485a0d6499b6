/*
 * Shows completed goals as a horizontal strip of items and animates their rewards. init accepts
 * completed goals, gathers newly produced goals, and lays out one item per goal. Each call to
 * swipeToNextGoal then either flies the first item's reward keys into the key plate or slides the
 * strip left by one item. It reports back through a one-shot callback. When the plate reaches five
 * keys, the keys fly into the treasure, the chest opens and a reward popup is shown before the
 * callback runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WinGoalCompleteAnimation : MonoBehaviour {
	public GameObject GoalItemPrefab;
	public InterfaceGoalsItems interfaceGoalsItems;
	/// <summary>
	/// Horizontal spacing between goal items; _currentShift accumulates it as items are laid out at
	/// 0, 612, 1224 and so on.
	/// </summary>
	private float _deltaShift = 612f;
	private float _currentShift = 0.0f;
	private System.Action _swipeCompleteHandler;
	private ProgressKeyPlate _progressKeysPlate;
	private GameObject _treasureGO;
	private List<GameObject> _GoalItems = new List<GameObject>();

	public void init(ProgressKeyPlate progressKeysPlate, GameObject treasureGO) {
		_progressKeysPlate = progressKeysPlate;
		_treasureGO = treasureGO;
		GlobalGoalsController goalsController = GlobalDataKeeper.runtime.globalGoalsController;
		List<GoalInfo > completedGoals = goalsController.getAllCompletedGoals();
		List<GoalInfo > newCompletedGoals = new List<GoalInfo>();
		foreach (GoalInfo goal in completedGoals) { 
			GoalInfo newGoal;
			goalsController.acceptCompletedGoal(goal, out newGoal);
			if (newGoal != null)
			newCompletedGoals.Add(newGoal);
		} 
		List<GoalInfo> globalComplete = GlobalDataKeeper.runtime.globalGoalsController.getGlobalCompleteGoals();
		// A global goal is appended to completedGoals. It is also taken out of newCompletedGoals
		// so that the AddRange below does not list it twice.
		foreach (GoalInfo goal in globalComplete) {    //goal in our table but probably we don't yet add it to our local complete goals
			goalsController.addCompleteGoal(goal);
			GoalInfo newGoal;
			goalsController.acceptCompletedGoal (goal, out newGoal);
			completedGoals.Add (goal);
			newCompletedGoals.Remove(goal);
			if(newGoal !=null)
				newCompletedGoals.Add(newGoal);
		}
		// The leaderboard score is uploaded only when accepting goals produced at least one new
		// goal.
		if (newCompletedGoals.Count !=0)
			Singleton<LeaderboardHandler>.Instance.uploadMeScore();
		completedGoals.AddRange(newCompletedGoals);
		foreach (GoalInfo goal in completedGoals) {
			GameObject newGoalItem = createGoalItem(goal, _currentShift);
			_GoalItems.Add(newGoalItem);
			_currentShift += _deltaShift;
		}
	}

	/// <summary>
	/// True while there is another item to slide to, or while the only item still has a reward to
	/// pay out.
	/// </summary>
	public bool haveNextGoal() {
		return _GoalItems.Count > 1 || 
		( _GoalItems.Count != 0 && _GoalItems[0].GetComponent<GoalsListItem>().needRewarded() );
	}

	public void swipeToNextGoal(System.Action completeHandler) {
		_swipeCompleteHandler = completeHandler;
		if (_GoalItems.Count == 0) {
			Debug.Log ("Error, Invoke Swipe, but not found swiping object");
			swipeComplete ();
			return;
		}
		// перед тем как перелистнуть текущую награду, 
		// проверяем не нужно ли награждать текущим
		if ( _GoalItems[0].GetComponent<GoalsListItem>().needRewarded() ) {
			int keysCount = GlobalDataKeeper.runtime.availableKeys;
			int goalReward = _GoalItems[0].GetComponent<GoalsListItem>().getReward();
			// Мы не можем наполнить прогрес бар ключами больше чем 5
			int countRewardKeys = Mathf.Min(5 - keysCount, goalReward);
			StartCoroutine( startAnimateKeys(countRewardKeys) );
		} else {
			TweenPosition lastTweener = null;
			for (int i = 0; i < _GoalItems.Count; i++) {
				GameObject goalItemGO = _GoalItems[i];
				lastTweener = goalItemGO.GetComponent<TweenPosition>();
				if ( lastTweener == null ) {
					lastTweener = goalItemGO.AddComponent<TweenPosition>();
				}
				lastTweener.Reset();
				// Every item moves left by one spacing, for example from 612 to 0, so the second
				// item takes the first item's place.
				lastTweener.from = new Vector3( i * _deltaShift, 0f, 0f );
				lastTweener.to = new Vector3( ( i - 1 ) * _deltaShift, 0f, 0f );
				lastTweener.duration = 1.0f;
				lastTweener.method = UITweener.Method.EaseInOut;
				lastTweener.enabled = true;
				lastTweener.Play (true);
			}
			if (lastTweener != null) {
				// Only the last tweener reports completion, since all of them share the same
				// one-second duration.
				lastTweener.onFinished = OnFinishSwipe;
			} else {
				swipeComplete();
			}
		}
	}

	private IEnumerator startAnimateKeys(int rewardKeys) {
		float duration = 1.5f;
		GoalsListItem goalItem = _GoalItems[0].GetComponent<GoalsListItem>();
		// Each pass refreshes the plate and targets the first empty slot at index availableKeys.
		// It flies a scaled clone of the item's key there and takes one unit off the item's
		// reward. The count is raised only after half the flight, so the slot fills as the key
		// arrives.
		for (int i = 0; i < rewardKeys; i++) {
			_progressKeysPlate.refreshCount();
			int toIndex = GlobalDataKeeper.runtime.availableKeys ;
			Transform fromTransform = goalItem.spriteKey.transform;
			Transform toTransform = _progressKeysPlate.getTransform( toIndex );
			GameObject go_key = goalItem.spriteKey.gameObject;
			GameObject go_newKey = animateKey( go_key, fromTransform, toTransform, duration, true, false, true );
			goalItem.subReward();
			yield return
				new WaitForSeconds(duration / 2 );
			Destroy(go_newKey, duration / 2);
			GlobalDataKeeper.runtime.availableKeys++;
		}
		yield return
			new WaitForSeconds(duration / 2 );
		_progressKeysPlate.refreshCount();
		if ( GlobalDataKeeper.runtime.availableKeys == 5 ) {
			yield return
				new WaitForSeconds(0.5f); 
			StartCoroutine(openTreasure());
		} else {
			swipeComplete();
		}
	}

	/// <summary>
	/// Clones keyObject under this object and moves it with iTween from the source to the target
	/// position, both shifted one unit down on z. A curved path adds two inner points; for example,
	/// from (10,10) to (0,0) they are (5,9) and (2,5). The clone starts at the source's local
	/// scale, optionally scales to the target's, and optionally fades out. The caller is left to
	/// destroy it.
	/// </summary>
	private GameObject animateKey(GameObject keyObject, Transform fromTransform, Transform toTransform, float duration, bool withStraightPath, bool withAlpha, bool withScale) {
		Vector3 from =  fromTransform.position - new Vector3(0, 0, 1.0f);
		Vector3 to =  toTransform.position - new Vector3(0, 0, 1.0f);

		GameObject newKeyGo = Instantiate(keyObject) as GameObject;
		newKeyGo.transform.parent = transform;
		
		newKeyGo.AddComponent<UIPanel>();
		Vector3[] path;
		
		if (withStraightPath) {
			path = new Vector3[2];
		} else {
			path = new Vector3[4];
			Vector3 delta = from - to;
			path[1] = to + new Vector3(delta.x * 0.5f, delta.y * 0.9f, 0);
			path[2] = to + new Vector3(delta.x * 0.2f, delta.y * 0.5f, 0);
		}
		path[0] = from;
		path[path.Length - 1] = to;
		newKeyGo.transform.position = from;
		iTween.MoveTo(newKeyGo, iTween.Hash(
			"path", path,
			"islocal", false,
			"easetype", iTween.EaseType.easeOutSine,
			"time", duration
			) );
		
		Vector3 scale = toTransform.localScale;
		Vector3 fromScale = fromTransform.localScale;
		newKeyGo.transform.localScale = fromScale;
		
		if (withScale) {		
			iTween.ScaleTo(newKeyGo, iTween.Hash("scale", scale, "easetype", iTween.EaseType.easeOutSine, "time", duration) );
		}

		if (withAlpha) {
			TweenAlpha alpha = newKeyGo.AddComponent ("TweenAlpha") as TweenAlpha;
			alpha.Reset();
			alpha.ignoreTimeScale = false;
			alpha.from = 1.0f;
			alpha.to = 0.0f;
			alpha.duration = duration;
			alpha.Play(true);
		}
		return newKeyGo;
	}

	private IEnumerator openTreasure() {
		float duration = 1.2f;
		int countKeys = GlobalDataKeeper.runtime.availableKeys ;
		// Keys leave the plate from the last filled slot down. Each slot is emptied on the plate
		// after duration/24, and the next key follows about 0.65 seconds later.
		for (int i = countKeys - 1; i >= 0; i--) {
			Transform fromTransform = _progressKeysPlate.getTransform(i);
			Transform toTransform = _treasureGO.transform;
			GameObject go_key = fromTransform.gameObject;
			GameObject go_newKey = animateKey(go_key, fromTransform, toTransform, duration, false, true, false);
			yield return
				new WaitForSeconds(duration / 24);
			GlobalDataKeeper.runtime.availableKeys--;
			_progressKeysPlate.refreshCount();
			yield return
				new WaitForSeconds(duration / 2 );
			Destroy(go_newKey, duration / 2);
		}
		yield return
			new WaitForSeconds(duration / 2 );
		// Меняем спрайт сундука на открытый и выводим попап награды
		UISprite treasureSprite = _treasureGO.GetComponent<UISprite>();
		treasureSprite.spriteName = "GoalsComplete-Treasure-Open";
		treasureSprite.MakePixelPerfect();
		yield return
			new WaitForSeconds(1);
		PopUpShowEventArgs options = new PopUpShowEventArgs();
		options.popUpAnimation = PopUpEventArgs.PopUpAnimation.LeftSwipe;
		options.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
		options.colorShadow = new Color32(0, 0, 0, 180);
		PopUpManager.Instance.Open("GoalsReward", options);
		yield return
			new WaitForSeconds( 0.3f );
		treasureSprite.spriteName = "GoalsComplete-Treasure-Close";
		treasureSprite.MakePixelPerfect();
		swipeComplete();
	}

	/// <summary>
	/// Removes the item that slid off to the left, so _GoalItems[0] is always the item currently in
	/// view.
	/// </summary>
	private void OnFinishSwipe( UITweener tween) {
		if (_GoalItems.Count == 0) {
			Debug.Log ("Error, Invoke FinishSwipe, but not found swiping object");
		} else {
			Destroy( _GoalItems[0] );
			_GoalItems.RemoveAt( 0 );
		}
		swipeComplete();
	}

	/// <summary>
	/// The handler is cleared after it runs, so a late or repeated completion does not call it
	/// twice.
	/// </summary>
	private void swipeComplete() {
		if (_swipeCompleteHandler != null) {
			_swipeCompleteHandler();
		}
		_swipeCompleteHandler = null;
	}

	private GameObject createGoalItem(GoalInfo goalInfo, float shift) {
		GameObject go = Instantiate(GoalItemPrefab) as GameObject;
		// Setting the parent keeps the world scale and changes the local one, so the prefab's
		// local scale is saved and restored.
		Vector3 scale = go.transform.localScale; 
		go.transform.parent = transform;
		go.transform.localScale = scale;
		go.transform.localPosition = new Vector3( shift, 0, 0);
		GoalsListItem item = go.GetComponent<GoalsListItem>();
		item.init( goalInfo );
		if ( goalInfo.state == GoalInfo.State.New ) {
			item.enableNew();
		}
		return go;
	}
}
