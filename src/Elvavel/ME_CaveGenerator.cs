/*
 * Fills the framework map with a cellular-automaton cave. It clears the map, builds a solid/open
 * grid sized to the map from random noise smoothed stepAmount times, and then creates one geometry
 * object per cell, named after solidTile or flatTile. No entrance, exit or reachability check is
 * made.
 */
using UnityEngine;

namespace Elvavel {
	public class ME_CaveGenerator : MonoBehaviour {
		#region Variables
		[Range(0f, 1f), Tooltip("How likely it is for a tile to be initialized as solid.")]
		public float chanceForSolid;
		[Range(0, 10)] public int stepAmount;
		[Range(1, 6)] public int neighboursToDie,
		neighboursToRevive;
		[Tooltip("A solid tile represents a tile which the player should not be able to walk over, such as lava.")]
		public MapObject solidTile;
		[Tooltip("A flat tile represents a tile which the player should be able to walk over, such as grass.")]
		public MapObject flatTile;

		#endregion

		public void Generate() {
			int width = Framework.map.width;
			int height = Framework.map.height;
			// The grid takes the map's dimensions, so cell (x, y) matches the coordinates passed
			// to CreateMapObject.
			bool[,] grid = new bool[width, height];

			Framework.map.Clear();

			GenerateGeometry(ref grid);

			for (int x = 0; x < grid.GetLength(0); x++) {
				for (int y = 0; y < grid.GetLength(1); y++) {
					// Tiles are created by their GameObject name, so solidTile and flatTile both
					// need to be assigned.
					if (grid[x,y]) {
						Framework.CreateMapObject(MapObject.ObjectType.Geometry, solidTile.gameObject.name, x, y);
					} else {
						Framework.CreateMapObject(MapObject.ObjectType.Geometry, flatTile.gameObject.name, x, y);
					}
				}
			}
		}

		private void GenerateGeometry(ref bool[,] geometry) {
			InitializeGeometry(ref geometry);

			for (int i = 0; i < stepAmount; i++) {
				geometry = PerformSimulationStep(geometry, neighboursToDie, neighboursToRevive);
			}
		}

		private void InitializeGeometry(ref bool[,] geometry) {
			for (int x = 0; x < geometry.GetLength(0); x++) {
				for (int y = 0; y < geometry.GetLength(1); y++) {
					geometry[x, y] = Random.Range(0f, 1f) < chanceForSolid;
				}
			}
		}

		/// <summary>
		/// A solid cell survives with at least neighboursToDie solid neighbours, and an open cell
		/// turns solid with more than neighboursToRevive; a fresh array keeps every cell of the
		/// pass reading the old generation.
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
		/// Off-grid neighbours count as solid, which pushes borders toward walls: an edge cell gets
		/// 3 of them and a corner gets 5.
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
