/*
 * Shows completed goals with a chest. Each show plays a sound, refreshes the key count, hands the
 * key plate and the chest to the completion animator and resets the chest sprite to closed.
 * tryClose either swipes the animator to the next goal, blocking touches until the swipe's
 * callback unblocks them, or closes the pop-up when no goal is left.
 */
using System;
using com.daltarix.madagascar.flurry;
using UnityEngine;

public class GoalsCompletePopUp : AbstractPopUp
{
    public ProgressKeyPlate progressKeysPlate;
    public UISprite goalCompleted_sprite_chest;
    public WinGoalCompleteAnimation competeAnimator;

    public override void init ()
    {
	    this.init("GoalsComplete", new GoalsCompletePopUpButtonManager());
    }

    protected override void setUpData(PopUpShowEventArgs eventArgs)
    {
        // When the "ForceKey" preference exists, the available keys are set to 4 before the key
        // plate is refreshed, so the plate shows 4.
        if (PlayerPrefs.HasKey("ForceKey"))
        {
            GlobalDataKeeper.runtime.availableKeys = 4;
        }

        SoundController.SoundPlay("goal_completed", false, false);

	    progressKeysPlate.refreshCount();

        competeAnimator.init(progressKeysPlate, this.goalCompleted_sprite_chest.gameObject);

        goalCompleted_sprite_chest.spriteName = "GoalsComplete-Treasure-Close";
        goalCompleted_sprite_chest.MakePixelPerfect ();
    }

    protected override void setUpScale()
    {
        // The animation parent takes the pop-up's scale, and the clip range of its parent panel is
        // divided by the old-to-new scale ratio. For example, a parent scale of 1 and a pop-up
        // scale of 0.78 give a ratio of about 1.28, so a clip width of 1000 becomes 780 and the
        // clip area shrinks with its content.
        base.setUpScale();

        var animationParent = this.competeAnimator.transform.parent;
        var scaleRatio = animationParent.localScale.x / this.scaleTransform.localScale.x;
        animationParent.localScale = this.scaleTransform.localScale;
        var panel = animationParent.parent.GetComponent<UIPanel>();
        panel.clipRange = new Vector4(panel.clipRange.x, panel.clipRange.y, panel.clipRange.z / scaleRatio, panel.clipRange.w / scaleRatio);
    }

    public void tryClose()
    {
        if (competeAnimator.haveNextGoal())
        {
            // Touches stay blocked during the swipe; finishOK, passed as the swipe's callback,
            // lifts the block.
            EventDispatcher.Instance.Dispatch("EnableTouchBlock", new EventArgs());
            this.competeAnimator.swipeToNextGoal(this.finishOK);
        }
        else
        {
            var eventArgs = new PopUpHideEventArgs();
            eventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.LeftSwipe;
            eventArgs.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
            PopUpManager.Instance.Close(this.ID, eventArgs);
        }
    }

	private void finishOK()
	{
		EventDispatcher.Instance.Dispatch("DisableTouchBlock", new EventArgs());
	}
}
