using System;
using System.Collections.Generic;
using System.Reflection;
using Elvavel;
using TELNODOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules that the in-game screen (ELVAVEL_UI) carries, reached through the scripts that call it.
public class ElvavelUiTests : TestFolder
{
    // A buff's icon counts down on the hero's turns (Actor.OnTurnEnd) and, at its end, undoes what
    // the spell gave and hides itself.
    [Fact]
    public void BuffSetUpEndsOnTheHerosTurnsAndUndoesItsEffect()
    {
        ELVAVEL_UI ui = Scene();
        Actor hero = Hero();

        // What PrecastSpell does for Divine Armor.
        hero.statistics.defense.SetBuff(7f);
        ui.SetUpBuff(Buffs.Divine_Armor, 2f, 7f);
        Buff icon = ui.Buffs[(int)Buffs.Divine_Armor].GetComponent<Buff>();
        Assert.True(icon.gameObject.activeSelf);
        Assert.True(icon.isOn);
        Assert.Equal(2, icon.duration);

        hero.OnTurnEnd();
        Assert.Equal(1, icon.duration);
        Assert.Equal(7f, hero.statistics.defense.Buff);

        hero.OnTurnEnd();
        Assert.False(icon.gameObject.activeSelf);
        Assert.False(icon.isOn);
        Assert.Equal(0f, hero.statistics.defense.Buff);
        Assert.Empty(Engine.Exceptions);
    }

    // Below 250 nutrition (hunger on) the redraw weakens the hero's attack by 20% with the Weak
    // buff; once he has eaten, his next turn ends it.
    [Fact]
    public void HungerWeakensTheHeroUntilHeHasEaten()
    {
        ELVAVEL_UI ui = Scene();
        Actor hero = Hero();
        hero.statistics.attack.Set(10f, 10f);
        hero.statistics.Nutrition.Set(200f, 1000f);

        ui.UpdateUI();
        Assert.True(ui.Buffs[(int)Buffs.Weak].GetComponent<Buff>().isOn);
        Assert.Equal(20f, Main.hungryPenalty);
        Assert.Equal(8f, hero.GetTotalStatistics().attack.Current);

        // What FoodItem.OnUse does.
        hero.statistics.Nutrition.Modify(500f);
        hero.OnTurnEnd();
        Assert.False(ui.Buffs[(int)Buffs.Weak].activeSelf);
        Assert.Equal(0f, Main.hungryPenalty);
        Assert.Equal(10f, hero.GetTotalStatistics().attack.Current);
        Assert.Empty(Engine.Exceptions);
    }

    // Drawing through runes 1, 4 and 5 (back over the first rune is skipped) gives the pattern
    // "1-4-5-" that PrecastSpell compares with the runes' CastString, and lights their flames.
    [Fact]
    public void DrawnRunesGiveTheCastPattern()
    {
        ELVAVEL_UI ui = Scene();
        Hero();
        Canvas canvas = new GameObject("Canvas").AddComponent<Canvas>();
        GameObject compass = new GameObject("Compass", typeof(RectTransform));
        compass.transform.SetParent(canvas.transform);
        DrawLine draw = compass.AddComponent<DrawLine>();
        Blank(draw);
        Get<GameObject>(draw, "MySound").AddComponent<AudioSource>();
        Engine.Step(0.02f);

        draw.StartDraw(1);
        draw.SwitchDraw(4);
        draw.SwitchDraw(5);
        draw.SwitchDraw(1);

        Assert.Equal("1-4-5-", ui.ActivatedRunes);
        Assert.True(ui.RunesFlames[0].activeSelf);
        Assert.True(ui.RunesFlames[3].activeSelf);
        Assert.True(ui.RunesFlames[4].activeSelf);
        Assert.False(ui.RunesFlames[1].activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // A save writes the buffs that are on, with their turns left and power, in three parallel
    // lists; a stopped buff is not among them.
    [Fact]
    public void SaveWritesTheBuffsThatAreOn()
    {
        ELVAVEL_UI ui = Scene();
        Actor hero = Hero();
        ui.SetUpBuff(Buffs.Blockade, 5f, 3f);
        ui.SetUpBuff(Buffs.Haste, 4f, 10f);
        ui.SetUpBuff(Buffs.Larceny, 6f, 2f);
        ui.StopBuff(Buffs.Larceny);
        hero.OnTurnEnd();

        SaveGame.Slot(1);

        Assert.Equal(new List<int> { (int)Buffs.Blockade, (int)Buffs.Haste }, ES2.LoadList<int>(Slot("myBuffsList")));
        Assert.Equal(new List<int> { 4, 3 }, ES2.LoadList<int>(Slot("myBuffsDuration")));
        Assert.Equal(new List<int> { 3, 10 }, ES2.LoadList<int>(Slot("myBuffsPower")));
        Assert.Empty(Engine.Exceptions);
    }

    // The vendor's words, once closed, open the inventory in selling mode; closing the inventory
    // (the menu key) ends the mode and gives the crawl back.
    [Fact]
    public void VendorOpensTheInventoryToSellAndClosingItEndsTheMode()
    {
        ELVAVEL_UI ui = Scene();
        Hero();
        UIInventory inventory = Inactive<UIInventory>("UIInventory");
        UIInventory.instance = inventory;
        ShowInfoVendor vendor = Inactive<ShowInfoVendor>("Vendor");
        vendor.myPanelType = ShowInfoVendor.panelType.Vendor;
        ui.VendorPanel = vendor;

        ui.ShowMyInfoVendor(Main.InfoVendor[0]);
        Assert.Equal(GameState.Reading, Main.MyState);
        Assert.True(vendor.gameObject.activeSelf);

        vendor.ClosePanel();
        Assert.False(vendor.gameObject.activeSelf);
        Assert.True(ui.Inventory.activeSelf);
        Assert.True(ui.VendorZone.activeSelf);
        Assert.False(ui.IdentifyZone.activeSelf);
        Assert.Equal(GameState.Inventory, Main.MyState);

        ui.ToggleInventory();
        Assert.False(ui.Inventory.activeSelf);
        Assert.False(ui.VendorZone.activeSelf);
        Assert.False(Main.isSelling);
        Assert.Equal(GameState.Crawler, Main.MyState);
        Assert.Empty(Engine.Exceptions);
    }

    // The screen: ELVAVEL_UI with blank views, one icon a buff, and the Main state the paths read.
    static ELVAVEL_UI Scene()
    {
        Engine.Reset();
        Main.TSprite = new Dictionary<string, string>();
        foreach (string key in new[] { "food", "nofood", "effect", "magic", "levelup", "mana", "life", "bag" })
            Main.TSprite[key] = "<sprite>";
        Main.SkillLevelXPBoard = new int[] { 0, 40, 120, 240, 400, 600, 840, 1120, 1440, 1800, 2200, 2600 };
        Main.InfoVendor = new string[] { "Welcome.", "Let's do some business!", "", "", "", "", "", "", "" };
        Main.MyknownSpells = new bool[16];
        Main.MobsID = new bool[200];
        Main.FallenHeroes = new List<string>();
        Main.ActiveLevel = "Level1";
        Main.myShortcutType = new ShortcutType[5];
        Main.myShortcutID = new int[5];
        Main.myActiveRune = null;
        Main.MyState = GameState.Crawler;
        Main.SpellDown = false;
        Main.isSelling = Main.isIdentifying = Main.isUncursing = false;
        Main.hungryPenalty = 0f;
        Main.ActiveHero = null;
        Main.ActiveHeroStats = new GameObject("HeroStats").AddComponent<HeroStats>();
        Main.ActiveHeroStats.Init();

        ELVAVEL_UI ui = new GameObject("ELVAVEL_UI").AddComponent<ELVAVEL_UI>();
        ui.Buffs = new GameObject[Enum.GetValues(typeof(Buffs)).Length];
        for (int i = 0; i < ui.Buffs.Length; i++)
            ui.Buffs[i] = Inactive<Buff>("Buff" + (Buffs)i).gameObject;
        ui.messageBox = new GameObject("MessageLog").AddComponent<UI_MessageLog>();
        Blank(ui.messageBox);
        Blank(ui);
        return ui;
    }

    static Actor Hero()
    {
        Actor hero = new GameObject("Hero").AddComponent<Actor>();
        hero.isTheMainActor = true;
        hero.Name = "Hero";
        hero.statistics.health.Set(30f, 30f);
        hero.statistics.mana.Set(20f, 20f);
        hero.statistics.Nutrition.Set(1000f, 1000f);
        Main.ActiveHero = hero;
        return hero;
    }

    // A component on an inactive object (no Awake yet), its views blank.
    static T Inactive<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        T c = go.AddComponent<T>();
        Blank(c);
        return c;
    }

    // Gives each empty view field (public or [SerializeField]: GameObject, Sprite, a UI graphic,
    // RectTransform, or arrays of them, 60 long when empty) a blank object, as the scene would;
    // a blank GameObject starts hidden.
    static void Blank(Component c)
    {
        for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                if (f.FieldType.IsArray && IsView(f.FieldType.GetElementType()))
                {
                    Array a = (Array)f.GetValue(c);
                    if (a == null || a.Length == 0) a = Array.CreateInstance(f.FieldType.GetElementType(), 60);
                    for (int i = 0; i < a.Length; i++)
                        if (a.GetValue(i) == null) a.SetValue(View(f.FieldType.GetElementType(), f.Name + i), i);
                    f.SetValue(c, a);
                }
                else if (IsView(f.FieldType) && f.GetValue(c) == null)
                    f.SetValue(c, View(f.FieldType, f.Name));
            }
    }

    static bool IsView(Type t) =>
        t == typeof(GameObject) || t == typeof(Sprite) || t == typeof(RectTransform) || typeof(Graphic).IsAssignableFrom(t);

    static object View(Type t, string name)
    {
        if (t == typeof(Sprite)) return new Sprite();
        GameObject go = new GameObject(name);
        if (t != typeof(GameObject)) return go.AddComponent(t);
        // Panels, icons and flames start hidden.
        go.SetActive(false);
        return go;
    }

    static T Get<T>(object o, string field) =>
        (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
}
