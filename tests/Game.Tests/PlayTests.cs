// Playing a level (J6), special bubbles, the in-game boost wheel (J10) and undo (J22), on test level files.
using UnityEngine;
using Xunit;

/// <summary>
/// Play(shots, …, rows) loads a test grid. A bubble is named Bubble_{row}_{column} with zero-based,
/// two-digit numbers, so Bubble_01_05 is the second row's sixth cell.
/// </summary>
public class PlayTests : GameTest
{
    [Fact]
    public void AShotAttachesMatchesThreePopsThemAndDropsWhatHungFromThem()
    {
        Play(10, "0",
            " 1  1  1  1  1  1  1  1  1  1 21",
            "-1 -1 -1 -1 -1  0 -1 -1 -1 -1 -1",
            "-1 -1 -1 -1 -1 -1  0 -1 -1 -1 -1",
            "-1 -1 -1 -1 -1 -1  2 -1 -1 -1 -1");
        Assert.Equal("bubble_cyan", Commands.Find("Lemur/queue/current").GetComponent<UISprite>().spriteName);

        // At 0.3 seconds the shot is still flying. The count has already dropped to 9 and the shot
        // is on the MovingBubble layer.
        Run("touch 392 1137", "release", "wait 0.3");
        Assert.Contains("labelCount: \"9\"", Run("show Bird"));
        Assert.Equal(LayerMask.NameToLayer("MovingBubble"), Commands.Find("shotStart/Bubble").layer);
        Run("wait 0.7");
        // After a second, the two matched bubbles are gone and the bubble that hung from them is
        // on the Falling layer. Three more seconds remove it.
        Assert.Null(Commands.Find("Bubble_01_05"));
        Assert.Null(Commands.Find("Bubble_02_06"));
        Assert.Equal(LayerMask.NameToLayer("Falling"), Commands.Find("Bubble_03_06").layer);
        Run("wait 3");
        Assert.Null(Commands.Find("Bubble_03_06"));
        // Three pops of 10 and a fall of 20.
        Assert.Contains("labelScore: \"50\"", Run("show score"));
        Assert.Empty(OpenPopUps());
        Assert.Empty(Engine.errors);
    }

    [Theory]
    [InlineData(30, 12, 40)]
    [InlineData(40, 6, 30)]
    [InlineData(14, 6, 10)]
    [InlineData(12, 9, 120)]
    [InlineData(27, 9, 70)]
    public void AShotNextToASpecialBubbleAppliesItsRule(int special, int shotsLeft, int score)
    {
        // Plus (+3 shots; popped it scores 20), toxic (-3), bats (-3), lightning (clears its row), star (clears the shot's colour).
        Play(10, "0",
            " 1  0  1  0  1  1  1  0  1  0 21",
            " 2  2  2  2  2  0  2  2  2  2 -1",
            " 2  2  2  2  2  2 " + special + "  2  2  2  2");
        // Worked through from ten shots with one fired: plus gives 10 − 1 + 3 = 12, while toxic
        // and bats give 10 − 1 − 3 = 6.
        Run("touch 392 1137", "release", "wait 4");
        Assert.Contains("labelCount: \"" + shotsLeft + "\"", Run("show Bird"));
        Assert.Equal(score, ScoreController.runtime.getScore());
        Assert.Empty(OpenPopUps());
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void BubblesTheRulesCountAsNeighboursAreDrawnTouching()
    {
        BootOnLevel(1, 5);
        Bubble bubble = Commands.Find("Bubble_01_05").GetComponent<Bubble>();
        foreach (Bubble neighbour in bubble.getGridController().getNeighbors(bubble))
            Assert.Equal(GameScreenConsts.DiameterBubble, Vector3.Distance(bubble.transform.localPosition, neighbour.transform.localPosition), 0);
    }

    [Fact]
    public void UndoBringsBackTheGridBeforeTheLastShot()
    {
        Play(10, "0",
            " 1  1  1  1  1  1  1  1  1  1 21",
            "-1 -1 -1 -1 -1  0 -1 -1 -1 -1 -1",
            "-1 -1 -1 -1 -1 -1  0 -1 -1 -1 -1",
            "-1 -1 -1 -1 -1 -1  2 -1 -1 -1 -1");
        Run("touch 392 1137", "release", "wait 4");
        // The UndoController is held by the scene's GameSceneStarter.
        UndoController undo = Commands.Find("GameSceneStarter").GetComponent<GameSceneStarter>().undoController;
        Assert.True(undo.canUndo());

        Run("tap btnUndo", "wait 1");
        // Only one shot can be undone, so canUndo turns false after a single undo. The three
        // bubbles of the shot are back on the Bubble layer.
        Assert.False(undo.canUndo());
        foreach (string cell in new[] { "Bubble_01_05", "Bubble_02_06", "Bubble_03_06" })
            Assert.Equal(LayerMask.NameToLayer("Bubble"), Commands.Find(cell).layer);
        Run("touch 392 1137", "release", "wait 4");
        // Repeating the shot ends with 100, twice the 50 of one shot, so the undo does not take
        // back the first shot's score.
        Assert.Equal(100, ScoreController.runtime.getScore());
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void UndoOfAShotThatAddedARowTakesTheRowAway()
    {
        Play(10, "0", " 1  1  1  1  1  1  1  1  1  1 21");
        Run("touch 392 1137", "release", "wait 4");
        BubblesGridController grid = Commands.Find("Bubble_01_05").GetComponent<Bubble>().getGridController();
        // The shot adds a second row to the grid, and undo takes it away at once, without a wait.
        Assert.Equal(2, grid.height);

        Run("tap btnUndo");
        Assert.Equal(1, grid.height);
    }

    [Fact]
    public void ABoostBoughtOnTheWheelIsPaidAndPutInTheHand()
    {
        Play(10, "0",
            " 1  1  1  1  1  1  1  1  1  1 21",
            "-1 -1 -1 -1 -1  2 -1 -1 -1 -1 -1");
        Run("tap btnWheel", "tap slot_3", "wait 0.1");
        // The boost in slot 3 costs 12 gems, and buying it leaves 8 saved.
        Assert.Contains("lbl_price: \"12\"", Run("show IngameBoostPopup"));

        Run("tap IngameBoostPopup/btnBuy", "wait 0.1");
        // A null runtime shows that the boost pop-up closed after the purchase.
        Assert.Null(IngameBoostPopup.runtime);
        Assert.Equal(8, SavedPref("gems"));
        Assert.Equal("bubble_tnt", Commands.Find("Lemur/queue/current").GetComponent<UISprite>().spriteName);
        // The bomb takes the red it lands under with it.
        Run("touch 392 1192", "release", "wait 4");
        Assert.Null(Commands.Find("Bubble_01_05"));
        Assert.Equal(20, ScoreController.runtime.getScore());
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ExtraBubblesSellAgainAndAWholeLevelBoostOnlyOnce()
    {
        PlayerPrefs.SetInt("bananas", 1000);
        Play(10, "0", " 1  1  1  1  1  1  1  1  1  1 21");
        // Buying Extra Bubbles twice takes the count from 10 to 20 and takes 8 gems each time.
        Run("tap btnWheel", "tap slot_1", "wait 0.1", "tap IngameBoostPopup/btnBuy", "tap btnWheel", "tap slot_1", "wait 0.1", "tap IngameBoostPopup/btnBuy");
        Assert.Contains("labelCount: \"20\"", Run("show Bird"));
        Assert.Equal(4, GlobalDataKeeper.runtime.gems);

        // The whole-level boost in slot 8 costs 400 of the 1000 bananas. Once it is bought,
        // tapping its slot again opens no pop-up.
        Run("tap btnWheel", "tap slot_8", "wait 0.1", "tap IngameBoostPopup/btnBuy", "tap btnWheel", "tap slot_8", "wait 0.1");
        Assert.Null(IngameBoostPopup.runtime);
        Assert.Equal(600, GlobalDataKeeper.runtime.bananas);
        Assert.True(BoostController.boostIsBought(BoostInfo.Type.B_ANTI_BATS));
    }

    [Fact]
    public void ABoostTheWalletCannotPayOpensOutOfAndTheOfferBlocksShots()
    {
        Play(10, "0", " 1  1  1  1  1  1  1  1  1  1 21");
        // While the boost pop-up is open, a touch fires nothing, so the count stays at 10.
        Run("tap btnWheel", "tap slot_4", "wait 0.1", "touch 392 1137", "release", "wait 1");
        Assert.Contains("labelCount: \"10\"", Run("show Bird"));

        Run("tap IngameBoostPopup/btnBuy", "wait 0.5");
        Assert.Equal(new[] { "OutOf" }, OpenPopUps());
        // The wallet has no bananas, so buying opens OutOf, leaves the boost unbought and keeps
        // the boost pop-up in place.
        Assert.Equal(0, GlobalDataKeeper.runtime.bananas);
        Assert.False(BoostController.boostIsBought(BoostInfo.Type.B_STONE_BREAKER));
        Assert.NotNull(IngameBoostPopup.runtime);
    }

    [Theory]
    [InlineData(40, "slot_7")]
    [InlineData(14, "slot_8")]
    [InlineData(28, "slot_9")]
    public void AntitoxinAntiBatsAndDoomProofDisarmTheirBubble(int special, string slot)
    {
        PlayerPrefs.SetInt("bananas", 1000);
        Play(10, "0",
            " 1  1  1  1  1  1  1  1  1  1 21",
            "-1 -1 -1 -1 -1  0 -1 -1 -1 -1 -1",
            "-1 -1 -1 -1 -1 -1 " + special + " -1 -1 -1 -1");
        // 1000 bananas are saved before Play so that each boost can be paid for before the shot is
        // fired.
        Run("tap btnWheel", "tap " + slot, "wait 0.1", "tap IngameBoostPopup/btnBuy", "wait 0.1");
        Run("touch 392 1137", "release", "wait 4");
        // One shot fired and no pop-up means the disarmed special neither changed the shot count
        // nor ended the level.
        Assert.Contains("labelCount: \"9\"", Run("show Bird"));
        Assert.Empty(OpenPopUps());
    }
}
