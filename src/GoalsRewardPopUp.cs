/*
 * Grants a fixed chest reward on each show: 1000 bananas, 10 gems and 5 energy are added to the
 * runtime data, the banana and gem amounts are displayed, and an analytics event is logged.
 */
using com.daltarix.madagascar.flurry;
using UnityEngine;

public class GoalsRewardPopUp : AbstractPopUp
{
    private int _gemsReward = 10;
    private int _energyReward = 5;
    private int _bananasReward = 1000;

    public UILabel labelBananas;
    public UILabel labelGems;

    public override void init ()
    {
        this.init("GoalsReward", new GoalsRewardPopUpButtonManager());
    }

    protected override void setUpData(PopUpShowEventArgs eventArgs)
    {
        FlurryHandler.Instance.GetChestCompleted();

        this.labelBananas.text = this._bananasReward.ToString();
        this.labelGems.text = this._gemsReward.ToString();
        // The reward is added on every show, so each showing grants it again; energy is granted
        // but not displayed.
        GlobalDataKeeper.runtime.bananas += this._bananasReward;
        GlobalDataKeeper.runtime.gems += this._gemsReward;
        GlobalDataKeeper.runtime.energy += this._energyReward;
    }

    public void close()
    {
        PopUpHideEventArgs eventArgs = new PopUpHideEventArgs();
        eventArgs.popUpAnimation = PopUpEventArgs.PopUpAnimation.LeftSwipe;
        eventArgs.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
        PopUpManager.Instance.Close(this.ID, eventArgs);
    }
}
