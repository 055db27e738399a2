/*
 * Paints a board, writes it to a level file under Resources, and reads it back onto a cleared
 * board. The file holds one comma-separated row of colour codes per line, with rows of different
 * lengths, and a board of a different size gives a different number of lines.
 */
using System.IO;
using Xunit;

public class DesignTests : GameTest
{
    [Fact]
    public void APaintedBoardIsWrittenAsALevelAndReadBackOntoTheBoard()
    {
        // Writing fails unless the Design folder already exists.
        Directory.CreateDirectory("Assets/Resources/TextFiles/Design");
        Run("click Level1", "click 1", "tap Red", "tap Cell 0", "tap Black", "tap Cell 84", "write Design 1");

        string[] lines = File.ReadAllLines("Assets/Resources/TextFiles/Design/1.txt");
        Assert.Equal(15, lines.Length);
        Assert.Equal("19,0,0,0,0,0,0,0", lines[0]);
        // Cell 84's black code 1 sits at index 7, the middle of this 15-entry row.
        Assert.Equal("0,0,0,0,0,0,0,1,0,0,0,0,0,0,0", lines[7]);

        // Refresh clears the paint first, so the asserts that follow can only pass if the read
        // restored it.
        Run("tap RefreshBtn", "read Design 1");
        Assert.Equal(19, Code("Cell 0"));
        Assert.Equal("Red", ChildSprite("Cell 0"));
        Assert.Equal(1, Code("Cell 84"));
        Assert.Equal("Black", ChildSprite("Cell 84"));
        Assert.Equal(0, Code("Cell 1"));
        Assert.Null(ChildSprite("Cell 1"));

        // A board of another size is written and read back in its own layout.
        HexGrid board = Find("Board").GetComponent<HexGrid>();
        board.mapWidth = board.mapHeight = 8;
        Run("tap RefreshBtn", "tap Red", "tap Cell 0", "write Design 2", "tap RefreshBtn", "read Design 2");
        // An 8 by 8 board writes 17 lines, where the 13 by 13 board wrote 15.
        Assert.Equal(17, File.ReadAllLines("Assets/Resources/TextFiles/Design/2.txt").Length);
        Assert.Equal(19, Code("Cell 0"));
        Assert.Equal("Red", ChildSprite("Cell 0"));
    }
}
