/*
 * Picks items by weight: Awake feeds each item's spawnChance into a ChanceRoll in list order, and
 * GetItem maps the rolled index back to an item prefab's name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Elvavel {
    [AddComponentMenu("Scripts/Elvavel/Generators/ItemGenerator")]
    public class ItemGenerator : MonoBehaviour {
        #region Variables
        [Range(0f, 50f)] public int minToSpawn,
        maxToSpawn;
        public List<Item> itemList = new List<Item>();
        private ChanceRoll dice = new ChanceRoll();
        #endregion

        #region Main
        /// <summary>
        /// Has to run before GetItem; the dice is filled only once here, so later edits to itemList
        /// are not reflected.
        /// </summary>
        void Awake() {
            for (int i = 0; i < itemList.Count; i++) {
                dice.Add(itemList[i].spawnChance);
            }
        }
        #endregion
        #region Item Stuff
        /// <summary>
        /// Gets a random item from the collection.
        /// </summary>
        /// <returns>Returns the name of a random item.</returns>
        public string GetItem() {
            // The index lines up with itemList because weights were added in the same order as the
            // list.
            return itemList[dice.Roll()].itemObj.name;
        }
        #endregion
        /// <summary>
        /// An item.
        /// </summary>
        [System.Serializable]
        public class Item {
            public GameObject itemObj;
            [Range(1f, 100f)] public int spawnChance;
        }
    }
}
