/*
 * Loads the map named by mapNameToLoad and makes it the current map. A saved copy in the active
 * save slot's folder under the persistent data path is used first. Failing that, a text asset
 * under Resources/Maps/Saved is used, and if neither exists an exception is thrown. The returned
 * vector holds only the two requested spawn coordinates, which default to -1 each.
 */
using System;
using System.IO;
using UnityEngine;

namespace Elvavel
{
    [AddComponentMenu("Scripts/Elvavel/Generators/Map/MapStorer")]
    public class MapStorer : MonoBehaviour
    {
        [Tooltip("Name of map to load.")]
        public string mapNameToLoad;

        public Vector2 CreateMap(int desiredSpawnPositionX = -1, int desiredSpawnPositionY = -1)
        {
            var directoryPath = Application.persistentDataPath + "/Slot" + Main.SlotChoice + "/" + mapNameToLoad + ".txt";
			if (File.Exists(directoryPath))
            {
				Map map = Framework.LoadMap(directoryPath, Framework.LoadStyle.PersistentPath);
				Framework.SetAsCurrentMap(map);
			}
            else
            {
                TextAsset txt = Resources.Load("Maps/Saved/" + mapNameToLoad) as TextAsset;
                if (txt != null)
                {
                    Map map = Framework.LoadMap(mapNameToLoad, Framework.LoadStyle.Resources);
                    Framework.SetAsCurrentMap(map);
                }
                else
                {
                    throw new Exception("Cannot find map to load.");
                }
            }
            
            return new Vector2(desiredSpawnPositionX, desiredSpawnPositionY);
        }
    }
}
