/*
 * Plays through levels: choosing a set, painting, erasing, finishing, wrapping past the last
 * level, refreshing and returning to the list. Taps are compared with the level's pattern. A right
 * colour plays Beep8 and a wrong one plays Shut_Down2, and completion is stored in PlayerPrefs
 * under the set name and level number.
 */
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    static HexGrid Board()
    {
        // The board is reached through the controller's playing screen rather than found by name.
        return Find("GameController").GetComponent<GameController>().playingScreen.transform.FindChild("Board").GetComponent<HexGrid>();
    }

    [Fact]
    public void ChoosingASetListsItsLevelsWithDoneOnesTicked()
    {
        // Marking level 2 done before the set opens shows whether the list reads PlayerPrefs when
        // it is built.
        PlayerPrefs.SetInt("Level1_2", 1);
        Run("click Level1");

        Assert.Equal(2, ScrollRectSnap.totalLevel);
        Assert.False(Find("Panel").transform.FindChild("1").FindChild("Tick").gameObject.activeSelf);
        Assert.True(Find("Panel").transform.FindChild("2").FindChild("Tick").gameObject.activeSelf);
        Assert.Equal(HexOrientation.Pointy, Board().hexOrientation);

        Run("click 1", "tap Home", "click Level2");
        Assert.Equal(HexOrientation.Flat, Board().hexOrientation);
        Assert.Equal(2, Find("Panel").transform.childCount);
        Run("click 1");
        // Flat boards turn each tile 30 degrees.
        Assert.Equal(30, Find("Hex[0,0]").transform.localRotation.eulerAngles.z);
    }

    [Fact]
    public void PaintingACellShowsTheColourAndPlaysTheRightOrWrongSound()
    {
        Run("click Level1", "click 1");

        Assert.Contains("sound ButtonClick", Run("tap Red"));
        Assert.Contains("sound Shut_Down2", Run("tap Cell 84"));
        Assert.Equal("Red", ChildSprite("Cell 84"));
        Assert.Equal(19, Code("Cell 84"));

        Assert.Contains("sound Beep8", Run("tap Black", "tap Cell 84"));
        // Repainting replaces the cell's sprite child instead of adding a second one.
        Assert.Equal(1, Find("Cell 84").transform.childCount);
        Assert.Equal("Black", ChildSprite("Cell 84"));
        Assert.Equal(1, Code("Cell 84"));
        // Every sound goes through one reused AudioSource.
        Assert.Single(Find("GameController").GetComponents<AudioSource>());
    }

    [Fact]
    public void ErasingRemovesAPaintedColourAndLeavesAnEmptyCell()
    {
        Run("click Level1", "click 1", "tap Black", "tap Cell 84", "tap Eraser");

        Assert.Contains("sound Shut_Down2", Run("tap Cell 84"));
        Assert.Equal(0, Find("Cell 84").transform.childCount);
        Assert.Equal(0, Code("Cell 84"));

        // Erasing an empty cell is silent and leaves it without children.
        Assert.DoesNotContain("sound", Run("tap Cell 10"));
        Assert.Equal(0, Find("Cell 10").transform.childCount);
    }

    [Fact]
    public void FinishingALevelCelebratesStoresItAndOpensTheNext()
    {
        string printed = Run("click Level1", "click 1", "tap Red", "tap Cell 83", "tap Cell 85", "tap Black", "tap Cell 84");

        Assert.Contains("sound Sparkle-sound-effect", printed);
        // After a finish, taps are ignored until the next level opens, so no sound plays.
        Assert.DoesNotContain("sound", Run("tap Red", "tap Cell 0", "wait 2.5"));
        // The particles still exist at 2.5 s and are gone by 3 s.
        Assert.NotNull(Find("Particles(Clone)"));
        Run("wait 0.5");
        Assert.Null(Find("Particles(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level1_1"));
        // The picture stays on level 1 until the 4 s wait has passed.
        Assert.Equal("1", Picture());

        Run("wait 1");
        Assert.Equal(2, GameController.levelNo);
        Assert.Equal("2", Picture());
        Assert.Contains("sound Beep8", Run("tap Blue", "tap Cell 84"));
    }

    [Fact]
    public void AfterTheLastLevelPlayWrapsToLevelOneAndEveryThirdPlayShowsAnInterstitial()
    {
        Run("click Level1", "click 1");
        Finish(1);
        // Level 2 is the last in the set, so finishing it wraps to level 1 without an ad.
        Assert.DoesNotContain("interstitial shown", Finish(2));
        Assert.Equal(1, GameController.levelNo);
        Assert.Equal("1", Picture());

        // The third finished play shows the interstitial, and the count reads 1 afterwards.
        Assert.Contains("ad: interstitial shown", Finish(1));
        Assert.Equal(1, GameController.adPlayCount);
    }

    [Fact]
    public void RefreshClearsThePaintedCellsOfTheSameLevel()
    {
        Run("click Level1", "click 2", "tap Red", "tap Cell 84", "tap Cell 0", "tap RefreshBtn");

        Assert.Equal(0, Find("Cell 84").transform.childCount);
        Assert.Equal(0, Find("Cell 0").transform.childCount);
        Assert.Equal(0, Code("Cell 84"));
        // Refresh keeps the same level and clears only its paint.
        Assert.Equal(2, GameController.levelNo);
        // The colour goes back to White, shown and recorded alike.
        Run("tap Cell 1");
        // Refresh also resets the current colour to White, code 4.
        Assert.Equal("White", ChildSprite("Cell 1"));
        Assert.Equal(4, Code("Cell 1"));
        // Blue on cell 84 is still judged right, so the level 2 pattern stays in force.
        Assert.Contains("sound Beep8", Run("tap Blue", "tap Cell 84"));
    }

    [Fact]
    public void ListButtonGoesBackToTheLevelList()
    {
        Run("click Level1", "click 1");
        Finish(1);
        Run("tap ListBtn");

        Assert.Equal(new[] { "Main Camera", "GameController", "LevelCanvas" }, Shown());
        // Leaving for the list destroys the board.
        Assert.Null(Find("Board"));
        Assert.Equal(2, Find("Panel").transform.childCount);
        Assert.True(Find("1").transform.FindChild("Tick").gameObject.activeSelf);
    }
}
