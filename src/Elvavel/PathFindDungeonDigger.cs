using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// Finds the way for a corridor to be dug on a grid of solid (true) and open (false) nodes.
    /// The route may go through solid nodes, which cost more than open ones, so it follows the
    /// rooms and corridors already dug where it can and cuts through rock where it must. It moves
    /// in the four straight directions only, so every dug corridor can be walked, and it never
    /// digs the outer ring of the grid, which keeps the map closed.
    /// </summary>
    public static class PathFindDungeonDigger
    {
        /// <summary>
        /// The cost of digging through a solid node, against Path.STEP_COST for an open one.
        /// </summary>
        public const int DIG_COST = 4 * Path.STEP_COST;

        private static bool[,] grid;

        public static void Init()
        {
            grid = null;
        }

        /// <summary>
        /// Takes a copy of the grid: the caller digs its own array as it walks the path, and gives
        /// it again before the next search.
        /// </summary>
        public static void InitializeGrid(bool[,] solid)
        {
            grid = (bool[,])solid.Clone();
        }

        /// <summary>
        /// The route from start to goal; the caller makes every node of it open.
        /// </summary>
        public static Path FindPath(Vector2 start, Vector2 goal)
        {
            int width = grid.GetLength(0);
            int height = grid.GetLength(1);
            int goalX = (int)goal.x;
            int goalY = (int)goal.y;

            return Path.Find(width, height, start, goal, (x, y) =>
            {
                bool isBorder = x == 0 || y == 0 || x == width - 1 || y == height - 1;
                if (isBorder && !(x == goalX && y == goalY))
                {
                    return -1;
                }

                return grid[x, y] ? DIG_COST : Path.STEP_COST;
            }, false);
        }
    }
}
