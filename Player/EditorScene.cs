// The map editor's scene, built by the host as the engine would load it from its scene file: the Framework
// on task MapEditor (child 0 a MapLoader, child 1 the ManualMapGenerator, a Client that it switches off),
// the camera that ManualMapGeneratorInput pans and zooms, the cave and dungeon generators that fill the
// current map, and the panel that describes a tile. Started with `--editor NAME W H` (a new map of W x H
// default tiles) or `--editor NAME` (the map saved as NAME, read as a MapStorer reads a game level).
using System.Globalization;
using Elvavel;
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneParts;

namespace Player
{
	public static class EditorScene
	{
		public const string Name = "MapEditor";

		// The map settings that the Framework hands to the ManualMapGenerator.
		public static ManualMapGenerator.Usage Usage = ManualMapGenerator.Usage.CreateNewMap;
		public static string MapName = "NewMap";
		public static int MapWidth = 30;
		public static int MapHeight = 20;
		public static int MapVisibilityReduction;

		// The tiles, by prefab path: the one that fills a new map, and the solid and flat ones of the generators.
		public const string DefaultTile = "Tiles/Floor";
		public const string SolidTile = "Tiles/Wall";
		public const string FlatTile = "Tiles/Floor";

		// The first scene for these start arguments: the editor's for `--editor NAME [W H]`, else `otherwise`.
		public static string FirstScene(string[] args, string otherwise)
		{
			if (args.Length < 2 || args[0] != "--editor") return otherwise;
			MapName = args[1];
			Usage = args.Length >= 4 ? ManualMapGenerator.Usage.CreateNewMap : ManualMapGenerator.Usage.OpenSavedMap;
			if (args.Length >= 4)
			{
				MapWidth = int.Parse(args[2], CultureInfo.InvariantCulture);
				MapHeight = int.Parse(args[3], CultureInfo.InvariantCulture);
			}
			return Name;
		}

		public static void Build()
		{
			// A saved map may hold the hero, whose figure is taken from the HeroStats, set and inited as the first scene does.
			Main.ActiveHeroStats = new GameObject("HeroStats").AddComponent<HeroStats>();
			Main.ActiveHeroStats.Init();
			MMGPanelTileDescription description = TileDescription();

			GameObject cave = Root("ME_CaveGenerator");
			ME_CaveGenerator caveGenerator = cave.AddComponent<ME_CaveGenerator>();
			caveGenerator.chanceForSolid = 0.45f;
			caveGenerator.stepAmount = 4;
			caveGenerator.neighboursToDie = 4;
			caveGenerator.neighboursToRevive = 4;
			caveGenerator.solidTile = Tile(SolidTile);
			caveGenerator.flatTile = Tile(FlatTile);
			cave.SetActive(true);

			GameObject dungeon = Root("ME_DungeonGenerator");
			ME_DungeonGenerator dungeonGenerator = dungeon.AddComponent<ME_DungeonGenerator>();
			dungeonGenerator.roomCount = new Vector2(4, 8);
			dungeonGenerator.roomWidth = new Vector2(3, 6);
			dungeonGenerator.roomHeight = new Vector2(3, 6);
			dungeonGenerator.solidTile = Tile(SolidTile);
			dungeonGenerator.flatTile = Tile(FlatTile);
			dungeon.SetActive(true);

			// Framework.Awake reads its children and hands the settings on, so it wakes once they are in place.
			GameObject root = Root("Framework");
			Framework framework = root.AddComponent<Framework>();
			root.AddComponent<Client>();
			framework.task = Framework.Task.MapEditor;
			framework.mapEditorUsage = Usage;
			framework.mapName = MapName;
			framework.mapWidth = MapWidth;
			framework.mapHeight = MapHeight;
			framework.mapVisibilityReduction = MapVisibilityReduction;
			framework.defaultTile = Resources.Load<GameObject>(DefaultTile);
			framework.defaultCaveGenerator = cave;
			framework.defaultDungeonGenerator = dungeon;
			Child("MapLoader", root.transform).AddComponent<MapLoader>();
			Child("ManualMapGenerator", root.transform).AddComponent<ManualMapGenerator>().tileDescription = description;
			root.SetActive(true);

			// The camera's input starts after the editor has made the map, which it centres on (OnMap).
			GameObject camera = Root("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			ManualMapGeneratorInput input = camera.AddComponent<ManualMapGeneratorInput>();
			input.mouseSpeed = 10f;
			input.zoomSpeed = 10f;
			input.enabled = false;
			camera.AddComponent<OnMap>();
			camera.SetActive(true);
		}

		// Starts after the ManualMapGenerator, which is made before it: the camera's input once there is a map;
		// a saved map that can't be found ends the run at MapStorer's message.
		class OnMap : MonoBehaviour
		{
			void Start()
			{
				if (Framework.map == null) Application.Quit();
				else GetComponent<ManualMapGeneratorInput>().enabled = true;
			}
		}

		// The panel that shows a tile's name, position and picture.
		static MMGPanelTileDescription TileDescription()
		{
			GameObject canvas = Root("Canvas");
			canvas.AddComponent<Canvas>();
			GameObject panel = Child("TileDescription", canvas.transform);
			MMGPanelTileDescription description = panel.AddComponent<MMGPanelTileDescription>();
			description.tileName = Child("TileName", panel.transform).AddComponent<Text>();
			description.tilePosition = Child("TilePosition", panel.transform).AddComponent<Text>();
			description.tileSprite = Child("TileSprite", panel.transform).AddComponent<Image>();
			canvas.SetActive(true);
			return description;
		}

		static MapObject Tile(string path) => Prefab(path).GetComponent<MapObject>();
	}
}
