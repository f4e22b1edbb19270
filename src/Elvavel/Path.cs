using System;
using System.Collections.Generic;
using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// A route found by PathFindSystem, PathFindBool or PathFindDungeonDigger: the nodes to step
    /// on, in order, from the one after the start up to the goal.
    /// </summary>
    public class Path
    {
        /// <summary>
        /// Cost of a straight step; a diagonal step costs DIAGONAL_COST.
        /// </summary>
        public const int STEP_COST = 10;
        public const int DIAGONAL_COST = 14;

        private static readonly int[] stepX = { 0, 1, 0, -1, 1, 1, -1, -1 };
        private static readonly int[] stepY = { 1, 0, -1, 0, 1, -1, -1, 1 };

        /// <summary>
        /// Whether the goal can be walked to: the route reaches it and the goal node itself can
        /// be stepped on. A finder may let a route end on a blocked goal (a wall or an actor to
        /// bump into); such a route is found, but its goal is not walkable.
        /// </summary>
        public bool isGoalWalkable;

        private List<Vector2> points;
        private int nextPoint;

        public Path(List<Vector2> points, bool isGoalWalkable)
        {
            this.points = points;
            this.isGoalWalkable = isGoalWalkable;
        }

        /// <summary>
        /// The number of steps left: 0 when there is no route or the goal is reached, 1 when the
        /// goal is next.
        /// </summary>
        public int GetDistance()
        {
            return points.Count - nextPoint;
        }

        /// <summary>
        /// Takes the next step of the route. Check GetDistance first: a route with no step left
        /// throws.
        /// </summary>
        public Vector2 GetNextPoint()
        {
            if (nextPoint >= points.Count)
            {
                throw new Exception("Attempted to take a step past the end of a path.");
            }

            return points[nextPoint++];
        }

        /// <summary>
        /// A* search on a width x height grid. stepCost gives the cost of a straight step onto a
        /// node (at least STEP_COST), or a negative number if the node can't be stepped on. With
        /// diagonal, the eight neighbours are searched (as actors move), otherwise the four
        /// straight ones. The route found is the cheapest; none gives an empty path whose goal is
        /// not walkable.
        /// </summary>
        public static Path Find(int width, int height, Vector2 start, Vector2 goal, Func<int, int, int> stepCost, bool diagonal)
        {
            int startX = (int)start.x, startY = (int)start.y;
            int goalX = (int)goal.x, goalY = (int)goal.y;
            List<Vector2> route = new List<Vector2>();

            if (startX < 0 || startY < 0 || startX >= width || startY >= height ||
                goalX < 0 || goalY < 0 || goalX >= width || goalY >= height)
            {
                return new Path(route, false);
            }

            int goalIndex = goalX + goalY * width;
            if (startX == goalX && startY == goalY)
            {
                return new Path(route, true);
            }

            int[] cost = new int[width * height];
            int[] cameFrom = new int[width * height];
            bool[] closed = new bool[width * height];
            for (int i = 0; i < cost.Length; i++)
            {
                cost[i] = int.MaxValue;
            }

            PriorityQueue<int, int> open = new PriorityQueue<int, int>();
            int startIndex = startX + startY * width;
            cost[startIndex] = 0;
            cameFrom[startIndex] = -1;
            open.Enqueue(startIndex, Estimate(startX, startY, goalX, goalY, diagonal));

            int directions = diagonal ? 8 : 4;
            while (open.Count > 0)
            {
                int current = open.Dequeue();
                if (closed[current])
                {
                    continue;
                }
                if (current == goalIndex)
                {
                    break;
                }
                closed[current] = true;

                int x = current % width;
                int y = current / width;
                for (int d = 0; d < directions; d++)
                {
                    int nx = x + stepX[d];
                    int ny = y + stepY[d];
                    if (nx < 0 || ny < 0 || nx >= width || ny >= height)
                    {
                        continue;
                    }

                    int next = nx + ny * width;
                    if (closed[next])
                    {
                        continue;
                    }

                    int nodeCost = stepCost(nx, ny);
                    if (nodeCost < 0)
                    {
                        continue;
                    }

                    // The node's cost is given for a straight step; a diagonal one is dearer by
                    // the same ratio as the distance.
                    int newCost = cost[current] + (d < 4 ? nodeCost : nodeCost * DIAGONAL_COST / STEP_COST);
                    if (newCost < cost[next])
                    {
                        cost[next] = newCost;
                        cameFrom[next] = current;
                        open.Enqueue(next, newCost + Estimate(nx, ny, goalX, goalY, diagonal));
                    }
                }
            }

            if (cost[goalIndex] == int.MaxValue)
            {
                return new Path(route, false);
            }

            for (int index = goalIndex; index != startIndex; index = cameFrom[index])
            {
                route.Add(new Vector2(index % width, index / width));
            }
            route.Reverse();

            return new Path(route, true);
        }

        /// <summary>
        /// The cost of the way to the goal if every node on it were open, which never
        /// overestimates, so A* still finds the cheapest route.
        /// </summary>
        private static int Estimate(int x, int y, int goalX, int goalY, bool diagonal)
        {
            int dx = Math.Abs(goalX - x);
            int dy = Math.Abs(goalY - y);
            if (!diagonal)
            {
                return (dx + dy) * STEP_COST;
            }

            return STEP_COST * Math.Max(dx, dy) + (DIAGONAL_COST - STEP_COST) * Math.Min(dx, dy);
        }
    }
}
