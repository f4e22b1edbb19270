using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elvavel;
using Player;
using TELNODOR;
using UnityEngine;
using Xunit;
using Path = System.IO.Path;

/// <summary>
/// The jobs of the crawler, each in a game started from the menu and played by typed commands through the
/// Player's scenes: levels and stairs, moving, bumping, monsters, fighting, runes, resting, hunger and buffs,
/// experience and skills, the map and the zoom.
/// </summary>
public class CrawlerTests : GameSession
{
    // Stairs: the first level is made by hand; its stairs lead down to a generated dungeon (its entrance set
    // near the top right corner, so that the entrance room runs past the edge), whose stairs up lead back
    // onto them.
    [Fact]
    public void StairsLeadDownToAGeneratedLevelAndBackUp()
    {
        NewGame();
        Assert.Equal("Crypt", Framework.map.name);
        DungeonGenerator dungeon = Framework.mapLoader.transform.GetChild(1).GetComponent<DungeonGenerator>();
        dungeon.randomEntrancePosition = false;
        dungeon.entrancePosition = new Vector2(dungeon.width - 2, dungeon.height - 2);
        Vector2 stairs = TakeStairs(GeneralObject.TeleportType.Down);
        Assert.Equal("Level2", Framework.map.name);
        Assert.Equal(dungeon.entrancePosition, At);
        Assert.Equal(2, Framework.mapLoader.currentMapID);
        Assert.False(ELVAVEL_UI.instance.BlackScreen.activeSelf);
        Assert.Equal('@', Cell((int)At.x, (int)At.y));
        Assert.Equal(GeneralObject.TeleportType.Up, Framework.map.GetNodeAt((int)At.x, (int)At.y).generalObj.teleportType);
        Assert.True(File.Exists(Path.Combine(folder, "Slot1", "Crypt.txt")));

        // On to the cave below, and back.
        Vector2 down2 = TakeStairs(GeneralObject.TeleportType.Down);
        Assert.Equal("Level3", Framework.map.name);
        Assert.IsType<CaveGenerator>(Framework.mapLoader.transform.GetChild(2).GetComponent<MapGenerator>());
        Assert.Equal(GeneralObject.TeleportType.Up, Framework.map.GetNodeAt((int)At.x, (int)At.y).generalObj.teleportType);
        Run("press Take");
        Run("wait 1.5");
        Assert.Equal("Level2", Framework.map.name);
        Assert.Equal(down2, At);

        TakeStairs(GeneralObject.TeleportType.Up);
        Assert.Equal("Crypt", Framework.map.name);
        Assert.Equal(stairs, At);
    }

    // A chasm: the dungeon below the crypt made of chasm rooms only; the hero steps into a chasm from the
    // open floor beside it and falls to the level below, onto open ground.
    [Fact]
    public void SteppingIntoAChasmFallsToTheNextLevel()
    {
        NewGame();
        DungeonGenerator dungeon = Framework.mapLoader.transform.GetChild(1).GetComponent<DungeonGenerator>();
        dungeon.roomArchetype = new List<RoomArcheType> { RoomArcheType.chasm };
        dungeon.ChanceArchetype = new List<float> { 0, 100 };
        TakeStairs(GeneralObject.TeleportType.Down);
        Assert.Equal("Level2", Framework.map.name);

        (string button, int dx, int dy)[] steps = { ("MoveUp", 0, 1), ("MoveDown", 0, -1), ("MoveLeft", -1, 0), ("MoveRight", 1, 0) };
        var edges = from x in Enumerable.Range(1, Framework.map.width - 2) from y in Enumerable.Range(1, Framework.map.height - 2) from step in steps
                    where Framework.map.GetNodeAt(x, y).geometry.objectsubType == MapObject.ObjectSubType.Chasm
                        && Framework.map.GetNodeAt(x - step.dx, y - step.dy).IsWalkable(ignoreNotVisible: true)
                    select (x, y, step);
        var (chasmX, chasmY, into) = edges.First();
        Place(chasmX - into.dx, chasmY - into.dy);
        Assert.Equal(':', Cell(chasmX, chasmY));
        Run("press " + into.button);
        Run("wait 2.5");
        Assert.Equal("Level3", Framework.map.name);
        Assert.False(Framework.map.GetNodeAt((int)At.x, (int)At.y).geometry.isSolid);
    }

    // Moving: one step in each of the eight directions (the hero starts in the first room of the crypt),
    // then a click on a cell far away, which the hero walks to.
    [Fact]
    public void HeroStepsInEightDirectionsAndTravelsToAClick()
    {
        NewGame();
        Assert.Equal(new Vector2(1, 10), At);
        (string button, int x, int y)[] steps =
        {
            ("MoveRight", 2, 10), ("MoveDownRight", 3, 9), ("MoveDownLeft", 2, 8), ("MoveDown", 2, 7),
            ("MoveUpLeft", 1, 8), ("MoveUp", 1, 9), ("MoveUpRight", 2, 10), ("MoveLeft", 1, 10),
        };
        foreach (var step in steps)
        {
            Press(step.button);
            Assert.Equal(new Vector2(step.x, step.y), At);
        }
        Assert.Equal('@', Cell(1, 10));

        Mouse(4, 7);
        Run("press Action");
        Run("wait 2");
        Assert.Equal(new Vector2(4, 7), At);
        Assert.Equal(new Vector3(4, 7, 0), Hero.transform.position);
    }

    // Bumping: a door opens and lets the hero through; a panel, the faery and a tombstone speak; a vase
    // breaks open. (The vendor, the werewolf, the altar and a chest: in ItemTests, with their jobs.)
    [Fact]
    public void BumpingDoorsAndSpecialObjects()
    {
        NewGame();

        Place(2, 7);
        Press("MoveDown");
        Assert.Equal(new Vector2(2, 6), At);
        Assert.Equal('@', Cell(2, 6));
        Assert.Equal(MapObject.ObjectSubType.OpenedDoor, Framework.map.GetNodeAt(2, 6).miscellaneous.objectsubType);
        Press("MoveUp");
        Assert.Equal('/', Cell(2, 6));

        // The panel: a tip, until the panel is closed (space, the Take button).
        Place(3, 9);
        Press("MoveDown");
        Assert.Equal(new Vector2(3, 9), At);
        Assert.Equal(GameState.Reading, Main.MyState);
        Assert.Contains("Text: Welcome Adventurer!", Run("show"));
        Press("Take");
        Assert.Equal(GameState.Crawler, Main.MyState);
        Assert.DoesNotContain("[InfoPanel]", Run("show"));

        // The faery speaks once and goes.
        Place(2, 5);
        Press("MoveDown");
        Assert.Contains("Text: " + Main.InfoFaery[0].Split('\n')[0], Run("show"));
        Press("Take");
        Assert.Null(Framework.map.GetNodeAt(2, 4).miscellaneous);

        // A tombstone gets an epitaph the first time it is read.
        Place(13, 3);
        Press("MoveRight");
        Assert.Contains("[TombPanel]", Run("show"));
        Assert.Contains(Main.Tombs, t => Run("show").Contains(t.Split('\n')[0]));
        Press("Take");
        Assert.NotEqual(0, Framework.map.GetNodeAt(14, 3).miscellaneous.ID);

        // A vase breaks open and is gone.
        Place(7, 3);
        Press("MoveRight");
        Assert.Null(Framework.map.GetNodeAt(8, 3).miscellaneous);
    }

    // Monsters: a rat beside the hero takes its turns and bites while the hero waits (space passes the
    // turn); a shocker gecko a few cells away casts its bolt; the hero kills the rat by walking into it.
    [Fact]
    public void MonstersTakeTheirTurnsAttackCastAndDie()
    {
        NewGame();
        Place(7, 9);
        Actor rat = Rat(8, 9);
        Assert.Equal('M', Cell(8, 9));
        float full = Hero.statistics.health.Current;
        for (int i = 0; i < 10 && Hero.statistics.health.Current == full; i++) Press("Take");
        Assert.True(Hero.statistics.health.Current < full);
        Assert.Contains("Giant Rat has hit Hero", Log());

        for (int i = 0; i < 30 && rat != null; i++) Press("MoveRight");
        Run("wait 2");
        Assert.True(rat == null);
        Assert.Contains("Hero has killed Giant Rat", Log());
        Assert.NotEqual('M', Cell(8, 9));
        Assert.True(Hero.experienceSystem.experience > 0);

        // A shocker gecko across the room casts its bolt (it casts only at more than two cells; this one
        // always tries).
        Hero.statistics.health.Set(Hero.statistics.health.Max, Hero.statistics.health.Max);
        Place(12, 10);
        Actor gecko = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Zone1-Magic1", 16, 7);
        gecko.statistics.magicChance.Set(100f, 100f);
        Run("frames 2");
        for (int i = 0; i < 8 && !Log().Contains("Shocker Gecko has hit Hero"); i++) Press("Take");
        Assert.Contains("Shocker Gecko has hit Hero", Log());
        Assert.NotSame(Hero, Hero.ai.target);
        Assert.Equal(new Vector2(16, 7), gecko.GetPosition());
    }

    // The generated levels' monsters, picked by depth on each placeholder of the enemy list: the second
    // level holds the first zone's families of the first rank. One killed gives its experience; its card,
    // found, shows its own name and text in the bestiary.
    [Fact]
    public void GeneratedLevelsHoldMonstersPickedByDepth()
    {
        NewGame();
        TakeStairs(GeneralObject.TeleportType.Down);
        List<Actor> monsters = Framework.map.registeredActorsRef.Values.Where(a => !a.isTheMainActor && a.MobType != typeMob.Trap).ToList();
        Assert.NotEmpty(monsters);
        Assert.All(monsters, m => Assert.Matches("^Zone1-(Feral|Element|Magic|Drain|Poison|Undead)1$", m.name));

        // The hero beside a monster, which he kills by walking into it.
        string[] moves = { "MoveRight", "MoveLeft", "MoveUp", "MoveDown" };
        Vector2[] sides = { Vector2.left, Vector2.right, Vector2.down, Vector2.up };
        (Actor monster, int side) = monsters.SelectMany(m => Enumerable.Range(0, 4).Select(i => (m, i)))
            .First(p => Framework.map.IsNodeWalkable((int)(p.m.GetPosition() + sides[p.i]).x, (int)(p.m.GetPosition() + sides[p.i]).y, false, false, false, true));
        Vector2 from = monster.GetPosition() + sides[side];
        Place((int)from.x, (int)from.y);
        Assert.Equal('M', Cell((int)monster.GetPosition().x, (int)monster.GetPosition().y));
        monster.statistics.health.Set(1f, 1f);
        monster.statistics.evasionChance.Set(-1f, -1f);
        monster.statistics.defenseSkill.Set(0f, 0f);
        float experience = Hero.experienceSystem.experience;
        string name = monster.Name;
        int id = monster.ID;
        float yield = monster.statistics.experienceYield.Current;
        for (int i = 0; i < 10 && monster != null; i++) Press(moves[side]);
        Run("wait 1");
        Assert.True(monster == null);
        Assert.Contains("Hero has killed " + name, Log());
        Assert.Equal(experience + yield, Hero.experienceSystem.experience);

        UseMobCard card = (UseMobCard)Lay("MobCard");
        card.cardID = id;
        card.cardName = name;
        Press("Take");
        Press("Bestiary");
        Run("call UIInventory.ShowBestiary " + id);
        string shown = Run("show");
        Assert.Contains("MobName: " + name, shown);
        Assert.Contains(Main.InfoBeast[id - 1], shown);
    }

    // Fighting: a sword in hand for melee; stones thrown with the right button (the thrown weapon selected);
    // then a bow with arrows, shot with the right button.
    [Fact]
    public void MeleeShootingAndThrowing()
    {
        NewGame();
        Place(7, 9);
        Item sword = Give("Short Sword", "MainHand");
        Assert.Same(sword, Hero.inventory.mainHand);

        Actor rat = Rat(8, 9, 100f);
        Press("MoveRight");
        Run("wait 0.6");
        Assert.True(rat.statistics.health.Current < 100f, Log());
        Assert.Contains("Hero has hit Giant Rat", Log());
        Assert.Equal(new Vector2(7, 9), At);
        Remove(rat);

        // A ranged weapon selected, then used with the right button on a rat across the room: one of its
        // stones or arrows spent, the rat hurt.
        void Fire(Wielded weapon, Item ammunition)
        {
            if (Main.myActiveWeaponRanged != weapon) Press("SwitchRanged");
            Assert.Equal(weapon, Main.myActiveWeaponRanged);
            Actor target = Rat(10, 9, 100f);
            Mouse(10, 9);
            Press("Ranged");
            Run("wait 1");
            Assert.Equal(9, ammunition.usageCount);
            Assert.True(target.statistics.health.Current < 100f);
            Remove(target);
        }

        // Throwing stones.
        Item stones = Give("Stones", "Thrown");
        Assert.Same(stones, Hero.inventory.thrown);
        Fire(Wielded.Thrown, stones);

        // Shooting: a bow, and arrows in the bag.
        Place(7, 9);
        Item bow = Give("Short Bow", "Ranged");
        Assert.Same(bow, Hero.inventory.ranged);
        Item arrows = Take("Arrows")[0];
        Assert.Same(arrows, bow.myAmmoItem);
        Fire(Wielded.Ranged, arrows);
    }

    // Runes (a mage, who knows Flame): drawn on the compass and cast on a monster beside the hero; a new
    // rune chosen (Fire Ball) and cast from afar with the right button, then again with the repeat key; a
    // second new rune, the Protection Bubble, cast on the hero.
    [Fact]
    public void RunesAreDrawnCastRepeatedAndChosen()
    {
        NewGame("Mage");
        Assert.True(GameData.Instance.MageRunes[0].isKnown);
        Assert.False(GameData.Instance.MageRunes[1].isKnown);
        Place(7, 9);
        Actor rat = Rat(8, 9, 100f);
        float mana = Hero.statistics.mana.Current;

        // Flame: the stroke 1-5 on the compass, released.
        Draw(1, 5);
        Assert.True(Main.SpellPrecasted);
        Assert.Equal(SpellNames.Flame, Main.myActiveRune.Name);
        Assert.True(ELVAVEL_UI.instance.SpellCursor[0].activeSelf);
        Assert.Contains("Flame  precasted", Log());
        Mouse(8, 9);
        Run("press Action");
        // The rune's spark acts on its own turn: the hero waits for it.
        Run("wait 0.7");
        for (int i = 0; i < 3 && Main.SpellPrecasted; i++) Press("Take");
        Assert.False(Main.SpellPrecasted);
        Assert.Equal(mana - 5, Hero.statistics.mana.Current);
        Assert.True(rat.statistics.health.Current < 100f, Log());

        // A new rune: the choice offers the next rune of each school; the first button takes Fire Ball.
        Run("call ELVAVEL_UI.ShowRuneChoice");
        Assert.Contains("[RuneChoice]", Run("show"));
        Run("call UIChooseRune.ChooseRuneNum 1");
        Assert.True(GameData.Instance.MageRunes[1].isKnown);
        Assert.DoesNotContain("[RuneChoice]", Run("show"));

        // Fire Ball, cast on a rat across the room with the right button.
        Remove(rat);
        rat = Rat(10, 9, 100f);
        Hero.statistics.mana.Set(Hero.statistics.mana.Max, Hero.statistics.mana.Max);
        Draw(1, 5, 6);
        Assert.Equal(SpellNames.Fire_Ball, Main.myActiveRune.Name);
        Assert.True(ELVAVEL_UI.instance.SpellCursor[1].activeSelf);
        Mouse(10, 9);
        Run("press Ranged");
        Run("wait 1");
        Assert.False(Main.SpellPrecasted);
        Assert.Equal(Hero.statistics.mana.Max - 10, Hero.statistics.mana.Current);
        float ratLife = rat.statistics.health.Current;
        Assert.True(ratLife < 100f);

        // The repeat key casts the last spell again, at the rat where it now stands.
        Press("RepeatSpell");
        Assert.True(Main.SpellPrecasted);
        Assert.Equal(SpellNames.Fire_Ball, Main.myActiveRune.Name);
        Mouse((int)rat.GetPosition().x, (int)rat.GetPosition().y);
        Run("press Ranged");
        Run("wait 1");
        Assert.Equal(Hero.statistics.mana.Max - 20, Hero.statistics.mana.Current);
        Assert.True(rat.statistics.health.Current < ratLife);

        // A buff: the Protection Bubble (the second school's next rune), on the hero at once.
        Run("call ELVAVEL_UI.ShowRuneChoice");
        Run("call UIChooseRune.ChooseRuneNum 2");
        Assert.True(GameData.Instance.MageRunes[4].isKnown);
        Run("wait 2.1");
        Draw(3, 7);
        Assert.True(Main.ActiveHeroStats.ProtectionBubble);
        Assert.True(ELVAVEL_UI.instance.Buffs[(int)Buffs.Protection_Bubble].activeSelf);
        Assert.Contains("Spell Protection Bubble  Casted", Log());

        // The fixed stroke of Detect Monsters, cast at once, leaves no spell to aim.
        Run("wait 2.1");
        Hero.statistics.mana.Set(Hero.statistics.mana.Max, Hero.statistics.mana.Max);
        Draw(1, 4, 5, 6, 7, 8);
        Assert.Equal(Hero.statistics.mana.Max - 10, Hero.statistics.mana.Current);
        Assert.False(Main.SpellPrecasted);
    }

    // Resting and hunger: sleeping heals and costs food until a key wakes the hero; running lasts as many
    // turns as the hero's constitution, then wears off; below 250 food the hero grows weak, until he eats.
    [Fact]
    public void SleepingRunningHungerAndBuffsWearingOff()
    {
        NewGame();
        Place(2, 9);
        AI_Player player = Hero.GetComponent<AI_Player>();

        Hero.statistics.health.Set(10f, Hero.statistics.health.Max);
        float food = Hero.statistics.Nutrition.Current;
        Press("Nap");
        Assert.True(player.isSleeping);
        Assert.True(ELVAVEL_UI.instance.SleepIco.activeSelf);
        Run("wait 1");
        Assert.True(Hero.statistics.health.Current > 10f);
        Assert.True(Hero.statistics.Nutrition.Current < food);
        Press("MoveRight");
        Assert.False(player.isSleeping);
        Assert.False(ELVAVEL_UI.instance.SleepIco.activeSelf);

        // Running: a buff of constitution turns.
        Press("Run");
        Assert.True(player.isRunning);
        Buff running = ELVAVEL_UI.instance.Buffs[(int)Buffs.Running].GetComponent<Buff>();
        Assert.True(running.isOn);
        int turns = running.duration;
        Assert.Equal((int)Hero.GetTotalStatistics().Constitution.Current, turns);
        food = Hero.statistics.Nutrition.Current;
        int start = Main.ActiveHeroStats.NumTurn;
        for (int i = 0; i < 4 * turns && running.isOn; i++) Press(i % 2 == 0 ? "MoveRight" : "MoveLeft");
        Assert.Equal(turns, Main.ActiveHeroStats.NumTurn - start);
        Assert.True(Hero.statistics.Nutrition.Current < food);
        Assert.False(player.isRunning);
        Assert.False(running.gameObject.activeSelf);
        Assert.False(ELVAVEL_UI.instance.RunIco.activeSelf);

        // Hunger: below 250 the Weak buff and its penalty; bread, dragged onto the eat zone, ends it.
        Hero.statistics.Nutrition.Set(250.1f, Hero.statistics.Nutrition.Max);
        Press("MoveLeft");
        Press("MoveRight");
        Assert.True(Hero.statistics.Nutrition.Current < 250f);
        Assert.True(ELVAVEL_UI.instance.Buffs[(int)Buffs.Weak].activeSelf);
        Assert.Equal(20f, Main.hungryPenalty);
        Assert.Contains("You are hungry", Log());
        Item bread = Take("Bread")[0];
        Press("Inventory");
        Assert.Equal(GameState.Inventory, Main.MyState);
        Run("drag " + Holder(UIInventory.instance.Consummables, bread).name + " EatZone");
        Assert.True(Hero.statistics.Nutrition.Current > 250f);
        Press("Menu");
        Press("Take");
        Assert.False(ELVAVEL_UI.instance.Buffs[(int)Buffs.Weak].activeSelf);
    }

    // Experience: a rat worth 150 XP, killed with the sword, raises the hero to level 2 (life and mana grow,
    // a skill point is offered and spent on the skills page); the sword's hits raise the one-handed skill.
    [Fact]
    public void ExperienceLevelAndSkillsRise()
    {
        NewGame();
        Place(7, 9);
        Give("Short Sword", "MainHand");
        Main.ActiveHeroStats.Melee1HXP = Main.SkillLevelXPBoard[1] - 1;
        float maxLife = Hero.statistics.health.Max;
        Actor rat = Rat(8, 9, 1f);
        rat.statistics.experienceYield.Set(150f, 150f);
        for (int i = 0; i < 10 && rat != null; i++) Press("MoveRight");
        Run("wait 1");
        Assert.True(rat == null);

        Assert.Equal(2, Hero.experienceSystem.level);
        Assert.True(Hero.statistics.health.Max > maxLife);
        string shown = Run("show");
        Assert.Contains("Level: Lvl 2", shown);
        Assert.Contains("Level up!", Log());
        Assert.Equal(SkillLevel.Novice, Main.ActiveHeroStats.Melee1H);
        Assert.Contains("Specialization Skill Melee1H raised at Novice", Log());

        // The skill point: the alert shows; the skills page spends it on accuracy.
        Assert.Equal(1, Main.skillPointsRemain);
        Assert.NotNull(GameObject.Find("SkillAlert"));
        Press("Skills");
        Assert.Equal(GameState.Inventory, Main.MyState);
        Run("call UIInventory.PlusSkillChoice 9");
        Run("call UIInventory.ValidateSkillChoice");
        Assert.Equal(1, Main.ActiveHeroStats.SkillAccImprove);
        Assert.Equal(0, Main.skillPointsRemain);
        Press("Menu");
        Assert.Equal(GameState.Crawler, Main.MyState);
    }

    // The map and the zoom: the map key shows the minimap of the explored cells and hides it again; a click
    // on it sends the hero there; the zoom keys change the camera's size.
    [Fact]
    public void MapAndZoom()
    {
        NewGame();
        Press("Map");
        Assert.True(Main.MapOn);
        Assert.True(ELVAVEL_UI.instance.MyMap.activeSelf);
        Assert.NotNull(ELVAVEL_UI.instance.MiniMap.sprite);
        Assert.Equal(64, ELVAVEL_UI.instance.MiniMap.sprite.texture.width);

        // A click on the minimap at cell 3,9 (5 units a cell, the 64 cells centred; the minimap sits at the
        // screen's origin): the hero walks there.
        int x = 3, y = 9;
        float px = (x - 1 + (64 - Framework.map.width) / 2) * 5 - 160 + 2, py = (y + 1 + (64 - Framework.map.height) / 2) * 5 - 160 + 2;
        var click = new UnityEngine.EventSystems.PointerEventData(null) { pressPosition = new Vector2(px, py) };
        ELVAVEL_UI.instance.MiniMap.GetComponent<ClickMiniMap>().OnPointerClick(click);
        Run("wait 2");
        Assert.Equal(new Vector2(x, y), At);

        Press("Map");
        Assert.False(Main.MapOn);
        Assert.False(ELVAVEL_UI.instance.MyMap.activeSelf);

        Assert.Equal(7f, Camera.main.orthographicSize);
        Press("ZoomIn");
        Assert.Equal(6f, Camera.main.orthographicSize);
        Press("ZoomOut");
        Press("ZoomOut");
        Assert.Equal(8f, Camera.main.orthographicSize);
        Assert.Equal(8, Main.myZoom);
    }

    // The tutorial: the training level made by hand with the rookie in the tutorial's slot, the captain
    // who speaks (and saves that slot) and goes, and the panel of the controls.
    [Fact]
    public void TutorialCaptainAndPanels()
    {
        Boot();
        Run("call UIStart.ChoiceTutorial");
        Run("wait 1");
        Assert.Equal("CrawlerTraining", Scene);
        Assert.True(Main.isTutorial);
        Assert.Equal(7, Main.SlotChoice);
        Assert.Equal("Rookie Knight", Main.ActiveHeroStats.Name);
        Assert.True(GameData.Instance.WarriorRunes[0].isKnown);
        Assert.True(Main.MyknownSpells[0]);
        Assert.Equal("CrawlerTraining", Framework.map.name);
        Assert.Equal(new Vector2(2, 3), At);
        Assert.Equal('K', Cell(5, 3));

        Press("MoveDown");
        Assert.Contains("Text: " + Main.InfoPanels[2].Split('\n')[0], Run("show"));
        Press("Take");

        Press("MoveRight");
        Press("MoveRight");
        Press("MoveRight");
        Assert.Equal(new Vector2(4, 3), At);
        Assert.Contains("[CaptainPanel]", Run("show"));
        Assert.Contains("Text: " + Main.InfoCaptain[0].Split('\n')[0], Run("show"));
        Assert.Equal(1, Main.InfoCaptainNumi);
        Assert.True(File.Exists(Path.Combine(folder, "Slot7", "CrawlerTraining.txt")));
        Press("Take");
        Assert.Equal(GameState.Crawler, Main.MyState);
        Assert.Null(Framework.map.GetNodeAt(5, 3).miscellaneous);
        Press("MoveRight");
        Assert.Equal(new Vector2(5, 3), At);
    }

    // A waiting captain: the second one asks for a sword and a shield, and stays, until both hands hold
    // what the racks of his room drop when touched; then he speaks of the bookcase behind him and goes.
    [Fact]
    public void TutorialCaptainWaitsForBothHands()
    {
        Boot();
        Run("call UIStart.ChoiceTutorial");
        Run("wait 1");
        Place(10, 3);
        Press("MoveRight");
        Assert.Contains("Text: " + Main.InfoCaptain[18].Split('\n')[0], Run("show"));
        Press("Take");
        Assert.Equal('K', Cell(11, 3));

        foreach ((int x, string slot) in new[] { (7, "MainHand"), (9, "OffHand") })
        {
            Place(x, 3);
            Press("MoveUp");
            Press("MoveUp");
            Press("Take");
            Press("Inventory");
            Item item = Hero.inventory.items.Last();
            Run("drag " + Holder(UIInventory.instance.BaseInventory, item).name + " " + slot);
            Press("Inventory");
        }
        Assert.Equal("Short Sword", Hero.inventory.mainHand.Name);
        Assert.Equal("Round Shield", Hero.inventory.offHand.Name);

        Place(10, 3);
        Press("MoveRight");
        Assert.Contains("Text: " + Main.InfoCaptain[1].Split('\n')[0], Run("show"));
        Assert.Equal(2, Main.InfoCaptainNumi);
        Press("Take");
        Assert.Null(Framework.map.GetNodeAt(11, 3).miscellaneous);
    }

    // Points the mouse at a map cell, through the camera as the screen shows it.
    void Mouse(int x, int y)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0f));
        Run("mouse " + screen.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + screen.y.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    // A stroke on the rune compass, through the runes' pointer events, then the mouse released.
    void Draw(params int[] runes)
    {
        Run("call DrawLine.StartDraw " + runes[0]);
        foreach (int rune in runes.Skip(1)) Run("call DrawLine.SwitchDraw " + rune);
        Run("click");
    }

    // An item made on the hero's cell, picked up (the Take button), then dragged from the bag onto its
    // equipment slot in the inventory.
    Item Give(string name, string slot)
    {
        Item item = Take(name)[0];
        Assert.Contains(item, Hero.inventory.items);
        Press("Inventory");
        Run("drag " + Holder(UIInventory.instance.BaseInventory, item).name + " " + slot);
        Press("Inventory");
        Assert.Equal(GameState.Crawler, Main.MyState);
        return item;
    }

    // The inventory slot that shows an item.
    static InventorySlot Holder(InventorySlot[] slots, Item item) =>
        slots.First(s => s.item != null && s.item.GetComponent<DragWHandler>().myItem == item);

    // A monster taken off the map: with no health left, the turn system takes it away at its next turn
    // (the hero waits a turn for it).
    void Remove(Actor actor)
    {
        if (actor == null || !Framework.map.registeredActorsRef.ContainsValue(actor)) return;
        actor.statistics.health.Set(0f, actor.statistics.health.Max);
        Press("Take");
        Assert.False(Framework.map.registeredActorsRef.ContainsValue(actor));
    }
}
