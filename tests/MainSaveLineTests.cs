/*
 * Sets seven of Main's fields, writes them to one save line, zeroes them, reads the line back and
 * checks each value, then checks the integer parser on digits and on an empty string.
 */
using Xunit;

public class MainSaveLineTests
{
    [Fact]
    public void MainStateReadsBackFromItsSaveLine()
    {
        Main.myActiveWeaponRanged = (TELNODOR.Wielded)2;
        Main.InventoryFull = true;
        Main.manaCounter = 3;
        Main.DungeonZone = 4;
        Main.EstimatedLevel = 7;
        Main.AutoID = true;
        Main.ExamineTurnLeft = 12;
        string line = Main.Serialized();

        // Zeroing first shows that every value asserted below came from the line.
        Main.myActiveWeaponRanged = 0; Main.InventoryFull = false; Main.manaCounter = 0;
        Main.DungeonZone = 0; Main.EstimatedLevel = 0; Main.AutoID = false; Main.ExamineTurnLeft = 0;
        Main.Deserialize(line);

        Assert.Equal((TELNODOR.Wielded)2, Main.myActiveWeaponRanged);
        Assert.True(Main.InventoryFull);
        Assert.Equal(3, Main.manaCounter);
        Assert.Equal(4, Main.DungeonZone);
        Assert.Equal(7, Main.EstimatedLevel);
        Assert.True(Main.AutoID);
        Assert.Equal(12, Main.ExamineTurnLeft);
        // Writing again gives the same line, so the round trip loses nothing.
        Assert.Equal(line, Main.Serialized());
    }

    [Fact]
    public void IntParseFastReadsDigitsAndEmptyAsZero()
    {
        Assert.Equal(215, Main.IntParseFast("215"));
        Assert.Equal(0, Main.IntParseFast(""));
    }
}
