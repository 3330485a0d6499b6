/*
 * Popup for completed goals, hosting an animator that swipes through finished goals above a locked
 * chest sprite. On wake, it plays the sound, refreshes the key count and hands the key plate and
 * the chest object to the animator. If a ForceKey preference exists, it first sets the available
 * keys to 4. Closing advances to the next goal while one remains and disables the OK button until
 * the swipe callback re-enables it; only the last close pops and destroys the window. Each frame,
 * the animator is placed between the key plate and the chest while the root keeps a UIAnchor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WinGoals : BaseWindow
{
    public static WinGoals runtime = null;

	public GameObject prefab_GoalsList_GoalItem;
	public ProgressKeyPlate progressKeysPlate;
	public UISprite goalCompleted_sprite_chest;
	public WinGoalCompleteAnimation competeAnimator;
	public BaseButton btn_close_ok;
	
	private List<GoalInfo> updatedGoals = new List<GoalInfo>();
	private bool _fixActive = true;

	private void Awake()
	{
		runtime = this;
		if (PlayerPrefs.HasKey("ForceKey"))
		{
			GlobalDataKeeper.runtime.availableKeys = 4;
		}
		SoundController.SoundPlay("goal_completed", false, false);
		progressKeysPlate.refreshCount();
		competeAnimator.init(progressKeysPlate, goalCompleted_sprite_chest.gameObject);

		goalCompleted_sprite_chest.spriteName = "treasure-locked-1";
		goalCompleted_sprite_chest.MakePixelPerfect();
	}

	protected override void Start()
	{
		base.Start();
		this.setUpScale();
	}

	protected override void setUpScale()
	{
		base.setUpScale();
		Transform rootPopUp = gameObject.transform.FindChild("root");
		Transform goalsCompleteParent = competeAnimator.transform.parent;
		Vector3 globalScale = rootPopUp.localScale;
		// localK is the animator parent's scale relative to the root, taken before that scale is
		// overwritten. The panel clip size is divided by it to follow the change. Example: parent
		// 1 and root 0.5 give localK 2, halving the clip width and height.
		float localK = goalsCompleteParent.localScale.x / globalScale.x;
		goalsCompleteParent.localScale = globalScale;

		Transform parent = goalsCompleteParent.parent;
		UIPanel panel = parent.GetComponent<UIPanel>(); 
		panel.clipRange = new Vector4(panel.clipRange.x, panel.clipRange.y, panel.clipRange.z / localK, panel.clipRange.w / localK);
	}

	private void btnCloseClick(BaseButton btn)
	{
		if (competeAnimator.haveNextGoal()) {
			competeAnimator.swipeToNextGoal(finishOK);
			btn.GetComponent<BoxCollider>().enabled = false;
		} else {
			MenuController.runtime.openedWindows.Pop();
	    	UnityEngine.Object.Destroy(this.gameObject); }
	}

	private void finishOK() {
		btn_close_ok.GetComponent<BoxCollider>().enabled = true;
	}

	void Update() {

		// Escape is ignored while the OK collider is disabled, which is the case during a swipe to
		// the next goal.
		if (Input.GetKeyDown(KeyCode.Escape) && MenuController.runtime.openedWindows.Peek() == this.transform && btn_close_ok.GetComponent<BoxCollider>().enabled) {
			btnCloseClick(btn_close_ok);
		}

		// Repositioning repeats every frame until the root has no UIAnchor; the frame that detects
		// this still repositions once.
		if (_fixActive) {
			Transform rootPopUp = gameObject.transform.FindChild("root");
			if (rootPopUp.GetComponent<UIAnchor>() == null) {
				_fixActive = false;
			}
			fixPosition();
		}
	}

	void fixPosition() {
		Vector3 pos = competeAnimator.transform.position;
		// Two fifths of the way from the key plate to the chest; e.g. plate y 0 and chest y 10
		// give y 4.
		float newY = progressKeysPlate.transform.position.y + (goalCompleted_sprite_chest.transform.position.y - progressKeysPlate.transform.position.y) * 2.0f / 5.0f;
		competeAnimator.transform.position = new Vector3(pos.x, newY, pos.z);

	}

	private void OnDestroy() {
		runtime = null;
	}
}
