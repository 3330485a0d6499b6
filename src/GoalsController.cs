using UnityEngine;

/// <summary>
/// The goal of the level being played: the open goal on the selected level, if any.
/// </summary>
public class GoalsController : MonoBehaviour
{
    public static GoalsController runtime;

    private LevelGoal _goal;

    void Awake()
    {
        runtime = this;
        int levelNum = GlobalDataKeeper.runtime.selectedLevel.num;
        _goal = new LevelGoal(GlobalDataKeeper.runtime.globalGoalsController.getOpenOnLevel(levelNum));
    }

    public LevelGoal getGoal()
    {
        return _goal;
    }

    public GoalInfo getCurrentGoalInfo()
    {
        return _goal.info;
    }

    public bool goalIsComplete()
    {
        return _goal.goalIsComplete();
    }
}
