/*
 * Serializable settings for placing one map patch prefab: a fixed or random position, a minimum
 * and maximum spawn count, and flags for doors, entrance, exit, path and visibility.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Elvavel {
    [System.Serializable]
    public class MapPatchOption {
        public MapPatch mapPatchPrefab;
        public bool randomizePosition;
        public Vector2 setPosition;
        public Vector2 amountToSpawn;
        public bool requiresPathToStart;
        /// <summary>
        /// Hidden from the inspector but still serialized.
        /// </summary>
        [HideInInspector]
        public int randomizedNumberToSpawn;
        [HideInInspector]
        public List<Vector2> randomizedPositions = new List<Vector2>();

        public Vector2 centerOffset;

        public bool needDoor;

        public bool containEntrance;
        public bool containExit;

        public bool isRequired;
        public bool isHidden;
    }
}
