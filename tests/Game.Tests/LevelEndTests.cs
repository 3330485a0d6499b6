// The end of a level: winning (J7), losing and buying more shots (J8), on test level files.
using UnityEngine;
using Xunit;

public class LevelEndTests : GameTest
{
    /// <summary>
    /// Each row holds eleven space-separated cell codes, with -1 for an empty cell. These constants
    /// are reused as rows of Play's grid.
    /// </summary>
    const string Row = " 1  1  1  1  1  1  1  1  1  1  1";
    const string Caged = " 1  1  1  1  1  1  1  1  1  1 21";
    const string Red = "-1 -1 -1 -1 -1  2 -1 -1 -1 -1 -1";
    const string Prison = "-1 -1 -1 -1 -1 -1 21 -1 -1 -1 -1";

    [Fact]
    public void FreeingTheLastBabyWinsStarsBananasAHighScoreAndTheNextLevel()
    {
        // Play's first argument is the number of shots. Three shots with one fired leaves the two
        // that end as fireworks.
        Play(3, "2", Row, Red, Prison);
        // The touch point aims the shot and release fires it. The wait covers the pops, the falls
        // and the end-of-level count.
        Run("touch 392 1137", "release", "wait 6");
        Assert.Equal(new[] { "WinLose" }, OpenPopUps());
        string screen = Run("show WinLose");
        // 3 pops, 11 falls and the 2 shots left as fireworks of 350.
        Assert.Contains("score: \"950\"", screen);
        // Two stars are won and the third is not.
        Assert.Contains("star2: [WinLose-StarWin]", screen);
        Assert.Contains("star3: [WinLose-StarLose]", screen);
        Assert.Contains("bananas: \"80\"", screen);
        // SavedPref reads stored values, so bananas, the high score and the next level must be
        // written to storage, not just held at runtime.
        Assert.Equal(80, SavedPref("bananas"));
        Assert.Equal(950, SavedPref("Level_0_playerHighscore"));
        Assert.Equal(2, SavedPref("levelToPlay"));

        Run("tap btnNext", "wait 5");
        Assert.Equal(OverallConsts.SceneGame, Application.loadedLevelName);
        // Next starts level 2 in the game scene directly, without going back through the map.
        Assert.Equal(2, GlobalDataKeeper.runtime.selectedLevel.num);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void AReplayedWinKeepsTheBestResultAndGivesEnergyOnlyForMoreStars()
    {
        // The saved three stars and high score of 5000 beat this run's 950, so the win screen must
        // keep showing 5000.
        PlayerPrefs.SetInt("Level_0_stars", 3);
        PlayerPrefs.SetInt("Level_0_playerHighscore", 5000);
        PlayerPrefs.SetInt("energy", 3);
        Play(3, "2", Row, Red, Prison);
        Run("touch 392 1137", "release", "wait 6");
        Assert.Contains("lbl_highscore: \"5000\"", Run("show WinLose"));
        Assert.Equal(3, GlobalDataKeeper.runtime.levels[0].gainedStars);
        // Energy goes from 3 to 4 on the first win and is still 4 after the replayed win below, so
        // the second win pays no energy.
        Assert.Equal(4, GlobalDataKeeper.runtime.energy);

        Run("tap btnRepeat", "wait 5", "touch 392 1137", "release", "wait 6");
        Assert.Equal(new[] { "WinLose" }, OpenPopUps());
        Assert.Equal(4, GlobalDataKeeper.runtime.energy);
        // Replaying level 1 leaves level 2 as the level to play.
        Assert.Equal(2, GlobalDataKeeper.runtime.levelToPlay.num);
    }

    [Theory]
    [InlineData("-1 -1 -1  1  1  1  1  1 -1 -1 -1", 1710)]
    [InlineData("-1 -1  1  1  1  1  1  1 -1 -1 -1", 1730)]
    public void EveryBubbleLeftAtAWinScoresHoweverManyFall(string fifthRow, int score)
    {
        // 49 or 50 bubbles fall at the win: each is worth 20.
        Play(3, "2", Row, Row, Row, Row, fifthRow, Red, Prison);
        Run("touch 392 914", "release", "wait 6");
        Assert.Equal(new[] { "WinLose" }, OpenPopUps());
        // getScore reads the live score, including the bubbles that fell at the win.
        Assert.Equal(score, ScoreController.runtime.getScore());
    }

    [Fact]
    public void OutOfShotsFiveMoreForEightGemsLetPlayGoOn()
    {
        // With one shot and a grid this shot cannot clear, firing it opens the offer of more
        // shots.
        Play(1, "0", Caged);
        Run("touch 392 1137", "release", "wait 3");
        Assert.Equal(new[] { "OutOfBubbles" }, OpenPopUps());

        Run("tap btnBuy", "wait 1");
        Assert.Empty(OpenPopUps());
        // Buying saves 12 gems after the 8 gems are paid.
        Assert.Equal(12, SavedPref("gems"));
        Run("touch 392 1137", "release", "wait 3");
        // Five shots were bought and one was fired, which leaves 4.
        Assert.Contains("labelCount: \"4\"", Run("show Bird"));
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData("wait 16")]
    [InlineData("key escape")]
    [InlineData("tap btnClose")]
    public void GivingUpOnMoreShotsShowsTheLoseScreen(string giveUp)
    {
        Play(1, "0", Caged);
        Run("touch 392 1137", "release", "wait 3", giveUp, "wait 1");
        Assert.Equal(new[] { "WinLose" }, OpenPopUps());
        string screen = Run("show WinLose");
        Assert.Contains("star1: [WinLose-StarLose]", screen);
        Assert.Contains("sprite_header: [WinLose-LoseHeader]", screen);
        // The lose screen has no Next button, so no later level can be started from it.
        Assert.DoesNotContain("btnNext", screen);

        Run("tap btnClose", "wait 3");
        Assert.Equal(OverallConsts.SceneMap, Application.loadedLevelName);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TooFewGemsOpenOutOfAndTheCountdownWaitsForIt()
    {
        // Turning off the first-gems bonus and keeping 3 gems leaves too few for the 8-gem
        // purchase, so buying opens OutOf on top of the offer.
        PlayerPrefs.SetInt("firstGemsBonus", 0);
        PlayerPrefs.SetInt("gems", 3);
        Play(1, "0", Caged);
        Run("touch 392 1137", "release", "wait 3", "tap btnBuy", "wait 20");
        Assert.Equal(new[] { "OutOfBubbles", "OutOf" }, OpenPopUps());
        Assert.Equal(3, GlobalDataKeeper.runtime.gems);
        // The timer still reads 14 after the twenty-second wait, so the countdown does not run
        // while OutOf is on top.
        Assert.Contains("labelTimer: \"14\"", Run("show OutOfBubbles"));

        // Once OutOf is closed, the countdown runs again from 14: ten seconds later the offer is
        // still open, and six more end it on the lose screen.
        Run("tap OutOf/btnClose", "wait 10");
        Assert.Equal(new[] { "OutOfBubbles" }, OpenPopUps());
        Run("wait 6");
        Assert.Equal(new[] { "WinLose" }, OpenPopUps());
    }

    [Theory]
    [InlineData(28, 1, "You hit\na doom bubble")]
    [InlineData(26, 5, "A baby bubble\n got sludged!")]
    public void ADoomHitOrASludgedBabyShowsItsMessageBeforeTheLoseScreen(int special, int shots, string message)
    {
        // The special bubble sits under the caged top row. A doom bubble ends the level on the
        // first shot, and a sludged baby only after five.
        Play(10, "0", Caged, "-1 -1 -1 -1 -1 " + special + " -1 -1 -1 -1 -1");
        // Each shot is aimed straight at the special bubble.
        for (int i = 0; i < shots; i++) Run("touch 392 1192", "release", "wait 3");
        Assert.Equal(new[] { "LoseMessage" }, OpenPopUps());
        Assert.Equal(message, Commands.Find("LoseMessage/labelMessage").GetComponent<UILabel>().text);

        Run("tap btnClose", "wait 1");
        Assert.Equal(new[] { "WinLose" }, OpenPopUps());
        Assert.Contains("sprite_header: [WinLose-LoseHeader]", Run("show WinLose"));
    }
}
