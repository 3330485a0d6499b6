using System.Globalization;

/// <summary>
/// A goal of a chain on an island: met on its level (AllStarsInPack: by the island's stars), it
/// pays its reward in keys once accepted, and then the next goal of its chain opens.
/// </summary>
public class GoalInfo
{
    public enum Type
    {
        /// <summary> Pop count bubbles of the types firstBubbleType..lastBubbleType on the level. </summary>
        PopBubbles,
        /// <summary> Bounce count shots off the walls on the level. </summary>
        Bounce,
        /// <summary> Win the level throwing count bubbles or fewer. </summary>
        FewShots,
        /// <summary> Gain every star of the island. </summary>
        AllStarsInPack
    }

    public enum State
    {
        /// <summary> Further down its chain. </summary>
        Close,
        /// <summary> Just opened by accepting the goal before it; shown as new until the next load. </summary>
        New,
        Open,
        /// <summary> Met, waiting to be accepted on the map. </summary>
        Completed,
        Accepted
    }

    public int island;
    public int chain;
    public int indexInChain;
    public int level;
    public Type type;
    /// <summary> The kind as the goals file names it, e.g. "Ice" for bubble types 7 to 9. </summary>
    public string kind;
    public int firstBubbleType;
    public int lastBubbleType;
    public int count;
    public int reward;
    public State state = State.Close;

    public bool isOpen()
    {
        return state == State.Open || state == State.New;
    }

    public string getDescription()
    {
        switch (type)
        {
            case Type.PopBubbles:
                return string.Format(CultureInfo.InvariantCulture, "Pop {0} {1} bubbles on level {2}", count, kind, level);
            case Type.Bounce:
                return string.Format(CultureInfo.InvariantCulture, "Bounce {0} shots off the walls on level {1}", count, level);
            case Type.FewShots:
                return string.Format(CultureInfo.InvariantCulture, "Win level {0} with {1} bubbles or fewer", level, count);
            default:
                return string.Format(CultureInfo.InvariantCulture, "Get all stars on island {0}", island + 1);
        }
    }
}
