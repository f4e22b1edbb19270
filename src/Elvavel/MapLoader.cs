/*
 * Tracks the current and previous 1-based map IDs, where map N is child N - 1 of this object. It
 * asks that child's MapGenerator, or failing that its MapStorer, to build the map. Awake publishes
 * the instance that MapGenerator reads for entrance teleports.
 */
using System;
using UnityEngine;

namespace Elvavel
{
	[AddComponentMenu("Scripts/Elvavel/Generators/Map/MapLoader")]
	public class MapLoader : MonoBehaviour
	{

		public static MapLoader instance;
		
		[HideInInspector]
		public int currentMapID;
		[HideInInspector]
		public int previousMapID;
		private void Awake()
		{
			instance = this;
		}

		/// <summary>
		/// level 0 advances one map; any other value jumps straight to it. E.g. with three children
		/// and current 2, LoadMap() loads child index 2.
		/// </summary>
		public void LoadMap(int level = 0, int desiredSpawnPositionX = -1, int desiredSpawnPositionY = -1)
		{
			previousMapID = currentMapID;
			if(level == 0)
			{
				currentMapID++;
			}
			else
			{
				currentMapID = level;
			}
			if(currentMapID < 0 || currentMapID > transform.childCount)
			{
				throw new Exception("Attempted to load an invalid level: " + currentMapID);
			}
			MapGenerator map = transform.GetChild(currentMapID - 1).GetComponent<MapGenerator>();
			MapStorer mapStorer=transform.GetChild(currentMapID - 1).GetComponent<MapStorer>();
			
			if(map)
			{
				map.CreateMap(desiredSpawnPositionX, desiredSpawnPositionY);
			}
			else if(mapStorer)
			{
				mapStorer.CreateMap(desiredSpawnPositionX, desiredSpawnPositionY);
			}
		}
		/// <summary>
		/// True when no save file for child ID - 1 exists in the current slot.
		/// </summary>
		public bool isToBeGenerated(int ID)
		{
			bool RetVal =true;
			string mapPath = Application.persistentDataPath + "/Slot" + Main.SlotChoice + "/" + transform.GetChild(ID - 1).name+ ".txt";
			if(System.IO.File.Exists(mapPath))
			{
				RetVal=false;
			}
			return RetVal;
		}
	}
	
}
