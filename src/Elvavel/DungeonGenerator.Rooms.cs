using UnityEngine;
using System.Collections.Generic;

namespace Elvavel {
    public partial class DungeonGenerator : MapGenerator {

        [System.Serializable]
        public struct MapObject
        {

            [SerializeField]
            [Tooltip("Prefab name of this particular item. Remember that it is assumed the prefab resides on a 'Resources' folder. Look at Simple Sword as an example.")]
            public Elvavel.MapObject myobject;
            [Tooltip("How likely this particular item is to be chosen randomly. For example, if the loot table contains 2 items and both items have 100% chance to drop, then the chances are 50/50 (item 1 ranges from 0-99, item 2 ranges from 100-199 and a random number is chosen from 0 to 199).")]
            [Range(0f, 100f)]
            [SerializeField]
            public float chanceToDrop;
        }


        public struct Room
        {
            public Vector2 center;
            public int x, y;
            public int w, h;
        }

        protected override void GenerateMap(ref bool[,] geometry) {
            GenerateDungeon(ref geometry);
        }
        protected override void RetracePath(ref bool[,] geometry) {
            CreateRoads2(ref geometry, ref roomCenters);
        }

        /// <summary>
        /// Rolls an archetype and a hazard for every room but the entrance and exit rooms (0 and
        /// 1), the first chance of each list standing for none, and lays them out over the room.
        /// Columns raise pillars; a chasm opens inside the room's edges; the other archetypes
        /// furnish the room along its walls with the floor decorations. A hidden room's doors
        /// turn into hidden doors, a locked room's into
        /// the closed door of Doors with a key left in the entrance room, and a trapped room gets
        /// the traps of the enemy list. A flooded, spilt or overgrown room has its ground covered
        /// with the general object of that hazard; a room on fire has no tiles of its own. Rooms
        /// that reach into a map patch keep what the patch made.
        /// </summary>
        protected override void GenerateArchetype(ref bool[,] geometry, ref bool[,] patchgeometry) {
            ChanceRoll rollArchetype = new ChanceRoll(false);
            for (int i = 0; i < ChanceArchetype.Count; i++) {
                rollArchetype.Add(ChanceArchetype[i]);
            }
            ChanceRoll rollHazard = new ChanceRoll(false);
            for (int i = 0; i < ChanceHazard.Count; i++) {
                rollHazard.Add(ChanceHazard[i]);
            }

            for (int i = 2; i < myRooms.Count; i++) {
                // A room is carved only inside the map, so its far edges are cut the same way.
                Room room = myRooms[i];
                room.w = Mathf.Min(room.w, width - room.x);
                room.h = Mathf.Min(room.h, height - room.y);
                if (TouchesPatch(room, ref patchgeometry)) {
                    continue;
                }

                int archetypeRoll = rollArchetype.Roll();
                int hazardRoll = rollHazard.Roll();
                TELNODOR.RoomArcheType archetype = archetypeRoll > 0 && archetypeRoll <= roomArchetype.Count ? roomArchetype[archetypeRoll - 1] : TELNODOR.RoomArcheType.empty;
                TELNODOR.RoomHazard hazard = hazardRoll > 0 && hazardRoll <= roomHazard.Count ? roomHazard[hazardRoll - 1] : TELNODOR.RoomHazard.none;

                if (archetype == TELNODOR.RoomArcheType.columns) {
                    PlaceColumns(ref geometry, room);
                }
                else if (archetype == TELNODOR.RoomArcheType.chasm) {
                    PlaceChasm(ref geometry, room);
                }
                else if (archetype != TELNODOR.RoomArcheType.empty) {
                    FurnishRoom(ref geometry, room);
                }

                if (hazard == TELNODOR.RoomHazard.hidden) {
                    ReplaceDoors(room, "DoorHidden" + Main.DungeonZone, 0);
                }
                else if (hazard == TELNODOR.RoomHazard.locked) {
                    LockRoom(room);
                }
                else if (hazard == TELNODOR.RoomHazard.trapped) {
                    PlaceTraps(ref geometry, room);
                }
                else if (hazard == TELNODOR.RoomHazard.flooded) {
                    CoverGround(ref geometry, room, "Flood");
                }
                else if (hazard == TELNODOR.RoomHazard.sewerspill) {
                    CoverGround(ref geometry, room, "Sewer Spill");
                }
                else if (hazard == TELNODOR.RoomHazard.overgrown) {
                    CoverGround(ref geometry, room, "Overgrowth");
                }
            }
        }

        bool TouchesPatch(Room room, ref bool[,] patchgeometry) {
            for (int x = Mathf.Max(0, room.x - 1); x <= room.x + room.w && x < width; x++) {
                for (int y = Mathf.Max(0, room.y - 1); y <= room.y + room.h && y < height; y++) {
                    if (patchgeometry[x, y]) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when nothing stands on the node yet, so an archetype may put something there.
        /// </summary>
        bool IsFree(ref bool[,] geometry, int x, int y) {
            MapNode node = Framework.map.GetNodeAt(x, y);
            return !geometry[x, y] && node.miscellaneous == null && node.generalObj == null && node.GetItemCount() == 0 && node.GetActorCount() == 0;
        }

        /// <summary>
        /// Pillars stand on every other node inside the room, never on its edges, so each one is
        /// alone and every free node of the room still reaches every other.
        /// </summary>
        void PlaceColumns(ref bool[,] geometry, Room room) {
            for (int x = room.x + 1; x < room.x + room.w - 1; x += 2) {
                for (int y = room.y + 1; y < room.y + room.h - 1; y += 2) {
                    if (!IsFree(ref geometry, x, y)) {
                        continue;
                    }
                    geometry[x, y] = true;
                    Framework.CreateMapObject(Elvavel.MapObject.ObjectType.Geometry, solidTiles[Random.Range(0, solidTiles.Count)].gameObject.name, x, y);
                }
            }
        }

        /// <summary>
        /// A chasm fills the room inside its edges, so the walk along the edges still joins its
        /// doors. A node stays floor where a chasm would part its open neighbours (another room or
        /// a corridor crossing this one), and so does the entrance.
        /// </summary>
        void PlaceChasm(ref bool[,] geometry, Room room) {
            for (int x = room.x + 1; x < room.x + room.w - 1; x++) {
                for (int y = room.y + 1; y < room.y + room.h - 1; y++) {
                    bool entrance = x == (int)entrancePosition.x && y == (int)entrancePosition.y;
                    if (entrance || !IsFree(ref geometry, x, y) || PartsNeighbours(ref geometry, x, y)) {
                        continue;
                    }
                    geometry[x, y] = true;
                    Framework.CreateMapObject(Elvavel.MapObject.ObjectType.Geometry, "Chasm", x, y);
                }
            }
        }

        /// <summary>
        /// True when closing the node would part the open nodes beside it. Going round its eight
        /// neighbours (the even ones beside it, the odd ones its corners), two open nodes beside it
        /// stay joined through the open corner between them; more than one group means a parting.
        /// </summary>
        bool PartsNeighbours(ref bool[,] geometry, int x, int y) {
            int[] dx = { 1, 1, 0, -1, -1, -1, 0, 1 };
            int[] dy = { 0, 1, 1, 1, 0, -1, -1, -1 };
            bool[] open = new bool[8];
            for (int i = 0; i < 8; i++) {
                int nx = x + dx[i], ny = y + dy[i];
                open[i] = nx >= 0 && ny >= 0 && nx < width && ny < height && !geometry[nx, ny];
            }
            int beside = 0, joined = 0;
            for (int i = 0; i < 8; i += 2) {
                if (open[i]) {
                    beside++;
                    if (open[i + 1] && open[(i + 2) % 8]) {
                        joined++;
                    }
                }
            }
            return beside - joined > 1;
        }

        /// <summary>
        /// Rolls a floor decoration (ChanceDecoFloor, the first chance for none) for each node
        /// along the room's walls, leaving the mouths of corridors clear.
        /// </summary>
        void FurnishRoom(ref bool[,] geometry, Room room) {
            ChanceRoll chanceFloor = new ChanceRoll(false);
            for (int i = 0; i < ChanceDecoFloor.Count; i++) {
                chanceFloor.Add(ChanceDecoFloor[i]);
            }

            for (int x = room.x; x < room.x + room.w; x++) {
                for (int y = room.y; y < room.y + room.h; y++) {
                    bool onEdge = x == room.x || y == room.y || x == room.x + room.w - 1 || y == room.y + room.h - 1;
                    if (!onEdge || !IsFree(ref geometry, x, y) || OpensOutward(ref geometry, room, x, y)) {
                        continue;
                    }
                    int deco = chanceFloor.Roll();
                    if (deco > 0) {
                        Framework.CreateMapObject(Elvavel.MapObject.ObjectType.Miscellaneous, DecoFloor[deco - 1].gameObject.name, x, y);
                    }
                }
            }
        }

        /// <summary>
        /// True when an open node outside the room touches this one: a corridor comes in there.
        /// </summary>
        bool OpensOutward(ref bool[,] geometry, Room room, int x, int y) {
            for (int dx = -1; dx <= 1; dx++) {
                for (int dy = -1; dy <= 1; dy++) {
                    int nx = x + dx, ny = y + dy;
                    bool inRoom = nx >= room.x && ny >= room.y && nx < room.x + room.w && ny < room.y + room.h;
                    if (inRoom || nx < 0 || ny < 0 || nx >= width || ny >= height) {
                        continue;
                    }
                    if (!geometry[nx, ny]) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces every door on the ring of nodes around the room with the named prefab; a
        /// nonzero id is given to each new door. Returns how many were replaced.
        /// </summary>
        int ReplaceDoors(Room room, string doorName, int id) {
            int replaced = 0;
            for (int x = room.x - 1; x <= room.x + room.w; x++) {
                for (int y = room.y - 1; y <= room.y + room.h; y++) {
                    bool onRing = x == room.x - 1 || y == room.y - 1 || x == room.x + room.w || y == room.y + room.h;
                    if (!onRing || Framework.map.IsPositionOutOfBound(x, y)) {
                        continue;
                    }
                    Elvavel.MapObject door = Framework.map.GetNodeAt(x, y).miscellaneous;
                    if (door == null || door.objectsubType != Elvavel.MapObject.ObjectSubType.Door) {
                        continue;
                    }
                    Elvavel.MapObject newDoor = Framework.CreateMapObject(Elvavel.MapObject.ObjectType.Miscellaneous, doorName, x, y);
                    if (id != 0) {
                        newDoor.ID = id;
                    }
                    replaced++;
                }
            }
            return replaced;
        }

        /// <summary>
        /// Locks the room's doors with one of the keys, using the closed door of the Doors list,
        /// and leaves that key in the entrance room so the room can always be opened.
        /// </summary>
        void LockRoom(Room room) {
            for (int i = 0; i < Doors.Count; i++) {
                if (Doors[i].myobject != null && Doors[i].myobject.objectsubType == Elvavel.MapObject.ObjectSubType.ClosedDoor) {
                    int key = Random.Range(1, Elvavel.MapObject.doorKeys.Length + 1);
                    if (ReplaceDoors(room, Doors[i].myobject.name, key) > 0) {
                        Framework.CreateMapObject(Elvavel.MapObject.ObjectType.Item, Elvavel.MapObject.doorKeys[key - 1], (int)roomCenters[0].x, (int)roomCenters[0].y);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// One or two of the enemy list's traps on free nodes inside the room; their nodes count
        /// as taken for the spawners that follow.
        /// </summary>
        void PlaceTraps(ref bool[,] geometry, Room room) {
            List<string> traps = new List<string>();
            EnemyGenerator enemies = GetComponent<EnemyGenerator>();
            for (int i = 0; i < enemies.enemyList.Count; i++) {
                Actor actor = enemies.enemyList[i].enemyObj.GetComponent<Actor>();
                if (actor != null && actor.MobType == TELNODOR.typeMob.Trap) {
                    traps.Add(enemies.enemyList[i].enemyObj.name);
                }
            }
            if (traps.Count == 0) {
                return;
            }

            int count = Random.Range(1, 3);
            for (int tries = 0; count > 0 && tries < room.w * room.h; tries++) {
                int x = Random.Range(room.x, room.x + room.w);
                int y = Random.Range(room.y, room.y + room.h);
                if (!IsFree(ref geometry, x, y)) {
                    continue;
                }
                geometry[x, y] = true;
                Framework.CreateMapObject(Elvavel.MapObject.ObjectType.Actor, traps[Random.Range(0, traps.Count)], x, y);
                count--;
            }
        }

        /// <summary>
        /// Lays the named general object (General Objects/) on every open node of the room that
        /// holds none yet: water, sewage or undergrowth that the hero wades through
        /// (AI_Player.GoCheckWater).
        /// </summary>
        void CoverGround(ref bool[,] geometry, Room room, string groundName) {
            for (int x = room.x; x < room.x + room.w; x++) {
                for (int y = room.y; y < room.y + room.h; y++) {
                    if (!geometry[x, y] && Framework.map.GetNodeAt(x, y).generalObj == null) {
                        Framework.CreateMapObject(Elvavel.MapObject.ObjectType.GeneralObject, groundName, x, y);
                    }
                }
            }
        }

        void GenerateDungeon(ref bool[,] geometry) {

            // Doors are placed only when at least one door entry exists, since the rolled index
            // selects an entry from Doors.
            if (Doors.Count > 0)
                PlaceDoor = true;

            if (randomEntrancePosition)
                entrancePosition = RandomRoomPosition();
            // The exit is drawn again while it falls on the entrance, as the cave makes sure too.
            if (randomExitPosition)
                do exitPosition = RandomRoomPosition(); while (exitPosition == entrancePosition);

            myRooms.Clear();
            roomCenters.Clear();

            // The entrance and exit rooms are always created first, so centers 0 and 1 are the
            // entrance and exit positions.
            CreateRoomAt(ref geometry, ref roomCenters, (int)entrancePosition.x, (int)entrancePosition.y);
            CreateRoomAt(ref geometry, ref roomCenters, (int)exitPosition.x, (int)exitPosition.y);

            // The entrance and exit rooms count toward the total, so two are subtracted; Max keeps
            // this at zero when the rolled count is below 2.
            int roomsToMake = Mathf.Max(0, Random.Range((int)roomCount.x, (int)roomCount.y + 1) - 2);

            for (int i = 0; i < roomsToMake; i++) {
                Vector2 rndPos = RandomRoomPosition();
                CreateRoomAt(ref geometry, ref roomCenters, (int)rndPos.x, (int)rndPos.y);
            }

            // This runs after every room is placed, so all rooms, including any cut off by the map
            // edge, get marked.
            FillnotOverwrite();

            CreateRoads(ref geometry, ref roomCenters);
        }

        void FillnotOverwrite() {

            for (int i = 0; i < myRooms.Count; i++) {
                // The range runs from -1 to h (and -1 to w), marking a one-tile border around the
                // room as well as its inside.
                for (int y = -1; y < myRooms[i].h + 1; y++) {
                    for (int y2 = -1; y2 < myRooms[i].w + 1; y2++) {
                        // Cells outside the grid, below zero or at width/height and above, are
                        // skipped.
                        if (myRooms[i].x + y2 < 0 | myRooms[i].x + y2 >= width | myRooms[i].y + y < 0 | myRooms[i].y + y >= height) {
                            continue;
                        }
                        notOverwrite[myRooms[i].x + y2, myRooms[i].y + y] = true;
                    }
                }
            }

        }

        Vector2 RandomRoomPosition() {
            // Keeps the center at least half the largest room size plus one from each edge. For
            // example, with a maximum width of 7, (7+1)/2 = 4, so x is drawn from 5 up to width -
            // 5.
            int randomX = Random.Range(1 + (int)((roomWidth.y + 1) / 2), width - (int)((roomWidth.y + 1) / 2));
            int randomY = Random.Range(1 + (int)((roomHeight.y + 1) / 2), height - (int)((roomHeight.y + 1) / 2));
            return new Vector2(randomX, randomY);
        }

        /// <summary>
        /// The first room is kept where requested if it overlaps open ground. Otherwise up to 30
        /// new random positions and sizes are tried, stopping at the first one that overlaps. If
        /// none does, the last attempt is used anyway.
        /// </summary>
        void CreateRoomAt(ref bool[,] geometry, ref List<Vector2> roomCenters, int xCenter, int yCenter) {

            Room newRoom;
            int roomW = Random.Range((int)roomWidth.x, (int)roomWidth.y + 1);
            int roomH = Random.Range((int)roomHeight.x, (int)roomHeight.y + 1);
            // The start is clamped at 0, so near the left or bottom edge the room is shifted and
            // its center field no longer sits in the middle.
            int xStart = Mathf.Max(0, xCenter - roomW / 2);
            int yStart = Mathf.Max(0, yCenter - roomH / 2);

            newRoom.w = roomW;
            newRoom.h = roomH;
            newRoom.x = xStart;
            newRoom.y = yStart;
            newRoom.center = new Vector2(xCenter, yCenter);

            int roomFindingTries = 30;
            int roomFindingIteration = 0;
            bool overlaps = false;
            Vector2 newPoint;

            overlaps = Testoverlap(ref geometry, newRoom);

            if (!overlaps) {
                do {
                    overlaps = Testoverlap(ref geometry, newRoom);
                    roomFindingIteration += 1;
                    if (!overlaps) {
                        newPoint = RandomRoomPosition();
                        xCenter = (int)newPoint.x;
                        yCenter = (int)newPoint.y;

                        roomW = Random.Range((int)roomWidth.x, (int)roomWidth.y + 1);
                        roomH = Random.Range((int)roomHeight.x, (int)roomHeight.y + 1);
                        xStart = Mathf.Max(0, xCenter - roomW / 2);
                        yStart = Mathf.Max(0, yCenter - roomH / 2);
                        newRoom.w = roomW;
                        newRoom.h = roomH;
                        newRoom.x = xStart;
                        newRoom.y = yStart;
                        newRoom.center = new Vector2(xCenter, yCenter);
                    }
                    else {
                        break;
                    }

                }
                while (roomFindingIteration < roomFindingTries);

            }

            for (int y = 0; y < newRoom.h; y++) {
                for (int x = 0; x < newRoom.w; x++) {
                    // Cells past the right or top edge are skipped, so a room can end up smaller
                    // than w by h.
                    if (x + newRoom.x >= width || y + newRoom.y >= height) {
                        continue;
                    }
                    geometry[x + newRoom.x, y + newRoom.y] = false;
                }
            }
            // The stored center is the requested point, not the clamped rectangle's middle.
            // Corridors are dug to this point.
            roomCenters.Add(newRoom.center);
            myRooms.Add(newRoom);
        }

        protected void CreateRoads2(ref bool[,] geometry, ref List<Vector2> centers) {
            ChanceRoll roll = new ChanceRoll(false);

            for (int i = 0; i < Doors.Count; i++) {
                roll.Add(Doors[i].chanceToDrop);
            }

            // connect each room center with each other (big nested loop)
            for (int i = 0; i < centers.Count; i++) {

                // The result is not used here, so the roll only advances the random state.
                roll.Roll();

                for (int j = 0; j < centers.Count; j++) {
                    if (i == j) {
                        continue;
                    }

                    Vector2 currentPoint = Vector2.zero;

                    // The grid is rebuilt for every pair, so later paths see corridors carved by
                    // earlier ones.
                    PathFindDungeonDigger.InitializeGrid(geometry);
                    Path path = PathFindDungeonDigger.FindPath(centers[i], centers[j]);
                    int length = path.GetDistance();

                    // Each step is carved and also spawns the first flat tile at that cell.
                    for (int k = 0; k < length; k++) {
                        currentPoint = path.GetNextPoint();
                        geometry[(int)currentPoint.x, (int)currentPoint.y] = false;
                        Framework.CreateMapObject(Elvavel.MapObject.ObjectType.Geometry, flatTiles[0].gameObject.name, (int)currentPoint.x, (int)currentPoint.y);
                    }



                }
            }
        }

        // connect each room center with each other (big nested loop)
        protected void CreateRoads(ref bool[,] geometry, ref List<Vector2> centers) {
            bool Doored, stopDoor;
            Doored = stopDoor = false;
            Vector2 rmpos;

            ChanceRoll roll = new ChanceRoll(false);



            for (int i = 0; i < Doors.Count; i++) {
                roll.Add(Doors[i].chanceToDrop);
            }

            // connect each room center with each other (big nested loop)
            for (int i = 0; i < centers.Count; i++) {
                Doored = false;
                stopDoor = false;



                // One door type is chosen per source room and used for every corridor leaving it.
                // It is assumed to be a valid index into Doors.
                int rollnum = roll.Roll();

                for (int j = 0; j < centers.Count; j++) {
                    if (i == j) {
                        continue;
                    }
                    // Door state is reset for every corridor, allowing at most one door where it
                    // enters solid ground and one where it opens into walkable ground.
                    Doored = false;
                    stopDoor = false;


                    Vector2 lastPoint = Vector2.zero, currentPoint = Vector2.zero;

                    PathFindDungeonDigger.InitializeGrid(geometry);
                    Path path = PathFindDungeonDigger.FindPath(centers[i], centers[j]);
                    rmpos = centers[i];
                    int length = path.GetDistance();

                    bool wallcheck = false;
                    for (int k = 0; k < length; k++) {
                        lastPoint = currentPoint;
                        currentPoint = path.GetNextPoint();


                        // The first solid cell on the path is where the corridor leaves open
                        // ground. A door goes there, and rmpos records the spot.
                        if (geometry[(int)currentPoint.x, (int)currentPoint.y]) {
                            if (PlaceDoor && !Doored) {

                                Framework.CreateMapObject(Elvavel.MapObject.ObjectType.Miscellaneous, Doors[rollnum].myobject.name, (int)currentPoint.x, (int)currentPoint.y);
                                Doored = true;
                                rmpos = currentPoint;

                            }
                        }
                        if (!geometry[(int)currentPoint.x, (int)currentPoint.y]) {
                            // The check stops after the first walkable cell following the first
                            // door, whether or not a door is placed there. A lastPoint of zero
                            // marks the first step, which has no previous point.
                            if (PlaceDoor && Doored && !stopDoor && lastPoint != rmpos && lastPoint != Vector2.zero) {

                                // When the path moves horizontally, the left and right neighbours
                                // are tested; otherwise the up and down neighbours. A door is
                                // placed only if both sides are solid.
                                if (lastPoint.y == currentPoint.y) {
                                    Vector2 side1 = currentPoint + Vector2.left;
                                    Vector2 side2 = currentPoint + Vector2.right;
                                    if (side1.x >= 0 && side1.x < width && side2.x >= 0 && side2.x < width) {

                                        if (geometry[(int)side1.x, (int)side1.y] && geometry[(int)side2.x, (int)side2.y])
                                            wallcheck = true;
                                        else
                                            wallcheck = false;

                                    }
                                }
                                else {
                                    Vector2 side1 = currentPoint + Vector2.up;
                                    Vector2 side2 = currentPoint + Vector2.down;
                                    if (side1.y >= 0 && side1.y < height && side2.y >= 0 && side2.y < height) {

                                        if (geometry[(int)side1.x, (int)side1.y] && geometry[(int)side2.x, (int)side2.y])
                                            wallcheck = true;
                                        else
                                            wallcheck = false;
                                    }



                                }
                                stopDoor = true;
                                // This needs more than 4 tiles of distance from the first door so
                                // that short corridors don't get two doors next to each other. The
                                // door goes on the previous cell, the last solid one before the
                                // opening.
                                if (Vector2.Distance(rmpos, currentPoint) > 4 && wallcheck) {
                                    Framework.CreateMapObject(Elvavel.MapObject.ObjectType.Miscellaneous, Doors[rollnum].myobject.name, (int)lastPoint.x, (int)lastPoint.y);
                                }
                            }
                        }

                        // Carving comes after the checks above, so they read the geometry as it
                        // was before this step.
                        geometry[(int)currentPoint.x, (int)currentPoint.y] = false;
                    }



                }
            }
        }


        /// <summary>
        /// This returns true when every cell of the room is solid, and false as soon as any cell is
        /// already walkable, which means it overlaps open ground. Cells past the right or top edge
        /// are skipped, as the carving skips them.
        /// </summary>
        bool Testoverlap(ref bool[,] geometry, Room TestRoom) {
            bool isOverlapping = true;

            for (int x = 0; x < TestRoom.w; x++) {
                for (int y = 0; y < TestRoom.h; y++) {
                    if (TestRoom.x + x >= width || TestRoom.y + y >= height)
                        continue;
                    if (!geometry[TestRoom.x + x, TestRoom.y + y])
                        isOverlapping = false;
                }
            }

            return isOverlapping;
        }
    }
}
