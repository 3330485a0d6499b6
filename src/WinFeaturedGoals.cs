/*
 * Shows one featured goal, chosen from the open goals, and lets the player jump to that goal's
 * level. On wake, the window reuses the goal picked earlier if it is still Open. Otherwise it
 * picks again from open goals at or below the level to play, preferring the lowest reward and
 * breaking ties at random. With nothing to pick, it hides the goal item and greys out and disables
 * the try button. The choice lives in a static field, so it survives closing and reopening the
 * window until clearSave resets it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WinFeaturedGoals : BaseWindow
{
    public static WinFeaturedGoals runtime = null;
	/// <summary>
	/// Shared by all instances; it is changed only by clearSave and searchFeaturedGoal.
	/// </summary>
	private static GoalInfo featuredGoalInfo = null;

	public ProgressKeyPlate progressKeysPlate;
	public GoalsListItem goalItem;
	public BaseButton btnFeatureTry;

	public static void clearSave()
	{
		featuredGoalInfo = null;
	}

	private void Awake()
	{
		WinFeaturedGoals.runtime = this;
		this.progressKeysPlate.refreshCount();
		// A null goal, or one that is no longer Open, triggers a fresh search; an Open one stays
		// featured across openings.
		if (WinFeaturedGoals.featuredGoalInfo == null || WinFeaturedGoals.featuredGoalInfo.state != GoalInfo.State.Open)
		{
			this.searchFeaturedGoal();
		}
		if (WinFeaturedGoals.featuredGoalInfo == null)
		{
			this.goalItem.gameObject.SetActive(false);
			this.btnFeatureTry.GetComponent<BoxCollider>().enabled = false;
			this.btnFeatureTry.sprite.color = new Color32(0x7e, 0x7e, 0x7e, 0xff);
		}
		else
		{
			this.goalItem.init(WinFeaturedGoals.featuredGoalInfo);
		}
	}

	protected override void Start()
	{
		base.Start();
		this.setUpScale();
	}

	private void searchFeaturedGoal()
	{
		List<GoalInfo> allOpen = GlobalDataKeeper.runtime.globalGoalsController.getAllOpen();
		List<GoalInfo> candidates = new List<GoalInfo>();
		int currentLevel = GlobalDataKeeper.runtime.levelToPlay.num;
		// -1 marks that no qualifying goal has been seen yet, so the first one sets the baseline
		// reward.
		int minReward = -1;
		foreach (GoalInfo info in allOpen)
		{
			if ((info.level <= currentLevel) && (info.type != GoalInfo.Type.AllStarsInPack))
			{
				if (minReward == -1)
				{
					minReward = info.reward;
				}
				// A lower reward discards earlier candidates; a higher one is skipped.
				if (info.reward < minReward)
				{
					minReward = info.reward;
					candidates.Clear();
				}
				else if (info.reward > minReward) continue;
				candidates.Add(info);
			}
		}
		// Example: qualifying rewards 3, 1, 5, 1 leave the two goals with reward 1, and one of
		// them is picked at random.
		if (candidates.Count > 0)
		{
			WinFeaturedGoals.featuredGoalInfo = candidates.randomElement<GoalInfo>();
		}
		else
		{
			WinFeaturedGoals.featuredGoalInfo = null;
		}
	}

	private void btnCloseClick(BaseButton btn)
	{
		MenuController.runtime.openedWindows.Pop();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void btnFeaturedTryClick(BaseButton btn)
	{
		// The level is read from the static field after closing; OnDestroy does not clear that
		// field.
		this.btnCloseClick(btn);
		WinMap.runtime.startAnimationPlayLevel(WinFeaturedGoals.featuredGoalInfo.level);
	}

	private void Update()
	{
		// Escape acts only when this window is on top of the opened-windows stack.
		if (Input.GetKeyDown(KeyCode.Escape) && (MenuController.runtime.openedWindows.Peek() == base.transform))
		{
			this.btnCloseClick(null);
		}
	}

	private void OnDestroy()
	{
		WinFeaturedGoals.runtime = null;
	}
}
