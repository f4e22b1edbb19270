/*
 * Answers grid line-of-sight queries and spreads light over a grid of MapNode cells. HasFOV and
 * HasFOV2 first have GetNodesInLine fill the static visited set with the cells a straight line
 * from the start passes through, keeping the last new cell in lastAdded. They then judge the end
 * cell and the whole set against the caller's allow flags. Because that set and lastAdded are
 * static fields reset at the start of each query, two queries cannot run at the same time.
 * ComputeVisibility lights the origin cell and then runs recursive shadowcasting once per octant,
 * marking cells as lit and queueing light-emitting objects in Framework.map.lightSources.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Elvavel
{
    public class FOV
    {
        /// <summary>
        /// Integer 2×2 matrix that maps octant-local coordinates (x along the scan, y across it, 0
        /// ≤ y ≤ x) onto grid offsets: gridX = x·xx + y·xy and gridY = x·yx + y·yy.
        /// </summary>
        private class OctantTransform
        {
            public int xx { get; private set; }
            public int xy { get; private set; }
            public int yx { get; private set; }
            public int yy { get; private set; }

            public OctantTransform(int xx, int xy, int yx, int yy)
            {
                this.xx = xx;
                this.xy = xy;
                this.yx = yx;
                this.yy = yy;
            }
        }

        /// <summary>
        /// Last cell newly added by GetNodesInLine; stays (0,0) when no cell was added.
        /// </summary>
        private static Vector2 lastAdded;
        /// <summary>
        /// Cells sampled by the last GetNodesInLine call. Only the keys are read, so the bool
        /// values carry nothing. Dictionary enumeration order is not guaranteed, so the HasFOV
        /// loops treat it as an unordered set.
        /// </summary>
        private static Dictionary<Vector2, bool> visited = new Dictionary<Vector2, bool>();

        /// <summary>
        /// The target cell is the last new cell sampled, which is `to` rounded to a cell. If from
        /// equals to, nothing is added and the check runs against cell (0,0).
        /// </summary>
        public static bool HasFOV(ref MapNode[,] map, Vector2 from, Vector2 to, bool allowOnActor, bool allowBehindActor, bool allowBehindSolidGeography, bool allowifSeeThrough = false)
        {
            // Both fields must be reset here: otherwise visited keeps cells from the previous
            // query, and its duplicate check would skip cells of this line.
            lastAdded = Vector2.zero;
            visited.Clear();

            GetNodesInLine(from, to);

            int lastNX = (int)lastAdded.x;
            int lastNY = (int)lastAdded.y;

            bool hasActor = false;
            bool hasSolid = false;
            bool map_sees = true;

            // These two flags look at the end cell alone; the end cell is also in visited, so its
            // geometry and first actor feed hasSolid and actors below as well.
            bool thisHasActor = map[lastNX, lastNY].GetActorCount() > 0;
            bool thisHasSolid = map[lastNX, lastNY].geometry.isSolid;
            int actors = 0;

            // Check for Blocks in middle of line.
            foreach (var kvp in visited)
            {
                int nX = (int)kvp.Key.x;
                int nY = (int)kvp.Key.y;

                if (map[nX, nY].geometry.isSolid) { hasSolid = true; }
                if (map[nX, nY].geometry.blocksVision) { map_sees = false; }
                if (map[nX, nY].miscellaneous != null && map[nX, nY].miscellaneous.isSolid) { hasSolid = true; }
                if (map[nX, nY].miscellaneous != null && map[nX, nY].miscellaneous.blocksVision) { map_sees = false; }

                // Only the first actor of each cell is tested, and actors counts cells whose first
                // actor blocks vision, not actors in total. Because the end cell counts too, a
                // blocking actor on the target plus one on the way gives actors = 2.
                if (map[nX, nY].GetActorCount() > 0 && map[nX, nY].GetActor(0).GetComponent<MapObject>().blocksVision)
                {
                    hasActor = true;
                    actors++;
                }
            }

            // Rejections, in order: a solid end cell; an actor on the end cell; solid plus
            // vision-blocking cells when allowifSeeThrough is set; any solid cell; two or more
            // blocking-actor cells; a blocking actor before an empty target. With allowBehindActor
            // false, a lone actor on the target gives actors = 1 and thisHasActor true, so it
            // passes.
            if (thisHasSolid && !allowBehindSolidGeography) { return false; }
            if (thisHasActor && !allowOnActor) { return false; }
            if (hasSolid && !map_sees && allowifSeeThrough) { return false; }
            if (hasSolid && !allowBehindSolidGeography) { return false; }
            if (!allowBehindActor && actors > 1) { return false; }
            if (!thisHasActor && !allowBehindActor && hasActor) { return false; }

            return true;
        }

        /// <summary>
        /// Same test as HasFOV, except that miscellaneous objects whose CanShudder is true count
        /// neither as solid nor as blocking vision; geometry and actors are judged identically.
        /// </summary>
        public static bool HasFOV2(ref MapNode[,] map, Vector2 from, Vector2 to, bool allowOnActor, bool allowBehindActor, bool allowBehindSolidGeography, bool allowifSeeThrough = false)
        {
            lastAdded = Vector2.zero;
            visited.Clear();

            GetNodesInLine(from, to);

            int lastNX = (int)lastAdded.x;
            int lastNY = (int)lastAdded.y;

            bool hasActor = false;
            bool hasSolid = false;
            bool map_sees = true;

            bool thisHasActor = map[lastNX, lastNY].GetActorCount() > 0;
            bool thisHasSolid = map[lastNX, lastNY].geometry.isSolid;
            int actors = 0;

            // Check for Blocks in middle of line.
            foreach (var kvp in visited)
            {
                int nX = (int)kvp.Key.x;
                int nY = (int)kvp.Key.y;

                if (map[nX, nY].geometry.isSolid) { hasSolid = true; }
                if (map[nX, nY].geometry.blocksVision) { map_sees = false; }
                if (map[nX, nY].miscellaneous != null
                    && map[nX, nY].miscellaneous.isSolid
                    && !map[nX, nY].miscellaneous.CanShudder) { hasSolid = true; }
                if (map[nX, nY].miscellaneous != null
                    && map[nX, nY].miscellaneous.blocksVision
                    && !map[nX, nY].miscellaneous.CanShudder) { map_sees = false; }

                if (map[nX, nY].GetActorCount() > 0 && map[nX, nY].GetActor(0).GetComponent<MapObject>().blocksVision)
                {
                    hasActor = true;
                    actors++;
                }
            }

            if (thisHasSolid && !allowBehindSolidGeography) { return false; }
            if (thisHasActor && !allowOnActor) { return false; }
            if (hasSolid && !map_sees && allowifSeeThrough) { return false; }
            if (hasSolid && !allowBehindSolidGeography) { return false; }
            if (!allowBehindActor && actors > 1) { return false; }
            if (!thisHasActor && !allowBehindActor && hasActor) { return false; }

            return true;
        }

        /// <summary>
        /// Samples points along from→to at most one cell apart on each axis, end point included,
        /// and rounds each one to a cell.
        /// </summary>
        private static void GetNodesInLine(Vector2 from, Vector2 to)
        {
            // Example: from (2,3) to (5,4) gives fromTo (3,1) and steps 3. t = 0, 1/3, 2/3, 1
            // yields (2,3), (3,3.33), (4,3.67), (5,4), rounded to (2,3), (3,3), (4,4), (5,4). The
            // first equals from and is skipped, so visited holds three cells and lastAdded is
            // (5,4).
            Vector2 fromTo = to - from;                              // starting vector to end of line
            // One step per cell along the longer axis; cells are deduplicated below.
            int steps = Mathf.Max(1, Mathf.CeilToInt(Mathf.Max(Mathf.Abs(fromTo.x), Mathf.Abs(fromTo.y))));
            for (int i = 0; i <= steps; i++)
            {
                float t = (float)i / steps;
                Vector2 temp = fromTo * t;                              // getting a new vector at a distance

                // rounding the new vector to its integer form (to 17.00 from 17.24, for example)
                int roundedX = (int)Mathf.Round(from.x + temp.x);
                // Mathf.Round sends halves to the even integer, so 2.5 becomes 2 and 3.5 becomes
                // 4; a line crossing a cell border at exactly .5 can land on either side.
                int roundedY = (int)Mathf.Round(from.y + temp.y);

                // declare a new vector with the new rounded coordinates
                Vector2 roundedvector = new Vector2(roundedX, roundedY);

                // The start is skipped only when from is itself a whole-number cell; a fractional
                // from never equals a rounded vector, so its own rounded cell then enters visited.
                if (from == roundedvector || visited.ContainsKey(roundedvector))
                    continue;

                visited.Add(roundedvector, true);
                lastAdded = roundedvector;
            }
        }

        #region Shadowcasting FOV

        /// <summary>
        /// One transform per octant, eight in all. Example: the second, (0,1,1,0), swaps the axes,
        /// so local (3,1) lands at grid offset (1,3). The local lines y = 0 and y = x are shared by
        /// neighbouring octants, so cells on them are scanned twice.
        /// </summary>
        private static OctantTransform[] s_octantTransform = new OctantTransform[]
        {
                new OctantTransform( 1,  0,  0,  1),
                new OctantTransform( 0,  1,  1,  0),
                new OctantTransform( 0, -1,  1,  0),
                new OctantTransform(-1,  0,  0,  1),
                new OctantTransform(-1,  0,  0, -1),
                new OctantTransform( 0, -1, -1,  0),
                new OctantTransform( 0,  1, -1,  0),
                new OctantTransform( 1,  0,  0, -1),
        };

        // Emitting lights must also be added to this list. - To make darkness work
        public static void ComputeVisibility(ref MapNode[,] grid, Vector2 lightPosition, float lightRadius, Color lightColor, int lightID)
        {
            // First mark the light origin as visible.
            grid[(int)lightPosition.x, (int)lightPosition.y].MarkAsVisible(lightID, lightColor, 1.0f);

            // Then process all of its octants.
            for (int oct = 0; oct < s_octantTransform.Length; oct++)
            {
                // Each octant starts at column 1 with the full wedge from slope 1.0 down to 0.0.
                // The origin was lit above at intensity 1.0, and column 0 is never scanned.
                CastLight(ref grid, lightPosition, lightRadius, 1, 1.0f, 0.0f, s_octantTransform[oct], lightColor, lightID);
            }
        }

        /// <summary>
        /// Scans columns outward from startColumn, and each column from y = x (slope 1) down to y =
        /// 0. When an open run meets an opaque cell, the open slope range above it goes to a
        /// recursive call on the next column. This call then continues below the blocker with
        /// leftViewSlope narrowed, which is how shadows form.
        /// </summary>
        private static void CastLight(ref MapNode[,] grid, Vector2 gridPosn, float viewRadius, int startColumn,
            float leftViewSlope, float rightViewSlope, OctantTransform txfrm, Color lightColor, int lightID)
        {
            float viewRadiusSq = viewRadius * viewRadius;
            // Columns stop at the rounded-up radius. Cells in those columns beyond the radius fail
            // the circle test below but still shape the shadows.
            int maxColumn = (int)Mathf.Ceil(viewRadius);

            // True while the scan is inside a run of opaque cells in the current column.
            bool inRock = false;
            // Right edge of the latest opaque cell in the current run; it becomes the new left
            // view slope once an open cell follows.
            float nextRightSlope = -1f;

            // Get the dimensions of the grid.
            int rows = grid.GetLength(0);
            // The grid is indexed [x, y], so dimension 0 bounds gridX and dimension 1 bounds
            // gridY.
            int columns = grid.GetLength(1);

            // Look column by column.
            int x, y;
            for (x = startColumn; x <= maxColumn; x++)
            {
                // Look square by square.
                for (y = x; y >= 0; y--)
                {
                    // Translate x and y coords back to grid coords.
                    int gridX = (int)gridPosn.x + (x * txfrm.xx) + (y * txfrm.xy);
                    // Off-grid cells are skipped before the opacity logic below, so the map edge
                    // neither starts nor ends a shadow.
                    int gridY = (int)gridPosn.y + (x * txfrm.yx) + (y * txfrm.yy);

                    // Ignore squares that are off the grid.
                    if (gridX < 0 || gridX >= rows || gridY < 0 || gridY >= columns)
                        continue;

                    // The left and right extents of the square being viewed.
                    float leftBlockSlope = ((float)y + 0.5f) / ((float)x - 0.5f);
                    // Slopes of the cell's corners as seen from the origin's centre. Example at x
                    // = 2, y = 1: left = 1.5 / 1.5 = 1.0 and right = 0.5 / 2.5 = 0.2.
                    float rightBlockSlope = ((float)y - 0.5f) / ((float)x + 0.5f);

                    // A right edge above leftViewSlope puts the cell wholly above the wedge, so
                    // the scan moves down. A left edge below rightViewSlope puts this and every
                    // lower cell under it, so the column ends.
                    if (rightBlockSlope > leftViewSlope)
                        continue;               // square is left of FOV
                    else if (leftBlockSlope < rightViewSlope)
                        break;                  // square is right of viewing area.

                    // Check if the block is within the view,.
                    float radiusCheck = (float)(x * x) + (float)(y * y);
                    // The value passed as intensity: 1.0 in Binary style, otherwise it falls
                    // linearly with squared distance. Example: radius 5 and cell (3,2) give 1 −
                    // 13/25 = 0.48. It goes negative outside the radius but is used only inside
                    // it.
                    float distance = Framework.instance.lightStyle == Framework.LightStyle.Binary ? 1.0f : 1.0f - (radiusCheck / viewRadiusSq);

                    // Only cells within the circle are lit or checked for light sources. Opaque
                    // cells inside it are lit too, so walls facing the light show.
                    if (radiusCheck <= viewRadiusSq)
                    {
                        // Add Lightsources
                        if (grid[gridX, gridY].miscellaneous != null)
                            if (grid[gridX, gridY].miscellaneous.emitsLight && !grid[gridX, gridY].previouslyLit)
                                Framework.map.lightSources.Add(grid[gridX, gridY].miscellaneous);
                        // Emitters are queued only when the cell was not previouslyLit. Every
                        // actor of the cell is checked here, unlike HasFOV, which looks only at
                        // the first.
                        if (grid[gridX, gridY].actors != null && grid[gridX, gridY].GetActorCount() > 0)
                            for (int i = 0; i < grid[gridX, gridY].GetActorCount(); i++)
                                if (grid[gridX, gridY].GetActor(i).GetComponent<MapObject>().emitsLight && !grid[gridX, gridY].previouslyLit)
                                    Framework.map.lightSources.Add(grid[gridX, gridY].GetActor(i).GetComponent<MapObject>());
                        // Only the item returned by GetItem is checked for emitting light.
                        Item item = grid[gridX, gridY].GetItem();
                        if (item != null)
                            if (item.GetComponent<MapObject>() != null)
                                if (item.GetComponent<MapObject>().emitsLight && !grid[gridX, gridY].previouslyLit)
                                    Framework.map.lightSources.Add(item.GetComponent<MapObject>());

                        // Mark that square as visible.
                        grid[gridX, gridY].MarkAsVisible(lightID, lightColor, distance);
                    }

                    // Opacity comes from CanBeVisible and is judged even for cells beyond the
                    // radius.
                    bool thisTileIsOpaque = !grid[gridX, gridY].CanBeVisible();

                    // Set things up for recursive call. Scans through walls.
                    if (inRock)
                    {
                        // Still inside a wall run: move the pending slope to this cell's right
                        // edge.
                        if (thisTileIsOpaque)
                            nextRightSlope = rightBlockSlope;
                        else
                        {
                            inRock = false;
                            // Leaving a wall run: the wedge for the rest of this column and the
                            // later columns now starts at the last wall cell's right edge.
                            leftViewSlope = nextRightSlope;
                        }
                    }
                    else if (thisTileIsOpaque)
                    {
                        // Entering a wall run: if open view remains above this cell, a recursive
                        // call scans it from the next column, bounded on the right by this cell's
                        // left edge.
                        if (leftBlockSlope <= leftViewSlope)
                            CastLight(ref grid, gridPosn, viewRadius, x + 1, leftViewSlope, leftBlockSlope, txfrm, lightColor, lightID);

                        inRock = true;
                        nextRightSlope = rightBlockSlope;
                    }
                }

                // If the column ended inside a wall, what lies beyond is either blocked or already
                // handed to recursive calls, so this call stops.
                if (inRock)
                    break;
            }
        }
        #endregion
    }
}
