/*
 * Tests of the program's start, driven through typed commands. Run sends a command (call, set,
 * press, wait, show) and returns text, and show lists the panels and fields on screen. The tests
 * check Scene and the static state in Main and GameData. Preferences are written with ES2 before
 * the boot so that it reads them. A new game goes through the three creation pages in order, and
 * each page's next only moves on when that page's checks pass. It then reaches the intro and
 * StartAdventure, which lands in the first crawler scene.
 */
using System.IO;
using System.Linq;
using Elvavel;
using TELNODOR;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs of the start, through the Player's scenes and typed commands: the boot, a new game of each
/// kind through the three creation pages and the intro, and the test routes (the tutorial, the high
/// scores and the settings are in CrawlerTests and SaveGameTests).
/// </summary>
public class PlayerTests : GameSession
{
    [Fact]
    public void BootFillsTheTablesLoadsThePreferencesThenTheMenu()
    {
        // The folder must exist before ES2 writes the preference that the boot will read.
        Directory.CreateDirectory(folder);
        ES2.Save(0.25f, Prefs("MusicVolume"));

        // commands.Start runs the boot scene itself; the other tests use Boot.
        commands.Start();
        Assert.Equal("Boot", Scene);
        Assert.Equal("A new Adventure", Main.Creation1TXT[0]);
        Assert.Equal("<sprite=6>", Main.TSprite["gold"]);
        // The saved volume reaches both Main and the audio controller's Music category.
        Assert.Equal(0.25f, Main.MusicVolume);
        Assert.Equal(0.25f, AudioController.categoryVolumes["Music"]);
        Rune[][] tables = { GameData.Instance.WarriorRunes, GameData.Instance.ArcherRunes, GameData.Instance.PriestRunes, GameData.Instance.MageRunes, GameData.Instance.ThiefRunes };
        Assert.All(tables, t => Assert.Equal(16, t.Length));
        // There are five class tables of 16 runes each, and all 80 cast strings are distinct.
        Assert.Equal(80, tables.SelectMany(t => t).Select(r => r.CastString).Distinct().Count());
        Assert.Equal(SpellNames.Fire_Ball, GameData.Instance.MageRunes[1].Name);
        Assert.Equal(Skills.Rune1, GameData.Instance.MageRunes[1].Type);
        Assert.Equal("MageFire2", GameData.Instance.MageRunes[1].SpellSprite.name);

        // The boot switches to MainMenu after more than 1.9 and no more than 2.1 seconds of
        // waiting.
        Run("wait 1.9");
        Assert.Equal("Boot", Scene);
        Run("wait 0.2");
        Assert.Equal("MainMenu", Scene);
        Assert.Contains("[Main]", Run("show"));
    }

    [Fact]
    public void NewGameGoesThroughTheThreePagesAndTheIntroToTheFirstLevel()
    {
        Boot();
        Run("call UIStart.NewGame");
        Assert.Contains("Slot1: Empty", Run("show"));
        Run("call UIStart.ChoiceStartSlot 1");
        Run("set Gender Female");
        Run("set Class Mage");
        Run("set Monsters Tough");
        Run("set Death AutoSave");
        string page1 = Run("show");
        // The field is named HighScore and its text also begins with "HighScore:". The chosen
        // options give 18 percent, which is checked below as HighScoreMod.
        Assert.Contains("HighScore: HighScore: 18 %", page1);
        Assert.Contains("Title: AutoSave", page1);
        Run("call UICreation1.next");

        // The next button is refused while stat points are left.
        Run("call UICreation2.next");
        Assert.Contains("Info: You have too many stats points left to distribute.", Run("show"));
        Run("call UICreation2.PlusStatIntelligence");
        Assert.Contains("PointsLeft: You have 34 points left to distribute.", Run("show"));
        // DefaultStats spends the points, so the next call reaches Creation3.
        Run("call UICreation2.DefaultStats");
        Run("call UICreation2.next");
        Assert.Contains("[Creation3]", Run("show"));

        Run("set Name \"\"");
        // With an empty name, the page stays on Creation3 even after waiting.
        Run("call UICreation3.next");
        Run("wait 0.6");
        Assert.Contains("[Creation3]", Run("show"));
        Run("set Name Lyra Vane");
        Run("set Rune Water");
        Run("set Talent Runes");
        Run("set Item Scroll");
        Run("call UICreation3.next");
        Run("wait 0.6");
        string intro = Run("show");
        Assert.Contains("HeroName: Lyra Vane", intro);
        Assert.Contains("HeroIntro: " + Main.InfoTXT[8], intro);
        Run("call UICreation3.NextIntro");
        Assert.Contains("Story2: The best warriors", Run("show"));
        Run("call UICreation3.StartAdventure");

        Assert.Equal("CrawlerLevel0", Scene);
        Elvavel.HeroStats hero = Main.ActiveHeroStats;
        // Tuples compare every chosen option in one assertion. The divinity, set on no page, is
        // checked as well.
        Assert.Equal((typeGender.Female, typeClass.Mage, MonsterDiff.Tough, typeDeath.AutoSave, 18),
            (hero.HeroGender, hero.HeroClass, hero.MonsterDiff, hero.DeathType, hero.HighScoreMod));
        Assert.Equal((Divinity.Hecate, Runes.Water, Affinity.Runes, ExtraItem.Scroll, "Lyra Vane"),
            (hero.HeroDivinity, hero.HeroFirstRune, hero.HeroAffinity, hero.HeroExtraItem, hero.Name));
        // Pairing each rune with its index shows that exactly one mage rune, at index 4, is known.
        Assert.Equal(new[] { 4 }, GameData.Instance.MageRunes.Select((r, i) => (r, i)).Where(p => p.r.isKnown).Select(p => p.i));
        Assert.Equal(1, Main.SlotChoice);
        // The extra item starts in the consumables, identified; the window opened shows the weights.
        Run("wait 1");
        // Single also asserts that the inventory holds exactly one item.
        Item extra = Hero.inventory.items.Single();
        Assert.Equal(("Scroll Enchantment", true, true), (extra.Name, extra.isIdentified, Main.scrollBool[extra.Name]));
        // The first consumable slot holds the very same item object.
        Assert.Same(extra, UIInventory.instance.Consummables[0].item.GetComponent<DragWHandler>().myItem);
        Run("press Inventory");
        // The maximum weight is shown cast to int.
        Assert.Contains("Max: " + (int)hero.MaxWeight + " Kg", Run("show"));
    }

    [Fact]
    public void VeteranGameOffersTheHardDifficultiesAndCarriesTheBonuses()
    {
        Directory.CreateDirectory(folder);
        // The veteran preferences are saved before the boot, which makes the veteran new-game
        // button appear.
        ES2.Save(true, Prefs("isVeteran"));
        ES2.Save(new[] { 1, 0, 0, 0, 0, 0, 0, 0, 0 }, Prefs("VeteranBonus"));
        ES2.Save(new[] { 1, 0, 0, 0 }, Prefs("VeteranRuneBonus"));
        Boot();
        Assert.True(GameObject.Find("NewGameVeteran").activeSelf);

        Run("call UIStart.NewGameVeteran");
        Run("call UIStart.ChoiceStartSlot 2");
        string page1 = Run("show");
        // The veteran page starts on Tough and offers no death option.
        Assert.Contains("VeteranMonsters: 0 Tough", page1);
        Assert.Equal(MonsterDiff.Tough, Main.ActiveHeroStats.MonsterDiff);
        Assert.DoesNotContain("Death:", page1);
        Run("set VeteranMonsters Nightmare");
        // Nightmare raises the high score modifier to 200 percent.
        Assert.Contains("HighScore: HighScore: 200 %", Run("show"));
        DefaultStats();
        Assert.Contains("Rune1 - 1", Run("show"));
        // NameAndIntro with null still leaves the hero with a non-empty name.
        NameAndIntro(null);

        Assert.Equal("CrawlerLevel0", Scene);
        Assert.True(Main.VeteranGame);
        Assert.Equal(MonsterDiff.Nightmare, Main.ActiveHeroStats.MonsterDiff);
        Assert.Equal(SkillLevel.Novice, Main.ActiveHeroStats.Melee1H);
        Assert.NotEqual("", Main.ActiveHeroStats.Name);
        Assert.Equal(new[] { true, true, false }, GameData.Instance.WarriorRunes.Take(3).Select(r => r.isKnown));
    }

    [Fact]
    public void InfiniteGameHidesTheOptionsAndPlaysStandard()
    {
        Boot();
        Run("call UIStart.NewGameInfinite");
        Run("call UIStart.ChoiceStartSlot 3");
        string page1 = Run("show");
        // The infinite page shows its explanation and hides the Monsters and Hunger options.
        Assert.Contains("[InfiniteExplain]", page1);
        Assert.DoesNotContain("Monsters:", page1);
        Assert.DoesNotContain("Hunger:", page1);
        DefaultStats();
        NameAndIntro("Odo");

        Assert.Equal("CrawlerLevel0", Scene);
        Assert.True(Main.InfiniteGame);
        Assert.Equal(3, Main.SlotChoice);
        Assert.Equal(MonsterDiff.Standard, Main.ActiveHeroStats.MonsterDiff);
    }

    // A test route starts where its name says: on the first level of its zone (six levels a zone),
    // generated with the hero on it and the zone's monsters, no stairs up, and every rune known.
    [Theory]
    [InlineData(2, "Zone2-")]
    public void TestRouteStartsInItsZoneWithEveryRune(int zone, string monster)
    {
        Boot();
        Run("call UIStart.NewGameZ" + zone);
        CreateHero("Tester");

        Assert.Equal("CrawlerTestZ" + zone, Scene);
        // There are six levels per zone, so zone 2 starts on map 2 × 6 − 5 = 7, named "Level7".
        Assert.Equal(zone * 6 - 5, Framework.mapLoader.currentMapID);
        Assert.Equal("Level" + (zone * 6 - 5), Framework.map.name);
        Assert.Equal(zone, Main.DungeonZone);
        // Cell gives the map character at a node, and the hero is drawn as '@'.
        Assert.Equal('@', Cell((int)At.x, (int)At.y));
        // No map row contains '<', so the level has no stairs up.
        Assert.DoesNotContain(MapRows(), r => r.Contains('<'));
        // Stairs throws InvalidOperationException when it finds none, as the last-level test
        // relies on, so this call checks that stairs down exist.
        Stairs(GeneralObject.TeleportType.Down);
        // At least one actor's name starts with the zone prefix, "Zone2-".
        Assert.Contains(Framework.map.registeredActorsRef.Values, a => a.name.StartsWith(monster));
        Assert.All(GameData.Instance.WarriorRunes, r => Assert.True(r.isKnown));
        Assert.All(GameData.Instance.ThiefRunes, r => Assert.True(r.isKnown));
    }
}
