// The game's scenes, built by the host as the engine would load them from their scene files: one short
// method a scene, which creates the objects with their real components and sets the references and array
// sizes that the scripts use. A view that is only shown, hidden or written to is a blank object.
// Engine.SceneBuilder calls Build with the name of the scene that a script loads.
using System;
using System.Collections.Generic;
using Elvavel;
using TELNODOR;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneParts;

namespace Player
{
	public static class Scenes
	{
		// The scene that the engine loads first: its GameData boots everything, then loads "MainMenu".
		public const string First = "Boot";

		// What a dropdown or an input field calls when the player changes it (its On Value Changed in the
		// inspector); sliders and toggles call their own onValueChanged.
		public static readonly Dictionary<Selectable, System.Action> OnChange = new Dictionary<Selectable, System.Action>();
		// The options that a dropdown lists, by index.
		public static readonly Dictionary<TMP_Dropdown, string[]> Options = new Dictionary<TMP_Dropdown, string[]>();

		public static void Build(string name)
		{
			foreach (Selectable s in new List<Selectable>(OnChange.Keys))
				if (s == null) OnChange.Remove(s);
			foreach (TMP_Dropdown d in new List<TMP_Dropdown>(Options.Keys))
				if (d == null) Options.Remove(d);
			switch (name)
			{
				case First: Boot(); break;
				case "MainMenu": MainMenu(); break;
				case EditorScene.Name: EditorScene.Build(); break;
				case "EndMenu": EndMenuScene.Build(); break;
				default: if (!CrawlerScenes.Build(name)) Debug.Log("Scene \"" + name + "\" is not built yet."); break;
			}
		}

		// GameData (with the five rune tables), the hero's stats, the Steam link and the sound device.
		static void Boot()
		{
			HeroStats heroStats = new GameObject("HeroStats").AddComponent<HeroStats>();
			UnityEngine.Object.DontDestroyOnLoad(new GameObject("AudioController").AddComponent<AudioController>());
			new GameObject("SteamStatsAndAchievements").AddComponent(typeof(GameData).Assembly.GetType("SteamStatsAndAchievements"));

			GameObject root = Root("GameData");
			GameData data = root.AddComponent<GameData>();
			Set(data, "myHero", heroStats);
			Set(data, "myHeroStats", heroStats);
			var tables = new List<Rune>[5];
			for (int i = 0; i < 5; i++) tables[i] = new List<Rune>();
			Transform runes = Child("Runes", root.transform).transform;
			foreach (string line in Resources.Load<TextAsset>("Data/Runes").text.Split('\n'))
			{
				if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
				string[] values = line.Split('|');
				Rune rune = Child(values[0], runes).AddComponent<Rune>();
				rune.Deserialize(line);
				rune.Range = Main.IntParseFast(values[15].Trim());
				rune.gameObject.name = rune.Name.ToString();
				tables[(int)rune.Name / 16].Add(rune);
			}
			data.WarriorRunes = tables[0].ToArray();
			data.ArcherRunes = tables[1].ToArray();
			data.PriestRunes = tables[2].ToArray();
			data.MageRunes = tables[3].ToArray();
			data.ThiefRunes = tables[4].ToArray();
			root.SetActive(true);
		}

		// The menu: UIStart and its panels (0 main, 1..3 hero creation, 4 new-game slots, 5 load slots,
		// 6 high scores, 7 settings, 8..9 intro).
		static void MainMenu()
		{
			GameObject canvas = Root("Canvas");
			canvas.AddComponent<Canvas>();
			UIStart start = canvas.AddComponent<UIStart>();
			Transform ct = canvas.transform;
			string[] names = { "Main", "Creation1", "Creation2", "Creation3", "NewGameSlots", "LoadSlots", "HighScores", "Settings", "Intro1", "Intro2" };
			var menus = new GameObject[names.Length];
			for (int i = 0; i < menus.Length; i++) menus[i] = Child(names[i], ct, i == 0);
			GameObject loader = Child("Loader", ct, false);
			Set(start, "menus", menus);
			TextMeshProUGUI version = Text("Version", ct);
			version.text = "v" + Main.numversionf.ToString(System.Globalization.CultureInfo.InvariantCulture);
			Set(start, "BackUI", new[] { Child("Title", ct), version.gameObject });
			Set(start, "numVersion", version);
			Set(start, "myConfirmations", new[] { Child("ConfirmOverwrite", ct, false), Child("ConfirmLoad", ct, false) });
			GameObject vetInfo = Popup("VeteranInfo", menus[0].transform);
			// The veteran button, or in its place the locked one, with their labels.
			TextMeshProUGUI veteranButton = Text("NewGameVeteran", menus[0].transform), locked = Text("VeteranLocked", menus[0].transform);
			veteranButton.text = "Veteran";
			locked.text = "Veteran (locked)";
			Set(start, "VeteranButtons", new[] { veteranButton.gameObject, locked.gameObject, vetInfo });
			Set(start, "veteran", Text("VeteranText", vetInfo.transform));
			Set(start, "introTXT", Text("Story", menus[9].transform));
			Set(start, "introTXT2", Text("Story2", menus[9].transform));
			Set(start, "Loader", loader);
			start.PersoFace = Sprites("Face", 10);

			Creation1(menus[1], start);
			Creation2(menus[2], start);
			Creation3(menus[3], menus[8], start, loader);
			for (int i = 1; i <= 6; i++)
			{
				UISlot slot = Child("Slot" + i, menus[4].transform).AddComponent<UISlot>();
				Set(slot, "myText", slot.gameObject.AddComponent<TextMeshProUGUI>());
				Set(slot, "myID", i);
				GameObject load = Child("Load" + i, menus[5].transform);
				load.AddComponent<UILoadSlot>();
				UISlot loadName = load.AddComponent<UISlot>();
				Set(loadName, "myText", load.AddComponent<TextMeshProUGUI>());
				Set(loadName, "myID", i);
			}
			HighScores(menus[6]);
			Settings(menus[7], start);
			canvas.SetActive(true);
		}

		// Page 1: gender, class, difficulty (or the veteran one), death and hunger, and the high-score rate.
		static void Creation1(GameObject panel, UIStart start)
		{
			UICreation1 c = panel.AddComponent<UICreation1>();
			Transform t = panel.transform;
			c.MyTitleTXT = Text("Title", t);
			c.MyInfoTXT = Text("Info", t);
			c.MyHighScoreMod = Text("HighScore", t);
			Set(c, "myUIStart", start);
			Set(c, "MySpriteFace", Child("Face", t).AddComponent<Image>());
			GameObject gender = Child("GenderChoice", t), classChoice = Child("ClassChoice", t), monsters = Child("MonstersChoice", t),
				death = Child("DeathChoice", t), hunger = Child("HungerChoice", t), veteran = Child("VeteranMonstersChoice", t, false);
			c.MyDropDown = new[]
			{
				Dropdown("Gender", gender.transform, c.UpdateGender, "Male", "Female"),
				Dropdown("Class", classChoice.transform, c.UpdateProfession, Enum.GetNames(typeof(typeClass))),
				Dropdown("Monsters", monsters.transform, c.UpdateMonsters, "Standard", "Tough", "Wimpy", "Nightmare"),
				Dropdown("Death", death.transform, c.UpdateDeath, "Permanent", "AutoSave"),
				Dropdown("Hunger", hunger.transform, c.UpdateHunger, "Hunger On", "Hunger Off"),
				Dropdown("VeteranMonsters", veteran.transform, c.UpdateMonsters, "Tough", "Nightmare"),
			};
			Set(c, "imgChoices", new[] { Image("GenderImage", gender.transform), Image("ClassImage", classChoice.transform),
				Image("MonstersImage", monsters.transform), Image("DeathImage", death.transform), Image("HungerImage", hunger.transform) });
			Set(c, "choiceSex", Sprites("Sex", 2));
			Set(c, "choiceClass", Sprites("Class", 5));
			Set(c, "choiceDifficulty", Sprites("Difficulty", 4));
			Set(c, "choiceDeath", Sprites("Death", 2));
			Set(c, "choiceHunger", Sprites("Hunger", 2));
			Set(c, "buttonDeath", death);
			Set(c, "buttonNutrition", hunger);
			Set(c, "normalDiffChoice", monsters);
			Set(c, "veteranDiffChoice", veteran);
			Set(c, "classchoice", classChoice);
			Set(c, "infiniteExplain", Popup("InfiniteExplain", t));
		}

		// Page 2: the five stats with their plus and minus buttons and the points left.
		static void Creation2(GameObject panel, UIStart start)
		{
			UICreation2 c = panel.AddComponent<UICreation2>();
			Transform t = panel.transform;
			c.MyTitleTXT = Text("Title", t);
			c.MyInfoTXT = Text("Info", t);
			c.PointsLeftTXT = Text("PointsLeft", t);
			string[] stats = { "Strength", "Dexterity", "Constitution", "Intelligence", "Wisdom" };
			var values = new TextMeshProUGUI[5];
			var bonus = new TextMeshProUGUI[5];
			var plus = new GameObject[5];
			var minus = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				values[i] = Text(stats[i], t);
				bonus[i] = Text(stats[i] + "Bonus", t);
				plus[i] = Child(stats[i] + "Plus", t);
				minus[i] = Child(stats[i] + "Minus", t);
			}
			Set(c, "StatsTXT", values);
			Set(c, "StatsBonusTXT", bonus);
			Set(c, "PlusButtons", plus);
			Set(c, "MinusButtons", minus);
			Set(c, "myUIStart", start);
		}

		// Page 3: one holder a class (name field, divinity, first rune, talent, extra item), the veteran
		// bonuses, and the first intro page that it fills.
		static void Creation3(GameObject panel, GameObject intro, UIStart start, GameObject loader)
		{
			UICreation3 c = panel.AddComponent<UICreation3>();
			Transform t = panel.transform;
			c.MyTitleTXT = Text("Title", t);
			c.MyInfoTXT = Text("Info", t);
			c.MyPersoNameIntroXT = Text("HeroName", intro.transform);
			c.MyPersoIntroXT = Text("HeroIntro", intro.transform);
			c.MyIntroPersoImage = Image("Portrait", intro.transform);
			Set(c, "introMales", Sprites("IntroMale", 5));
			Set(c, "introFemales", Sprites("IntroFemale", 5));
			Set(c, "myUIStart", start);
			Set(c, "MySpriteFace", Image("Face", t));
			Set(c, "Loader", loader);
			c.myHolder = new GameObject[5];
			c.MyInput = new TMP_InputField[5];
			c.MyDropDown = new TMP_Dropdown[20];
			var images = new Image[20];
			string[] talents = Enum.GetNames(typeof(Affinity)), items = Enum.GetNames(typeof(ExtraItem));
			for (int k = 0; k < 5; k++)
			{
				Transform h = (c.myHolder[k] = Child(((typeClass)k) + "Holder", t, false)).transform;
				c.MyInput[k] = Child("Name", h).AddComponent<TMP_InputField>();
				OnChange[c.MyInput[k]] = c.TypeName;
				c.MyDropDown[k * 4] = Dropdown("Divinity", h, c.ChooseDivinity, ((Divinity)(k * 2)).ToString(), ((Divinity)(k * 2 + 1)).ToString());
				c.MyDropDown[k * 4 + 1] = Dropdown("Rune", h, c.ChooseRune, ((Runes)(k * 4)).ToString(), ((Runes)(k * 4 + 1)).ToString(),
					((Runes)(k * 4 + 2)).ToString(), ((Runes)(k * 4 + 3)).ToString());
				c.MyDropDown[k * 4 + 2] = Dropdown("Talent", h, c.ChooseAffinity, talents);
				c.MyDropDown[k * 4 + 3] = Dropdown("Item", h, c.ChooseItem, items);
				images[k * 4] = Image("DivinityImage", h);
				images[k * 4 + 1] = Image("RuneImage", h);
				images[k * 4 + 2] = Image("TalentImage", h);
				images[k * 4 + 3] = Image("ItemImage", h);
			}
			Set(c, "imgChoices", images);
			Set(c, "choiceDivinity", Sprites("Divinity", 10));
			Set(c, "choiceRune", Sprites("Rune", 20));
			Set(c, "choiceTalent", Sprites("Talent", talents.Length));
			Set(c, "choiceExtraItem", Sprites("Item", items.Length));
			GameObject veteran = Popup("VeteranBonus", t);
			Set(c, "veteranPanel", veteran);
			Set(c, "veteranTXT", new[] { Text("VeteranRunes", veteran.transform), Text("VeteranSkills", veteran.transform) });
		}

		// The six best runs, and the online part (best score, the player, the top ten) shown when on Steam.
		static void HighScores(GameObject panel)
		{
			Highscores h = panel.AddComponent<Highscores>();
			Transform t = panel.transform;
			h.MyScores = new TextMeshProUGUI[6];
			h.MyDeathDetails = new TextMeshProUGUI[6];
			for (int i = 0; i < 6; i++)
			{
				h.MyScores[i] = Text("Score" + (i + 1), t);
				h.MyDeathDetails[i] = Text("Run" + (i + 1), t);
			}
			GameObject best = Child("BestOnline", t), persona = Child("Persona", t), top10 = Popup("Top10", t);
			h.SteamItems = new[] { best, persona, Child("Top10Button", t), top10 };
			h.BestOnline = Text("BestScore", best.transform);
			h.BestOnlineImage = Image("BestImage", best.transform);
			h.PersonaName = Text("PersonaName", persona.transform);
			h.PersonaImage = Image("PersonaImage", persona.transform);
			h.topPlayersNameTXT = new TextMeshProUGUI[0];
			h.topPlayersScoreTXT = new TextMeshProUGUI[0];
			h.topPlayersImage = new Image[0];
			h.MyScoresTOP10 = new TextMeshProUGUI[10];
			h.MyNamesTOP10 = new TextMeshProUGUI[10];
			h.MyImagesTOP10 = new Image[10];
			for (int i = 0; i < 10; i++)
			{
				h.MyScoresTOP10[i] = Text("TopScore" + (i + 1), top10.transform);
				h.MyNamesTOP10[i] = Text("TopName" + (i + 1), top10.transform);
				h.MyImagesTOP10[i] = Image("TopImage" + (i + 1), top10.transform);
			}
		}

		// The volume sliders (0 sound, 1 music), the life-bar toggle and the erase question.
		static void Settings(GameObject panel, UIStart start)
		{
			UISettings s = panel.AddComponent<UISettings>();
			Transform t = panel.transform;
			Set(s, "MySliders", Sliders(t, s.ChangeSound, s.ChangeMusic));
			Set(s, "myStartMenu", start);
			Set(s, "LifeTogle", Child("LifeBar", t).AddComponent<Toggle>());
			Set(s, "questionErase", Popup("EraseQuestion", t));
		}

		// A dropdown with its options, which calls onChange when the player picks one.
		static TMP_Dropdown Dropdown(string name, Transform parent, System.Action onChange, params string[] options)
		{
			TMP_Dropdown d = Child(name, parent).AddComponent<TMP_Dropdown>();
			OnChange[d] = onChange;
			Options[d] = options;
			return d;
		}
	}
}
