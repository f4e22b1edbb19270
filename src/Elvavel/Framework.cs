/*
 * Acts as a scene-wide static entry point for a grid roguelike. Awake publishes the component as
 * instance and picks up a MapLoader on child 0 and a ManualMapGenerator on child 1; Init must
 * follow so the chosen mode can switch children and set up path finding. The static map field is
 * the current map. Object creation, item pickup, line-of-sight, patch and turn helpers act on it,
 * or on a map passed in, falling back to it when that argument is null. Maps and a small game-info
 * file are saved as text under persistentDataPath/Slot{n}/, and LoadGame reads that file back to
 * pick the map to load.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Elvavel
{
    /// <summary>
    /// The component expects at least two children: child 0 carrying a MapLoader and child 1
    /// carrying a ManualMapGenerator, both read in Awake.
    /// </summary>
    [AddComponentMenu("Scripts/Elvavel/Framework/Framework")]

    public class Framework : MonoBehaviour
    {
        public enum Task
        {
            Game,
            MapEditor
        }

        public enum TurnStyle
        {
            Immediate,
            Interpolated
        }

        public enum LoadStyle
        {
            Resources,
            PersistentPath
        }

        public enum LightStyle
        {
            Binary,
            NonBinary
        }

        /// <summary>
        /// Set in Awake. Static members that read it, such as Init, SimulateTurn and Log, and
        /// FOV.CastLight's lightStyle check, need Awake to have run first.
        /// </summary>
        public static Framework instance;

        public static Vector2 NewMapStartPos { get; set; } 

        [Tooltip("Whether to run the game or the map editor.")]
        public Task task;

        [Tooltip("Whether turns occur immediately or over time.")]
        public TurnStyle turnStyle;

        /// <summary>
        /// Read by FOV.CastLight through instance to choose between full and distance-faded
        /// intensity.
        /// </summary>
        [Tooltip("A Binary light style sets nodes as fully lit or fully unlit, non-binary makes sure that light changes in intensity depending on distance from light source.")]
        public LightStyle lightStyle;

        public int interpolationFactor;
        public bool autoSave;
        public bool deleteSavesOnExit;
        public bool verbose;

        /// <summary>
        /// The current map, replaced by SetAsCurrentMap. Every helper with an optional map argument
        /// uses it when that argument is null.
        /// </summary>
        public static Map map;
        public static Camera mainCamera;

        public ManualMapGenerator.Usage mapEditorUsage;
        public string mapName;
        public int mapWidth;
        public int mapHeight;
        public int mapVisibilityReduction;
        public GameObject defaultTile;

        public GameObject defaultCaveGenerator;
        public GameObject defaultDungeonGenerator;

        public static MapLoader mapLoader;
        /// <summary>
        /// Found on child 1 in Awake and shown only in MapEditor mode.
        /// </summary>
        private static ManualMapGenerator mapEditor;

        private Client client;

        /// <summary>
        /// Set to true only by Init, and only in Game mode.
        /// </summary>
        public bool inUse = false;

        /// <summary>
        /// Reads through map, so it throws a NullReferenceException while no map is current.
        /// </summary>
        public static Actor CurrentActor { get { return map.turnBasedSystem.CurrentActor; } }
        public static Actor MainActor { get; set; }
        public static TurnBasedSystem.TurnState TurnState { get { return map.turnState; } }

        /// <summary>
        /// The editor object is deactivated first. In MapEditor mode the inspector settings are
        /// copied into it while it is inactive and it is activated last, and the Client component
        /// is disabled.
        /// </summary>
        private void Awake()
        {
            instance = this;
            client = GetComponent<Client>();
            mapEditor = transform.GetChild(1).gameObject.GetComponent<ManualMapGenerator>();
            mapEditor.gameObject.SetActive(false);
            mapLoader = transform.GetChild(0).gameObject.GetComponent<MapLoader>();
            if (task == Task.MapEditor)
            {
                client.enabled = false;
                mapEditor.usage = mapEditorUsage;
                mapEditor.mapName = mapName;
                mapEditor.mapWidth = mapWidth;
                mapEditor.mapHeight = mapHeight;
                mapEditor.mapVisibilityReduction = mapVisibilityReduction;
                mapEditor.defaultTile = defaultTile;
                mapEditor.gameObject.SetActive(true);
                Main.MyState = TELNODOR.GameState.Editor;
            }
        }

        /// <summary>
        /// Must run after Awake, since it reads instance and mapEditor. Game mode hides the editor
        /// and fetches the loader again with GetComponentInChildren; MapEditor mode deactivates
        /// child 0. The three path-finding Init calls run in both modes.
        /// </summary>
        public static void Init()
        {
            mainCamera = Camera.main;

            if (instance.task == Task.Game)
            {
                mapEditor.gameObject.SetActive(false);
                mapLoader = instance.GetComponentInChildren<MapLoader>();
                instance.inUse = true;
            }
            else if (instance.task == Task.MapEditor)
            {
                instance.transform.GetChild(0).gameObject.SetActive(false);
            }
            PathFindBool.Init();
            PathFindDungeonDigger.Init();
            PathFindSystem.Init();
        }

        // Whatever calls this must add the object to the gameObjectList in mapSequencer
        public static MapObject CreateMapObject(MapObject.ObjectType mapObjectType, string prefabName, int x, int y, Map mapToRegisterTo = null)
        {
            string prefabPath = string.Empty;

            switch (mapObjectType)
            {
                case MapObject.ObjectType.Geometry:
                    prefabPath = "Tiles/";
                    break;
                case MapObject.ObjectType.Miscellaneous:
                    prefabPath = "Tiles/";
                    break;
                case MapObject.ObjectType.Deco:
                    prefabPath = "Tiles/";
                    break;
                case MapObject.ObjectType.Item:
                    prefabPath = "Items/";
                    break;
                case MapObject.ObjectType.Actor:
                    prefabPath = "Actors/";
                    break;
                case MapObject.ObjectType.GeneralObject:
                    prefabPath = "General Objects/";
                    break;
                default:
                    throw new System.Exception("Attempted to create a map object of an invalid or not implemented object type: " + mapObjectType);
            }
            // Load Items patch if random prefab
            if (prefabName == "A_Mob Random")
            {
                prefabPath = "Items/";
            }

            // InstantiatePrefab returns null when no prefab is found at the path, and GetComponent
            // is then called on that null result.
            MapObject instantiatedMapObj = InstantiatePrefab(prefabPath, prefabName, new Vector2(x, y), Quaternion.identity).GetComponent<MapObject>();
            RegisterMapObject(instantiatedMapObj, x, y, mapToRegisterTo);

            return instantiatedMapObj;
        }

        /// <summary>
        /// Returns the T component of the created object, or null if the prefab lacks one; the
        /// object is registered on the map either way.
        /// </summary>
        public static T CreateMapObject<T>(MapObject.ObjectType mapObjectType, string prefabName, int x, int y, Map mapToRegisterTo = null) where T : Component
        {
            MapObject instantiatedMapObj = CreateMapObject(mapObjectType, prefabName, x, y, mapToRegisterTo);
            return instantiatedMapObj.GetComponent<T>();
        }

        /// <summary>
        /// A null map argument falls back to the current map; registration itself happens in
        /// Map.RegisterMapObject.
        /// </summary>
        public static void RegisterMapObject(MapObject obj, int x, int y, Map mapToRegisterTo = null)
        {
            if (mapToRegisterTo == null)
            {
                mapToRegisterTo = map;
            }

            mapToRegisterTo.RegisterMapObject(obj, x, y);
        }

        public static void RemoveMapObject(MapObject obj, Map mapToRemoveFrom = null)
        {
            if (mapToRemoveFrom == null)
            {
                mapToRemoveFrom = map;
            }

            mapToRemoveFrom.RemoveMapObject(obj);
        }

        /// <summary>
        /// Unregisters from the map first, then lets the map destroy the object.
        /// </summary>
        public static void DestroyMapObject(MapObject obj, Map mapToDestroyFrom = null)
        {
            if (mapToDestroyFrom == null)
            {
                mapToDestroyFrom = map;
            }

            RemoveMapObject(obj, mapToDestroyFrom);
            mapToDestroyFrom.DestroyMapObject(obj);
        }

        /// <summary>
        /// Copies a rectangle of the current map into a new GameObject. Prefabs are placed at
        /// patch-local (j, i), so (xMin, yMin) becomes (0,0). Bounds are inclusive: xMin 3 and xMax
        /// 5 give width 3 and j = 0, 1, 2. The four ignore flags skip their layer.
        /// </summary>
        public static MapPatch CreateMapPatch(string name, int xMin, int xMax, int yMin, int yMax, bool ignoreGeometry, bool ignoreMiscellaneous, bool ignoreActors, bool ignoreItems)
        {
            GameObject newPatch = new GameObject(name);
            MapPatch mapPatch = newPatch.AddComponent<MapPatch>();

            mapPatch.width = (xMax - xMin) + 1;
            mapPatch.height = (yMax - yMin) + 1;

            for (int i = 0; i <= yMax - yMin; i++)
            {
                for (int j = 0; j <= xMax - xMin; j++)
                {
                    // Get a map node at this location.
                    MapNode mapNode;
                    mapNode = map.GetNodeAt(xMin + j, yMin + i);

                    GameObject instantiatedGeo;
                    GameObject instantiatedMisc;
                    GameObject instantiatedMisc2;
                    GameObject instantiatedItem;
                    GameObject instantiatedActor;

                    Actor mapNodeActor;
                    Item mapNodeItem;
                    if (!ignoreGeometry)
                    {
                        instantiatedGeo = InstantiatePrefab("Tiles/", mapNode.geometry.name, new Vector2(j, i), Quaternion.identity);
                        instantiatedGeo.transform.SetParent(newPatch.transform);
                        instantiatedGeo.name = mapNode.geometry.name;
                    }
                    if (mapNode.miscellaneous != null && !ignoreMiscellaneous)
                    {
                        instantiatedMisc = InstantiatePrefab("Tiles/", mapNode.miscellaneous.name, new Vector2(j, i), Quaternion.identity);
                        instantiatedMisc.transform.SetParent(newPatch.transform);
                        instantiatedMisc.name = mapNode.miscellaneous.name;
                    }
                    // General objects are copied whenever present; no ignore flag covers them.
                    if (mapNode.generalObj != null)                    {                        instantiatedMisc2 = InstantiatePrefab("General Objects/", mapNode.generalObj.name, new Vector2(j, i), Quaternion.identity);                        instantiatedMisc2.transform.SetParent(newPatch.transform);                        instantiatedMisc2.name = mapNode.generalObj.name;                    }
                    if (!ignoreActors)
                    {
                        for (int k = 0; k < mapNode.actors.Count; k++)
                        {
                            mapNodeActor = mapNode.actors[k];
                            instantiatedActor = InstantiatePrefab("Actors/", mapNodeActor.name, new Vector2(j, i), Quaternion.identity);
                            instantiatedActor.transform.SetParent(newPatch.transform);
                            instantiatedActor.name = mapNodeActor.name;
						}
                    }
                    if (!ignoreItems)
                    {
                        for (int l = 0; l < mapNode.items.Count; l++)
                        {
                            mapNodeItem = mapNode.items[l];
                            instantiatedItem = InstantiatePrefab("Items/", mapNodeItem.name, new Vector2(j, i), Quaternion.identity);
                            instantiatedItem.transform.SetParent(newPatch.transform);
                            instantiatedItem.name = mapNodeItem.name;
                        }
                    }
                }
            }

            return mapPatch;
        }

        /// <summary>
        /// Takes whichever item the node's GetItem returns, unregisters it from the map and only
        /// then adds it to the actor's inventory.
        /// </summary>
        public static Item PickUpItem(Actor actor, int x, int y, Map mapToPickItemFrom = null)
        {
            if (mapToPickItemFrom == null)
            {
                mapToPickItemFrom = map;
            }

            Item item = mapToPickItemFrom.GetNodeAt(x, y).GetItem();

            RemoveMapObject(item.GetMapObject(), mapToPickItemFrom);
            actor.inventory.AddItem(item);

            return item;
        }

        public static Item PickUpItem(Actor actor, Item item, Map mapToPickItemFrom = null)
        {
            if (mapToPickItemFrom == null)
            {
                mapToPickItemFrom = map;
            }
 
            RemoveMapObject(item.GetMapObject(), mapToPickItemFrom);
            actor.inventory.AddItem(item);

            return item;
        }

        /// <summary>
        /// Always registers on the current map; there is no map argument.
        /// </summary>
        public static void DropItemToGround(Item item, int x, int y)
        {
            // Unregister the item with the actor which is carrying it.
            item.SetOwner(null);

            // Register it with the map at the actor's feet.
            RegisterMapObject(item.GetMapObject(), x, y);
        }

        /// <summary>
        /// Keeps the current map before loading so the caller gets the old one back; map.name is
        /// read after the loader has run.
        /// </summary>
        public static Map LoadMap(int index = 0)
        {
            Map oldMap = map;
            mapLoader.LoadMap(index, -1, -1);
            ELVAVEL_UI.instance.SetMapName(map.name, index);
            return oldMap;
        }

        /// <summary>
        /// The local map shadows the static field, so this builds a new Map without making it
        /// current. ReloadMap is true while it parses. Resources mode reads Maps/Saved/{name} and
        /// sets NewMap; PersistentPath mode opens mapFileName as a full file path.
        /// </summary>
        public static Map LoadMap(string mapFileName, LoadStyle loadStyle)
        {
            Main.ReloadMap = true;
            GameObject newMap = new GameObject();
            Map map = newMap.AddComponent<Map>();

            if(loadStyle == LoadStyle.Resources)
            {
                Main.NewMap = true;
                TextAsset mapData = Resources.Load("Maps/Saved/" + mapFileName) as TextAsset;

                using (var reader = new StringReader(mapData.text))
                {
                    map.LoadFromText(reader);
                }
            } 
            else if (loadStyle == LoadStyle.PersistentPath)
            {
                using (var reader = File.OpenText(mapFileName))
                {
                    map.LoadFromText(reader);
                }
            }

            Main.ReloadMap = false;
            return map;
        }

        /// <summary>
        /// Creates an empty Map on a new GameObject named mapName; it is not made current.
        /// </summary>
        public static Map CreateMap(string mapName = "")
        {
            GameObject newMap = new GameObject();
            Map map = newMap.AddComponent<Map>();
            newMap.name = mapName;
            return map;
        }

        public static void DestroyMap(Map map)
        {
            map.Destroy();
            map = null;
        }

        /// <summary>
        /// The path-finding grid is rebuilt right after the new map is assigned.
        /// </summary>
        public static void SetAsCurrentMap(Map map)
        {
            Framework.map = map;
            PathFindSystem.InitializeGrid();
        }

        /// <summary>
        /// Writes persistentDataPath/Slot{SlotChoice}/{map name}.txt, e.g. slot 2 and map "Cave"
        /// give .../Slot2/Cave.txt. Any old file is deleted first. File.CreateText needs the slot
        /// folder to exist, which DeleteSaveFiles creates. The UI level check is skipped in the
        /// editor state.
        /// </summary>
        public static void SaveMap(Map mapToSave)
        {
            string filePath = Application.persistentDataPath + "/Slot" + Main.SlotChoice + "/" + mapToSave.name + ".txt";

            if (File.Exists(filePath)) File.Delete(filePath);
            using (StreamWriter writer = File.CreateText(filePath))
            {
                mapToSave.SaveToText(LoadStyle.PersistentPath, writer);
            }

            if(Main.MyState != TELNODOR.GameState.Editor)
            ELVAVEL_UI.instance.CheckLevel();
        }

        /// <summary>
        /// gameInfo.txt holds one line, "CurrentMapID: " plus the loader's current id; the current
        /// map is then saved as well.
        /// </summary>
        public static void SaveGame()
        {
            string filePath = Application.persistentDataPath + "/Slot" + Main.SlotChoice + "/gameInfo.txt";
            if (File.Exists(filePath)) File.Delete(filePath);
            using (StreamWriter writer = File.CreateText(filePath))
            {
                writer.WriteLine("CurrentMapID: " + mapLoader.currentMapID);
            }

            SaveMap(map);
        }

        /// <summary>
        /// Splitting "CurrentMapID: 4" on spaces gives ["CurrentMapID:", "4"], so codes[1] yields
        /// map 4. Returns false without loading when the slot has no gameInfo.txt. ReloadEquip is
        /// set true before the file check.
        /// </summary>
        public static bool LoadGame()
        {
            Main.ReloadEquip = true;
            string filePath = Application.persistentDataPath + "/Slot" + Main.SlotChoice + "/gameInfo.txt";

            if (!File.Exists(filePath)) return false;
            using (var reader = File.OpenText(filePath))
            {
                var line = reader.ReadLine();
                var codes = line.Split(' ');

                var mapID = int.Parse(codes[1]);
                LoadMap(mapID);
            }

            if (Main.MyState != TELNODOR.GameState.Editor)
                ELVAVEL_UI.instance.CheckLevel();

            Main.ReloadEquip = false;
            return true;
        }

        /// <summary>
        /// Destroys the current map, then empties the current slot's folder, creating it if absent.
        /// </summary>
        public static void QuitGame()
        {
            DestroyMap(map);
            DeleteSaveFiles(Main.SlotChoice);
        }

        // Returns false if something is in the way.
        public static bool HasFOV(Vector2 from, Vector2 to, bool allowOnActor, bool allowBehindActor, bool allowBehindSolidGeography, bool allowifSeeThrough = false)
        {
            return map.HasFOV(from, to, allowOnActor, allowBehindActor, allowBehindSolidGeography, allowifSeeThrough);
        }

        // Same as above but a different implementation.
        public static bool HasFOV2(Vector2 from, Vector2 to, bool allowOnActor, bool allowBehindActor, bool allowBehindSolidGeography, bool allowifSeeThrough = false)
        {
            return map.HasFOV2(from, to, allowOnActor, allowBehindActor, allowBehindSolidGeography, allowifSeeThrough);
        }

        /// <summary>
        /// Order per turn: the map simulates, lights are recomputed, then, if autoSave is on,
        /// gameInfo.txt and the map are written.
        /// </summary>
        public static void SimulateTurn()
        {
            if (map == null)
            {
                throw new System.Exception("Attempted to simulate a turn before loading a map!");
            }

            map.SimulateTurn();

            UpdateMapLights();

            // Auto Save
            if (instance.autoSave)
            {
                SaveGame();
            }
        }

        /// <summary>
        /// Keeps the points Utilities.GetPointsAround returns for which the line from center passes
        /// HasFOV under the given flags; GetPointsAround2 does the same with HasFOV2.
        /// </summary>
        public static List<Vector2> GetPointsAround(Vector2 center, float radius, bool allowOnActors, bool allowBehindActors, bool allowBehindSolidGeography, bool allowifSeeThrough = false)
        {
            List<Vector2> returnList = new List<Vector2>();

            List<Vector2> pointsAround = Utilities.GetPointsAround(center, radius);

            for (int i = 0; i < pointsAround.Count; i++)
            {
                if (HasFOV(center, pointsAround[i], allowOnActors, allowBehindActors, allowBehindSolidGeography, allowifSeeThrough))
                {
                    returnList.Add(pointsAround[i]);
                }
            }

            return returnList;
        }

        public static List<Vector2> GetPointsAround2(Vector2 center, float radius, bool allowOnActors, bool allowBehindActors, bool allowBehindSolidGeography, bool allowifSeeThrough = false)
        {
            List<Vector2> returnList = new List<Vector2>();

            List<Vector2> pointsAround = Utilities.GetPointsAround(center, radius);

            for (int i = 0; i < pointsAround.Count; i++)
            {
                if (HasFOV2(center, pointsAround[i], allowOnActors, allowBehindActors, allowBehindSolidGeography, allowifSeeThrough))
                {
                    returnList.Add(pointsAround[i]);
                }
            }

            return returnList;
        }

        public static void UpdateMapLights()
        {
            map.UpdateLights();
        }

        public static MapPatch LoadMapPatch(string name)
        {
            GameObject instantiatedMapPatch = InstantiatePrefab("Maps/Patches/", name, Vector2.zero, Quaternion.identity);

            return instantiatedMapPatch.GetComponent<MapPatch>();
        }

        /// <summary>
        /// Shifts each child of the patch by (x, y). The loop always takes child 0, so it ends only
        /// because every pass moves that child out of the patch. Out-of-bounds children are
        /// unparented here and destroyed after the loop; in-bounds ones go through
        /// RegisterMapObject.
        /// </summary>
        public static void ApplyMapPatch(MapPatch instantiatedMapPatch, int x, int y)
        {
            List<GameObject> imOutOfBounds = new List<GameObject>();

            while (instantiatedMapPatch.transform.childCount > 0)
            {
                GameObject child = instantiatedMapPatch.transform.GetChild(0).gameObject;
                Vector2 childPosition = child.transform.position;
                child.transform.position = new Vector2(childPosition.x + x, childPosition.y + y);
                if (map.IsPositionOutOfBound((int)child.transform.position.x, (int)child.transform.position.y) == true)
                {
                    // Unparent it, so that we don't destroy it as we move our objects out of the MapPacth.
                    child.transform.SetParent(null);

                    // Add the child to a list of child game objects which have moved out of the MapPatch.
                    imOutOfBounds.Add(child.gameObject);
                }
                else
                {
                    MapObject mapObject = child.GetComponent<MapObject>();
                    RegisterMapObject(mapObject, (int)mapObject.transform.position.x, (int)mapObject.transform.position.y);
                }
            }

            for (int i = 0; i < imOutOfBounds.Count; i++)
            {
                Destroy(imOutOfBounds[i]);
            }
        }

        /// <summary>
        /// Unity names clones "&lt;name&gt;(Clone)", and the seven characters of "(Clone)" are cut
        /// off, so "Wall(Clone)" becomes "Wall". Returns null when Resources has no asset at
        /// prefabPath + prefabName.
        /// </summary>
        public static GameObject InstantiatePrefab(string prefabPath, string prefabName, Vector2 position, Quaternion rotation)
        {
            Object prefab = Resources.Load(prefabPath + prefabName);
            if (prefab == null)
                return null;

            GameObject instantiatedObject = Instantiate(prefab, position, rotation) as GameObject;
            instantiatedObject.name = instantiatedObject.name.Substring(0, instantiatedObject.name.Length - 7);

            return instantiatedObject;
        }

        /// <summary>
        /// Same, placed at the origin with no rotation.
        /// </summary>
        public static GameObject InstantiatePrefab(string prefabPath, string prefabName)
        {
            return InstantiatePrefab(prefabPath, prefabName, Vector3.zero, Quaternion.identity);
        }

        /// <summary>
        /// DirectoryInfo.GetFiles does not recurse, so only files directly in persistentDataPath
        /// are deleted; the Slot folders and their contents stay.
        /// </summary>
        public static void DeleteAllSaveFiles()
        {
            DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
            foreach (FileInfo file in dir.GetFiles())
            {
                file.Delete();
            }
            Debug.Log("All game files deleted at: " + Application.persistentDataPath);
        }
        /// <summary>
		/// Clear only specific save slot.
		/// </summary>
		/// <param name="numi">Slot to clear</param>
        public static void DeleteSaveFiles(int numi)
        {
            // Afterwards the slot folder exists: it is created when missing, otherwise the files
            // directly in it are deleted.
            DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath + "/Slot" + numi + "/");
            if (!Directory.Exists(Application.persistentDataPath + "/Slot" + numi + "/"))
            {
                Directory.CreateDirectory(Application.persistentDataPath + "/Slot" + numi + "/");
            }
            else
                foreach (FileInfo file in dir.GetFiles())
                {
                    file.Delete();
                }
        }

        private void OnApplicationQuit()
        {
            // Only top-level files go, through DeleteAllSaveFiles.
            if (deleteSavesOnExit)
            {
                DeleteAllSaveFiles();
            }
        }

        public static void Log(string textToDisplay)
        {
            // Messages are dropped unless verbose is set on instance.
            if (instance.verbose == false)
            {
                // Do nothing.
                return;
            }

            Debug.Log(textToDisplay);
        }
    }
}
