// Levels and currency: GlobalDataKeeper.Load over the shipped level files, and the check before paying for a boost.
using UnityEngine;
using Xunit;

/// <summary>
/// Level progress is saved under Level_{index}_… keys, where the index is zero-based: Level_1
/// belongs to levels[1], and levels[40] has num 41.
/// </summary>
public class LevelTests : GameTest
{
    [Fact]
    public void LoadBuildsEveryLevelFromTheLevelFilesWithSavedStarsAndScores()
    {
        PlayerPrefs.SetInt("Level_1_stars", 2);
        PlayerPrefs.SetInt("Level_1_playerHighscore", 1234);
        // The scoreboard name key has no underscore before "highscore", and it fills
        // scoreBoard[0].playerName.
        PlayerPrefs.SetString("Level_1highscore_0_name", "Ann");
        PlayerPrefs.SetInt("Level_40_stars", 3);
        PlayerPrefs.Save();
        Start();
        Run("wait 1");

        var levels = GlobalDataKeeper.runtime.levels;
        Assert.Equal(OverallConsts.CountLevels, levels.Count);
        Assert.Equal(2, levels[1].gainedStars);
        Assert.Equal(1234, levels[1].playerHighScore);
        Assert.Equal("Ann", levels[1].scoreBoard[0].playerName);
        // The number of shipped level files comes from Common.getXMLLevelsCount, not from
        // OverallConsts.CountLevels, which can be larger.
        int shipped = Common.getXMLLevelsCount();
        // Levels past the shipped files play the last file, under their own number and saved progress.
        Assert.Equal(levels[shipped - 1].staticInfo.shots, levels[40].staticInfo.shots);
        Assert.Equal(41, levels[40].num);
        Assert.Equal(3, levels[40].gainedStars);
    }

    [Fact]
    public void NotEnoughGemsFailsTheCheckAndOffersTheSmallestPackThatCovers()
    {
        Start();
        Run("wait 1");
        // Gems are set after loading, so the check compares 5 against the boost's price of 30.
        GlobalDataKeeper.runtime.gems = 5;
        Boost boost = new BoostExtraBubbles(BoostInfo.CurrencyType.Gems, 30);

        Assert.False(CommonController.Instance.checkCurrencyAmountForBoost(boost));
        PopUpOutOfShowEventArgs offer = null;
        // The handler is registered before showWinOutOf so it can capture the event arguments that
        // describe the offer.
        EventDispatcher.Instance.AddEventHandler("ShowPopUpOutOf", e => offer = (PopUpOutOfShowEventArgs)e);
        CommonController.Instance.showWinOutOf(boost, true);
        Assert.Equal(BoostInfo.CurrencyType.Gems, offer.currencyType);
        // The expected offer is the pack at index 1, worth 46 gems.
        Assert.Equal(46, offer.offerCount);
        Assert.Equal(1, offer.offerIndex);
    }
}
