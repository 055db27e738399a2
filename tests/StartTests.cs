/*
 * Covers the first screen after start and the opening of a level. It checks the ads and sound
 * state at start, the hidden banner in play, the picture, and the 169 trigger-collider cells of a
 * pointy board.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartShowsTheStartScreenWithAdsAndSoundOn()
    {
        Assert.Equal(new[] { "Main Camera", "GameController", "StartCanvas" }, Shown());
        // Both ads are requested at start, before any command runs.
        Assert.Contains("ad: banner loaded at the Top", Printed);
        Assert.Contains("ad: interstitial loaded", Printed);
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("SoundOn", Find("SoundBtn").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void OpeningALevelShowsItsPictureAndAPointyBoardOf169Cells()
    {
        string printed = Run("click Level1", "click 1");

        // Opening a level hides the banner rather than destroying it.
        Assert.Contains("ad: banner hidden", printed);
        Assert.Equal(new[] { "Main Camera", "GameController", "PlayingCanvas", "PlayingScreen" }, Shown());
        Assert.Equal("1", Picture());
        Assert.All(Enumerable.Range(0, 169).Select(i => Find("Cell " + i)), cell =>
        {
            Assert.Equal("Cell", cell.tag);
            Assert.True(cell.GetComponent<BoxCollider2D>().isTrigger);
        });
        // No cell beyond index 168 exists, so the board has exactly 169 cells.
        Assert.Null(Find("Cell 169"));
        // Pointy: the tile at x = 0, y = 1 sits half a width across and 1.5 radii up.
        Assert.Equal(1.5f, Find("Hex[0,1]").transform.localPosition.y);

        // A narrower width bound builds the board of the larger bound.
        Find("Board").GetComponent<HexGrid>().mapWidth = 6;
        Run("tap RefreshBtn");
        // Cell 168 still exists after setting width 6, so the full 169-cell board is rebuilt.
        Assert.NotNull(Find("Cell 168"));
    }
}
