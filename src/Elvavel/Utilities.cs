using System.Collections.Generic;
using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// Small helpers on map positions, actors and the mouse.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Distance when walking only straight: (1,1) to (4,3) gives 5.
        /// </summary>
        public static float ManhattanDistance(Vector2 a, Vector2 b)
        {
            return Mathf.Abs(a.x - b.x) + Mathf.Abs(a.y - b.y);
        }

        /// <summary>
        /// The nodes of the current map whose centre lies within radius of center, center
        /// included, nearest first. Nodes outside the map are left out, so every point can be
        /// looked up.
        /// </summary>
        public static List<Vector2> GetPointsAround(Vector2 center, float radius)
        {
            List<Vector2> points = new List<Vector2>();
            int centerX = (int)center.x;
            int centerY = (int)center.y;
            int reach = (int)radius;
            float radiusSq = radius * radius;

            for (int ring = 0; ring <= reach; ring++)
            {
                for (int x = -ring; x <= ring; x++)
                {
                    for (int y = -ring; y <= ring; y++)
                    {
                        // Each ring holds only its own border, so every node is visited once and
                        // the nearer rings come first.
                        if (Mathf.Max(Mathf.Abs(x), Mathf.Abs(y)) != ring || x * x + y * y > radiusSq)
                        {
                            continue;
                        }

                        if (Framework.map != null && Framework.map.IsPositionOutOfBound(centerX + x, centerY + y))
                        {
                            continue;
                        }

                        points.Add(new Vector2(centerX + x, centerY + y));
                    }
                }
            }

            return points;
        }

        public static float GetDistanceBetweenActors(Actor a, Actor b)
        {
            return Vector2.Distance(a.GetPosition(), b.GetPosition());
        }

        /// <summary>
        /// The angle, in degrees around z, of the step from current to toTest: 0 to the right, 90
        /// up.
        /// </summary>
        public static float TestRot(Vector2 current, Vector2 toTest)
        {
            return Mathf.Atan2(toTest.y - current.y, toTest.x - current.x) * Mathf.Rad2Deg;
        }

        /// <summary>
        /// One frame of an actor's easing toward its node. With Immediate turns it jumps there;
        /// with Interpolated turns it covers interpolationFactor times the frame time of the
        /// remaining way, and lands exactly on the target once it is close, since Actor.Update
        /// eases until the position equals the target.
        /// </summary>
        public static Vector3 Interpolate(Vector3 from, Vector3 to)
        {
            if (Framework.instance == null || Framework.instance.turnStyle == Framework.TurnStyle.Immediate)
            {
                return to;
            }

            float t = Mathf.Clamp01(Framework.instance.interpolationFactor * Time.deltaTime);
            Vector3 position = Vector3.Lerp(from, to, t);
            if ((to - position).sqrMagnitude < 0.0001f)
            {
                return to;
            }

            return position;
        }

        /// <summary>
        /// Whether the mouse is over the screen, where the map is drawn.
        /// </summary>
        public static bool MouseInGameView()
        {
            Vector3 mouse = Input.mousePosition;
            return mouse.x >= 0 && mouse.y >= 0 && mouse.x < Screen.width && mouse.y < Screen.height;
        }

        /// <summary>
        /// The map node under the mouse, found where the camera's ray through the mouse meets the
        /// map's plane (z = 0). Returns false, leaving position as it was, when that is off the
        /// map.
        /// </summary>
        public static bool MousePosition(ref Vector2 position)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Plane plane = new Plane(Vector3.forward, Vector3.zero);
            float distance;
            if (!plane.Raycast(ray, out distance))
            {
                return false;
            }

            Vector3 point = ray.GetPoint(distance);
            int x = Mathf.RoundToInt(point.x);
            int y = Mathf.RoundToInt(point.y);
            if (Framework.map == null || Framework.map.IsPositionOutOfBound(x, y))
            {
                return false;
            }

            position = new Vector2(x, y);
            return true;
        }
    }
}
