using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Elvavel;
using Player;
using Steamworks;
using TELNODOR;
using UnityEngine;
using Xunit;
using Path = System.IO.Path;

/// <summary>
/// Saving, loading, the end of a game, high scores and Steam, through the Player's scenes and typed
/// commands: a slot saved by the stairs and loaded from the menu, the preferences kept across runs of the
/// program, game over, winning, and the scores on the menu and through the Steam stand-in.
/// </summary>
public class SaveGameTests : GameSession
{
    // Death by poison at the end of the hero's next turn (MainActorScript.OnTurnEnd), as a monster's
    // bite would leave it, one step off the stairs. Take on an empty cell passes the turn; a hero just off
    // the stairs waits three turns before he acts again.
    void Die()
    {
        foreach (Actor actor in Framework.map.registeredActorsRef.Values.ToList())
            if (!actor.isTheMainActor) Framework.DestroyMapObject(actor.GetMapObject());
        StepOff();
        for (int i = 0; i < 20 && !Hero.isActive; i++)
        {
            Run("press Take");
            Run("wait 0.3");
        }
        Hero.statistics.health.Set(1f, Hero.statistics.health.Max);
        Hero.isPoisoned = true;
        Hero.statistics.myPoison.Set(5f, 5f);
        Hero.statistics.myPoisonDuration.Set(3f, 3f);
        Run("press Take");
        Run("wait 0.3");
        Assert.Equal(GameState.GameOver, Main.MyState);
    }

    // One step to a free cell beside the hero.
    void StepOff()
    {
        (string button, int dx, int dy)[] steps = { ("MoveRight", 1, 0), ("MoveLeft", -1, 0), ("MoveUp", 0, 1), ("MoveDown", 0, -1) };
        Vector2 at = Hero.GetPosition();
        foreach (var step in steps)
        {
            MapNode node = Framework.map.GetNodeAt((int)at.x + step.dx, (int)at.y + step.dy);
            if (node.IsWalkable() && node.generalObj == null && node.miscellaneous == null)
            {
                Run("press " + step.button);
                Run("wait 0.3");
                Assert.NotEqual(at, Hero.GetPosition());
                return;
            }
        }
        throw new InvalidOperationException("no free cell beside the hero");
    }

    // Stairs save the slot; the next run of the program loads it from the load panel: the same level,
    // place, hero, inventory, known runes, active rune, buffs and shortcuts. A used slot asks before a new
    // game overwrites it.
    [Fact]
    public void StairsSaveTheSlotAndTheLoadPanelBringsItBack()
    {
        Boot();
        Run("call UIStart.NewGame");
        CreateHero();
        Take("Bread");
        Assert.Contains(Hero.inventory.items, i => i.name.StartsWith("Bread"));
        // What UIChooseRune.ChooseRuneNum, a rune picked on the compass, the Divine Armor spell and a
        // rune dropped on the first shortcut do.
        GameData.Instance.WarriorRunes[5].isKnown = Main.MyknownSpells[5] = true;
        Main.myActiveRune = UnityEngine.Object.Instantiate(GameData.Instance.WarriorRunes[5]);
        Hero.statistics.defense.SetBuff(7f);
        ELVAVEL_UI.instance.SetUpBuff(Buffs.Divine_Armor, 20f, 7f);
        Main.myShortcutType[0] = ShortcutType.rune;
        Main.myShortcutID[0] = 6;
        // Saved and loaded where a decimal comma is written.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("") { NumberFormat = { NumberDecimalSeparator = ",", NumberGroupSeparator = "." } };
        Main.ActiveHeroStats.Melee1HXP = 2.5f;

        Assert.False(Main.SlotFull[0]);
        TakeStairs(GeneralObject.TeleportType.Down);
        Assert.Equal("Level2", Framework.map.name);
        Vector2 there = Hero.GetPosition();
        float health = Hero.statistics.health.Current;
        Assert.True(Main.SlotFull[0]);
        Assert.True(ES2.Load<bool[]>(Prefs("SlotFull"))[0]);
        Assert.StartsWith((int)GameData.Instance.WarriorRunes[5].Name + "|", ES2.Load<string>(Slot("ActiveRuneSTR")));
        Assert.True(File.Exists(Path.Combine(folder, "Slot1", "gameInfo.txt")));

        Boot();
        Run("call UIStart.LoadGameMenu");
        Run("call UIStart.ChoiceLoadSlot 1");
        Run("wait 1");
        Assert.Equal("CrawlerLevel0", Scene);
        Assert.Equal(GameState.Crawler, Main.MyState);
        Assert.Equal("Level2", Framework.map.name);
        Assert.Equal(there, Hero.GetPosition());
        Assert.Same(Hero, Main.ActiveHero);
        Assert.Equal("Bob", Main.ActiveHeroStats.Name);
        Assert.Equal(health, Hero.statistics.health.Current);
        Assert.Contains(Hero.inventory.items, i => i.name.StartsWith("Bread"));
        Assert.True(GameData.Instance.WarriorRunes[0].isKnown);
        Assert.True(GameData.Instance.WarriorRunes[5].isKnown);
        Assert.False(GameData.Instance.WarriorRunes[6].isKnown);
        Assert.Equal(GameData.Instance.WarriorRunes[5].Name, Main.myActiveRune.Name);
        Assert.True(ELVAVEL_UI.instance.Buffs[(int)Buffs.Divine_Armor].GetComponent<Buff>().isOn);
        Assert.Equal((ShortcutType.rune, 6), (Main.myShortcutType[0], Main.myShortcutID[0]));
        Assert.Equal(2.5f, Main.ActiveHeroStats.Melee1HXP);
        CultureInfo.CurrentCulture = culture;

        // Back in the menu, a new game in that slot asks first.
        Boot();
        Run("call UIStart.NewGame");
        Assert.Contains("Slot1: Bob", Run("show"));
        Run("call UIStart.ChoiceStartSlot 1");
        Assert.Contains("[ConfirmOverwrite]", Run("show"));
        Run("call UIStart.BackQuestionNew");
        Assert.Contains("[NewGameSlots]", Run("show"));
        // The question can load the slot instead.
        Run("call UIStart.ChoiceStartSlot 1");
        Run("call UIStart.YesQuestionLoad");
        Run("wait 1");
        Assert.Equal(there, Hero.GetPosition());
        Assert.Equal("Bob", Main.ActiveHeroStats.Name);
    }

    // What the settings (at once for the music), the runs, the bestiary, the veteran bonuses and the
    // achievements leave is read back by the next run of the program; the runs erased in the settings
    // are gone for good.
    [Fact]
    public void PreferencesAreKeptAcrossRunsOfTheProgram()
    {
        Boot();
        // What a run leaves: a monster seen, a veteran win, an achievement and its counter, a death.
        Main.MobsID[3] = true;
        Main.isVeteran = true;
        Main.VeteranBonus[1] = 2;
        Main.VeteranRuneBonus[3] = 1;
        Main.achievUnlock[16] = true;
        Main.achievNumi[7] = 42;
        Main.FallenHeroes.Add(new DeadStat { Name = "Bram", Level = 3, MobName = "Rat", DungeonLevel = 2, Score = 120 }.Serialize());
        Run("call UIStart.Settings");
        Assert.Contains("Sound: 1", Run("show"));
        Run("set Sound 0.4");
        Run("set Music 0.6");
        Run("set LifeBar on");
        Assert.Equal(0.6f, AudioController.categoryVolumes["Music"]);
        Run("call UISettings.Finish");

        Boot();
        Assert.Equal((0.4f, 0.6f, true), (Main.SoundVolume, Main.MusicVolume, Main.AutoBar));
        Assert.Equal(0.6f, AudioController.categoryVolumes["Music"]);
        Assert.True(Main.MobsID[3]);
        Assert.False(Main.MobsID[4]);
        Assert.True(Main.isVeteran);
        Assert.True(GameObject.Find("NewGameVeteran").activeSelf);
        Assert.Equal(2, Main.VeteranBonus[1]);
        Assert.Equal(1, Main.VeteranRuneBonus[3]);
        Assert.True(Main.achievUnlock[16]);
        Assert.Equal(42, Main.achievNumi[7]);
        Assert.Equal("Bram", Assert.Single(Main.ListDeathStats).Name);
        Assert.Equal(120, Main.scoreTotal);
        Run("call UIStart.Settings");
        string settings = Run("show");
        Assert.Contains("Sound: 0.4", settings);
        Assert.Contains("LifeBar: on", settings);

        Run("call UISettings.EraseScore");
        Assert.Contains("[EraseQuestion]", Run("show"));
        Run("call UISettings.EraseYes");
        Run("call UISettings.Finish");
        Assert.Contains("[Main]", Run("show"));
        Assert.Empty(Main.ListDeathStats);
        Boot();
        Assert.Empty(Main.FallenHeroes);
    }

    // Game over: a permanent death (Take on the end panel) wipes the slot and goes back to the menu; an
    // autosave death reloads the saved level, by Take or by closing the info panel.
    [Fact]
    public void GameOverWipesAPermanentSlotAndReloadsAnAutosave()
    {
        Boot();
        Run("call UIStart.NewGame");
        CreateHero("Doomed", 1, "Death Permanent");
        TakeStairs(GeneralObject.TeleportType.Down);
        Assert.True(Main.SlotFull[0]);
        // Bleeding as well, he dies once, of the poison.
        int deaths = Main.achievNumi[9];
        Hero.isBleeding = true;
        Hero.statistics.myBleed.Set(1f, 1f);
        Hero.statistics.myBleedDuration.Set(30f, 30f);
        Die();
        Assert.Equal(deaths + 1, Main.achievNumi[9]);
        Assert.Equal("Poison", Main.KillingEffect);
        Run("press Take");
        Run("wait 0.2");
        Assert.Equal("MainMenu", Scene);
        Assert.False(Main.SlotFull[0]);
        Assert.Equal("Empty", ES2.Load<string[]>(Prefs("SlotName"))[0]);
        Assert.False(ES2.Load<bool[]>(Prefs("SlotFull"))[0]);
        Assert.Empty(Directory.GetFiles(Path.Combine(folder, "Slot1")));
        Assert.Equal("Doomed", Main.ListDeathStats[0].Name);
        // The high scores mark whether the run played with hunger.
        Assert.True(Main.ListDeathStats[0].UseHunger);
        Run("call UIStart.LoadGameMenu");
        Run("call UIStart.ChoiceLoadSlot 1");
        Assert.Equal("MainMenu", Scene);

        Run("call UIStart.NewGame");
        CreateHero("Phoenix", 1, "Death AutoSave");
        TakeStairs(GeneralObject.TeleportType.Down);
        Vector2 saved = Hero.GetPosition();
        Die();
        Run("press Take");
        Run("wait 1");
        Assert.Equal("CrawlerLevel0", Scene);
        Assert.Equal(GameState.Crawler, Main.MyState);
        Assert.Equal("Level2", Framework.map.name);
        Assert.Equal(saved, Hero.GetPosition());
        Assert.True(Main.SlotFull[0]);

        Die();
        Run("call ShowInfoPanel.ClosePanel");
        Run("wait 1");
        Assert.Equal(GameState.Crawler, Main.MyState);
        Assert.Equal("Level2", Framework.map.name);
        Assert.Equal(saved, Hero.GetPosition());
    }

    // Winning: Belial's heart, taken on the last level, opens the teleport to the end scene, with the score
    // and the veteran bonuses, and back to the menu.
    [Fact]
    public void TheLastStairsEndTheGameWithTheScoreAndTheVeteranBonuses()
    {
        Boot();
        Run("call UIStart.NewGameZ5");
        CreateHero("Victor", 1, "Death Permanent");
        Assert.Equal(CrawlerScenes.LastLevel, Framework.mapLoader.currentMapID);
        Main.ActiveHeroStats.Score = 1234;
        Assert.Throws<InvalidOperationException>(() => Stairs(GeneralObject.TeleportType.Down));
        Take("Heart of Belial");
        TakeStairs(GeneralObject.TeleportType.Down);
        Assert.Equal("EndMenu", Scene);
        string end = Run("show");
        Assert.Contains("Score: YOUR SCORE: 1234!", end);
        Assert.Contains("Name: Victor", end);
        Assert.Contains("VeteranGained: Rune1 - +1", end);
        Assert.Contains("OneHanded - +1", end);
        Assert.True(Main.isVeteran);
        Assert.Equal(1, ES2.Load<int[]>(Prefs("VeteranRuneBonus"))[0]);
        Assert.True(ES2.Load<bool[]>(Prefs("achievUnlock"))[13]);
        Assert.False(Main.SlotFull[0]);
        Assert.Equal(1234, Main.ListDeathStats[0].Score);
        Run("call EndMenu.GoMenu");
        Assert.Equal("MainMenu", Scene);
        Assert.True(GameObject.Find("NewGameVeteran").activeSelf);
    }

    // An infinite game (as UIStart.NewGameInfinite leaves it) goes on from Belial's heart to its next
    // run (map 26), one difficulty harder, on a fresh slot.
    [Fact]
    public void AnInfiniteGameGoesOnToItsNextRun()
    {
        Boot();
        Run("call UIStart.NewGameZ5");
        CreateHero("Endless", 1, "Death Permanent");
        Main.InfiniteGame = true;
        Take("Heart of Belial");
        TakeStairs(GeneralObject.TeleportType.Down);
        Assert.Equal(CrawlerScenes.LastLevel + 1, MapLoader.instance.currentMapID);
        Assert.Equal(GameState.Crawler, Main.MyState);
        Assert.Equal(1, Main.runNumber);
        // The next run starts at its first level: depth 26, the first zone, with its monsters.
        Assert.Equal(26, Main.EstimatedLevel);
        Assert.Equal(1, Main.DungeonZone);
        Assert.Equal(MonsterDiff.Tough, Main.ActiveHeroStats.MonsterDiff);
        Assert.Contains(Framework.map.registeredActorsRef.Values, a => a.faction == Actor.Faction.BadGuys);
    }

    // High scores: the local list on the menu (a winner, a hero killed, the rows left empty), closed back to
    // the menu; the online best score and top ten through the Steam stand-in, which holds what this
    // program uploads (the best local run, at boot); achievements and stats set through it.
    [Fact]
    public void HighScoresLocalAndOnlineAndTheAchievements()
    {
        Directory.CreateDirectory(folder);
        ES2.Save(new List<string> { new DeadStat { Name = "Ysolde", Level = 20, MobName = "", Score = 4321, UseHunger = true }.Serialize(),
            new DeadStat { Name = "Bram", Level = 3, MobName = "Orc", DungeonLevel = 8, Score = 120 }.Serialize() }, Prefs("FallenHeroes"));
        ES2.Save(0f, Prefs("numversionf"));
        var unlocked = new bool[22];
        unlocked[13] = true;
        ES2.Save(unlocked, Prefs("achievUnlock"));
        var counters = new int[13];
        counters[11] = 4441;
        ES2.Save(counters, Prefs("achievNumi"));
        Boot();
        Run("wait 3");

        Run("call UIStart.HighScores");
        string scores = Run("show");
        Assert.Contains("Score1: 4321", scores);
        Assert.Contains("Hero of Cyndaria!", scores);
        Assert.Contains("Score2: 120", scores);
        Assert.Contains("Killed on Depth 8 by an Orc", scores);
        // A run with hunger is marked [food], one without [nofood], as in the slot list.
        Assert.Matches(@"\[food\]  -- \[crown\] Hero of Cyndaria!(.|\n)*\[nofood\] Killed on Depth 8", scores);
        Assert.Contains("Run3: EMPTY", scores);
        Assert.Contains("BestScore: " + SteamFriends.GetPersonaName() + " 4321", scores);
        Assert.True(Main.isOnSteam);
        Assert.Equal(new[] { 4321, 0 }, Main.topPlayersScore.Take(2));
        Assert.NotNull(Main.personaImage);
        Run("call Highscores.buttonTOP10");
        Assert.Contains("TopScore1: 4321", Run("show"));
        Run("call UIStart.CloseScore");
        Assert.Contains("[Main]", Run("show"));

        Assert.True(SteamUserStats.GetAchievement("heroofcyndaria", out bool hero) && hero);
        Assert.False(SteamUserStats.GetAchievement("feralhunter", out bool feral) && feral);
        Assert.True(SteamUserStats.GetStat("totalscore", out int total));
        Assert.Equal(4441, total);
    }
}
