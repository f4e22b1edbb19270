using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// A piece of map kept as a prefab under Maps/Patches/: its map objects are children placed at
    /// their local node, (0,0) to (width-1, height-1). Framework.ApplyMapPatch moves them onto a
    /// map; Framework.CreateMapPatch makes one from part of the current map.
    /// </summary>
    [AddComponentMenu("Scripts/Elvavel/Map/MapPatch")]
    public class MapPatch : MonoBehaviour
    {
        [Tooltip("The number of horizontal nodes of this patch.")]
        public int width;

        [Tooltip("The number of vertical nodes of this patch.")]
        public int height;
    }
}
