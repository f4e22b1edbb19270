using Elvavel;
using TELNODOR;
using UnityEngine;
using Xunit;

/// <summary>
/// What the pointer does on the crawler's screen, and the settings of the in-game menu, by the Player's
/// typed commands.
/// </summary>
public class PointerAndMenuTests : GameSession
{
    // The pointer over an item's slot shows the item, over the experience bar the hero's level; a click on
    // the open map sends the hero there; the menu's Settings button opens the settings, whose Finish keeps
    // them for the next run and goes back to the menu, and BackMenu resumes the crawl.
    [Fact]
    public void PointerShowsInfoAndClicksTheMapMenuSettingsAreKept()
    {
        NewGame();
        Take("Short Sword");
        Press("Inventory");
        Run("point Bag1");
        Assert.Contains("ItemTitle: Short Sword", Run("show"));
        Run("point XPBar");
        Assert.Contains("ItemTitle: EXPERIENCE\n  ItemInfo: Warrior Level 1\n      Current: 0\n      Next Level: 100", Run("show"));
        Press("Inventory");

        // Cell 3,9 of the open map: 5 units a cell, the 64 cells centred on the minimap, at the screen's origin.
        Press("Map");
        Run("mouse " + ((2 + (64 - Framework.map.width) / 2) * 5 - 158) + " " + ((10 + (64 - Framework.map.height) / 2) * 5 - 158));
        Run("click");
        Run("wait 2");
        Assert.Equal(new Vector2(3, 9), At);
        Press("Map");

        Press("Menu");
        Run("call Settings.SetActive on");
        Run("set Sound 0.3");
        Run("set LifeBar on");
        Run("call UISettingsInGame.Finish");
        Assert.True(ELVAVEL_UI.instance.MenuPanel.activeSelf);
        Assert.False(ELVAVEL_UI.instance.SettingsPanel.activeSelf);
        Run("call ELVAVEL_UI.BackMenu");
        Assert.Equal(GameState.Crawler, Main.MyState);

        Boot();
        Run("call UIStart.Settings");
        string shown = Run("show");
        Assert.Contains("Sound: 0.3", shown);
        Assert.Contains("LifeBar: on", shown);
    }
}
