using System.Collections.Generic;

/// <summary>
/// Progress toward the open goal of the level being played, counted from the level's shots,
/// bounces and popped bubbles. With no goal on the level it never completes.
/// </summary>
public class LevelGoal
{
    private GoalInfo _info;
    private int _shots;
    private int _bounces;
    private int _popped;

    public LevelGoal(GoalInfo info)
    {
        _info = info;
    }

    public GoalInfo info
    {
        get { return _info; }
    }

    public void shootBubbleEvent()
    {
        _shots++;
    }

    public void bounceBubbleEvent()
    {
        _bounces++;
    }

    /// <summary> Popped, fallen and changed bubbles (an ice bubble thaws) of the goal's types count. </summary>
    public void destroyBubblesEvent(List<Bubble> destroyed, List<Bubble> falling, List<BubbleTypes> changedTypes, CounterTypes counterTypes)
    {
        if (_info == null || _info.type != GoalInfo.Type.PopBubbles)
        {
            return;
        }
        foreach (Bubble bubble in destroyed)
        {
            countType(bubble.getType());
        }
        foreach (Bubble bubble in falling)
        {
            countType(bubble.getType());
        }
        foreach (BubbleTypes type in changedTypes)
        {
            countType(type);
        }
    }

    private void countType(BubbleTypes type)
    {
        if ((int)type >= _info.firstBubbleType && (int)type <= _info.lastBubbleType)
        {
            _popped++;
        }
    }

    public bool goalIsComplete()
    {
        if (_info == null)
        {
            return false;
        }
        switch (_info.type)
        {
            case GoalInfo.Type.PopBubbles:
                return _popped >= _info.count;
            case GoalInfo.Type.Bounce:
                return _bounces >= _info.count;
            case GoalInfo.Type.FewShots:
                return _shots <= _info.count;
            default:
                return false;
        }
    }

    /// <summary> How far the goal is, e.g. "2/3". </summary>
    public string getProgress()
    {
        if (_info == null)
        {
            return string.Empty;
        }
        switch (_info.type)
        {
            case GoalInfo.Type.PopBubbles:
                return _popped + "/" + _info.count;
            case GoalInfo.Type.Bounce:
                return _bounces + "/" + _info.count;
            case GoalInfo.Type.FewShots:
                return _shots + "/" + _info.count;
            default:
                return string.Empty;
        }
    }
}
