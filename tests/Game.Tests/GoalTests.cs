// Goals, keys and the treasure chest (J13).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The tests either call GlobalGoalsController directly or seed "GoalsProgress_Pack{n}_Chain{m}" in
/// PlayerPrefs before boot, so that the map finds goals that are already met.
/// </summary>
public class GoalTests : GameTest
{
    [Fact]
    public void GoalProgressSurvivesAReload()
    {
        Start();
        Run("wait 1");
        GlobalGoalsController goals = GlobalDataKeeper.runtime.globalGoalsController;
        // The first open goal of pack 0 is the one on level 2. Accepting it hands back the next
        // goal of the chain, on level 3, through the out parameter.
        GoalInfo first = goals.getOnPackOpen(0).First(g => g.level == 2);
        goals.addCompleteGoal(first);
        GoalInfo next;
        goals.acceptCompletedGoal(first, out next);
        Assert.Equal(3, next.level);
        // The level 3 goal is completed but not accepted, so the reload below must keep it in the
        // completed list.
        goals.addCompleteGoal(next);

        // A new controller reads only saved state, which shows that both the acceptance and the
        // pending completion were stored.
        var reloaded = new GlobalGoalsController();
        reloaded.init();
        Assert.DoesNotContain(reloaded.getAllOpen(), g => g.level == 2 || g.level == 3);
        Assert.Equal(new[] { 3 }, reloaded.getAllCompletedGoals().Select(g => g.level));
        // With the goals of levels 2 and 3 done, the chain's open goal for pack 0 moves on to
        // level 4.
        Assert.Contains(reloaded.getOnPackOpen(0), g => g.level == 4);
    }

    [Fact]
    public void AGoalMetInALevelIsAcceptedOnTheMapForItsKeysAndOpensTheNextGoal()
    {
        // A chain progress of 1 marks the first goal of pack 0's first chain as met, so booting
        // the map shows GoalsComplete.
        PlayerPrefs.SetInt("GoalsProgress_Pack0_Chain0", 1);
        BootOnLevel(6);
        Assert.Contains("GoalsComplete", OpenPopUps());

        Run("tap btnClose", "wait 3");
        // Closing the pop-up accepts the goal, which pays one key and opens the level 3 goal.
        Assert.Equal(1, GlobalDataKeeper.runtime.availableKeys);
        Assert.Contains(GlobalDataKeeper.runtime.globalGoalsController.getOnPackOpen(0), g => g.level == 3);
    }

    [Fact]
    public void TheFifthKeyOpensTheChestWhoseRewardAddsBananasGemsAndEnergy()
    {
        PlayerPrefs.SetInt("GoalsProgress_Pack0_Chain0", 1);
        // With four keys saved, the key from this goal is the fifth. The long wait leaves time for
        // the chest to open and its reward pop-up to show.
        PlayerPrefs.SetInt("availableKeys", 4);
        PlayerPrefs.SetInt("energy", 2);
        BootOnLevel(6);
        Run("tap btnClose", "wait 8");

        Assert.Contains("GoalsReward", OpenPopUps());
        // Opening the chest spends all five keys. Energy rises from the 2 saved above to 5.
        Assert.Equal(0, GlobalDataKeeper.runtime.availableKeys);
        Assert.Equal(1000, GlobalDataKeeper.runtime.bananas);
        Assert.Equal(30, GlobalDataKeeper.runtime.gems);
        Assert.Equal(5, GlobalDataKeeper.runtime.energy);
    }

    [Fact]
    public void InALevelOnlyPoppedBubblesOfTheGoalsKindCountTowardIt()
    {
        BootOnLevel(2, 4);
        Assert.Equal(OverallConsts.SceneGame, Application.loadedLevelName);
        LevelGoal goal = GoalsController.runtime.getGoal();
        Assert.Equal("Plus", goal.info.kind);

        var bubbles = Object.FindObjectsOfType(typeof(Bubble)).Cast<Bubble>().ToList();
        // Plus bubbles are taken as the BubbleTypes range from PlusCyan to PlusPink, so this
        // relies on the order of that enum.
        var plus = bubbles.Where(b => b.getType() >= BubbleTypes.PlusCyan && b.getType() <= BubbleTypes.PlusPink).ToList();
        var plain = bubbles.Where(b => b.getType() == BubbleTypes.Cyan).ToList();
        // Plain cyan bubbles and a single plus bubble are not enough to complete the goal. The
        // next event, which passes only a PlusRed type in the third list, completes it.
        goal.destroyBubblesEvent(plain, plus.Take(1).ToList(), new List<BubbleTypes>(), null);
        Assert.False(GoalsController.runtime.goalIsComplete());
        goal.destroyBubblesEvent(new List<Bubble>(), new List<Bubble>(), new List<BubbleTypes> { BubbleTypes.PlusRed }, null);
        Assert.True(GoalsController.runtime.goalIsComplete());
    }

    [Fact]
    public void TheFeaturedGoalIsAnOpenGoalWithTheLowestReward()
    {
        // Level 12 to play, with the rate prompt turned off and two chains of pack 0 advanced,
        // decides which goals are open when the goals pop-up is shown.
        PlayerPrefs.SetInt("levelToPlay", 12);
        PlayerPrefs.SetInt("RateItShower", 0);
        PlayerPrefs.SetInt("GoalsProgress_Pack0_Chain0", 2);
        PlayerPrefs.SetInt("GoalsProgress_Pack0_Chain1", 4);
        PlayerPrefs.Save();
        Start();
        // Unity's Random is seeded after Start and before the pop-up opens, so any random choice
        // among the open goals repeats from run to run.
        Random.InitState(4);
        Assert.Contains("Pop 3 Ice bubbles on level 3", Run("wait 3", "tap btnGoals", "wait 2", "show FeaturedGoals"));
    }
}
