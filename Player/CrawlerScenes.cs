// The crawler scenes ("CrawlerLevel0", "CrawlerTraining", "CrawlerTestZ2".."CrawlerTestZ5"), built as the engine
// would load them from their scene files: the Framework (Client; child 0 the MapLoader with the levels in order,
// child 1 the ManualMapGenerator), the main camera, and the in-game screen (ELVAVEL_UI, UIInventory, the rune
// compass, the panels...) with the references and array sizes that their scripts use. A view that is only shown,
// hidden or written to is a blank object. MapText draws the current map, one character a cell.
using System;
using System.Collections.Generic;
using System.Text;
using Elvavel;
using TELNODOR;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Player.SceneParts;

namespace Player
{
	public static class CrawlerScenes
	{
		// The last level of the game; Belial's heart, taken there, leads to map 26, which ends the run (AI_Player).
		public const int LastLevel = 25;

		// Builds the named crawler scene; false when the name is not one of them.
		public static bool Build(string name)
		{
			switch (name)
			{
				case "CrawlerLevel0": Crawler(Game(1), 1); return true;
				case "CrawlerTraining": Crawler(Training(), 1); return true;
				case "CrawlerTestZ2": Crawler(Game(7), 7); return true;
				case "CrawlerTestZ3": Crawler(Game(13), 13); return true;
				case "CrawlerTestZ4": Crawler(Game(19), 19); return true;
				case "CrawlerTestZ5": Crawler(Game(25), 25); return true;
				default: return false;
			}
		}

		// ---- the levels ----

		// The game's 25 levels, in the MapLoader's order: the first is made by hand (Maps/Saved/Crypt, with the
		// hero), the others are generated, a dungeon on the even levels and a cave on the odd ones, six a zone.
		// A test route starts on a generated level, whose ActorGenerator then holds the hero and which has no
		// stairs up.
		static System.Action<Transform> Game(int start) => loader =>
		{
			Stored(loader, "Crypt");
			for (int id = 2; id <= LastLevel; id++)
			{
				MapGenerator level = id % 2 == 0 ? (MapGenerator)Dungeon(loader, id) : Cave(loader, id);
				Link(level, id, id == start);
				Nest(level, id);
			}
			// An infinite game's next run starts on map 26 (AI_Player), whose stairs lead on to map 2.
			MapGenerator next = Dungeon(loader, LastLevel + 1);
			Link(next, 1, false);
			next.entranceTeleport = null;
			next.exitTeleport = Prefab("General Objects/Teleport_StairsNextRun").GetComponent<GeneralObject>();
		};

		// The tutorial: one hand-made level (Maps/Saved/CrawlerTraining) with the hero, the captains and the
		// panels; its stairs lead to map 26, which ends the training (AI_Player).
		static System.Action<Transform> Training() => loader => Stored(loader, "CrawlerTraining");

		// A hand-made level, read from Maps/Saved/<name> (or from the slot's copy once it has been left).
		static MapStorer Stored(Transform loader, string name)
		{
			MapStorer level = Child(name, loader).AddComponent<MapStorer>();
			level.mapNameToLoad = name;
			return level;
		}

		// A dungeon: rooms joined by corridors with doors, furnished or hidden or locked or trapped rooms,
		// wall and floor decorations, monsters, items and containers.
		static DungeonGenerator Dungeon(Transform loader, int id)
		{
			GameObject go = Child("Level" + id, loader);
			DungeonGenerator level = go.AddComponent<DungeonGenerator>();
			Common(level, 40, 30);
			// The trapped rooms take their traps from the enemy list.
			level.GetComponent<EnemyGenerator>().enemyList.Add(new EnemyGenerator.Enemy { enemyObj = Prefab("Actors/Zone1-Trap"), spawnChance = 5 });
			level.mapPatches = Rooms(id);
			level.roomCount = new Vector2(5, 8);
			level.roomWidth = new Vector2(4, 8);
			level.roomHeight = new Vector2(4, 6);
			level.roomArchetype = new List<RoomArcheType> { RoomArcheType.hall, RoomArcheType.columns, RoomArcheType.dining, RoomArcheType.guard, RoomArcheType.chasm };
			level.ChanceArchetype = new List<float> { 60, 10, 10, 10, 10, 10 };
			level.roomHazard = new List<RoomHazard> { RoomHazard.hidden, RoomHazard.locked, RoomHazard.trapped, RoomHazard.flooded, RoomHazard.sewerspill, RoomHazard.overgrown };
			level.ChanceHazard = new List<float> { 70, 5, 5, 5, 5, 5, 5 };
			level.Doors = new List<DungeonGenerator.MapObject>
			{
				new DungeonGenerator.MapObject { myobject = Tile("Door"), chanceToDrop = 90 },
				new DungeonGenerator.MapObject { myobject = Tile("DoorClosed"), chanceToDrop = 10 },
			};
			return level;
		}

		// A cave: cellular rock, the exit always reachable from the entrance.
		static CaveGenerator Cave(Transform loader, int id)
		{
			GameObject go = Child("Level" + id, loader);
			CaveGenerator level = go.AddComponent<CaveGenerator>();
			Common(level, 40, 30);
			level.mapPatches = Rooms(id);
			level.chanceForSolid = 0.45f;
			level.stepAmount = 4;
			level.neighboursToDie = 4;
			level.neighboursToRevive = 4;
			return level;
		}

		// The hand-made rooms (Maps/Patches/) of a generated level, by its place in its zone of six (0 its first
		// level): the shop and the altar on the second and third, the werewolf's room and a bed on the fourth,
		// the werewolf, the vault behind its wall of Force and maybe a secret room (its door hidden) on the
		// fifth, the vault and Nestor's shrine on the last; the sign of the Danh-Ga Dungeon stands by the
		// stairs up of the second zone's first level.
		static List<MapPatchOption> Rooms(int id)
		{
			var rooms = new List<MapPatchOption>();
			switch ((id - 1) % 6)
			{
				case 1:
				case 2: rooms.Add(Room("Shop", 3, 2)); rooms.Add(Room("Altar", 2, 1)); break;
				case 3: rooms.Add(Room("Werewolf", 2, 1)); rooms.Add(Room("Bed", 2, 1)); break;
				case 4: rooms.Add(Room("Werewolf", 2, 1)); rooms.Add(Room("Force Vault", 1, 1)); rooms.Add(Room("Secret Spell", 2, 1, false, true)); break;
				case 5: rooms.Add(Room("Force Vault", 1, 1)); rooms.Add(Room("Nestor", 2, 1)); break;
			}
			if (id == 7) rooms.Add(Room("Danh-Ga", 2, 1, entrance: true));
			return rooms;
		}

		// A room placed at random, once (or maybe not, when not required), with a door (or a hidden one) dug
		// from its node (x, y) toward the entrance, or around the entrance's stairs.
		static MapPatchOption Room(string name, int x, int y, bool required = true, bool hidden = false, bool entrance = false) => new MapPatchOption
		{
			mapPatchPrefab = Prefab("Maps/Patches/" + name).GetComponent<MapPatch>(),
			randomizePosition = true,
			amountToSpawn = new Vector2(required ? 1 : 0, 1),
			requiresPathToStart = true,
			centerOffset = new Vector2(x, y),
			needDoor = !entrance,
			isRequired = required,
			isHidden = hidden,
			containEntrance = entrance,
		};

		// What every generated level has: its size, tiles, decorations, and its Enemy, Item, Actor and
		// Miscellanous generators (the monsters are picked by depth on their placeholder).
		static void Common(MapGenerator level, int width, int height)
		{
			level.width = width;
			level.height = height;
			level.ambientColor = Color.gray;
			level.unknownColor = Color.black;
			level.randomEntrancePosition = true;
			level.randomExitPosition = true;
			level.enemySafeSpawn = 6;
			level.DefaultDoor = "Door";
			level.solidTiles = new List<MapObject> { Tile("Wall") };
			level.flatTiles = new List<MapObject> { Tile("Floor") };
			// The first chance stands for no decoration.
			level.DecoWall = new List<MapObject> { Tile("WallCracked") };
			level.ChanceDecoWall = new List<float> { 97, 3 };
			level.DecoFloor = new List<MapObject> { Tile("Blood"), Tile("DecoSkull"), Tile("Vase") };
			level.ChanceDecoFloor = new List<float> { 94, 2, 2, 2 };

			EnemyGenerator enemies = level.GetComponent<EnemyGenerator>();
			enemies.minToSpawn = 3;
			enemies.maxToSpawn = 6;
			// The placeholder whose RandomizeMonster picks a monster for the depth.
			enemies.enemyList = new List<EnemyGenerator.Enemy> { new EnemyGenerator.Enemy { enemyObj = Prefab("Items/A_Mob Random"), spawnChance = 95 } };

			ItemGenerator items = level.gameObject.AddComponent<ItemGenerator>();
			items.minToSpawn = 3;
			items.maxToSpawn = 7;
			items.itemList = new List<ItemGenerator.Item>();
			foreach (KeyValuePair<string, int> i in Loot)
				items.itemList.Add(new ItemGenerator.Item { itemObj = Prefab("Items/" + i.Key), spawnChance = i.Value });

			MiscellanousGenerator misc = level.gameObject.AddComponent<MiscellanousGenerator>();
			misc.minToSpawn = 1;
			misc.maxToSpawn = 4;
			misc.itemList = new List<MiscellanousGenerator.Miscellanous>();
			foreach (KeyValuePair<string, int> m in Containers)
				misc.itemList.Add(new MiscellanousGenerator.Miscellanous { itemObj = Prefab("Tiles/" + m.Key), spawnChance = m.Value });
		}

		// The stairs: up to the level before (none on the start level), down to the next; the start level's
		// ActorGenerator holds the hero.
		static void Link(MapGenerator level, int id, bool start)
		{
			level.previousMapID = id - 1;
			level.nextMapID = id + 1;
			level.entranceTeleport = start ? null : Prefab("General Objects/Teleport_StairsUp").GetComponent<GeneralObject>();
			level.exitTeleport = Prefab("General Objects/Teleport_StairsDown").GetComponent<GeneralObject>();
			ActorGenerator actors = level.GetComponent<ActorGenerator>();
			actors.actors = new List<ActorGenerator.Actor>();
			if (start) actors.actors.Add(new ActorGenerator.Actor { actor = Prefab("Actors/Hero") });
		}

		// The named dragons' nests (Maps/Patches/Nest <dragon>: the dragon, its faery and, on the last level of a zone,
		// the zone's seed, whose teleport is that level's way on); Icefyre's in the second zone; Belial's on the last
		// level, where his heart's teleport leads to map 26.
		static readonly Dictionary<int, string> Nests = new Dictionary<int, string>
		{
			{ 6, "Firnen" }, { 9, "Icefyre" }, { 12, "Ancalagon" }, { 18, "Faranth" }, { 24, "Slathborg" }, { LastLevel, "Belial" },
		};

		static void Nest(MapGenerator level, int id)
		{
			if (!Nests.TryGetValue(id, out string dragon)) return;
			level.mapPatches.Add(Room("Nest " + dragon, 2, 2));
			if (id % 6 == 0 || id == LastLevel) level.exitTeleport = null;
		}

		// The bestiary's cards by monster ID (Actor.ID, 1-based; Main.MobsID[ID-1] unlocks a card), in the order of
		// Main.InfoBeast: the rat, then each zone's families, its mimic, its cube and its named dragon, then the fifth
		// zone's: two demons, its cube (null: a card without a monster, as no level makes it), the lord.
		static readonly string[] Cards =
		{
			"Zone1-Rat",
			"Zone1-Feral1", "Zone1-Feral2", "Zone1-Feral3", "Zone1-Element1", "Zone1-Element2", "Zone1-Element3",
			"Zone1-Magic1", "Zone1-Magic2", "Zone1-Magic3", "Zone1-Drain1", "Zone1-Drain2", "Zone1-Drain3",
			"Zone1-Poison1", "Zone1-Poison2", "Zone1-Poison3", "Zone1-Undead1", "Zone1-Undead2", "Zone1-Undead3",
			"Zone1-Mimic", "Zone1-Cube", "Zone1-Firnen",
			"Zone2-Feral1", "Zone2-Feral2", "Zone2-Feral3", "Zone2-Element1", "Zone2-Element2", "Zone2-Element3",
			"Zone2-Magic1", "Zone2-Magic2", "Zone2-Magic3", "Zone2-Drain1", "Zone2-Drain2", "Zone2-Drain3",
			"Zone2-Poison1", "Zone2-Poison2", "Zone2-Poison3", "Zone2-Undead1", "Zone2-Undead2", "Zone2-Undead3",
			"Zone2-Mimic", "Zone2-Cube", "Zone2-Ancalagon",
			"Zone3-Feral1", "Zone3-Feral2", "Zone3-Feral3", "Zone3-Element1", "Zone3-Element2", "Zone3-Element3",
			"Zone3-Magic1", "Zone3-Magic2", "Zone3-Magic3", "Zone3-Drain1", "Zone3-Drain2", "Zone3-Drain3",
			"Zone3-Poison1", "Zone3-Poison2", "Zone3-Poison3", "Zone3-Undead1", "Zone3-Undead2", "Zone3-Undead3",
			"Zone3-Mimic", "Zone3-Cube", "Zone3-Faranth",
			"Zone4-Feral1", "Zone4-Feral2", "Zone4-Feral3", "Zone4-Element1", "Zone4-Element2", "Zone4-Element3",
			"Zone4-Magic1", "Zone4-Magic2", "Zone4-Magic3", "Zone4-Drain1", "Zone4-Drain2", "Zone4-Drain3",
			"Zone4-Poison1", "Zone4-Poison2", "Zone4-Poison3", "Zone4-Undead1", "Zone4-Undead2", "Zone4-Undead3",
			"Zone4-Mimic", "Zone4-Cube", "Zone4-Slathborg",
			"Zone5-FeralDemon", "Zone5-PoisonDemon", null, "Zone5-LordDemon",
		};

		// What lies on the floor of a generated level (Items/, weight).
		static readonly Dictionary<string, int> Loot = new Dictionary<string, int>
		{
			{ "Gold", 30 }, { "Potion Random", 20 }, { "Scroll random", 10 }, { "Food Random", 15 }, { "Weapon Random", 10 }, { "Armor Random", 10 }, { "Jewel Random", 5 }, { "Conso Random", 15 },
		};

		// The containers and pedestals of a generated level (Tiles/, weight).
		static readonly Dictionary<string, int> Containers = new Dictionary<string, int>
		{
			{ "Chest", 40 }, { "Vase", 40 }, { "Tombstone", 10 }, { "Pedestal Weapon", 10 },
		};

		static MapObject Tile(string name) => Prefab("Tiles/" + name).GetComponent<MapObject>();

		// ---- show ----

		// The current map as the screen draws it, one character a cell, the top row first: a cell never lit is
		// blank; @ the hero, M a monster, ^ a trap, * a spell or missile, a another actor (actors only where
		// they are drawn), ! an item, > stairs down, < stairs up, = another general object, + a door (a hidden
		// one looks like the wall), / an open door, a letter for a special object (P panel, F faery, K captain,
		// V vendor, W werewolf, S scripture, T tombstone, A altar, C chest, $ pedestal, b bed, o another one),
		// & a solid decoration, , another one, # a wall, : a chasm, . the floor. Empty when no map is loaded.
		public static string MapText()
		{
			Map map = Framework.map;
			if (map == null || Framework.mapLoader == null) return string.Empty;
			var sb = new StringBuilder("map " + map.name + " (" + Framework.mapLoader.currentMapID + ")");
			if (Framework.MainActor != null) sb.Append(" hero " + Framework.MainActor.GetPosition().x + "," + Framework.MainActor.GetPosition().y);
			for (int y = map.height - 1; y >= 0; y--)
			{
				sb.Append('\n');
				for (int x = 0; x < map.width; x++) sb.Append(Cell(map.GetNodeAt(x, y)));
			}
			return sb.ToString();
		}

		// Whether the screen draws the actor: an unlit node hides its actors' sprites (Map.hideUnlitActors).
		static bool Drawn(Actor actor)
		{
			SpriteRenderer[] renderers = actor.GetMapObject().spriteRendererRef;
			if (renderers == null) return true;
			foreach (SpriteRenderer r in renderers)
				if (r != null && !r.enabled) return false;
			return true;
		}

		static char Who(Actor actor)
		{
			if (actor.MobType == typeMob.Trap) return '^';
			switch (actor.actorType)
			{
				case ActorType.Monster:
				case ActorType.GiantMonster:
				case ActorType.EpicMonster:
				case ActorType.Boss: return 'M';
				case ActorType.Projectile:
				case ActorType.ZoneEffect: return '*';
				default: return 'a';
			}
		}

		static char Cell(MapNode node)
		{
			// The map editor shows the whole map; a level only what the hero has seen.
			if (!node.previouslyLit && Main.MyState != GameState.Editor) return ' ';
			foreach (Actor actor in node.GetActors())
				if (actor != null && Drawn(actor)) return actor.isTheMainActor ? '@' : Who(actor);
			// A hidden item (a pedestal's offer) is not drawn.
			if (node.items.Exists(i => i != null && i.gameObject.activeSelf)) return '!';
			if (node.generalObj != null)
				return node.generalObj.behaviour != GeneralObject.Behaviour.Teleport ? '=' : node.generalObj.teleportType == GeneralObject.TeleportType.Up ? '<' : '>';
			if (node.miscellaneous != null)
			{
				MapObject m = node.miscellaneous;
				switch (m.objectsubType)
				{
					case MapObject.ObjectSubType.Door: return '+';
					case MapObject.ObjectSubType.ClosedDoor: return m.ID == MapObject.HIDDEN_DOOR_ID ? '#' : '+';
					case MapObject.ObjectSubType.OpenedDoor: return '/';
					case MapObject.ObjectSubType.Panel: return 'P';
					case MapObject.ObjectSubType.Faery: return 'F';
					case MapObject.ObjectSubType.Captain: return 'K';
					case MapObject.ObjectSubType.Vendor: return 'V';
					case MapObject.ObjectSubType.Werewolf: return 'W';
					case MapObject.ObjectSubType.Scripture: return 'S';
					case MapObject.ObjectSubType.Tombstone: return 'T';
					case MapObject.ObjectSubType.Altar: return 'A';
					case MapObject.ObjectSubType.Chest: return 'C';
					case MapObject.ObjectSubType.Pedestal: return '$';
					case MapObject.ObjectSubType.Bed: return 'b';
					case MapObject.ObjectSubType.Default: return m.isSolid ? '&' : ',';
					default: return 'o';
				}
			}
			if (node.geometry == null) return ' ';
			if (node.geometry.objectsubType == MapObject.ObjectSubType.Chasm) return ':';
			return node.geometry.isSolid ? '#' : '.';
		}

		// ---- the scene ----

		// The camera, the screen, then the Framework, whose Client loads the start map on its first frame.
		static void Crawler(System.Action<Transform> levels, int startMapID)
		{
			GameObject camera = Root("Main Camera");
			camera.tag = "MainCamera";
			Camera cam = camera.AddComponent<Camera>();
			cam.orthographic = true;
			camera.transform.position = new Vector3(0f, 0f, -10f);

			GameObject canvas = Root("Canvas");
			canvas.AddComponent<Canvas>();
			ELVAVEL_UI ui = Hud(canvas.transform);

			GameObject framework = Root("Framework");
			Framework fw = framework.AddComponent<Framework>();
			fw.task = Framework.Task.Game;
			fw.turnStyle = Framework.TurnStyle.Interpolated;
			fw.interpolationFactor = 15;
			fw.lightStyle = Framework.LightStyle.NonBinary;
			Client client = framework.AddComponent<Client>();
			client.startMapID = startMapID;
			client.cameraSize = 7;
			GameObject loader = Child("MapLoader", framework.transform);
			loader.AddComponent<MapLoader>();
			levels(loader.transform);
			Child("ManualMapGenerator", framework.transform).AddComponent<ManualMapGenerator>();

			camera.SetActive(true);
			canvas.SetActive(true);
			framework.SetActive(true);
		}

		// The in-game screen: ELVAVEL_UI and what it shows, UIInventory, the rune choice, the compass, the
		// reading panels, the in-game settings, the map cursors and the minimap.
		static ELVAVEL_UI Hud(Transform canvas)
		{
			GameObject hud = Child("ELVAVEL_UI", canvas);
			ELVAVEL_UI ui = hud.AddComponent<ELVAVEL_UI>();
			Transform t = hud.transform;

			UI_MessageLog log = Child("MessageLog", t).AddComponent<UI_MessageLog>();
			log.messageText = Text("Messages", log.transform);
			ui.messageBox = log;
			ui.loader = Child("Loader", t, false);
			// The killer that OnDeath is given for poison, bleeding, fire, starvation or acid.
			ui.KillingEffect = Prefab("Actors/KillingEffect").GetComponent<Actor>();

			// The hero's bars and counters.
			ui.myFace = Image("Face", t);
			ui.LifeBar = Child("LifeBar", t);
			ui.ManaBar = Child("ManaBar", t);
			ui.HungerBar = Child("HungerBar", t);
			ui.XPBar = Child("XPBar", t);
			ui.LifeTXT = Text("Life", t);
			ui.ManaTXT = Text("Mana", t);
			ui.HungerTXT = Text("Food", t);
			ui.GoldTXT = Text("Gold", t);
			ui.XPTXT = Text("XP", t);
			ui.LevelTXT = Text("Level", t);
			ui.MapNameTXT = Text("MapName", t);

			// One icon a buff, by the value of TELNODOR.Buffs.
			Transform buffs = Child("Buffs", t).transform;
			ui.Buffs = new GameObject[Enum.GetValues(typeof(Buffs)).Length];
			for (int i = 0; i < ui.Buffs.Length; i++)
			{
				GameObject icon = Child(((Buffs)i).ToString(), buffs, false);
				Buff buff = icon.AddComponent<Buff>();
				Set(buff, "BuffEffect", Prefab("Prefabs/Effects/BuffAura"));
				Set(buff, "myImage", icon.AddComponent<Image>());
				Set(buff, "mydurationTXT", Text("Turns", icon.transform));
				Set(buff, "myBonusTXT", Text("Bonus", icon.transform));
				ui.Buffs[i] = icon;
			}
			ui.InfoBuff = Child("InfoBuff", t, false);
			ui.SleepIco = Child("Sleeping", t, false);
			ui.RunIco = Child("Running", t, false);

			// The rune compass: flames 0..7 for the runes 1..8, flame 8 for a spell ready.
			GameObject compass = Child("Compass", t);
			compass.AddComponent<RectTransform>();
			ui.RunesFlames = new GameObject[9];
			for (int i = 0; i < 9; i++) ui.RunesFlames[i] = Child(i < 8 ? "Flame" + (i + 1) : "FlameReady", compass.transform, false);
			ui.compasImage = new[] { Image("CompassBack", compass.transform), Image("CompassFront", compass.transform) };
			ui.RuneSpellImage = Child("Spell", t, false);
			ui.RuneSpellImage.AddComponent<Image>();
			ui.RuneSpellName = Text("SpellName", ui.RuneSpellImage.transform);
			ui.SecretSprite = Sprite("Secret");
			ui.SpellCursor = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				ui.SpellCursor[i] = Child("SpellCursor" + (i + 1), t, false);
				ui.SpellCursor[i].AddComponent<Selector>();
			}
			Compass(compass, ui);

			// The weapons in use (0 melee, 1 ranged, 2 thrown) and the right button's meaning (0 shoot,
			// 1 throw, 2 cast, 3 the fourth hint).
			ui.CadreWielded = Children("Wielded", t, 3, true);
			ui.InfoRMB = Children("RightButton", t, 4, false);
			ui.ThrownSprite = Image("RangedIcon", t);
			ui.ThrownImage = new[] { Sprite("Ranged"), Sprite("Thrown") };

			ui.ExaminePanel = Child("Examine", t, false);
			ui.ExamineBar = Child("ExamineBar", ui.ExaminePanel.transform);
			ui.ExamineTXT = Text("ExamineTurns", ui.ExaminePanel.transform);

			UIInventory inventory = Inventory(canvas, ui, log);

			ui.InfoPanel = Panel("InfoPanel", canvas, ShowInfoPanel.panelType.Info);
			ui.FaeryPanel = Panel("FaeryPanel", canvas, ShowInfoPanel.panelType.Faery);
			ui.CaptainPanel = Panel("CaptainPanel", canvas, ShowInfoPanel.panelType.Captain);
			ui.WerewolfPanel = Panel("WerewolfPanel", canvas, ShowInfoPanel.panelType.Info);
			ui.ScripturePanel = Panel("ScripturePanel", canvas, ShowInfoPanel.panelType.Info);
			ui.TombPanel = Panel("TombPanel", canvas, ShowInfoPanel.panelType.Tombstone);
			ui.EndPanel = Panel("EndPanel", canvas, ShowInfoPanel.panelType.Info);
			ui.VendorPanel = Vendor("VendorPanel", canvas, ShowInfoVendor.panelType.Vendor);

			ui.RuneChoice = RuneChoice(canvas);
			ui.MenuPanel = Child("Menu", canvas, false);
			ui.SettingsPanel = Child("Settings", canvas, false);
			UISettingsInGame settings = ui.SettingsPanel.AddComponent<UISettingsInGame>();
			Set(settings, "MySliders", Sliders(ui.SettingsPanel.transform, settings.ChangeSound, settings.ChangeMusic));
			Set(settings, "LifeTogle", Child("LifeBar", ui.SettingsPanel.transform).AddComponent<Toggle>());
			ui.BlackScreen = Child("BlackScreen", canvas, false);
			ui.MyMap = Child("Map", canvas, false);
			ui.MiniMap = Image("MiniMap", ui.MyMap.transform);
			ui.MiniMap.gameObject.AddComponent<ClickMiniMap>();
			// 64 cells of 5 units, centred on the screen's origin.
			((RectTransform)ui.MiniMap.transform).sizeDelta = new Vector2(320f, 320f);
			return ui;
		}

		// The compass that the runes are drawn on: eight lines, one from each rune point (MyRecTransforms are
		// the lines' own rects), the flames, and the drawing sound.
		static void Compass(GameObject compass, ELVAVEL_UI ui)
		{
			DrawLine draw = compass.AddComponent<DrawLine>();
			var lines = new GameObject[8];
			var rects = new RectTransform[8];
			for (int i = 0; i < 8; i++)
			{
				lines[i] = Child("Line" + (i + 1), compass.transform, false);
				rects[i] = lines[i].AddComponent<RectTransform>();
				// The rune points around the compass, 100 units from its centre.
				float angle = Mathf.PI / 2f - i * Mathf.PI / 4f;
				rects[i].localPosition = new Vector3(100f * Mathf.Cos(angle), 100f * Mathf.Sin(angle), 0f);
			}
			Set(draw, "MyLines", lines);
			Set(draw, "MyRecTransforms", rects);
			Set(draw, "Flames", ui.RunesFlames);
			GameObject sound = Child("DrawSound", compass.transform, false);
			sound.AddComponent<AudioSource>();
			Set(draw, "MySound", sound);
		}

		// UIInventory on an object that is always active (its instance is set in Awake): the HUD's
		// shortcuts and weapon icons, and the inventory window (ELVAVEL_UI.Inventory) with its pages.
		static UIInventory Inventory(Transform canvas, ELVAVEL_UI ui, UI_MessageLog log)
		{
			GameObject root = Child("UIInventory", canvas);
			UIInventory inv = root.AddComponent<UIInventory>();
			Transform t = root.transform;
			inv.MyCanvas = canvas.GetComponent<Canvas>();

			// The shortcut bar and the weapons shown on the HUD.
			var shortcuts = new GameObject[5];
			var shortcutImages = new Image[5];
			var shortcutItems = new Image[5];
			var shortcutTexts = new TextMeshProUGUI[5];
			for (int i = 0; i < 5; i++)
			{
				InventorySlot slot = Slot("Shortcut" + (i + 1), t, SlotType.Shortcut, i + 1, log);
				shortcuts[i] = slot.gameObject;
				// A slot's first child is its item, so the pictures are beside it.
				shortcutImages[i] = Image("ShortcutIcon" + (i + 1), t);
				shortcutItems[i] = Image("ShortcutItem" + (i + 1), t);
				shortcutTexts[i] = Text("Count" + (i + 1), t);
			}
			Set(inv, "Shortcuts", shortcuts);
			Set(inv, "ShortcutsImg", shortcutImages);
			Set(inv, "ShortcutsItemImg", shortcutItems);
			Set(inv, "ShortcutsTXT", shortcutTexts);
			Set(inv, "ShortCutSprite", new[] { Sprite("ShortcutRune"), Sprite("ShortcutItem") });
			Set(inv, "invisibleSprite", Sprite("Invisible"));
			inv.MainHandUI = Image("MainHandUI", t);
			inv.RangedUI = Image("RangedUI", t);
			inv.ThrownUI = Image("ThrownUI", t);
			inv.RangedUITXT = Text("RangedCount", t);
			inv.ThrownUIXT = Text("ThrownCount", t);
			inv.MainHandItem = Image("MainHandItem", t);
			inv.RangedItem = Image("RangedItem", t);
			inv.ThrownItem = Image("ThrownItem", t);

			// The window: ELVAVEL_UI shows and hides it; the drop zones of its selling, identifying and
			// uncursing modes are inside it.
			GameObject window = Child("Inventory", t, false);
			ui.Inventory = window;
			Transform w = window.transform;
			ui.VendorZone = Zone("SellZone", w, SlotType.Sell, log);
			ui.IdentifyZone = Zone("IdentifyZone", w, SlotType.Identify, log);
			ui.UncurseZone = Zone("UncurseZone", w, SlotType.Uncurse, log);
			Set(inv, "myInfoVendor", Vendor("VendorMessage", ui.VendorZone.transform, ShowInfoVendor.panelType.Info, true));
			Set(inv, "myInfoID", Vendor("IdentifyMessage", ui.IdentifyZone.transform, ShowInfoVendor.panelType.Info, true));
			inv.VendorQuestion = Child("SellQuestion", w, false);
			inv.IDQuestion = Child("IdentifyQuestion", w, false);
			Slot("ExamineZone", w, SlotType.Examine, 0, log);
			Slot("EatZone", w, SlotType.Eat, 0, log);
			Slot("DropZone", w, SlotType.Drop, 0, log);

			// Pages: 0 bag, 1 consumables, 2 runes, 3 statistics, 4 skills, 5 bestiary.
			string[] pages = { "Bag", "Consumables", "Runes", "Statistics", "Skills", "Bestiary" };
			var page = new GameObject[6];
			for (int i = 0; i < 6; i++) page[i] = Child(pages[i], w, i == 0);
			Set(inv, "myINV", page);
			GameObject left = Child("HeroPanel", w);
			Set(inv, "LeftPanel", left);

			// The slots stay active while the window is closed: UIInventory writes the counts of the items
			// in them through GetComponentInChildren, which finds nothing in an inactive hierarchy.
			Transform slots = Child("Slots", t).transform;
			Transform eq = Child("Equipment", slots).transform;
			inv.Head = Slot("Head", eq, SlotType.Head, 0, log);
			inv.Ring = Slot("Ring", eq, SlotType.Ring, 0, log);
			inv.Necklace = Slot("Necklace", eq, SlotType.Necklace, 0, log);
			inv.Torso = Slot("Torso", eq, SlotType.Torso, 0, log);
			inv.MainHand = Slot("MainHand", eq, SlotType.MainHand, 0, log);
			inv.OffHand = Slot("OffHand", eq, SlotType.OffHand, 0, log);
			inv.Cloak = Slot("Cloak", eq, SlotType.Cloak, 0, log);
			inv.Boot = Slot("Boots", eq, SlotType.Boots, 0, log);
			inv.Gauntlet = Slot("Gauntlet", eq, SlotType.Gauntlet, 0, log);
			inv.Ranged = Slot("Ranged", eq, SlotType.Ranged, 0, log);
			inv.Thrown = Slot("Thrown", eq, SlotType.Thrown, 0, log);
			inv.portrait = Child("Portrait", left.transform);
			inv.portrait.AddComponent<Image>();
			// The help areas that the pointer shows (InfoItem): the portrait, the weight, the hunger and the experience bars.
			foreach (infoItem area in new[] { infoItem.Portrait, infoItem.Weight, infoItem.HungerBar, infoItem.XPBar })
				(area == infoItem.Portrait ? inv.portrait : Child(area.ToString(), left.transform)).AddComponent<InfoItem>().myType = area;
			inv.myTitle = Text("ItemTitle", w);
			inv.myInfo = Text("ItemInfo", w);
			inv.itemWeight = Text("ItemWeight", w);
			inv.myMaxWeight = Text("MaxWeight", w);
			inv.myTotalWeight = Text("TotalWeight", w);
			Set(inv, "StateUITXT", Text("HeroState", left.transform));
			Set(inv, "reqOK", Text("RequirementMet", w));
			Set(inv, "reqBAD", Text("RequirementNotMet", w));
			var equipSprites = new Sprite[12];
			for (int i = 0; i < 12; i++) equipSprites[i] = Sprite("EquipSlot" + i);
			Set(inv, "mySpriteEquip", equipSprites);
			GameObject slotIcon = Child("SlotIcon", w, false);
			slotIcon.AddComponent<Image>();
			Set(inv, "IconSpriteEquip", slotIcon);
			Set(inv, "myNameItemTXT", Labels("ItemName", w, 5));
			Set(inv, "mySpreadTXT", Children("Particularity", w, 3, false));
			Set(inv, "myRarity", Labels("Rarity", w, 7));

			// The buying card of a pedestal, shown over the map (the inventory window stays closed).
			GameObject buy = Child("BuyPanel", canvas, false);
			Transform b = buy.transform;
			Set(inv, "myBuyPanel", buy);
			Set(inv, "myRarityBuy", Children("Rarity", b, 4, false));
			Set(inv, "mySpreadBuy", Children("Particularity", b, 3, false));
			Set(inv, "myBuyTitle", Labels("Title", b, 4));
			Set(inv, "myBuyLevel", Text("Level", b));
			Set(inv, "myBuyDescrition", Text("Description", b));
			Set(inv, "myBuyitemWeight", Text("Weight", b));
			Set(inv, "myBuyitemReqOK", Text("RequirementMet", b));
			Set(inv, "myBuyitemReqBAD", Text("RequirementNotMet", b));
			Set(inv, "myBuyitemLevel", Text("ItemLevel", b));

			// The bag and the consumables (ResetInventory walks both with the bag's count).
			Transform bag = Child("Bag", slots).transform, consumables = Child("Consumables", slots).transform;
			inv.BaseInventory = new InventorySlot[20];
			for (int i = 0; i < inv.BaseInventory.Length; i++) inv.BaseInventory[i] = Slot("Bag" + (i + 1), bag, SlotType.Inventory, i + 1, log);
			inv.Consummables = new InventorySlot[20];
			for (int i = 0; i < inv.Consummables.Length; i++) inv.Consummables[i] = Slot("Consumable" + (i + 1), consumables, SlotType.Consummable, i + 1, log);

			// The runes page: one panel a class with its 16 runes, the level of each school, the selected
			// rune's pattern (9 points) and its lines.
			Transform r = page[2].transform;
			string[] classes = { "Warrior", "Archer", "Priest", "Mage", "Thief" };
			var runePanels = new GameObject[5];
			for (int k = 0; k < 5; k++)
			{
				runePanels[k] = Child(classes[k] + "Runes", r, false);
				GameObject[] runes = Children("Rune", runePanels[k].transform, 16, false);
				for (int i = 0; i < runes.Length; i++) RuneSlot(runes[i], i + 1, inv, log);
				Set(inv, "Runes" + classes[k], runes);
			}
			Set(inv, "RunePanels", runePanels);
			for (int s = 1; s <= 4; s++)
			{
				var levels = new TextMeshProUGUI[5];
				for (int k = 0; k < 5; k++) levels[k] = Text("School" + s + "Level", runePanels[k].transform);
				Set(inv, "Runes" + s + "LevelTXT", levels);
			}
			Set(inv, "CastString", Text("CastString", r));
			Set(inv, "RunesSequence", Children("Point", r, 9, false));
			Set(inv, "RuneTitleTXT", Text("RuneTitle", r));
			Set(inv, "RuneDescTXT", Text("RuneDescription", r));
			var lines = new GameObject[8];
			var rects = new RectTransform[8];
			for (int i = 0; i < 8; i++)
			{
				lines[i] = Child("Line" + (i + 1), r, false);
				rects[i] = lines[i].AddComponent<RectTransform>();
			}
			Set(inv, "MyLines", lines);
			Set(inv, "MyRecTransforms", rects);

			// The statistics page.
			Transform st = page[3].transform;
			Set(inv, "AttributsTXT", Texts("Attribute", st, 5));
			Set(inv, "AttributsBonusTXT", Texts("AttributeBonus", st, 5));
			Set(inv, "CombatStatsTXT", Texts("Combat", st, 14));
			Set(inv, "PersoInfoTXT", Text("Hero", st));

			// The skills page: twelve skills with their minus and plus buttons.
			Transform sk = page[4].transform;
			Set(inv, "skillAlert", Child("SkillAlert", t, false));
			Set(inv, "skillQuestion", Child("SkillQuestion", sk, false));
			Set(inv, "skillMinus", Children("Minus", sk, 12, false));
			Set(inv, "skillPlus", Children("Plus", sk, 12, false));
			Set(inv, "skillRemainTXT", Text("PointsLeft", sk));
			Set(inv, "skillScore", Texts("Skill", sk, 12));
			Set(inv, "skillTitle", Text("SkillTitle", sk));
			Set(inv, "skillExplain", Text("SkillExplain", sk));

			// The bestiary: a sub-page a dungeon, and the card of a monster.
			Transform be = page[5].transform;
			GameObject[] dungeons = Children("Dungeon", be, 5, false);
			Set(inv, "mySubBestInv", dungeons);
			var cards = new GameObject[Cards.Length];
			for (int i = 0; i < cards.Length; i++)
			{
				cards[i] = Child("Card" + (i + 1), dungeons[Math.Max(0, i - 1) / 21].transform, false);
				if (Cards[i] == null) continue;
				Bestiary card = cards[i].AddComponent<Bestiary>();
				card.refActor = Prefab("Actors/" + Cards[i]).GetComponent<Actor>();
				card.refSprite = Sprite(Cards[i]);
			}
			Set(inv, "BestiaryCards", cards);
			Set(inv, "myMobName", Text("MobName", be));
			Set(inv, "myMobDescription", Text("MobDescription", be));
			Set(inv, "myMobDescription2", Text("MobDescription2", be));
			Set(inv, "myDungeonName", Text("DungeonName", be));
			Set(inv, "myMobImage", Image("MobImage", be));
			return inv;
		}

		// A drop target of the inventory: its slot type and its 1-based number (bag, consumables,
		// shortcuts).
		static InventorySlot Slot(string name, Transform parent, SlotType type, int id, UI_MessageLog log)
		{
			GameObject go = Child(name, parent);
			go.AddComponent<Image>();
			InventorySlot slot = go.AddComponent<InventorySlot>();
			slot.mySlotType = type;
			slot.myID = id;
			slot.messageBox = log;
			return slot;
		}

		// A rune of the runes page: a slot of its number (1-based) whose picture is dragged onto a shortcut.
		static void RuneSlot(GameObject rune, int id, UIInventory inv, UI_MessageLog log)
		{
			rune.AddComponent<Image>();
			InventorySlot slot = rune.AddComponent<InventorySlot>();
			slot.mySlotType = SlotType.Rune;
			slot.myID = id;
			slot.messageBox = log;
			GameObject icon = Child("Picture", rune.transform);
			icon.AddComponent<Image>();
			icon.AddComponent<CanvasGroup>();
			DragWHandler drag = icon.AddComponent<DragWHandler>();
			drag.MyParent = rune;
			drag.BasePanel = inv.gameObject;
		}

		// A hidden drop zone of the window's modes, and beside its slot the zone's message.
		static GameObject Zone(string name, Transform parent, SlotType type, UI_MessageLog log)
		{
			GameObject zone = Child(name, parent, false);
			Slot("Drop", zone.transform, type, 0, log);
			return zone;
		}

		// A reading panel (info, faery, captain, werewolf, scripture, tombstone, end).
		static ShowInfoPanel Panel(string name, Transform parent, ShowInfoPanel.panelType type)
		{
			GameObject go = Child(name, parent, false);
			ShowInfoPanel panel = go.AddComponent<ShowInfoPanel>();
			panel.myPanelType = type;
			Set(panel, "myText", Text("Text", go.transform));
			Set(panel, "altText", Text("Hint", go.transform));
			GameObject holder = Child("Picture", go.transform, false);
			Set(panel, "ImageHolder", holder);
			Set(panel, "myImage", holder.AddComponent<Image>());
			return panel;
		}

		static ShowInfoVendor Vendor(string name, Transform parent, ShowInfoVendor.panelType type, bool active = false)
		{
			GameObject go = Child(name, parent, active);
			ShowInfoVendor panel = go.AddComponent<ShowInfoVendor>();
			panel.myPanelType = type;
			Set(panel, "myText", Text("Text", go.transform));
			return panel;
		}

		// The choice of a new rune: one button a school of the class, with its picture and its trigger.
		static UIChooseRune RuneChoice(Transform canvas)
		{
			GameObject go = Child("RuneChoice", canvas, false);
			UIChooseRune choice = go.AddComponent<UIChooseRune>();
			var buttons = new GameObject[4];
			var pictures = new Image[4];
			var triggers = new EventTrigger[4];
			for (int i = 0; i < 4; i++)
			{
				buttons[i] = Child("School" + (i + 1), go.transform, false);
				pictures[i] = buttons[i].AddComponent<Image>();
				triggers[i] = buttons[i].AddComponent<EventTrigger>();
				triggers[i].triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerClick });
			}
			Set(choice, "Buttons", buttons);
			Set(choice, "RunesSprite", pictures);
			Set(choice, "MyEvents", triggers);
			return choice;
		}
	}
}
