// Levels, boosts and currency: GlobalDataKeeper.Load over the shipped level files, and paying for boosts.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LoadBuildsEveryLevelFromTheLevelFilesWithSavedStarsAndScores()
    {
        PlayerPrefs.SetInt("Level_1_stars", 2);
        PlayerPrefs.SetInt("Level_1_playerHighscore", 1234);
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
        LevelStaticInfo second = levels[1].staticInfo;
        Assert.Equal(GameScreenConsts.CountBubblesInString, second.width);
        Assert.Equal(second.height, second.bubblesField.Count);
        Assert.Equal(3, second.stars.Count);
        Assert.Equal(1, Common.getGainedStars(levels[1], second.stars[0].nedeedPoints));
        Assert.Equal(0, Common.getGainedStars(levels[1], second.stars[0].nedeedPoints - 1));
        int shipped = Common.getXMLLevelsCount();
        // Levels past the shipped files play the last file, under their own number and saved progress.
        Assert.Equal(levels[shipped - 1].staticInfo.shots, levels[40].staticInfo.shots);
        Assert.Equal(41, levels[40].num);
        Assert.Equal(3, levels[40].gainedStars);
    }

    [Fact]
    public void ABoostBoughtWithBananasDebitsThemAndARefundReturnsThem()
    {
        Start();
        Run("wait 1");
        GlobalDataKeeper.runtime.bananas = 1000;
        Boost boost = BoostFactory.createBoost(BoostInfo.Type.B_LONG_LINE, BoostInfo.CurrencyType.Bananas, 500);

        Assert.True(CommonController.Instance.checkCurrencyAmountForBoost(boost));
        CommonController.Instance.debitCurrencyAmountForBoost(boost);
        Assert.Equal(500, GlobalDataKeeper.runtime.bananas);
        Assert.Equal(500, SavedPref("bananas"));
        CommonController.Instance.returningCurrencyAmountForBoost(boost);
        Assert.Equal(1000, GlobalDataKeeper.runtime.bananas);
    }

    [Fact]
    public void NotEnoughGemsFailsTheCheckAndOffersTheSmallestPackThatCovers()
    {
        Start();
        Run("wait 1");
        GlobalDataKeeper.runtime.gems = 5;
        Boost boost = new BoostExtraBubbles(BoostInfo.CurrencyType.Gems, 30);

        Assert.False(CommonController.Instance.checkCurrencyAmountForBoost(boost));
        PopUpOutOfShowEventArgs offer = null;
        EventDispatcher.Instance.AddEventHandler("ShowPopUpOutOf", e => offer = (PopUpOutOfShowEventArgs)e);
        CommonController.Instance.showWinOutOf(boost, true);
        Assert.Equal(BoostInfo.CurrencyType.Gems, offer.currencyType);
        Assert.Equal(46, offer.offerCount);
        Assert.Equal(1, offer.offerIndex);
    }

    [Fact]
    public void EveryShippedLevelHangsFromTheTopHasBabiesToFreeAndAFirstStarAnyWinReaches()
    {
        int[] prisons = { 8, 10, 13, 16, 17, 18, 19, 20, 21, 22 };
        for (int num = 1; num <= Common.getXMLLevelsCount(); num++)
        {
            LevelStaticInfo level = Common.getLevelInfoFromXML(num);
            var held = new HashSet<Vector2>();
            var reach = new Queue<Vector2>();
            for (int j = 0; j < level.width; j++) if (level.bubblesField[0][j] != -1) reach.Enqueue(new Vector2(0, j));
            while (reach.Count > 0)
            {
                Vector2 cell = reach.Dequeue();
                if (cell.x >= level.height || level.bubblesField[(int)cell.x][(int)cell.y] == -1 || !held.Add(cell)) continue;
                foreach (Vector2 next in BubbleUtils.getNeighborsCoordinates((int)cell.x, (int)cell.y)) reach.Enqueue(next);
            }
            var cells = level.bubblesField.SelectMany(row => row).Where(type => type != -1).ToList();
            Assert.Equal(cells.Count, held.Count);
            int babies = cells.Count(type => prisons.Contains(type));
            Assert.True(babies > 0, "level " + num);
            // A win pops every caged baby at least, 10 points each.
            Assert.True(level.stars[0].nedeedPoints <= 10 * babies, "level " + num);
        }
    }
}
