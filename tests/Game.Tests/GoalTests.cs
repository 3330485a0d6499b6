// Goals, keys and the treasure chest (J13).
using System.Linq;
using UnityEngine;
using Xunit;

public class GoalTests : GameTest
{
    [Fact]
    public void GoalProgressSurvivesAReload()
    {
        Start();
        Run("wait 1");
        GlobalGoalsController goals = GlobalDataKeeper.runtime.globalGoalsController;
        GoalInfo first = goals.getOnPackOpen(0).First(g => g.level == 2);
        goals.addCompleteGoal(first);
        GoalInfo next;
        goals.acceptCompletedGoal(first, out next);
        Assert.Equal(3, next.level);
        goals.addCompleteGoal(next);

        var reloaded = new GlobalGoalsController();
        reloaded.init();
        Assert.DoesNotContain(reloaded.getAllOpen(), g => g.level == 2 || g.level == 3);
        Assert.Equal(new[] { 3 }, reloaded.getAllCompletedGoals().Select(g => g.level));
        Assert.Contains(reloaded.getOnPackOpen(0), g => g.level == 4);
    }
}
