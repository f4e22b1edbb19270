/*
 * Builds a whole map from scratch: every node starts solid, rooms of random size are cut at random
 * spots, each ordered pair of room centers is joined by a dug path, and then each node gets the
 * solid or the flat tile. Generate reads width and height from Framework.map first, since the
 * position roll and bounds checks use them. No overlap test is made, so rooms may overlap.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Elvavel {
    public class ME_DungeonGenerator : MonoBehaviour {

        /// <summary>
        /// Each pair is read as an inclusive minimum (x) and maximum (y), cast to int.
        /// </summary>
        public Vector2 roomCount;
        public Vector2 roomWidth;
        public Vector2 roomHeight;

        [Tooltip("A solid tile represents a tile which the player should not be able to walk over, such as lava.")]
        public MapObject solidTile;

        [Tooltip("A flat tile represents a tile which the player should be able to walk over, such as grass.")]
        public MapObject flatTile;

        private int width;
        private int height;


        public void Generate() {

            width = Framework.map.width;
            height = Framework.map.height;

            bool[,] geometry = new bool[width, height];
            Framework.map.Clear();

            // In this grid true means solid and false means open floor; rooms and paths only ever
            // open nodes.
            for (int x = 0; x < geometry.GetLength(0); x++) {
                for (int y = 0; y < geometry.GetLength(1); y++) {
                    geometry[x, y] = true;
                }
            }

            GenerateDungeon(ref geometry);

            // Runs after all carving, so each node gets exactly one tile, solid or flat.
            for (int x = 0; x < geometry.GetLength(0); x++) {
                for (int y = 0; y < geometry.GetLength(1); y++) {
                    if (geometry[x, y]) {
                        Framework.CreateMapObject(MapObject.ObjectType.Geometry, solidTile.gameObject.name, x, y);
                    }
                    else {
                        Framework.CreateMapObject(MapObject.ObjectType.Geometry, flatTile.gameObject.name, x, y);
                    }
                }
            }

        }

        void GenerateDungeon(ref bool[,] geometry) {

            List<Vector2> roomCenters = new List<Vector2>();

            // No entrance or exit room is made here, so the rolled count of rooms is created
            // as is.
            int roomsToMake = Mathf.Max(0, Random.Range((int)roomCount.x, (int)roomCount.y + 1));

            for (int i = 0; i < roomsToMake; i++) {
                Vector2 rndPos = RandomRoomPosition();
                CreateRoomAt(ref geometry, ref roomCenters, (int)rndPos.x, (int)rndPos.y);
            }

            CreateRoads(ref geometry, roomCenters);
        }

        Vector2 RandomRoomPosition() {
            // Random.Range on ints excludes its top, so with roomWidth.y 7 and width 40 the half
            // width is 4 and x falls in 5..35, keeping even the widest room's center clear of the
            // edges.
            int randomX = Random.Range(1 + (int)((roomWidth.y + 1) / 2), width - (int)((roomWidth.y + 1) / 2));
            int randomY = Random.Range(1 + (int)((roomHeight.y + 1) / 2), height - (int)((roomHeight.y + 1) / 2));
            return new Vector2(randomX, randomY);
        }

        /// <summary>
        /// x and y are the lowest corner of the carved block, w and h its size, and center the
        /// point asked for, kept as given even when the corner is clamped to zero.
        /// </summary>
        struct Room {
            public Vector2 center;
            public int x, y;
            public int w, h;
        }

        void CreateRoomAt(ref bool[,] geometry, ref List<Vector2> roomCenters, int xCenter, int yCenter) {

            Room newRoom;
            newRoom.w = Random.Range((int)roomWidth.x, (int)roomWidth.y + 1);
            newRoom.h = Random.Range((int)roomHeight.x, (int)roomHeight.y + 1);
            // Half the width lies before the center: w 5 at center 10 gives cells 8 to 12; a
            // negative start is clamped to 0, and cells past width or height are skipped below.
            newRoom.x = Mathf.Max(0, xCenter - newRoom.w / 2);
            newRoom.y = Mathf.Max(0, yCenter - newRoom.h / 2);
            newRoom.center = new Vector2(xCenter, yCenter);

            for (int y = 0; y < newRoom.h; y++) {
                for (int x = 0; x < newRoom.w; x++) {
                    if (x + newRoom.x >= width || y + newRoom.y >= height) {
                        continue;
                    }
                    geometry[x + newRoom.x, y + newRoom.y] = false;
                }
            }
            roomCenters.Add(newRoom.center);
        }

        // connect each room center with each other (big nested loop)
        void CreateRoads(ref bool[,] geometry, List<Vector2> centers) {

            for (int i = 0; i < centers.Count; i++) {
                for (int j = 0; j < centers.Count; j++) {

                    if (i == j) {
                        continue;
                    }

                    // Given the current geometry before each search, after earlier paths have
                    // opened their nodes; n rooms lead to n times n minus one searches.
                    PathFindDungeonDigger.InitializeGrid(geometry);
                    Path path = PathFindDungeonDigger.FindPath(centers[i], centers[j]);
                    int length = path.GetDistance();

                    for (int k = 0; k < length; k++) {
                        Vector2 point = path.GetNextPoint();
                        geometry[(int)point.x, (int)point.y] = false;
                    }
                }
            }
        }
    }
}
