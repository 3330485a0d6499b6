// Pause and the back key in a level (J9, J23) on the shipped level 1, and the local notifications of a paused app (J18).
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
    [Fact]
    public void ThePauseButtonOpensPauseAndCloseGoesBackToPlay()
    {
        BootOnLevel(1, 5);
        Run("tap btnPause", "wait 1");
        Assert.Equal(new[] { "Pause" }, OpenPopUps());
        // A touch while Pause is open fires nothing, so the shot count stays at 30.
        Run("touch 456 914", "release", "wait 1");
        Assert.Contains("labelCount: \"30\"", Run("show Bird"));

        // After Pause is closed, the same touch fires a shot and the count falls to 29.
        Run("tap btnClose", "wait 1", "touch 456 914", "release", "wait 3");
        Assert.Empty(OpenPopUps());
        Assert.Contains("labelCount: \"29\"", Run("show Bird"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TheBackKeyOpensPauseClosesTheTopPopUpAndWaitsForAFlyingShot()
    {
        BootOnLevel(1, 5);
        Run("key escape", "wait 1", "tap btnSetting", "wait 1");
        Assert.Equal(new[] { "Pause", "Setting" }, OpenPopUps());
        // Each back key closes only the pop-up on top: first Setting, then Pause.
        Run("key escape", "wait 1");
        Assert.Equal(new[] { "Pause" }, OpenPopUps());
        Run("key escape", "wait 1");
        Assert.Empty(OpenPopUps());

        // A back key pressed while a shot is in flight opens nothing. Once the shot has landed,
        // the back key opens Pause again.
        Run("touch 456 914", "release", "key escape", "wait 3");
        Assert.Empty(OpenPopUps());
        Run("key escape", "wait 1");
        Assert.Equal(new[] { "Pause" }, OpenPopUps());
    }

    [Theory]
    [InlineData("btnReplay", true)]
    [InlineData("btnMap", false)]
    public void ReplayAndMapLeaveTheLevelForTheMap(string button, bool levelShop)
    {
        BootOnLevel(1, 5);
        Run("tap btnPause", "wait 1", "tap " + button, "wait 6");
        Assert.Equal(OverallConsts.SceneMap, Application.loadedLevelName);
        // Replay returns to the map with level 1's shop open, while Map returns without the shop.
        // Both keep level 1 selected.
        Assert.Equal(levelShop, OpenPopUps().Contains("LevelShop"));
        Assert.Equal(1, GlobalDataKeeper.runtime.selectedLevel.num);
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData(3, 1, 2)]
    [InlineData(5, 1, 1)]
    [InlineData(3, 0, 0)]
    public void PausingTheAppSchedulesTheEnergyFullNoticeAndResumingClearsIt(int energy, int alerts, int notices)
    {
        PlayerPrefs.SetInt("energy", energy);
        PlayerPrefs.SetInt("isAlertOn", alerts);
        BootOnLevel(6);
        Run("pause");
        Assert.Equal(notices, PushNotificationsAndroid.scheduled.Count);
        if (notices == 2)
        {
            // Two missing energies: the rest of this hour and one more.
            Assert.StartsWith("Your energy is full!", PushNotificationsAndroid.scheduled[1].Key);
            // Each scheduled entry pairs the notice text with its delay. A delay of just under two
            // hours covers the rest of this hour plus one more.
            Assert.InRange(PushNotificationsAndroid.scheduled[1].Value, 7100, 7200);
        }
        Run("resume");
        // Resuming the app clears every scheduled notice.
        Assert.Empty(PushNotificationsAndroid.scheduled);
    }
}
