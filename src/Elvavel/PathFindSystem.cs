using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// Finds routes for actors on the current map (Framework.map), over the eight neighbours of a
    /// node as actors move. Whether a node can be walked on is read from the map at the time of
    /// the search, so moved actors and opened doors count at once.
    /// </summary>
    public static class PathFindSystem
    {
        private static int width;
        private static int height;

        public static void Init()
        {
            width = 0;
            height = 0;
        }

        /// <summary>
        /// Sizes the grid after the current map; Framework.SetAsCurrentMap calls it.
        /// </summary>
        public static void InitializeGrid()
        {
            width = Framework.map.width;
            height = Framework.map.height;
        }

        /// <summary>
        /// The route from start to goal. The goal itself may be blocked (a wall, a door or an
        /// actor to bump into): the route then ends on it, and isGoalWalkable says it can't be
        /// entered. The nodes on the way must be walkable, with actors, miscellaneous objects and
        /// general objects ignored as asked. Light plays no part: actors find their way in the
        /// dark too.
        /// </summary>
        public static Path FindPath(Vector2 start, Vector2 goal, bool ignoreActors, bool ignoreMiscellaneous = false, bool ignoreGeneralObject = false)
        {
            int goalX = (int)goal.x;
            int goalY = (int)goal.y;
            Map map = Framework.map;

            Path path = Path.Find(width, height, start, goal, (x, y) =>
            {
                if (x == goalX && y == goalY)
                {
                    return Path.STEP_COST;
                }

                return map.IsNodeWalkable(x, y, ignoreActors, ignoreMiscellaneous, ignoreGeneralObject, true) ? Path.STEP_COST : -1;
            }, true);

            path.isGoalWalkable = path.isGoalWalkable && map.IsNodeWalkable(goalX, goalY, ignoreActors, ignoreMiscellaneous, ignoreGeneralObject, true);
            return path;
        }

        /// <summary>
        /// The route from one actor's node to another's. With actors not ignored the goal is the
        /// other actor's own node, which the route may still end on.
        /// </summary>
        public static Path FindPath(Actor from, Actor to, bool ignoreActors, bool ignoreMiscellaneous, bool ignoreGeneralObject)
        {
            return FindPath(from.GetPosition(), to.GetPosition(), ignoreActors, ignoreMiscellaneous, ignoreGeneralObject);
        }
    }
}
