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

        private void Start() {
            Framework.Init();

            if (usage == Usage.OpenSavedMap) {
                // A saved map is read from Maps/Saved/<mapName>, as a MapStorer reads it.
                Framework.SetAsCurrentMap(Framework.LoadMap(mapName, Framework.LoadStyle.Resources));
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
    }
}
