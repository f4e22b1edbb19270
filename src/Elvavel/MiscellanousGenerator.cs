/*
 * Picks a random miscellaneous item name, weighted by each entry's spawn chance. Awake builds the
 * roll table, so GetItem works only after Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Elvavel
{
    [AddComponentMenu("Scripts/Elvavel/Generators/MiscellanousGenerator")]
    public class MiscellanousGenerator : MonoBehaviour
    {
        [Range(0, 50)]
        public int minToSpawn;

        [Range(0, 50)]
        public int maxToSpawn;

        ChanceRoll dice = new ChanceRoll(false);

        #region Classes
        [System.Serializable]
        public class Miscellanous
        {
            public GameObject itemObj;

            [Range(1, 100)]
            public int spawnChance;
        }
        #endregion

        public List<Miscellanous> itemList = new List<Miscellanous>();

        void Awake()
        {
            // Weights are added in list order, so the index returned by Roll maps straight back
            // into itemList.
            for (int i = 0; i < itemList.Count; ++i)
            {
                dice.Add(itemList[i].spawnChance);
            }
        }

        public string GetItem()
        {
            return itemList[dice.Roll()].itemObj.name;
        }
    }
}
