using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Elvavel;
using Player;
using Steamworks;
using TELNODOR;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Path = System.IO.Path;

/// <summary>
/// A test's own folder, the persistentDataPath while it runs (and where a test writes its prefabs),
/// deleted at its end, with the engine's settings and the Steam stand-in put back.
/// </summary>
public abstract class TestFolder : IDisposable
{
    protected readonly string folder;

    protected TestFolder()
    {
        folder = Path.Combine(Path.GetTempPath(), GetType().Name + "-" + Guid.NewGuid().ToString("N"));
        Engine.PersistentDataPath = folder;
    }

    public void Dispose()
    {
        SteamAPI.Shutdown();
        Engine.PersistentDataPath = null;
        Engine.ResourcesPath = null;
        Engine.LogWriter = null;
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
    }

    // What ES2 saves: the preferences, and the first slot.
    protected static string Prefs(string tag) => "game.txt?savelocation=playerprefs&tag=" + tag;

    protected static string Slot(string tag) => "slot1.txt?savelocation=file&tag=" + tag;
}

/// <summary>
/// A test that plays through the Player's scenes and typed commands: the boot, a new game through the
/// creation pages, and the crawler's buttons, hero, map, items, monsters and message log.
/// </summary>
public abstract class GameSession : TestFolder
{
    protected readonly Commands commands = new Commands();

    // A typed command and what it printed. A first run has no score to upload
    // (SteamStatsAndAchievements.UploadScore reads the first of no runs, and the engine logs it as Unity
    // does); any other exception is a fault.
    protected string Run(string line)
    {
        string output = commands.Run(line);
        Assert.DoesNotContain(Engine.Exceptions, e => !e.StackTrace.Contains("SteamStatsAndAchievements.UploadScore"));
        return output;
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static Actor Hero => Framework.MainActor;

    protected static Vector2 At => Hero.GetPosition();

    // A new run of the program (the Steam client starts afresh too), then the 2 s until the menu.
    protected void Boot()
    {
        SteamAPI.Shutdown();
        commands.Start();
        Run("wait 2.1");
        Assert.Equal("MainMenu", Scene);
    }

    // A new game from the slot panel: the slot, the first page's choices (`set CONTROL VALUE`), the
    // class's stats, then the name and the intro.
    protected void CreateHero(string name = "Bob", int slot = 1, params string[] choices)
    {
        Run("call UIStart.ChoiceStartSlot " + slot);
        foreach (string choice in choices) Run("set " + choice);
        DefaultStats();
        NameAndIntro(name);
    }

    // From the first creation page to the third, with the class's stats.
    protected void DefaultStats()
    {
        Run("call UICreation1.next");
        Run("call UICreation2.DefaultStats");
        Run("call UICreation2.next");
    }

    // The third page's name (a generated one when null), the intro, then a second of the first level.
    protected void NameAndIntro(string name)
    {
        Run(name == null ? "call UICreation3.GenerateName" : "set Name " + name);
        Run("call UICreation3.next");
        Run("wait 0.6");
        if (name != null) Assert.Contains("HeroName: " + name, Run("show"));
        Run("call UICreation3.NextIntro");
        Run("call UICreation3.StartAdventure");
        Run("wait 1");
        Assert.Equal(GameState.Crawler, Main.MyState);
    }

    // The boot, a new game (a warrior unless said) in the first level, the crypt, and its monsters taken
    // away (with no health left, the turn system takes them away at their next turn): a quiet level. The
    // creation's extra item (an identified Health potion) is taken away too: an empty bag, no potion known.
    protected void NewGame(string heroClass = "Warrior")
    {
        Boot();
        CreateHero("Bob", 1, "Class " + heroClass);
        Assert.Equal("CrawlerLevel0", Scene);
        foreach (Actor actor in Framework.map.registeredActorsRef.Values.Where(a => !a.isTheMainActor).ToList())
            actor.statistics.health.Set(0f, actor.statistics.health.Max);
        Item potion = Hero.inventory.items.Single();
        Hero.inventory.DropItem(potion);
        Framework.DestroyMapObject(potion.GetMapObject());
        UnityEngine.Object.Destroy(UIInventory.instance.Consummables[0].item);
        Main.ActiveHeroStats.TotalWeight = 0f;
        Main.potionBool[potion.Name] = false;
        Press("Take");
        Assert.Single(Framework.map.registeredActorsRef);
    }

    // A button pressed, then the time the hero needs before the next one (AI_Player's 0.1 s throttle).
    protected void Press(string button)
    {
        Run("press " + button);
        Run("wait 0.2");
    }

    // The hero set on a cell of the current map, as a start for a job, and the lights cast from there.
    protected static void Place(int x, int y)
    {
        Framework.map.InstaMoveActorTo(Hero, x, y);
        Hero.SetPosition(new Vector2(x, y));
        Framework.UpdateMapLights();
    }

    // The rows of the map that `show` draws, the top one first.
    protected string[] MapRows()
    {
        string shown = Run("show");
        string[] lines = shown.Split('\n');
        int start = Array.FindIndex(lines, l => l.StartsWith("map "));
        Assert.True(start >= 0, shown);
        return lines.Skip(start + 1).Take(Framework.map.height).ToArray();
    }

    protected char Cell(int x, int y) => MapRows()[Framework.map.height - 1 - y][x];

    // The message log as the screen shows it, without its colours and icons.
    protected static string Log() => System.Text.RegularExpressions.Regex.Replace(ELVAVEL_UI.instance.messageBox.messageText.text, "<[^>]*>", "");

    // An item laid on the hero's cell.
    protected Item Lay(string name)
    {
        Item item = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, name, (int)At.x, (int)At.y);
        Run("frames 2");
        return item;
    }

    // Items laid on the hero's cell one by one, each picked up with the Take button.
    protected Item[] Take(params string[] names) => names.Select(n =>
    {
        Item item = Lay(n);
        Press("Take");
        return item;
    }).ToArray();

    // A rat on a cell, with the given health, that neither dodges nor parries: every blow lands (the hit
    // and evasion rolls are the game's own, so a job's blow could otherwise miss).
    protected Actor Rat(int x, int y, float health = 0f)
    {
        Actor rat = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Zone1-Rat", x, y);
        if (health > 0f) rat.statistics.health.Set(health, health);
        rat.statistics.evasionChance.Set(-1f, -1f);
        rat.statistics.defenseSkill.Set(0f, 0f);
        Run("frames 2");
        return rat;
    }

    // Where the current level's stairs of a kind are.
    protected static Vector2 Stairs(GeneralObject.TeleportType type)
    {
        for (int x = 0; x < Framework.map.width; x++)
            for (int y = 0; y < Framework.map.height; y++)
            {
                GeneralObject g = Framework.map.GetNodeAt(x, y).generalObj;
                if (g != null && g.teleportType == type) return g.transform.position;
            }
        throw new InvalidOperationException("no stairs " + type);
    }

    // The hero onto the stairs of a kind, then Take: the level they lead to (the one left is saved).
    protected Vector2 TakeStairs(GeneralObject.TeleportType type)
    {
        Vector2 stairs = Stairs(type);
        Place((int)stairs.x, (int)stairs.y);
        // What lies on the stairs (a locked room's key lies on the entrance) is taken first.
        for (int i = 0; i < 5 && Framework.map.GetNodeAt((int)stairs.x, (int)stairs.y).GetItemCount() > 0; i++) Press("Take");
        Run("press Take");
        Run("wait 2.5");
        return stairs;
    }
}

static class FreshGame
{
    // The game's state as a new process has it, kept before any test runs game code: Commands.Start puts
    // it back at each boot.
    [ModuleInitializer]
    internal static void Keep() => Commands.KeepFreshState();
}
