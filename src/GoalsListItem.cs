using UnityEngine;

/// <summary>
/// A goal in a list: what to do, and its reward in keys. An accepted goal pays the keys one by
/// one (subReward) as they fly to the key plate.
/// </summary>
public class GoalsListItem : MonoBehaviour
{
    public UILabel labelDescription;
    public UILabel labelReward;
    public UISprite spriteKey;
    public GameObject markNew;

    private GoalInfo _goal;
    private int _reward;

    public void init(GoalInfo goal)
    {
        _goal = goal;
        _reward = goal.reward;
        labelDescription.text = goal.getDescription();
        labelReward.text = _reward.ToString();
        markNew.SetActive(false);
    }

    public void enableNew()
    {
        markNew.SetActive(true);
    }

    public bool needRewarded()
    {
        return _goal.state == GoalInfo.State.Accepted && _reward > 0;
    }

    public int getReward()
    {
        return _reward;
    }

    public void subReward()
    {
        _reward--;
        labelReward.text = _reward.ToString();
    }
}
