/*
 * Builds a cave map as a cellular automaton: random noise is smoothed by neighbour-count rules,
 * and then an entrance and exit are checked to be distinct and linked by a path, retrying up to
 * 100 times. It overrides the MapGenerator hooks, and RetracePath and GenerateArchetype do nothing
 * here. Entrance, exit and notOverwrite are state from the base class, and the chosen stair cells
 * are marked in notOverwrite once a layout passes.
 */
using UnityEngine;

namespace Elvavel {
    [AddComponentMenu("Scripts/Elvavel/Generators/Map/CaveGenerator")]
    public class CaveGenerator : MapGenerator {
        #region Variables
        [Range(0f, 1f), Tooltip("How likely it is for a tile to be initialized as solid.")]
        public float chanceForSolid;
        /// <summary>
        /// Number of smoothing passes; 0 keeps the raw noise unchanged.
        /// </summary>
        [Range(0, 10)] public int stepAmount;
        /// <summary>
        /// A solid cell stays solid with at least neighboursToDie solid neighbours, and an open
        /// cell turns solid only with more than neighboursToRevive; counts run from 0 to 8.
        /// </summary>
        [Range(1, 6)] public int neighboursToDie,
        neighboursToRevive;

        #endregion

        #region Generate Map
        protected override void GenerateMap(ref bool[,] geometry) {
            GenerateCave(ref geometry);
        }
        #endregion

        #region Overrides
        protected override void RetracePath(ref bool[,] geometry) {

        }

        protected override void GenerateArchetype(ref bool[,] geometry, ref bool[,] patchgeometry) {

        }
        #endregion

        private void GenerateCave(ref bool[,] geometry) {
            // Each loop pass uses up one of 100 attempts; positionFails and pathFails only feed
            // the exception message.
            int allowedFails = 100,
            positionFails = 0,
            pathFails = 0;

            while (true) {
                allowedFails--;

                // We can avoid an infinite loop from multiple randomized positions that are different.
                if (allowedFails < 0) {
                    throw new System.Exception("Map creation failed too many times. Values must be changed. A: " + positionFails + " D: " + pathFails);
                }

                // A fresh layout is built from new noise on every attempt, so a failed layout is
                // thrown away rather than repaired.
                GenerateGeometry(ref geometry);

                if (randomEntrancePosition)
                    entrancePosition = GetRandomPosition();
                if (randomExitPosition)
                    exitPosition = GetRandomPosition();

                // Entrance and exit are carved open before path-finding so the search starts and
                // ends on walkable cells.
                geometry[(int)entrancePosition.x, (int)entrancePosition.y] = false;
                geometry[(int)exitPosition.x, (int)exitPosition.y] = false;
                
                // Make sure our positions are not the same.
                if (entrancePosition == exitPosition) {
                    positionFails++;
                    // The carved cells are not restored here because the next pass overwrites
                    // every cell of the grid anyway.
                    continue;
                }

                // Make sure the exit can be accessed from the entrance.
                PathFindBool.InitializeGrid(geometry);

                // PathFindBool keeps the grid passed to InitializeGrid, so that call has to come
                // before FindPath.
                Path path = PathFindBool.FindPath(entrancePosition, exitPosition);
                if (path.isGoalWalkable == false) {
                    pathFails++;
                    // Puts the two carved cells back to solid before the next attempt.
                    geometry[(int)entrancePosition.x, (int)entrancePosition.y] = true;
                    geometry[(int)exitPosition.x, (int)exitPosition.y] = true;
                    continue;
                }

                break;
            }

            // The stairs' nodes are kept from the map patches, as a dungeon keeps its rooms.
            notOverwrite[(int)entrancePosition.x, (int)entrancePosition.y] = true;
            notOverwrite[(int)exitPosition.x, (int)exitPosition.y] = true;



        }

        /// <summary>
        /// Fills every cell independently: with chanceForSolid at 0.45, about 45% of cells start
        /// solid.
        /// </summary>
        private void InitializeGeometry(ref bool[,] geometry) {
            for (int x = 0; x < geometry.GetLength(0); x++) {
                for (int y = 0; y < geometry.GetLength(1); y++) {
                    geometry[x, y] = Random.Range(0f, 1f) < chanceForSolid;
                }
            }
        }

        /// <summary>
        /// Each step swaps in a new array, which is why geometry is passed by ref; callers see the
        /// final array.
        /// </summary>
        private void GenerateGeometry(ref bool[,] geometry) {
            InitializeGeometry(ref geometry);

            for (int i = 0; i < stepAmount; i++) {
                geometry = PerformSimulationStep(geometry, neighboursToDie, neighboursToRevive);
            }
        }

        /// <summary>
        /// Reads only oldMap and writes a separate newMap, so every cell in a pass sees the
        /// previous generation. Example: with both thresholds at 4, a solid cell with 3 solid
        /// neighbours turns open and an open cell with 5 turns solid.
        /// </summary>
        private bool[,] PerformSimulationStep(bool[,] oldMap, int neighboursToDie, int neighboursToRevive) {
            bool[,] newMap = new bool[oldMap.GetLength(0), oldMap.GetLength(1)];

            for (int x = 0; x < newMap.GetLength(0); x++) {
                for (int y = 0; y < newMap.GetLength(1); y++) {
                    int numberNeighbors = CountSolidNeighbours(oldMap, x, y);
                    if (oldMap[x, y]) {
                        newMap[x, y] = (numberNeighbors >= neighboursToDie);
                    } else {
                        newMap[x, y] = numberNeighbors > neighboursToRevive;
                    }
                }
            }

            return newMap;
        }

        /// <summary>
        /// Counts the eight surrounding cells, and cells beyond the edge count as solid, so a
        /// corner cell always has at least 5 and an edge cell at least 3.
        /// </summary>
        private int CountSolidNeighbours(bool[,] map, int x, int y) {
            int count = 0;
            for (int x2 = -1; x2 < 2; x2++) {
                for (int y2 = -1; y2 < 2; y2++) {
                    int neighborX = x + x2;
                    int neighborY = y + y2;

                    if (x2 == 0 && y2 == 0) {
                        continue;
                    }

                    if (neighborX < 0 || neighborY < 0 || neighborX >= map.GetLength(0) ||
                        neighborY >= map.GetLength(1)) {
                        count++;
                    } else if (map[neighborX, neighborY]) {
                        count++;
                    }
                }
            }

            return count;
        }
    }
}
