using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Player;
using TELNODOR;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The jobs of the start, through the Player's scenes and typed commands: the boot, a new game of each
/// kind through the three creation pages and the intro, the tutorial, the test routes, the high scores
/// and the settings.
/// </summary>
public class PlayerTests : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "PlayerTests-" + Guid.NewGuid().ToString("N"));
    readonly Commands commands = new Commands();

    public PlayerTests()
    {
        Engine.PersistentDataPath = folder;
    }

    public void Dispose()
    {
        Engine.PersistentDataPath = null;
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
    }

    static string Prefs(string tag) => "game.txt?savelocation=playerprefs&tag=" + tag;

    // The boot, then the 2 s until the menu.
    void Boot()
    {
        commands.Start();
        Run("wait 2.1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    string Run(string line)
    {
        string output = commands.Run(line);
        // A first run has no score to upload: SteamStatsAndAchievements.UploadScore reads the first of no
        // runs, and the engine logs it (as Unity does); any other exception is a fault.
        Assert.DoesNotContain(Engine.Exceptions, e => !e.StackTrace.Contains("SteamStatsAndAchievements.UploadScore"));
        return output;
    }

    static string Scene => SceneManager.GetActiveScene().name;

    // From the slot panel through the three pages (class defaults, a typed name) and the intro.
    void CreateHero(string name)
    {
        Run("call UIStart.ChoiceStartSlot 1");
        Run("call UICreation1.next");
        Run("call UICreation2.DefaultStats");
        Run("call UICreation2.next");
        Run("set Name " + name);
        Run("call UICreation3.next");
        Run("wait 0.6");
        Assert.Contains("HeroName: " + name, Run("show"));
        Run("call UICreation3.NextIntro");
        Run("call UICreation3.StartAdventure");
    }

    [Fact]
    public void BootFillsTheTablesLoadsThePreferencesThenTheMenu()
    {
        Directory.CreateDirectory(folder);
        ES2.Save(0.25f, Prefs("MusicVolume"));

        commands.Start();
        Assert.Equal("Boot", Scene);
        Assert.Equal("A new Adventure", Main.Creation1TXT[0]);
        Assert.Equal("<sprite=6>", Main.TSprite["gold"]);
        Assert.Equal(0.25f, Main.MusicVolume);
        Assert.Equal(0.25f, AudioController.categoryVolumes["Music"]);
        Rune[][] tables = { GameData.Instance.WarriorRunes, GameData.Instance.ArcherRunes, GameData.Instance.PriestRunes, GameData.Instance.MageRunes, GameData.Instance.ThiefRunes };
        Assert.All(tables, t => Assert.Equal(16, t.Length));
        Assert.Equal(80, tables.SelectMany(t => t).Select(r => r.CastString).Distinct().Count());
        Assert.Equal(SpellNames.Fire_Ball, GameData.Instance.MageRunes[1].Name);
        Assert.Equal(Skills.Rune1, GameData.Instance.MageRunes[1].Type);
        Assert.Equal("MageFire2", GameData.Instance.MageRunes[1].SpellSprite.name);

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
        Assert.Contains("HighScore: HighScore: 18 %", page1);
        Assert.Contains("Title: AutoSave", page1);
        Run("call UICreation1.next");

        Run("call UICreation2.next");
        Assert.Contains("Info: You have too many stats points left to distribute.", Run("show"));
        Run("call UICreation2.PlusStatIntelligence");
        Assert.Contains("PointsLeft: You have 34 points left to distribute.", Run("show"));
        Run("call UICreation2.DefaultStats");
        Run("call UICreation2.next");
        Assert.Contains("[Creation3]", Run("show"));

        Run("set Name \"\"");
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
        Assert.Equal((typeGender.Female, typeClass.Mage, MonsterDiff.Tough, typeDeath.AutoSave, 18),
            (hero.HeroGender, hero.HeroClass, hero.MonsterDiff, hero.DeathType, hero.HighScoreMod));
        Assert.Equal((Divinity.Hecate, Runes.Water, Affinity.Runes, ExtraItem.Scroll, "Lyra Vane"),
            (hero.HeroDivinity, hero.HeroFirstRune, hero.HeroAffinity, hero.HeroExtraItem, hero.Name));
        Assert.Equal(new[] { 4 }, GameData.Instance.MageRunes.Select((r, i) => (r, i)).Where(p => p.r.isKnown).Select(p => p.i));
        Assert.Equal(1, Main.SlotChoice);
    }

    [Fact]
    public void VeteranGameOffersTheHardDifficultiesAndCarriesTheBonuses()
    {
        Directory.CreateDirectory(folder);
        ES2.Save(true, Prefs("isVeteran"));
        ES2.Save(new[] { 1, 0, 0, 0, 0, 0, 0, 0, 0 }, Prefs("VeteranBonus"));
        ES2.Save(new[] { 1, 0, 0, 0 }, Prefs("VeteranRuneBonus"));
        Boot();
        Assert.True(GameObject.Find("NewGameVeteran").activeSelf);

        Run("call UIStart.NewGameVeteran");
        Run("call UIStart.ChoiceStartSlot 2");
        string page1 = Run("show");
        Assert.Contains("VeteranMonsters: 0 Tough", page1);
        Assert.DoesNotContain("Death:", page1);
        Run("set VeteranMonsters Nightmare");
        Assert.Contains("HighScore: HighScore: 200 %", Run("show"));
        Run("call UICreation1.next");
        Run("call UICreation2.DefaultStats");
        Run("call UICreation2.next");
        Assert.Contains("Rune1 - 1", Run("show"));
        Run("call UICreation3.GenerateName");
        Run("call UICreation3.next");
        Run("wait 0.6");
        Run("call UICreation3.NextIntro");
        Run("call UICreation3.StartAdventure");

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
        Assert.Contains("[InfiniteExplain]", page1);
        Assert.DoesNotContain("Monsters:", page1);
        Assert.DoesNotContain("Hunger:", page1);
        Run("call UICreation1.next");
        Run("call UICreation2.DefaultStats");
        Run("call UICreation2.next");
        Run("set Name Odo");
        Run("call UICreation3.next");
        Run("wait 0.6");
        Run("call UICreation3.NextIntro");
        Run("call UICreation3.StartAdventure");

        Assert.Equal("CrawlerLevel0", Scene);
        Assert.True(Main.InfiniteGame);
        Assert.Equal(3, Main.SlotChoice);
        Assert.Equal(MonsterDiff.Standard, Main.ActiveHeroStats.MonsterDiff);
    }

    [Fact]
    public void TutorialLoadsTheTrainingWithTheRookie()
    {
        Boot();
        Run("call UIStart.ChoiceTutorial");

        Assert.Equal("CrawlerTraining", Scene);
        Assert.True(Main.isTutorial);
        Assert.Equal(7, Main.SlotChoice);
        Assert.Equal("Rookie Knight", Main.ActiveHeroStats.Name);
        Assert.True(GameData.Instance.WarriorRunes[0].isKnown);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    public void TestRouteLoadsItsSceneWithEveryRune(int zone)
    {
        Boot();
        Run("call UIStart.NewGameZ" + zone);
        CreateHero("Tester");

        Assert.Equal("CrawlerTestZ" + zone, Scene);
        Assert.All(GameData.Instance.ThiefRunes, r => Assert.True(r.isKnown));
    }

    [Fact]
    public void HighScoresListTheRuns()
    {
        Directory.CreateDirectory(folder);
        var killed = new DeadStat { Name = "Bram", Level = 4, DeadClass = typeClass.Warrior, DungeonLevel = 5, MobName = "Orc", Score = 900 };
        var winner = new DeadStat { Name = "Ysolde", Level = 20, DeadClass = typeClass.Mage, MobName = "", Score = 5000 };
        ES2.Save(new List<string> { winner.Serialize(), killed.Serialize() }, Prefs("FallenHeroes"));
        Boot();

        Run("call UIStart.HighScores");
        string scores = Run("show");
        Assert.Contains("Score1: 5000", scores);
        Assert.Contains("Hero of Cyndaria!", scores);
        Assert.Contains("Score2: 900", scores);
        Assert.Contains("Killed on Depth 5 by an Orc", scores);
        Assert.Contains("Run3: EMPTY", scores);
        Run("call UIStart.CloseScore");
        Assert.Contains("[Main]", Run("show"));
    }

    [Fact]
    public void SettingsKeepTheVolumesAndTheLifeBarAndEraseTheScores()
    {
        Directory.CreateDirectory(folder);
        ES2.Save(new List<string> { new DeadStat { Name = "Bram", MobName = "Orc", Score = 900 }.Serialize() }, Prefs("FallenHeroes"));
        Boot();
        Run("call UIStart.Settings");
        Assert.Contains("Sound: 1", Run("show"));
        Run("set Sound 0.3");
        Run("set Music 0.2");
        Run("set LifeBar on");
        Assert.Equal(0.2f, AudioController.categoryVolumes["Music"]);
        Run("call UISettings.EraseScore");
        Assert.Contains("[EraseQuestion]", Run("show"));
        Run("call UISettings.EraseYes");
        Run("call UISettings.Finish");
        Assert.Contains("[Main]", Run("show"));
        Assert.Empty(Main.ListDeathStats);

        Boot();
        Assert.Equal((0.3f, 0.2f, true), (Main.SoundVolume, Main.MusicVolume, Main.AutoBar));
        Assert.Empty(Main.FallenHeroes);
        Run("call UIStart.Settings");
        Assert.Contains("LifeBar: on", Run("show"));
    }
}

static class FreshGame
{
    // The game's state as a new process has it, kept before any test runs game code: Commands.Start puts
    // it back at each boot.
    [ModuleInitializer]
    internal static void Keep() => Commands.KeepFreshState();
}
