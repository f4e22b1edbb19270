/*
 * Keeps weighted enemy prefabs: Awake adds each spawnChance to a ChanceRoll in list order, and
 * GetEnemy uses the rolled index to return that prefab's name.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Elvavel {
    [AddComponentMenu("Scripts/Elvavel/Generators/Actors/EnemyGenerator")]

    public class EnemyGenerator : MonoBehaviour {
        #region Public Variables
        [Range(0f, 50f)] public int minToSpawn;
        [Range(0f, 50f)] public int maxToSpawn;
        public List<Enemy> enemyList = new List<Enemy>();
        #endregion
        #region Private Variables
        private ChanceRoll dice = new ChanceRoll();
        #endregion

        #region Main
        void Awake() {
            for (int i = 0; i < enemyList.Count; i++) {
                dice.Add(enemyList[i].spawnChance);
            }
        }

        /// <summary>
        /// The rolled index maps back into enemyList because weights were added in the same order;
        /// entries added after Awake get no weight.
        /// </summary>
        public string GetEnemy() {
            return enemyList[dice.Roll()].enemyObj.name;
        }
        #endregion

        #region Structs & Classes
		[System.Serializable]
		public class Enemy {
            public GameObject enemyObj;
            [Range(1f, 100f)] public int spawnChance;
        }
        #endregion
    }
}
