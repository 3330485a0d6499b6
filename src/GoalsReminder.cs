using UnityEngine;

/// <summary>
/// Shows the level's goal and its progress, fading in and out.
/// </summary>
public class GoalsReminder : MonoBehaviour
{
    public UILabel labelGoal;
    public UILabel labelProgress;

    public void show(float duration)
    {
        show(duration, -1f);
    }

    /// <summary> Shows the goal; with hideAfter at 0 or more it fades out again after that many seconds. </summary>
    public void show(float duration, float hideAfter)
    {
        GoalsController goals = GoalsController.runtime;
        if (goals == null || goals.getCurrentGoalInfo() == null)
        {
            gameObject.SetActive(false);
            return;
        }
        labelGoal.text = goals.getCurrentGoalInfo().getDescription();
        labelProgress.text = goals.goalIsComplete() ? "Completed!" : goals.getGoal().getProgress();
        gameObject.SetActive(true);
        fade(duration, 1f);
        if (hideAfter >= 0f)
        {
            CancelInvoke("hideNow");
            Invoke("hideNow", hideAfter + duration);
        }
    }

    public void hide(float duration)
    {
        if (gameObject.activeSelf)
        {
            fade(duration, 0f);
        }
    }

    private void hideNow()
    {
        hide(0.3f);
    }

    private void fade(float duration, float to)
    {
        TweenAlpha tween = TweenAlpha.Begin<TweenAlpha>(gameObject, duration);
        tween.from = tween.alpha;
        tween.to = to;
    }
}
