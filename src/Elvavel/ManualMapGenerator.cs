using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Elvavel {
    /// <summary>
    /// The map editor task: child 1 of Framework. Framework.Awake hands it the map settings and
    /// switches the Client off, so the editor starts the framework itself.
    /// </summary>
    [AddComponentMenu("Scripts/Elvavel/Map Editor/ManualMapGenerator")]
    public class ManualMapGenerator : MonoBehaviour {
        public enum Usage {
            CreateNewMap,
            OpenSavedMap
        }

        public Usage usage;
        public string mapName;
        public int mapWidth;
        public int mapHeight;
        public int mapVisibilityReduction;
        public GameObject defaultTile;

        [Tooltip("The panel that describes the tile clicked on.")]
        public MMGPanelTileDescription tileDescription;

        private void Start() {
            Framework.Init();

            if (usage == Usage.OpenSavedMap) {
                // A saved map is read as a MapStorer reads a game level: the copy saved in the slot
                // first, else Maps/Saved/<mapName>.
                MapStorer mapStorer = gameObject.AddComponent<MapStorer>();
                mapStorer.mapNameToLoad = mapName;
                mapStorer.CreateMap();
                return;
            }

            Map map = Framework.CreateMap(mapName);
            map.Initialize(mapWidth, mapHeight, map.providesSunLight, mapVisibilityReduction, map.ambientColor, map.unknownColor);
            Framework.SetAsCurrentMap(map);

            for (int x = 0; x < mapWidth; x++) {
                for (int y = 0; y < mapHeight; y++) {
                    Framework.CreateMapObject(MapObject.ObjectType.Geometry, defaultTile.name, x, y);
                }
            }
        }

        private void Update() {
            Vector2 cell = Vector2.zero;
            if (Input.GetMouseButtonDown(0) && Utilities.MousePosition(ref cell)) {
                DescribeTile((int)cell.x, (int)cell.y);
            }
        }

        /// <summary>
        /// Shows the geometry tile of a cell in the description panel, with its position.
        /// </summary>
        public void DescribeTile(int x, int y) {
            tileDescription.Set(Framework.map.GetNodeAt(x, y).geometry, true);
        }

        /// <summary>
        /// Writes the current map to the current slot's folder, as "map name".txt, where a MapStorer
        /// of that name reads it as a game level. Framework.SaveMap needs the slot folder to exist.
        /// </summary>
        public void SaveMap() {
            Directory.CreateDirectory(Application.persistentDataPath + "/Slot" + Main.SlotChoice);
            Framework.SaveMap(Framework.map);
        }

        /// <summary>
        /// Copies the cells xMin..xMax × yMin..yMax of the current map, everything on them
        /// included, into a new MapPatch object.
        /// </summary>
        public MapPatch CreateMapPatch(string name, int xMin, int xMax, int yMin, int yMax) {
            return Framework.CreateMapPatch(name, xMin, xMax, yMin, yMax, false, false, false, false);
        }

        /// <summary>
        /// Keeps the patch cut under that name as a prefab in Resources/Maps/Patches/, where
        /// Framework.LoadMapPatch finds it: its size, and each of its map objects as the prefab it
        /// was made from, at its node.
        /// </summary>
        public void SaveMapPatch(string name) {
            MapPatch patch = System.Array.Find(FindObjectsOfType<MapPatch>(), p => p.name == name);
            List<string> children = new List<string>();
            for (int i = 0; i < patch.transform.childCount; i++) {
                Transform child = patch.transform.GetChild(i);
                MapObject.ObjectType type = child.GetComponent<MapObject>().objectType;
                string folder = type == MapObject.ObjectType.Item ? "Items/" : type == MapObject.ObjectType.Actor ? "Actors/" : type == MapObject.ObjectType.GeneralObject ? "General Objects/" : "Tiles/";
                children.Add("  {\"prefab\": \"" + folder + child.name + "\", \"position\": [" + (int)child.localPosition.x + ", " + (int)child.localPosition.y + "]}");
            }

            string folderPath = Application.dataPath + "/Resources/Maps/Patches/";
            Directory.CreateDirectory(folderPath);
            File.WriteAllText(folderPath + name + ".prefab", "{\"name\": \"" + name + "\",\n \"components\": [{\"type\": \"Elvavel.MapPatch\", \"fields\": {\"width\": " + patch.width + ", \"height\": " + patch.height + "}}],\n \"children\": [\n" + string.Join(",\n", children) + "\n ]\n}\n");
        }
    }
}
