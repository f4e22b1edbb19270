/*
 * Builds the tile map for one dungeon level, either by loading the current slot's saved copy or by
 * generating a new one. For generation, CreateMap starts from an all-solid bool grid that a
 * subclass carves through GenerateMap. FinalizeMap then reserves room for map patches, lays
 * geometry tiles, stamps the patches and cuts paths to them, and scatters decoration. It then
 * links exit and entrance with teleports and spawns actors, enemies, items and misc objects. The
 * geometry grid is passed by ref through every step: true means solid or, once spawning begins,
 * already occupied, while notOverwrite marks reserved cells. MapLoader chooses which child
 * generator runs, and its previousMapID can feed the entrance teleport.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Elvavel
{
	[RequireComponent(typeof(EnemyGenerator)), RequireComponent(typeof(ActorGenerator))]
	public abstract class MapGenerator : MonoBehaviour
	{
		/// <summary>
		/// Caps random placement tries for each patch copy; multiplied by width times height, it
		/// also caps consecutive failed tries in the spawn loops.
		/// </summary>
		protected const int MAX_MAP_CREATION_ATTEMPTS = 100;

		/// <summary>
		/// Cells reserved by patch footprints and teleport tiles. testPatchOK refuses to overlap
		/// them and PopulateMapDeco puts no decoration on them. CreateMap allocates it anew for
		/// each generated map.
		/// </summary>
		public bool[,] notOverwrite;

		/// <summary>
		/// Pool of unused tomb indices, filled with 0 to Main.Tombs.Length - 1 by CreateMap and
		/// drawn from without repeats by CheckTombs.
		/// </summary>
		private List<int> myTombs;
		
		/// <summary>
		/// When true, SecureExit is skipped, so no exit path is carved and no exit or entrance
		/// teleport is placed.
		/// </summary>
		public bool NewZoneStart;

		[Range(5f, 100f), Tooltip("Maximum width of the map to create.")]
		public int width;

		[Range(5f, 100f), Tooltip("Maximum height of the map to create.")]
		public int height;

		[Tooltip("When set to true, all tiles will be completely lit.")]
		public bool providesSunLight;

		[Tooltip("Whether or not the position the main player will spawn at should be randomized. If false, the entrance will be positioned at 'Entrance Position'")]
		public bool randomEntrancePosition;

		[Tooltip("Position to place the main player at. This will be ignored if 'randomEntrancePosition' is true.")]
		public Vector2 entrancePosition;

		[Tooltip("Tile used to represent a way to go back to a previous map. Think of it as if you just went downstairs to some cave, but want to go upstairs to where you were.")]
		public GeneralObject entranceTeleport;

		/// <summary>
		/// 0 means the entrance teleport takes MapLoader.instance.previousMapID at the moment it is
		/// created.
		/// </summary>
		[Tooltip("Map to load when taking the entrance teleport. Assumed to be the map that was previously loaded. Not required if you don't use a previous teleport.")]
		public int previousMapID;

		[Tooltip("Whether or not the position of the exit tile (if any) should be randomized. If false, the exit will be positioned at 'exit Position'")]
		public bool randomExitPosition;

		[Tooltip("Position to place the exit at. This will be ignored if 'randomExitPosition' is true.")]
		public Vector2 exitPosition;

		[Tooltip("Tile to use as the 'exit' tile of this map. Not required if you provide exits on your own, such as through map patches.")]
		public GeneralObject exitTeleport;

		[Tooltip("Map to load when taking the exit teleport. Assumed to be next map on the map list. Not required if you don't use a previous teleport.")]
		public int nextMapID;

		[Tooltip("The color of a map node when it is lit up.")]
		public Color ambientColor = Color.gray;

		public Color unknownColor = Color.black;

		public string DefaultDoor = "Door"; 

		[Tooltip("Solid tiles represent those tiles which Actors aren't allowed to walk over. When creating the map, solid tiles will be picked randomly from this list.")]
		public List<MapObject> solidTiles = new List<MapObject>();

		[Tooltip("Flat tiles represent those tiles which Actors are allowed to walk over. When creating the map, flat tiles will be picked randomly from this list.")]
		public List<MapObject> flatTiles = new List<MapObject>();

		[Tooltip("List of map patches that can be applied to a procedurally generated map.")]
		public List<MapPatchOption> mapPatches = new List<MapPatchOption>();

		public List<MapObject> DecoFloor = new List<MapObject>();

		/// <summary>
		/// Entry 0 is the weight for no floor decoration; entry k (k of 1 or more) goes with
		/// DecoFloor[k - 1], so this list should be one longer than DecoFloor.
		/// </summary>
		[Range(0f, 100f), Tooltip("First Chance=no deco floor."), SerializeField]
		public List<float> ChanceDecoFloor = new List<float>();

		/// <summary>
		/// Measured as Manhattan distance. Enemies closer than this to the start are rejected, and
		/// items and misc objects are also kept this far from the exit.
		/// </summary>
		[Range(1f, 10f), Tooltip("Ensures enemies are not spawned too close to the player, the higher the value, the farther they will be.")]
		public int enemySafeSpawn;

		public List<MapObject> DecoWall = new List<MapObject>();

		/// <summary>
		/// Same scheme as ChanceDecoFloor: entry 0 means no wall decoration and entry k picks
		/// DecoWall[k - 1].
		/// </summary>
		[SerializeField, Range(0f, 100f), Tooltip("First Chance=no deco wall.")]
		public List<float> ChanceDecoWall = new List<float>();
		/// <summary>
		/// Receives geometry with every cell true (solid) and must set false the cells that should
		/// be walkable.
		/// </summary>
		protected abstract void GenerateMap(ref bool[,] geometry);
		/// <summary>
		/// Called at the end of SpawnMapPatches, after patch tiles and patch paths have been
		/// written into geometry.
		/// </summary>
		protected abstract void RetracePath(ref bool[,] geometry);
		/// <summary>
		/// Called after SecureExit, with patchgeometry true on every cell covered by a stamped
		/// patch.
		/// </summary>
		protected abstract void GenerateArchetype(ref bool[,] geometry, ref bool[,] patchgeometry);

		#region Public Methods

		/// <summary>
		/// A saved map returns early, so nothing below runs for it: no tomb numbering, shading,
		/// start position or delayed light refresh. Desired spawn coordinates replace
		/// entrancePosition only when the entrance is fixed and both values are given; -1 in either
		/// keeps the inspector value.
		/// </summary>
		public void CreateMap(int desiredSpawnPositionX = -1, int desiredSpawnPositionY = -1)
		{
			// Refilled on every call, so each map can hand out every tomb index once.
			myTombs = new List<int>();
			for(int k=0;k<Main.Tombs.Length;k++) 
			{
				myTombs.Add(k);
			}

			// One save file per slot and per generator GameObject name, e.g. slot 2 and name Caves
			// give persistentDataPath/Slot2/Caves.txt. MapLoader.isToBeGenerated builds the same
			// path.
			string mapPath = Application.persistentDataPath + "/Slot" + Main.SlotChoice + "/" + name + ".txt";

			if(File.Exists(mapPath))
			{
				Map loadedMap = Framework.LoadMap(mapPath, Framework.LoadStyle.PersistentPath);
				Framework.SetAsCurrentMap(loadedMap);
				return;
			}

			Main.NewMap = true;
			Map map = Framework.CreateMap(name);
			map.Initialize(width, height, providesSunLight, 0, ambientColor, unknownColor);
			Framework.SetAsCurrentMap(map);

			// Must exist before FinalizeMap, whose first step reserves patch areas in it.
			notOverwrite = new bool[width,height];

			if(!randomEntrancePosition && desiredSpawnPositionX != -1 && desiredSpawnPositionY != -1)
			{
				entrancePosition.x = desiredSpawnPositionX;
				entrancePosition.y = desiredSpawnPositionY;
			}

			// Create bool map of solidity to pass around.
			bool[,] geometry = new bool[width, height]; 
			// Stays all false until SpawnMapPatches marks the patch footprints.
			bool[,] patchgeometry = new bool[width, height]; 
			for(int i = 0; i < width; i++)
			{
				for(int j = 0; j < height; j++)
				{
					// All tiles are solid by default.
					geometry[i,j] = true;
				}
			}
		
			// GenerateMap must finish carving before FinalizeMap, because patch placement, tile
			// creation and spawning all read the carved grid.
			GenerateMap(ref geometry);
			FinalizeMap(ref geometry,ref patchgeometry);

			CheckTombs();
			AddShading();
			Framework.NewMapStartPos=entrancePosition;
			
			// FinalizeMap already calls SecureExit under the same condition. This second call
			// comes after tombs and shading and uses the entrance and exit positions as patches
			// may have moved them.
			if(!NewZoneStart)
			{
				SecureExit(ref geometry);
			}

			// Invoke finds the method by its name string, so renaming RedoLights breaks this
			// without a compile error. It re-runs shading and the light update 0.2 seconds later.
			Invoke("RedoLights", 0.2f);
		}

		/// <summary>
		/// Carves floor along the pathfinder route from exitPosition to entrancePosition on the
		/// current geometry, then marks poorly placed doors. Finally it clears the exit and
		/// entrance cells and puts a teleport on each, reserving them in notOverwrite. flatTiles[0]
		/// is used as the floor tile throughout, so flatTiles must not be empty.
		/// </summary>
		private void SecureExit(ref bool[,] geometry)
		{
			PathFindDungeonDigger.InitializeGrid(geometry);
			Path exitpath = PathFindDungeonDigger.FindPath(exitPosition, entrancePosition);
			int distance = exitpath.GetDistance();
			// Every route point becomes floor, both in the bool grid and as a tile, whether or not
			// it was solid before.
			for(int ipath = 0; ipath < distance; ipath++)
			{
				Vector2 p = exitpath.GetNextPoint();
				geometry[(int) p.x, (int) p.y]=false;
				Framework.CreateMapObject(MapObject.ObjectType.Geometry, flatTiles[0].gameObject.name, (int)p.x, (int)p.y);
			}
			//also we need to be sure the door opening doesn't come too a path with no doors near the exit
			for(int i = 0; i < this.width; i++)
			{
				for(int j = 0; j < this.height; j++)
				{
					// checkdoorpos false means the door lacks a wall or door on both sides along
					// either axis; such a door gets a DecoSkull added on its cell.
					if(Framework.map.GetNodeAt(i, j).miscellaneous!=null)
					{
						MapObject o=Framework.map.GetNodeAt(i, j).miscellaneous;
						if(o.objectsubType==MapObject.ObjectSubType.Door)
						{
							if(!(checkdoorpos(i,j)))
							{
								Framework.CreateMapObject(MapObject.ObjectType.Miscellaneous, "DecoSkull", i, j);
							}
						}
					}
				}
			}

			if(exitTeleport != null)
			{
				// Clear this node, then create the exit teleport tile.
				Framework.map.GetNodeAt((int)exitPosition.x, (int)exitPosition.y).RemoveGeometryTile();
				Framework.CreateMapObject(MapObject.ObjectType.Geometry, flatTiles[0].gameObject.name, (int)exitPosition.x, (int)exitPosition.y);
				Framework.map.GetNodeAt((int)exitPosition.x, (int)exitPosition.y).RemoveMiscellaneousTile();
				Framework.map.GetNodeAt((int)exitPosition.x, (int)exitPosition.y).RemoveGeneralObject();
				// Any item on the cell is removed through its MapObject, so the teleport ends up
				// alone on a bare floor tile.
				Item existingItem = Framework.map.GetNodeAt((int)exitPosition.x, (int)exitPosition.y).GetItem();
				if(existingItem != null)
				{
					Framework.map.RemoveMapObject(existingItem.GetMapObject());
				}
				
				GeneralObject exittele = Framework.CreateMapObject<GeneralObject>(MapObject.ObjectType.GeneralObject, exitTeleport.name, (int)exitPosition.x, (int)exitPosition.y);
				// Explicit makes the teleport load nextMapID; whether the arrival spot is
				// randomized follows randomExitPosition.
				exittele.teleport_mapLoadOption = GeneralObject.Teleport_MapLoadOption.Explicit;
				exittele.teleport_loadMapID = nextMapID;
				exittele.teleport_randomizeSpawnPosition = randomExitPosition;
				
				// Reserved so later decoration and patch placement leave the teleport cell alone.
				notOverwrite[(int)exitPosition.x,(int)exitPosition.y]=true;
			}
			else
			{
				Framework.Log("No exit game object was found. This isn't an error, but if you're wondering why no exit tile was created, this is why.");
			}

			if(entranceTeleport != null)
			{
				Framework.map.GetNodeAt((int)entrancePosition.x, (int)entrancePosition.y).RemoveGeometryTile();
				Framework.CreateMapObject(MapObject.ObjectType.Geometry, flatTiles[0].gameObject.name, (int)entrancePosition.x, (int)entrancePosition.y);
				Framework.map.GetNodeAt((int)entrancePosition.x, (int)entrancePosition.y).RemoveMiscellaneousTile();
				Framework.map.GetNodeAt((int)entrancePosition.x, (int)entrancePosition.y).RemoveGeneralObject();
				Item existingItem = Framework.map.GetNodeAt((int)entrancePosition.x, (int)entrancePosition.y).GetItem();
				if(existingItem != null)
				{
					Framework.map.RemoveMapObject(existingItem.GetMapObject());
				}
				
				GeneralObject entrancetele = Framework.CreateMapObject<GeneralObject>(MapObject.ObjectType.GeneralObject, entranceTeleport.name, (int)entrancePosition.x, (int)entrancePosition.y);
				entrancetele.teleport_mapLoadOption = GeneralObject.Teleport_MapLoadOption.Explicit;
				// If explicitPreviousMapID is zero, make no assumption and just say the previous map ID is, well, the previous map ID.
				if(previousMapID == 0)
				{
					entrancetele.teleport_loadMapID = MapLoader.instance.previousMapID;
				}
				else
				{
					entrancetele.teleport_loadMapID = previousMapID;
				}
				entrancetele.teleport_randomizeSpawnPosition = false;
				// The return spawn is the main actor's position when this runs. With no main
				// actor, teleport_spawnPosition is not set here.
				if(Framework.MainActor != null)
				{
					entrancetele.teleport_spawnPosition = new Vector2(Framework.MainActor.transform.position.x, Framework.MainActor.transform.position.y);
				}
				
				notOverwrite[(int)entrancePosition.x,(int)entrancePosition.y]=true;
			}
			else
			{
				Framework.Log("No entrance game object was found. This isn't an error, but if you're wondering why no entrance tile was created, this is why.");
			}
		}

		/// <summary>
		/// Destroys every door or closed door that checkdoorpos rejects, using the same neighbour
		/// rule as the DecoSkull marking in SecureExit.
		/// </summary>
		private void CheckDoors()
		{
			for(int i = 0; i < this.width; i++)
			{
				for(int j = 0; j < this.height; j++)
				{
					if(Framework.map.GetNodeAt(i, j).miscellaneous!=null)
					{
						MapObject o=Framework.map.GetNodeAt(i, j).miscellaneous;
						if(o.objectsubType==MapObject.ObjectSubType.Door || o.objectsubType==MapObject.ObjectSubType.ClosedDoor)
						{
							if(!(checkdoorpos(i,j)))
							{
								Framework.map.DestroyMapObject(o);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Counts a cell as a wall when its geometry is solid or it holds a door or closed door, so
		/// neighbouring doors support a door in checkdoorpos.
		/// </summary>
		private bool isolid(int x,int y)
		{
			bool retBool=false;
			if(Framework.map.GetNodeAt(x, y).geometry.isSolid)
			{
				retBool=true;
			}

			MapObject mo=Framework.map.GetNodeAt(x, y).miscellaneous;
			if(mo!=null)
			{
				if(mo.objectsubType==MapObject.ObjectSubType.Door || mo.objectsubType==MapObject.ObjectSubType.ClosedDoor)
				{
					retBool=true;
				}
			}
			return retBool;
		}
		/// <summary>
		/// True when the cell has walls or doors on both sides horizontally or vertically. With
		/// width 20, x from 2 to 17 checks both neighbours, x 0 checks only the right one, and x 19
		/// only the left one. For x 1 or 18 the horizontal pair never counts, so only the vertical
		/// test can pass. Rows follow the same rule with height.
		/// </summary>
		private bool checkdoorpos(int x,int y)
		{
			bool retBool=false;
			if(x-1>0 & x+1<width-1)
			{
				if(isolid(x-1,y) & isolid(x+1,y))
				{
					retBool=true;
				}
			}else if(x==0)
			{
				if(isolid(x+1,y))
				{
					retBool=true;
				}
			}	else if((x==width-1) && (isolid(x-1,y)))
			{
				retBool=true;
			}

			if(y-1>0 & y+1<height-1)
			{
				if(isolid(x,y-1) & isolid(x,y+1))
				{
					retBool=true;
				}
			}else if(y==0)
			{
				if(isolid(x,y+1))
				{
					retBool=true;
				}
			}else if((y==height-1) && (isolid(x,y-1)))
			{
				retBool=true;
			}
			return retBool;
		}
		/// <summary>
		/// Numbers each Tomb-tagged tombstone whose ID is still 0 with an index taken from myTombs.
		/// Tombstones that already have a nonzero ID are left as they are. It depends on CreateMap
		/// having filled myTombs first.
		/// </summary>
		private void CheckTombs()
		{
			MapObject obj;
			int r;
			foreach(GameObject go in GameObject.FindGameObjectsWithTag("Tomb"))
			{
				obj = go.GetComponent<MapObject>();
				if(obj != null)
				{
					if(obj.objectsubType == MapObject.ObjectSubType.Tombstone)
					{
						if (obj.ID==0 && myTombs.Count > 0)
						{
							// Each unnumbered tombstone draws a distinct remaining index; once
							// none are left, later ones keep ID 0.
							int myint = UnityEngine.Random.Range(0, myTombs.Count);
							r= myTombs[myint];
							obj.ID = r;
							myTombs.Remove(r);
						}
					}
				}
					
			}
		}
		/// <summary>
		/// Run through Invoke from CreateMap. Shading is added again, then the map's lights are
		/// recomputed.
		/// </summary>
		private void RedoLights()
		{
			AddShading();
			Framework.map.UpdateLights(); //commenting this out causes the player's vision to not be updated
		}
		/// <summary>
		/// Puts a Shade deco on each non-solid cell whose neighbour at y + 1 is solid and blocks
		/// vision; y stops at height - 2 so y + 1 stays in range. E.g. floor at (4,3) below a
		/// vision-blocking wall at (4,4) gets a Shade at (4,3).
		/// </summary>
		private void AddShading()
		{
			for(int x=0;x<width;x++)
				{
					for(int y=0;y<height-1;y++)
					{
						if(Framework.map.GetNodeAt(x,y+1).geometry.isSolid & Framework.map.GetNodeAt(x,y+1).geometry.blocksVision  & !(Framework.map.GetNodeAt(x,y).geometry.isSolid))
						{
							Framework.CreateMapObject(MapObject.ObjectType.Deco,"Shade",x,y);
						}
					}
				}
		}

		/// <summary>
		/// The order matters. Patch spots are reserved before tiles exist, patches overwrite the
		/// base tiles, and decoration then skips the reserved cells. SecureExit needs the final
		/// patch geometry, and spawning comes last so every spawner sees the finished grid and each
		/// other's marks.
		/// </summary>
		protected void FinalizeMap(ref bool[,] geometry,ref bool[,] patchgeometry)
		{
			
			ClearPathForMapPatches(ref geometry);
			PopulateMapGeometry(ref geometry);
			SpawnMapPatches(ref geometry, ref patchgeometry);
			PopulateMapDeco(ref geometry);
			ELVAVEL_UI.instance.CheckLevel();
			if(!NewZoneStart)
			{
				SecureExit(ref geometry);
			}
			GenerateArchetype(ref geometry, ref patchgeometry);

			SpawnActors(ref geometry, entrancePosition);
			SpawnEnemies(ref geometry, entrancePosition);
			SpawnItems(ref geometry, entrancePosition);
		}

		#endregion Public Methods

		#region Protected Methods

		/// <summary>
		/// Integer Random.Range excludes its upper bound, so the border ring is never chosen: width
		/// 20 gives x from 1 to 18.
		/// </summary>
		protected Vector2 GetRandomPosition()
		{
			return new Vector2(UnityEngine.Random.Range(1, width - 1), UnityEngine.Random.Range(1, height - 1));
		}

		/// <summary>
		/// roomWidth.y and roomHeight.y act as maximum sizes, and half of each, rounded up, is kept
		/// clear of the edges. For roomWidth.y 7 and width 20, the half is 4, so x falls in 5 to
		/// 15.
		/// </summary>
		private Vector2 RandomPatchPosition(Vector2 roomWidth, Vector2 roomHeight)
		{
			int x = UnityEngine.Random.Range(1 + (int)((roomWidth.y + 1) / 2), width - (int)((roomWidth.y + 1) / 2));
			int y = UnityEngine.Random.Range(1 + (int)((roomHeight.y + 1) / 2), height - (int)((roomHeight.y + 1) / 2));
			return new Vector2(x, y);
		}

		/// <summary>
		/// The main actor goes to startPosition and others go to their fixed or random position,
		/// with no free-cell check. Each used cell is set true so the enemy and item spawners treat
		/// it as taken.
		/// </summary>
		protected void SpawnActors(ref bool[,] map, Vector2 startPosition)
		{
			ActorGenerator g = GetComponent<ActorGenerator>();
			for(int i = 0; i < g.actors.Count; i++)
			{
				ActorGenerator.Actor actor = g.actors[i];

				if(actor.actor.GetComponent<Actor>().isTheMainActor)
				{
					Framework.CreateMapObject(MapObject.ObjectType.Actor, actor.actor.name, (int)startPosition.x, (int)startPosition.y);
					map[(int) startPosition.x, (int) startPosition.y] = true;
				}
				else
				{
					Vector2 position = actor.randomizePosition ? GetRandomPosition() : actor.position;
					Framework.CreateMapObject(MapObject.ObjectType.Actor, actor.actor.name, (int)position.x, (int)position.y);
					map[(int) position.x, (int) position.y] = true;
				}
			}
		}

		protected void SpawnEnemies(ref bool[,] map, Vector2 startPosition)
		{
			EnemyGenerator g = GetComponent<EnemyGenerator>();
			// The upper bound is excluded. E.g. minToSpawn 3 and maxToSpawn 6 give 3 to 5.
			// Standard then adds 3 (6/2), Tough adds 6 and Nightmare adds 12, so Nightmare yields
			// 15 to 17. Any other difficulty adds nothing.
			int amount = UnityEngine.Random.Range(g.minToSpawn, g.maxToSpawn);
			int j = 0;

			//increase number of monsters according to diff selection
			if(Main.ActiveHeroStats.MonsterDiff == TELNODOR.MonsterDiff.Standard)
			{
				amount += g.maxToSpawn/2;
			}
			else if(Main.ActiveHeroStats.MonsterDiff == TELNODOR.MonsterDiff.Tough)
			{
				amount += g.maxToSpawn;
			}
			else if(Main.ActiveHeroStats.MonsterDiff == TELNODOR.MonsterDiff.Nightmare)
			{
				amount += g.maxToSpawn*2;
			}
			// Stops early once a placement fails many times in a row, so a map without enough free
			// cells far enough from the start gets fewer enemies.
			int tries = 0;
			while(j < amount)
			{
				// tries counts failures since the last success and is reset on each spawn. With a
				// 40 by 40 map the limit is 160000.
				if(tries++ > MAX_MAP_CREATION_ATTEMPTS * width * height)
					break;
				Vector2 position = GetRandomPosition();
				// True here is either solid rock or a cell already taken by an earlier spawn.
				if(map[(int) position.x, (int) position.y])
					continue;
				if(Utilities.ManhattanDistance(startPosition, position) < enemySafeSpawn)
					continue;
				// Only a solid misc object blocks the cell; a non-solid one can share it with an
				// enemy.
				if(Framework.map.GetNodeAt((int) position.x, (int) position.y).miscellaneous != null)
				{
					if(Framework.map.GetNodeAt((int) position.x, (int) position.y).miscellaneous.isSolid)
					{
						continue;
					}
				}
				Framework.CreateMapObject(MapObject.ObjectType.Actor, g.GetEnemy(), (int)position.x, (int)position.y);
				map[(int) position.x, (int) position.y] = true;
				j++;
				tries = 0;
			}
		}

		/// <summary>
		/// Runs two passes with the same failure limit as SpawnEnemies. Items avoid occupied cells,
		/// cells near the start or exit, and any cell with a misc object. Misc objects follow the
		/// same rules and additionally avoid cells that already hold an item.
		/// </summary>
		protected void SpawnItems(ref bool[,] map, Vector2 startPosition)
		{
			//Generate Objects
			ItemGenerator g = GetComponent<ItemGenerator>();
			// Upper bound excluded: minToSpawn 2 and maxToSpawn 5 give 2 to 4 items.
			int amount = UnityEngine.Random.Range(g.minToSpawn, g.maxToSpawn);
			int j = 0;
			int tries = 0;
			while(j < amount)
			{
				if(tries++ > MAX_MAP_CREATION_ATTEMPTS * width * height)
					break;
				Vector2 position = GetRandomPosition();
				if(map[(int) position.x, (int) position.y])
					continue;
				if(Utilities.ManhattanDistance(startPosition, position) < enemySafeSpawn)
					continue;
				
				if(Utilities.ManhattanDistance(exitPosition, position) < enemySafeSpawn)
					continue;

				if(Framework.map.GetNodeAt((int)position.x, (int)position.y).miscellaneous != null)
				{
					continue;
				}

				Framework.CreateMapObject(MapObject.ObjectType.Item, g.GetItem(), (int)position.x, (int)position.y);
				map[(int) position.x, (int) position.y] = true;
				j++;
				tries = 0;
			}
			//Generate Misc Objects
			MiscellanousGenerator mg = GetComponent<MiscellanousGenerator>();
			int mamount = UnityEngine.Random.Range(mg.minToSpawn, mg.maxToSpawn);
			int k = 0;
			tries = 0;
			while(k < mamount)
			{
				if(tries++ > MAX_MAP_CREATION_ATTEMPTS * width * height)
					break;
				Vector2 position = GetRandomPosition();
				if(map[(int) position.x, (int) position.y])
					continue;
				if(Utilities.ManhattanDistance(startPosition, position) < enemySafeSpawn)
					continue;
				
				if(Utilities.ManhattanDistance(exitPosition, position) < enemySafeSpawn)
					continue;

				if(Framework.map.GetNodeAt((int)position.x, (int)position.y).miscellaneous != null)
				{
					continue;
				}

				if(Framework.map.GetNodeAt((int)position.x, (int)position.y).GetItemCount() > 0)
				{
					continue;
				}
				
				Framework.CreateMapObject(MapObject.ObjectType.Miscellaneous, mg.GetItem(), (int)position.x, (int)position.y);
				map[(int) position.x, (int) position.y] = true;
				k++;
				tries = 0;
			}
		}

		
		/// <summary>
		/// Adds optional decoration over the laid tiles: wall decorations on solid cells and floor
		/// decorations on open ones, each chosen by a weighted roll.
		/// </summary>
		private void PopulateMapDeco(ref bool[,] geometry)
		{
			// Weights are added in list order, so the value returned by Roll lines up with the
			// chance lists, where 0 means no decoration.
			ChanceRoll chanceWall = new ChanceRoll(false);
			ChanceRoll chanceFloor = new ChanceRoll(false);
			for (int i = 0; i < this.ChanceDecoWall.Count; i++)
			{
				chanceWall.Add(this.ChanceDecoWall[i]);
			}
			for (int j = 0; j < this.ChanceDecoFloor.Count; j++)
			{
				chanceFloor.Add(this.ChanceDecoFloor[j]);
			}
			for(int x = 0; x < geometry.GetLength(0); x++)
			{
				for(int y = 0; y < geometry.GetLength(1); y++)
				{
					if(geometry[x, y])
					{
						int wallChoice = UnityEngine.Random.Range(0, this.solidTiles.Count);
						// E.g. ChanceDecoWall [80, 15, 5]: a result of 0 adds nothing, 1 adds
						// DecoWall[0] and 2 adds DecoWall[1].
						int wallDeco = chanceWall.Roll();
						// Reserved cells, such as patch footprints claimed earlier in FinalizeMap,
						// get no decoration even when the roll picks one.
						if(wallDeco > 0 & !notOverwrite[x,y])
						{
							Framework.CreateMapObject(MapObject.ObjectType.Miscellaneous, this.DecoWall[wallDeco - 1].gameObject.name, x, y);
						}
					}
					else
					{
						int floorChoice = UnityEngine.Random.Range(0, this.flatTiles.Count);
						int floorDeco = chanceFloor.Roll();
						if(floorDeco > 0 & !notOverwrite[x,y])
						{
							Framework.CreateMapObject(MapObject.ObjectType.Miscellaneous, this.DecoFloor[floorDeco - 1].gameObject.name, x, y);
						}
					}
				}
			}
		}

		/// <summary>
		/// Lays one tile object per cell: a random entry of solidTiles where geometry is true, and
		/// of flatTiles otherwise. Each list must be non-empty if any cell of its kind exists.
		/// </summary>
		protected void PopulateMapGeometry(ref bool[,] geometry)
		{
			ChanceRoll chanceWall = new ChanceRoll(false);
			ChanceRoll chanceFloor = new ChanceRoll(false);
			for (int i = 0; i < this.ChanceDecoWall.Count; i++)
			{
				chanceWall.Add(this.ChanceDecoWall[i]);
			}
			for (int j = 0; j < this.ChanceDecoFloor.Count; j++)
			{
				chanceFloor.Add(this.ChanceDecoFloor[j]);
			}
			for(int x = 0; x < geometry.GetLength(0); x++)
			{
				for(int y = 0; y < geometry.GetLength(1); y++)
				{
					if(geometry[x, y])
					{
						int wallChoice = UnityEngine.Random.Range(0, this.solidTiles.Count);
						int wallDeco = chanceWall.Roll();
						Framework.CreateMapObject(MapObject.ObjectType.Geometry, this.solidTiles[wallChoice].gameObject.name, x, y);
					}
					else
					{
						int floorChoice = UnityEngine.Random.Range(0, this.flatTiles.Count);
						int floorDeco = chanceFloor.Roll();
						Framework.CreateMapObject(MapObject.ObjectType.Geometry, this.flatTiles[floorChoice].gameObject.name, x, y);
					}
				}
			}
		}
		
		/// <summary>
		/// Checks the rectangle from (xp, yp) to (xp + witdthp - 1, yp + heightp - 1). If no cell
		/// in it is reserved, it reserves them all and returns true, so a passing test also claims
		/// the area. The caller must keep the rectangle inside notOverwrite.
		/// </summary>
		private bool testPatchOK(int xp,int yp,int witdthp,int heightp)
		{
			bool retBool=true;
			
			for(int x = xp; x <xp+ witdthp; x++)
			{
				for(int y = yp; y < yp+heightp ; y++)
				{
					if(notOverwrite[x,y])retBool=false;
				}
			}
			if(retBool) //patch fits
			{
				for(int x = xp; x < xp+witdthp; x++)
				{
					for(int y = yp; y < yp+heightp; y++)
					{
							notOverwrite[x,y]=true;
					}
				}
				
			}

			return retBool;
		}
		
		/// <summary>
		/// For each stored position of a patch that needs a path, carves floor along the route from
		/// centerOffset plus that position to the entrance. It only touches cells that were solid.
		/// It reads randomizedPositions, so it only sees data between ClearPathForMapPatches and
		/// the clearing in SpawnMapPatches.
		/// </summary>
		private void TracePathforPatch(ref bool[,] geometry)
		{
			for(int p = 0; p < mapPatches.Count; p++)
			{
				for(int e= 0; e < mapPatches[p].randomizedPositions.Count; e++)
				{
					if(mapPatches[p].requiresPathToStart)
					{
						PathFindDungeonDigger.InitializeGrid(geometry);
						Path patchpath = PathFindDungeonDigger.FindPath(mapPatches[p].centerOffset+mapPatches[p].randomizedPositions[e], entrancePosition);
						int distance = patchpath.GetDistance();
						for(int i = 0; i < distance; i++)
						{
							Vector2 point = patchpath.GetNextPoint();

							if(geometry[(int) point.x, (int) point.y])
							{
								Framework.CreateMapObject(MapObject.ObjectType.Geometry, this.flatTiles[0].gameObject.name, (int)point.x, (int)point.y);
								geometry[(int) point.x, (int) point.y] = false;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Decides how many copies of each patch to place and where, before any tiles exist.
		/// amountToSpawn is inclusive, so (1,3) gives 1 to 3. Exactly one position is appended per
		/// copy, so index j in SpawnMapPatches matches copy j.
		/// </summary>
		private void ClearPathForMapPatches(ref bool[,] geometry)
		{
			for(int p = 0; p < mapPatches.Count; p++)
			{
				mapPatches[p].randomizedNumberToSpawn = UnityEngine.Random.Range((int)mapPatches[p].amountToSpawn.x, (int)mapPatches[p].amountToSpawn.y + 1);
				for(int i = 0; i < mapPatches[p].randomizedNumberToSpawn; i++)
				{
					int x=2;
					int y=2;
					bool TracePath=false;
					Vector2 Figurevector =new Vector2(-1,-1);
					for(int tryn=0;tryn<MAX_MAP_CREATION_ATTEMPTS;tryn++)
					{
						// Keeps the patch one cell off the near edge and two off the far edge.
						// E.g. map width 30 and patch width 8 give x from 1 to 20, with the
						// footprint ending by column 27.
						x = UnityEngine.Random.Range(1, Framework.map.width - 1 - mapPatches[p].mapPatchPrefab.width);
						y = UnityEngine.Random.Range(1, Framework.map.height - 1 - mapPatches[p].mapPatchPrefab.height);
						
						//look if patch of size wxh is available
						if(testPatchOK(x,y,mapPatches[p].mapPatchPrefab.width,mapPatches[p].mapPatchPrefab.height))
						{
							TracePath=true;
							Figurevector=new Vector2(x,y);
							break;
						}
						
					}
					if(!(TracePath))
					{
						// A required patch that found no free spot still gets the last position it
						// tried, without reserving it, so it can overlap reserved cells.
						if(mapPatches[p].isRequired)
						{
							TracePath=true;
							Figurevector=new Vector2(x,y);
							mapPatches[p].randomizedPositions.Add(new Vector2(x, y));
						}else
						{
							//Not Ok
							mapPatches[p].randomizedPositions.Add(new Vector2(-1, -1));
						}
					}else
					{
						mapPatches[p].randomizedPositions.Add(Figurevector);
					}
				}
			}
		}
		
		/// <summary>
		/// Stamps each copy at its fixed or stored random position, copies the patch solidity into
		/// geometry and marks patchgeometry. It picks up teleport positions from patches that
		/// contain the entrance or exit, and digs a route with a door from patches that need a path
		/// to the start.
		/// </summary>
		protected void SpawnMapPatches(ref bool[,] geometry,ref bool[,] patchgeometry)
		{
			for(int p = 0; p < mapPatches.Count; p++)
			{
				for(int i = mapPatches[p].randomizedNumberToSpawn, j = 0; j < i; j++)
				{
					int PosX = (int)mapPatches[p].setPosition.x;
					int PosY = (int)mapPatches[p].setPosition.y;
					if(mapPatches[p].randomizePosition)
					{
						PosX = (int)mapPatches[p].randomizedPositions[j].x;
						PosY = (int)mapPatches[p].randomizedPositions[j].y;
					}
					//max_map_creation_attempts allow to have position -1,-1 to test!!
					if(PosX == -1 & PosY==-1)continue;
					MapPatch mp = Framework.LoadMapPatch(mapPatches[p].mapPatchPrefab.name);
					bool needtest = mapPatches[p].containEntrance;
					bool needexittest = mapPatches[p].containExit;
					for(int y = 0; y < mp.height; y++)
					{
						for(int x = 0; x < mp.width; x++)
						{
							// Misc objects under the footprint are removed first, so base
							// decoration does not sit on top of patch tiles.
							MapObject obj=Framework.map.GetNodeAt(x + PosX, y + PosY).miscellaneous;
							if(obj!=null)Framework.map.RemoveMapObject(obj);
						}
					}
					Framework.ApplyMapPatch(mp, PosX, PosY);
					for(int y = PosY; y < mp.height+PosY; y++)
					{
						for(int x = PosX; x < mp.width+PosX; x++)
						{
							patchgeometry[x, y] = true;
							// Inside the footprint, the patch's solidity replaces whatever
							// GenerateMap carved.
							if(Framework.map.GetNodeAt(x, y).geometry.isSolid)
							{
								geometry[x,y] = true;
							}
							else
							{
								geometry[x,y] = false;
							}
							// With several teleports in one footprint, the last one in scan order
							// (rows outer, columns inner) sets the position.
							if(needtest && Framework.map.GetNodeAt(x, y).generalObj != null && Framework.map.GetNodeAt(x, y).generalObj.behaviour == GeneralObject.Behaviour.Teleport)
							{
								this.entrancePosition = new Vector2(x, y);
							}
							if(needexittest && Framework.map.GetNodeAt(x, y).generalObj != null && Framework.map.GetNodeAt(x, y).generalObj.behaviour == GeneralObject.Behaviour.Teleport)
							{
								this.exitPosition = new Vector2(x, y);
							}
						}
					}
				
					if(mapPatches[p].requiresPathToStart)
					{
						PathFindDungeonDigger.InitializeGrid(geometry);
						Path patchpath = PathFindDungeonDigger.FindPath(mapPatches[p].centerOffset + mapPatches[p].randomizedPositions[j], entrancePosition);
						int distance = patchpath.GetDistance();
						bool firstDoor=false;
						for(int i2 = 0; i2 < distance; i2++)
						{
							Vector2 point = patchpath.GetNextPoint();
							// Only the first solid cell along the route gets a door; every route
							// cell, including that one, becomes floor.
							if(geometry[(int) point.x, (int) point.y] & !(firstDoor))
							{
								if(!mapPatches[p].isHidden)
								{
									Framework.CreateMapObject(MapObject.ObjectType.Miscellaneous, this.DefaultDoor, (int)point.x, (int)point.y);
								}
								else
								{
									// A hidden door uses an object name built from "DoorHidden"
									// plus Main.DungeonZone.
									Framework.CreateMapObject(MapObject.ObjectType.Miscellaneous, "DoorHidden"+Main.DungeonZone, (int)point.x, (int)point.y);
								}
								firstDoor=true;
							}
							geometry[(int) point.x, (int) point.y] = false;
							Framework.CreateMapObject(MapObject.ObjectType.Geometry, this.flatTiles[0].gameObject.name, (int)point.x, (int)point.y);
						}
					}
					
					// The loaded patch object serves only as a template and is destroyed once its
					// tiles are applied.
					UnityEngine.Object.Destroy(mp.gameObject);
				}
				// Cleared so the next generation starts with empty lists, matching the fresh
				// counts made by ClearPathForMapPatches.
				mapPatches[p].randomizedPositions.Clear();
			}
			RetracePath(ref geometry);
		}

		/// <summary>
		/// Turns the cell into floor and places the object named "Door", not DefaultDoor, on it.
		/// </summary>
		private void PlaceDoorAt(int x,int y,ref bool[,] geometry)
		{
			geometry[x, y] = false;
			Framework.CreateMapObject(MapObject.ObjectType.Geometry, this.flatTiles[0].gameObject.name, x, y);
			Framework.CreateMapObject(MapObject.ObjectType.Miscellaneous, "Door", x, y);
		}
	#endregion
	}
}
