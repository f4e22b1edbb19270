using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// Finds routes on a grid of solid (true) and open (false) nodes, such as a map generator's
    /// geometry before any tile exists, over the eight neighbours of a node as actors move.
    /// </summary>
    public static class PathFindBool
    {
        private static bool[,] grid;

        public static void Init()
        {
            grid = null;
        }

        /// <summary>
        /// Takes a copy of the grid: later changes to the caller's array are not seen until it is
        /// given again.
        /// </summary>
        public static void InitializeGrid(bool[,] solid)
        {
            grid = (bool[,])solid.Clone();
        }

        /// <summary>
        /// The route over open nodes from start to goal. When the goal is solid or walled off,
        /// the path is empty and isGoalWalkable is false.
        /// </summary>
        public static Path FindPath(Vector2 start, Vector2 goal)
        {
            return Path.Find(grid.GetLength(0), grid.GetLength(1), start, goal, (x, y) => grid[x, y] ? -1 : Path.STEP_COST, true);
        }
    }
}
