/*
 * Shows the progress keys and one featured goal that the player can jump to. Each show keeps the
 * previously chosen goal while it is still open and otherwise picks a new one through
 * searchFeaturedGoal. With no goal found, the goal item is hidden and the try button is disabled
 * and greyed. goToFeaturedLevel hands the goal's level to the player icon controller taken from
 * the show args, so it relies on a show having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FeaturedGoalsPopUp : AbstractPopUp
{
    public ProgressKeyPlate progressKeysPlate;

    public GoalsListItem goalItem;

    public PopUpBaseButton btnFeatureTry;

    private GoalInfo _featuredGoalInfo;
    private ViewCameraController _viewCameraController;
    private PlayerIconController _playerIconController;

    public override void init()
    {
        this.init("FeaturedGoals", new FeaturedGoalsPopUpButtonManager());
    }

    protected override void setUpData(PopUpShowEventArgs eventArgs)
    {
        var args = (PopUpFeaturedGoalShowEventArgs) eventArgs;
        // Both controllers are kept because goToFeaturedLevel uses the player icon controller
        // after the show has finished.
        this._viewCameraController = args.viewCameraController;
        this._playerIconController = args.playerIconController;

        this.progressKeysPlate.refreshCount();

        bool haveFeaturedGoal = this._featuredGoalInfo != null && this._featuredGoalInfo.state == GoalInfo.State.Open;
        if (!haveFeaturedGoal)
        {
            this.searchFeaturedGoal();
        }
        // Checked again because the search can leave the goal null.
        haveFeaturedGoal = this._featuredGoalInfo != null;

        this.goalItem.gameObject.SetActive(haveFeaturedGoal);

        // The try button's collider is turned off so that it cannot be tapped when there is no
        // goal.
        var collider = this.btnFeatureTry.GetComponent<BoxCollider>();
        collider.enabled = haveFeaturedGoal;

        // Full white when a goal exists, otherwise grey at 126 per channel with full opacity.
        Color32 color = haveFeaturedGoal ? new Color32(255,255,255,255) : new Color32(126,126,126,255);

        if (haveFeaturedGoal)
        {
            this.goalItem.init(this._featuredGoalInfo);
        }

        // The true argument includes inactive children, so labels and sprites that are currently
        // hidden are recoloured too.
        this.btnFeatureTry.transform.GetComponentsInChildren<UILabel>(true).ToList().ForEach(a => a.color = color);
        this.btnFeatureTry.transform.GetComponentsInChildren<UISprite>(true).ToList().ForEach(a => a.color = color);
    }

    public void close()
    {
        var eventArgs = new PopUpHideEventArgs();
        eventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.LeftSwipe;
        eventArgs.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
        PopUpManager.Instance.Close(this.ID, eventArgs);
    }

    public void goToFeaturedLevel()
    {
        // Assumes a featured goal exists; level numbers start at 1, so level 1 maps to index 0.
        int indexLevel = this._featuredGoalInfo.level - 1;
        this._playerIconController.goToFeaturedLevelPack(indexLevel);
    }

    private void searchFeaturedGoal()
    {
        List<GoalInfo> openGoals = new List<GoalInfo>(GlobalDataKeeper.runtime.globalGoalsController.getAllOpen());
        var firstGoals = new List<GoalInfo>();
        // Only goals at or below the level to play are eligible, and goals of type AllStarsInPack
        // are skipped.
        int currentLevel = GlobalDataKeeper.runtime.levelToPlay.num;
        int firstReward = -1;
        foreach (var goal in openGoals)
        {
            if(goal.level > currentLevel) continue;

            if (goal.type == GoalInfo.Type.AllStarsInPack)
            {
                continue;
            }

            // The first eligible goal sets the starting reward to compare the others against.
            if (firstReward == -1)
            {
                firstReward = goal.reward;
            }

            // A lower reward restarts the candidate list; equal rewards are added to it, higher ones
            // skipped. With rewards 5, 3, 3 the list ends as the two goals of 3.
            if (goal.reward < firstReward)
            {
                firstReward = goal.reward;
                firstGoals.Clear();
            }
            else if (goal.reward > firstReward) continue;

            firstGoals.Add(goal);
        }

        if (firstGoals.Count > 0)
        {
            // Among the goals tied at the lowest reward, one is picked at random, so repeated
            // searches can choose different goals.
            this._featuredGoalInfo = firstGoals.randomElement();
        }
        else
        {
            this._featuredGoalInfo = null;
        }
    }
}
