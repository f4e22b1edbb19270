/*
 * Holds an inspector-editable list of actors, each pairing a game object with a fixed position and
 * a flag for randomizing that position.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Elvavel {
    [AddComponentMenu("Scripts/Elvavel/Generators/Actors/ActorGenerator")]

    public class ActorGenerator : MonoBehaviour {
        #region Public Variables
        public List<Actor> actors = new List<Actor>();
        #endregion

        #region Structs & Classes
        /// <summary>
        /// Serializable so Unity shows each entry's fields inside the inspector list.
        /// </summary>
        [System.Serializable]
        public class Actor {
            #region Public Variables
            public GameObject actor;
            public bool randomizePosition;
            public Vector2 position;
            #endregion
        }
        #endregion
    }
}
