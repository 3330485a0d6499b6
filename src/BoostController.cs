using System;

/// <summary>
/// The boosts bought for the level being played (GlobalDataKeeper.selectedLevel).
/// </summary>
public static class BoostController
{
    /// <summary> Raised when the bought boosts change during a level. </summary>
    public static event Action boostsRefreshed;

    public static bool boostIsBought(BoostInfo.Type type)
    {
        LevelInfo level = GlobalDataKeeper.runtime.selectedLevel;
        return level != null && level.buyedBoosts.Exists(boost => boost.getType() == type);
    }

    /// <summary> Tells the listeners that a boost was bought during the level. </summary>
    public static void refreshBoosts()
    {
        if (boostsRefreshed != null)
        {
            boostsRefreshed();
        }
    }
}
