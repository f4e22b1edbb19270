using System.Collections.Generic;
using System.Linq;
using Elvavel;
using TELNODOR;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs of the items, the inventory and the vendors, each in a game started from the menu and played
/// by typed commands through the Player's crawler scene (`drag FROM TO` is the mouse's drag and drop).
/// </summary>
public class ItemTests : GameSession
{
    // Picking up: an item goes to the first free bag slot, a potion to the consumables, gold to the purse
    // (never the bag); with all twenty bag slots full, a new item stays on the floor.
    [Fact]
    public void PickingUpItemsGoldAndAFullBag()
    {
        NewGame();
        Place(3, 9);
        Item[] got = Take("Short Sword", "Potion Health", "Gold");
        string shown = Run("show");
        Assert.Contains("Bag1: Short Sword?", shown);
        Assert.Contains("Consumable1: " + Main.potionDico["Health Potion"] + " potion x1", shown);
        Assert.Contains("Picked up item: Short Sword!", Log());
        Assert.Contains(got[0], Hero.inventory.items);
        Assert.True(Hero.statistics.Gold.Current >= 5);
        Assert.Contains("Gold: " + (int)Hero.statistics.Gold.Current, shown);
        Assert.Equal(0, Framework.map.GetNodeAt(3, 9).GetItemCount());

        Take(Enumerable.Repeat("Dagger", 19).ToArray());
        Assert.Contains("Bag20: Dagger?", Run("show"));
        Assert.True(Main.InventoryFull);
        Item axe = Take("Wood Axe")[0];
        Assert.Contains("Inventory Full!", Log());
        Assert.DoesNotContain(axe, Hero.inventory.items);
        Assert.Equal(axe, Framework.map.GetNodeAt(3, 9).GetItem());
    }

    // A chest bumped into breaks open and drops one to three real items (its placeholders turned into
    // items at once), which the hero takes from the open chest; each random placeholder makes one item of
    // its kind.
    [Fact]
    public void ChestLootAndRandomPlaceholders()
    {
        NewGame();
        Place(7, 4);
        Press("MoveRight");
        MapNode chest = Framework.map.GetNodeAt(8, 4);
        Assert.Equal("Chest Open", chest.miscellaneous.name);
        Assert.InRange(chest.GetItemCount(), 1, 3);
        Assert.DoesNotContain(chest.items, i => i.name.ToLower().Contains("random"));
        Assert.Equal('!', Cell(8, 4));
        List<Item> loot = chest.items.ToList();
        Press("MoveRight");
        foreach (Item i in loot) Press("Take");
        Assert.Equal(0, chest.GetItemCount());
        // A stackable item joins the stack of its name.
        Assert.All(loot, i => Assert.True(Hero.inventory.items.Exists(h => h.Name == i.Name) || i.myType == Item.EquipmentType.Basic));

        foreach (string p in new[] { "Potion Random", "Scroll random", "Food Random", "Key Random", "Weapon Random", "Armor Random", "Jewel Random" })
            Framework.CreateMapObject<MapObject>(MapObject.ObjectType.Item, p, 8, 5);
        Run("frames 2");
        Assert.Equal(new[] { "Potion", "Scroll", "Food", "Key", "Weapon", "Armor", "Jewel" }.OrderBy(t => t),
            Framework.map.GetNodeAt(8, 5).items.Select(i => i.myType.ToString()).OrderBy(t => t));
    }

    // Equipping by drag: a sword from the bag to the main hand, a shield to the off hand; a two-handed
    // sword is refused while the shield is held, taken once it is back in the bag; a cursed helmet
    // stays on the head.
    [Fact]
    public void EquippingAndUnequippingByDrag()
    {
        NewGame();
        Item[] got = Take("Short Sword", "Round Shield", "Broad Sword 2H", "Cap");
        foreach (Item i in got) i.isCursed = false;
        got[3].isCursed = true;
        Run("drag Bag1 MainHand");
        Assert.Same(got[0], Hero.inventory.mainHand);
        Assert.True(got[0].isIdentified);
        Run("drag Bag2 OffHand");
        Assert.Same(got[1], Hero.inventory.offHand);
        string shown = Run("show");
        Assert.Contains("MainHand: Short Sword", shown);
        Assert.Contains("OffHand: Round Shield", shown);

        Run("drag Bag3 MainHand");
        Assert.Contains("Remove your Shield first!", Log());
        Assert.Same(got[0], Hero.inventory.mainHand);
        Run("drag OffHand Bag2");
        Assert.Null(Hero.inventory.offHand);
        Run("drag Bag3 MainHand");
        Assert.Same(got[2], Hero.inventory.mainHand);
        Assert.Equal(Wielded.Melee2, Main.myActiveWeaponMelee);
        Assert.Contains("Bag3: Short Sword", Run("show"));
        Run("drag Bag2 OffHand");
        Assert.Contains("Remove your 2 Handed weapon first!", Log());
        Assert.Null(Hero.inventory.offHand);

        Run("drag Bag4 Head");
        Assert.Same(got[3], Hero.inventory.head);
        Run("drag Head Bag4");
        Assert.Same(got[3], Hero.inventory.head);
        Assert.Contains("Head: Cap", Run("show"));
    }

    // Moving: an item to an empty bag slot, then onto another (they swap); stacking: a second stack of the
    // same potion fills the first to 30 and keeps the rest, and once two are drunk from the first, the rest
    // joins it; dropping: an item dragged onto the drop zone lies on the floor.
    [Fact]
    public void MovingStackingAndDropping()
    {
        NewGame();
        Place(3, 9);
        Take("Short Sword", "Dagger");
        Run("drag Bag1 Bag5");
        Run("drag Bag2 Bag5");
        string shown = Run("show");
        Assert.Contains("Bag2: Short Sword", shown);
        Assert.Contains("Bag5: Dagger", shown);
        Assert.DoesNotContain("Bag1:", shown);

        Lay("Potion Health").usageCount = 25;
        Press("Take");
        Lay("Potion Health").usageCount = 6;
        Press("Take");
        shown = Run("show");
        Assert.Contains("Consumable1: " + Main.potionDico["Health Potion"] + " potion x30", shown);
        Assert.Contains("Consumable2: " + Main.potionDico["Health Potion"] + " potion x1", shown);
        Press("Inventory");
        Run("drag Consumable1 EatZone");
        Run("drag Consumable1 EatZone");
        Run("drag Consumable2 Consumable1");
        Run("wait 0.3");
        shown = Run("show");
        Assert.Contains("Consumable1: Health Potion x29", shown);
        Assert.DoesNotContain("Consumable2:", shown);
        Run("drag Consumable1 Consumable4");
        Assert.Contains("Consumable4: Health Potion x29", Run("show"));
        // A stack that makes exactly thirty joins it as well.
        Press("Inventory");
        Lay("Potion Health").usageCount = 2;
        Press("Take");
        Press("Inventory");
        Run("drag Consumable4 EatZone");
        Run("drag Consumable1 Consumable4");
        Run("wait 0.3");
        shown = Run("show");
        Assert.Contains("Consumable4: Health Potion x30", shown);
        Assert.DoesNotContain("Consumable1:", shown);

        Item dagger = Hero.inventory.items.First(i => i.Name == "Dagger");
        Run("drag Bag5 DropZone");
        Assert.DoesNotContain(dagger, Hero.inventory.items);
        Assert.DoesNotContain("Bag5:", Run("show"));
        Press("Menu");
        Press("MoveRight");
        Assert.Equal(dagger, Framework.map.GetNodeAt(3, 9).GetItem());
        Assert.Equal('!', Cell(3, 9));
    }

    // Drinking (each potion dragged onto the mouth does what its case says, and its kind becomes known),
    // eating (food feeds and heals).
    [Fact]
    public void EachPotionAndFoodDoesWhatItsCaseSays()
    {
        NewGame();
        var life = Hero.statistics.health;
        var mana = Hero.statistics.mana;
        void Drink(string potion, System.Action check)
        {
            Take(potion);
            Press("Inventory");
            Run("drag Consumable1 EatZone");
            check();
            Assert.DoesNotContain("Consumable1:", Run("show"));
            Press("Inventory");
        }
        life.Set(10f, life.Max);
        Drink("Potion Health", () => Assert.Equal(10f + 20 + 5, life.Current));
        Assert.True(Main.potionBool["Health Potion"]);
        mana.Set(0f, mana.Max);
        Drink("Potion Mana", () => Assert.Equal(20f, mana.Current));
        Hero.isOnFire = true;
        Drink("Potion Water", () => Assert.False(Hero.isOnFire));
        Drink("Potion Poison", () => Assert.True(Hero.isPoisoned && ELVAVEL_UI.instance.Buffs[(int)Buffs.Poisoned].activeSelf));
        Drink("Potion Cure", () => Assert.False(Hero.isPoisoned || ELVAVEL_UI.instance.Buffs[(int)Buffs.Poisoned].activeSelf));
        // Acid: its 10 and 5 a level taken off.
        float before = life.Current;
        Drink("Potion Acid", () => Assert.Equal(before - 10 - 5, life.Current));
        Assert.Contains("Acid ingested", Log());
        float strength = Hero.GetTotalStatistics().Strength.Current;
        Drink("Potion Strength", () => Assert.Equal(strength + 3, Hero.GetTotalStatistics().Strength.Current));
        Assert.True(ELVAVEL_UI.instance.Buffs[(int)Buffs.Strength].activeSelf);
        Drink("Potion Weakness", () => Assert.True(ELVAVEL_UI.instance.Buffs[(int)Buffs.Weakness].activeSelf));
        Assert.True(Main.potionBool.Values.All(known => known));

        Hero.statistics.Nutrition.Set(300f, Hero.statistics.Nutrition.Max);
        Drink("Bread", () => Assert.True(Hero.statistics.Nutrition.Current > 300f));
        life.Set(10f, life.Max);
        Take("Heart");
        Assert.Equal(20f, life.Current);
    }

    // Reading: each scroll dragged onto the mouth does what its case says, on the sword in hand and the
    // wand: curse, uncurse, enchant, recharge, identify (the next item put on the eye is known at once),
    // teleport, destroy; the fireball waits for its target.
    [Fact]
    public void EachScrollDoesWhatItsCaseSays()
    {
        NewGame();
        Place(3, 9);
        Item sword = Take("Short Sword")[0], wand = Take("Magic Wand")[0];
        sword.isCursed = false;
        wand.isCursed = false;
        Run("drag Bag1 MainHand");
        Run("drag Bag2 Ranged");
        void Read(string scroll)
        {
            Take(scroll);
            Press("Inventory");
            Run("drag Consumable1 EatZone");
            Assert.DoesNotContain("Consumable1:", Run("show"));
            Assert.True(Main.scrollBool[scroll]);
            Press("Inventory");
        }
        float attack = sword.statistics.attack.Enchantment;
        Read("Scroll Curse");
        Assert.True(sword.isCursed);
        Assert.Equal(attack - 1, sword.statistics.attack.Enchantment);
        Read("Scroll Uncurse");
        Assert.False(sword.isCursed);
        Read("Scroll Enchantment");
        Assert.Equal(attack + 1, sword.statistics.attack.Enchantment);
        Assert.Contains("Short Sword is now Enchanted +" + (attack + 1), Log());
        Read("Scroll Recharge");
        Assert.Equal(30, wand.usageCount);

        Read("Scroll Identification");
        Item dagger = Take("Dagger")[0];
        Press("Inventory");
        Run("drag Bag1 ExamineZone");
        Assert.True(dagger.isIdentified);
        Assert.Contains("Dagger identified!", Log());
        Press("Inventory");

        Read("Scroll Teleport");
        Run("wait 1");
        Assert.True(Vector2.Distance(new Vector2(3, 9), Hero.GetPosition()) > 10);
        Read("Scroll Destruction");
        Assert.Null(Hero.inventory.mainHand);
        Assert.DoesNotContain("MainHand:", Run("show"));
        Read("Scroll Fireball");
        Assert.True(Main.SpellPrecasted);
        Assert.Equal(SpellNames.Fire_Ball, Main.myActiveRune.Name);
    }

    // Examining: an unknown sword put on the eye is studied turn after turn (the hero waits meanwhile),
    // its turns left shown, until it is identified.
    [Fact]
    public void ExaminingAnUnknownItemOverTurns()
    {
        NewGame();
        Item sword = Take("Long Sword")[0];
        Press("Inventory");
        Run("drag Bag1 ExamineZone");
        Assert.True(Main.isExamining);
        int turns = (int)ELVAVEL_UI.instance.ExamineTurnLeft;
        Press("Inventory");
        int start = Main.ActiveHeroStats.NumTurn;
        Press("Take");
        Assert.Contains("ExamineTurns: " + (turns - 1), Run("show"));
        for (int i = 0; i < turns && !sword.isIdentified; i++) Press("Take");
        Assert.Equal(turns, Main.ActiveHeroStats.NumTurn - start);
        Assert.True(sword.isIdentified);
        Assert.Contains("Long Sword identified!", Log());
        Assert.Contains("Bag1: Long Sword", Run("show"));
    }

    // Uncursing: a cursed cap stays on the head until the altar, bumped into, opens the inventory in its
    // mode (its zone shown): the cap dragged onto its zone is uncursed, the altar goes out, and the cap comes off.
    [Fact]
    public void UncursingAtAnAltar()
    {
        NewGame();
        Item cap = Take("Cap")[0];
        cap.isCursed = true;
        Run("drag Bag1 Head");
        Run("drag Head Bag1");
        Assert.Same(cap, Hero.inventory.head);
        Place(7, 2);
        Press("MoveRight");
        Assert.True(Main.AltarUncursing);
        Assert.True(ELVAVEL_UI.instance.UncurseZone.activeSelf);
        Assert.Equal(new Vector2(8, 2), Main.AltarPos);
        Run("drag Head UncurseZone");
        Assert.False(cap.isCursed);
        Assert.Contains("Cap uncursed!!", Log());
        Assert.Equal("AltarOff", Framework.map.GetNodeAt(8, 2).miscellaneous.name);
        Run("drag Head Bag1");
        Assert.Null(Hero.inventory.head);
        Assert.Contains("Bag1: Cap", Run("show"));
    }

    // Shortcuts: a potion, a scroll, food, a rune and a second potion dragged onto the five shortcuts;
    // their keys drink, read, eat, cast and drink, and an emptied stack leaves its shortcut.
    [Fact]
    public void BindingAndUsingTheFiveShortcuts()
    {
        NewGame();
        Place(3, 9);
        Lay("Potion Health").usageCount = 2;
        Press("Take");
        Take("Scroll Teleport", "Bread", "Potion Mana");
        Press("Inventory");
        Run("drag Consumable1 Shortcut1");
        Run("drag Consumable2 Shortcut2");
        Run("drag Consumable3 Shortcut3");
        Run("call UIInventory.ShowRUNES");
        Run("drag Rune1 Shortcut4");
        Run("drag Consumable4 Shortcut5");
        string shown = Run("show");
        Assert.Contains("Shortcut1: " + Main.potionDico["Health Potion"] + " potion", shown);
        Assert.Contains("Count1: 2", shown);
        Assert.Contains("Shortcut3: Bread", shown);
        Assert.Equal(ShortcutType.rune, Main.myShortcutType[3]);
        Press("Inventory");

        Hero.statistics.health.Set(10f, Hero.statistics.health.Max);
        Press("Shortcut1");
        Assert.Equal(35f, Hero.statistics.health.Current);
        Assert.Contains("Count1: 1", Run("show"));
        Hero.statistics.Nutrition.Set(300f, Hero.statistics.Nutrition.Max);
        Press("Shortcut3");
        Assert.True(Hero.statistics.Nutrition.Current > 300f);
        Hero.statistics.mana.Set(0f, Hero.statistics.mana.Max);
        Press("Shortcut5");
        Assert.Equal(20f, Hero.statistics.mana.Current);
        Press("Shortcut1");
        Assert.Equal(ShortcutType.empty, Main.myShortcutType[0]);
        Assert.DoesNotContain("Shortcut1:", Run("show"));
        Press("Shortcut4");
        Assert.Contains(GameData.Instance.WarriorRunes[0].Name.ToString().Replace("_", " "), Log());
        Press("Shortcut2");
        Run("wait 1");
        Assert.True(Vector2.Distance(new Vector2(3, 9), Hero.GetPosition()) > 10);
    }

    // Skill points: a staff that needs more intelligence than the warrior has can't be wielded; a level
    // gained gives a point, put on the skills page into the intelligence requirement (taken back and put
    // again), and the staff can be wielded.
    [Fact]
    public void SpendingSkillPoints()
    {
        NewGame();
        Place(7, 9);
        Item staff = Take("Bone Staff")[0];
        staff.isCursed = false;
        Run("drag Bag1 MainHand");
        Assert.Null(Hero.inventory.mainHand);
        Actor rat = Rat(8, 9, 1f);
        rat.statistics.experienceYield.Set(150f, 150f);
        for (int i = 0; i < 20 && rat != null; i++) Press("MoveRight");
        Run("wait 1");
        Assert.Equal(2, Hero.experienceSystem.level);

        Press("Skills");
        Assert.Contains("PointsLeft: 1", Run("show"));
        Run("call UIInventory.PlusSkillChoice 3");
        Assert.Contains("PointsLeft: 0", Run("show"));
        Run("call UIInventory.MinusSkillChoice 3");
        Run("call UIInventory.PlusSkillChoice 3");
        Run("call UIInventory.ValidateSkillChoice");
        string shown = Run("show");
        Assert.Contains("Skill3: 1", shown);
        Assert.Contains("PointsLeft: 0", shown);
        Assert.Equal(1, Main.ActiveHeroStats.SkillIntReduce);
        Run("drag Bag1 MainHand");
        Assert.Same(staff, Hero.inventory.mainHand);
    }

    // The bestiary: a monster's card (as a rat's loot drops it) picked up adds the rat to the bestiary,
    // whose page shows its card.
    [Fact]
    public void BestiaryCards()
    {
        NewGame();
        UseMobCard card = (UseMobCard)Lay("MobCard");
        card.cardID = 1;
        card.cardName = "Giant Rat";
        Press("Take");
        Assert.Contains("You added Giant Rat to the Bestiary", Log());
        Assert.True(Main.MobsID[0]);
        Press("Bestiary");
        Assert.True(GameObject.Find("Card1") != null);
        Assert.Null(GameObject.Find("Card2"));
        Run("call UIInventory.ShowBestiary 1");
        string shown = Run("show");
        Assert.Contains("MobName: Giant Rat", shown);
        Assert.Contains("DungeonName: Royal Crypt", shown);
    }

    // The vendor, bumped into, opens the inventory in selling mode (closed with the menu key): it buys a
    // sword (the price asked, then agreed) and refuses a key; the werewolf identifies a potion for 20
    // gold, once the hero has them.
    [Fact]
    public void SellingToTheVendorAndPayingTheWerewolf()
    {
        NewGame();
        Place(1, 3);
        Item sword = Take("Short Sword")[0];
        Take("Copper Key", "Potion Mana");
        Press("MoveRight");
        Assert.Contains("[VendorPanel]", Run("show"));
        Press("Take");
        Assert.Equal(GameState.Inventory, Main.MyState);
        Assert.True(Main.isSelling);
        Assert.True(ELVAVEL_UI.instance.VendorZone.activeSelf);
        Assert.Contains("Text: " + Main.InfoVendor[1], Run("show"));
        Run("drag Consumable1 SellZone");
        Assert.Contains("Text: " + Main.InfoVendor[8], Run("show"));
        Run("drag Bag1 SellZone");
        int price = (10 + sword.Level * 5 + (int)sword.myRarity * 20 + (int)sword.myParticularity * 20) / 2;
        Assert.Contains("Text: " + Main.InfoVendor[2] + price + Main.InfoVendor[3], Run("show"));
        Assert.True(UIInventory.instance.VendorQuestion.activeSelf);
        Run("call UIInventory.SellItemYES");
        Assert.Equal(price, (int)Hero.statistics.Gold.Current);
        Assert.Contains("Short Sword sold.", Log());
        Assert.DoesNotContain(sword, Hero.inventory.items);
        Assert.DoesNotContain("Bag1:", Run("show"));
        Press("Menu");
        Assert.Equal(GameState.Crawler, Main.MyState);
        Assert.False(Main.isSelling);

        Place(1, 2);
        Hero.statistics.Gold.Set(15f, 25f);
        Press("MoveRight");
        Assert.Contains("Text: " + Main.InfoWerewolf[0].Split('\n')[0], Run("show"));
        Press("Take");
        Assert.True(Main.isIdentifying);
        Assert.True(ELVAVEL_UI.instance.IdentifyZone.activeSelf);
        Run("drag Consumable2 IdentifyZone");
        Assert.Contains("Text: " + Main.InfoWerewolf[2] + 20 + Main.InfoWerewolf[4], Run("show"));
        Run("call UIInventory.IDItemYES");
        Assert.Contains("Text: " + Main.InfoWerewolf[5], Run("show"));
        Assert.Equal(15, (int)Hero.statistics.Gold.Current);
        Hero.statistics.Gold.Set(25f, 25f);
        Run("drag Consumable2 IdentifyZone");
        Run("call UIInventory.IDItemYES");
        Assert.Equal(5, (int)Hero.statistics.Gold.Current);
        Assert.True(Main.potionBool["Mana Potion"]);
        Assert.Contains("Consumable2: Mana Potion", Run("show"));
        Run("drag Consumable2 IdentifyZone");
        Assert.Contains("Text: " + Main.InfoWerewolf[3], Run("show"));
    }

    // The pedestal: too dear while the purse is light; with gold, its offer is shown, bought for its
    // price, and left on the emptied pedestal, where the hero picks it up.
    [Fact]
    public void BuyingAtAPedestal()
    {
        NewGame();
        Place(15, 4);
        Press("Take");
        Assert.Equal('$', Cell(16, 4));
        Item offer = Framework.map.GetNodeAt(16, 4).GetItem();
        int price = Framework.map.GetNodeAt(16, 4).miscellaneous.GoldToGet;
        Assert.True(price > 0);
        Press("MoveRight");
        Assert.Contains("Not enough gold!", Log());
        Lay("Gold").statistics.Gold.Set(500f, 500f);
        Press("Take");
        Press("MoveRight");
        string shown = Run("show");
        Assert.Contains("Price: " + price, shown);
        Assert.Contains("[BuyPanel]", shown);
        Assert.Contains(offer.Name, shown);
        Run("call UIInventory.BuyItemYes");
        Assert.Equal(500 - price, (int)Hero.statistics.Gold.Current);
        Assert.Equal("Pedestal Empty", Framework.map.GetNodeAt(16, 4).miscellaneous.name);
        Assert.Equal('!', Cell(16, 4));
        Press("MoveRight");
        Press("Take");
        Assert.Same(offer, Hero.inventory.items.Single());
        Assert.True(offer.fromShop && !offer.isCursed);
        Assert.Contains("Bag1: " + offer.Name, Run("show"));
    }

    // A sacred seed, taken, opens a teleport towards the next zone on the hero's cell; the vendor won't buy
    // the seed and it can't be dropped; the teleport leads to the first level of the second zone.
    [Fact]
    public void ASeedOpensTheWayToTheNextZoneAndIsKept()
    {
        NewGame();
        Place(1, 3);
        Item seed = Take("Sacred Seed 1")[0];
        Assert.Contains("You activated a teleport towards the next Zone!", Log());
        Assert.Equal("Teleport7", Framework.map.GetNodeAt(1, 3).generalObj.name);
        Press("MoveRight");
        Press("Take");
        Run("drag Consumable1 SellZone");
        Assert.Contains("Text: " + Main.InfoVendor[6], Run("show"));
        Press("Menu");
        Press("Inventory");
        Run("drag Consumable1 DropZone");
        Press("Inventory");
        Assert.Contains(seed, Hero.inventory.items);
        Assert.Contains("Consumable1: Sacred Seed", Run("show"));
        Run("press Take");
        Run("wait 2.5");
        Assert.Equal("Level7", Framework.map.name);
    }

    // A named dragon, killed, is named without an article; its runic crystal, taken, offers the choice of
    // a new rune, and the rune chosen is learned.
    [Fact]
    public void ANamedDragonsCrystalTeachesARune()
    {
        NewGame();
        Place(7, 9);
        Actor dragon = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Zone1-Firnen", 8, 9);
        Run("frames 2");
        dragon.statistics.health.Set(1f, 1f);
        dragon.statistics.evasionChance.Set(-1f, -1f);
        dragon.statistics.defenseSkill.Set(0f, 0f);
        for (int i = 0; i < 30 && dragon != null; i++) Press("MoveRight");
        Run("wait 1");
        Assert.Contains("Hero has killed Firnen!!!", Log());
        Press("MoveRight");
        // The dragon's bestiary card may lie there too.
        for (int i = 0; i < 2 && !Log().Contains("You found a new Rune Spell!"); i++) Press("Take");
        string choice = Run("show");
        Assert.Contains("[RuneChoice]", choice);
        Assert.Contains("School1: WarriorJustice2", choice);
        Run("call UIChooseRune.ChooseRuneNum 1");
        Assert.True(GameData.Instance.WarriorRunes[1].isKnown);
    }
}
