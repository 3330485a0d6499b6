using UnityEngine;

/// <summary>
/// The goal reminder of the game scene: shown for a moment when the level's goal is met, and at
/// the end of a won level until the win pop-up opens.
/// </summary>
public class GoalsReminderController : MonoBehaviour
{
    public GoalsReminder reminder;

    private bool _announced;

    public void check()
    {
        if (!_announced && GoalsController.runtime.goalIsComplete() && GoalsController.runtime.getCurrentGoalInfo().type != GoalInfo.Type.FewShots)
        {
            _announced = true;
            reminder.show(0.3f, 1.5f);
        }
    }

    public void finalShow()
    {
        reminder.show(0.3f);
    }

    public void finalHide()
    {
        reminder.hide(0.3f);
    }
}
