using System.Collections.Generic;
using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// Class is responsible for handling items with a non-given probability
    /// of dropping (e.g. non-equipment items like scrolls).
    /// </summary>
    [AddComponentMenu("Scripts/Elvavel/Items/LootRandom")]
    public class LootRandom: MonoBehaviour
    {
        /// <summary>
        /// Item data structure to define a single item and it's
        /// chance to drop.
        /// </summary>
        [System.Serializable]
        public struct Item
        {
            /// <summary>
            /// Spawned by the prefab's name, so the name must match a prefab in a Resources folder.
            /// </summary>
            [SerializeField]
            [Tooltip("Prefab name of this particular item. Remember that it is assumed the prefab resides on a 'Resources' folder. Look at Simple Sword as an example.")]
            public Elvavel.Item item;

            /// <summary>
            /// A relative weight rather than a percentage; two entries at 100 each get one chance
            /// in two.
            /// </summary>
            [SerializeField]
            [Range(0.0f, 100.0f)]
            [Tooltip("How likely this particular item is to be chosen randomly. For example, if the loot table contains 2 items and both items have 100% chance to drop, then the chances are 50/50 (item 1 ranges from 0-99, item 2 ranges from 100-199 and a random number is chosen from 0 to 199).")]
            public float chanceToDrop;
        }

        [Tooltip("All items that can possibly be dropped from this Loot table.")]
        public List<Item> loot = new List<Item>();

        /// <summary>
        /// The minimum amount of items to be dropped.
        /// </summary>
        [Tooltip("The minimum amount of items to be dropped.")]
        public int minItemsToDrop;

        /// <summary>
        /// The maximum amount of items to be dropped.
        /// </summary>
        [Tooltip("The maximum amount of items to be dropped.")]
        public int maxItemsToDrop;

        /// <summary>
        /// The chance of having nothing to drop. Use this to randomize between having items dropped and not having any items dropped.
        /// </summary>
        [Range(0.0f, 100.0f)]
        [Tooltip("The higher the value, the less likely items are to be dropped.")]
        public float noDropChance;

        /// <summary>
        /// Drops items at a given position.
        /// </summary>
        /// <param name="x">X position to drop the items around.</param>
        /// <param name="y">Y position to drop the items around.</param>
        public void DropItems(int x, int y)
        {
            // The weights are added in list order, so the rolled index maps straight back into
            // loot.
            ChanceRoll roll = new ChanceRoll(false);

            // all this junk is so we can use ChanceRoll class
            // ChanceRoll class needs an array of floats so we can get our random item
            for (int i = 0; i < loot.Count; i++)
            {
                roll.Add(loot[i].chanceToDrop);
            }

            // get our items we need to spawn
            int itemsToDrop = UnityEngine.Random.Range(this.minItemsToDrop, this.maxItemsToDrop + 1);

            // roll the dice, test the luck, hope you get something good
            for (int i = 0; i < itemsToDrop; ++i)
            {
                // drop NOTHING
                if (UnityEngine.Random.Range(0, 100) < noDropChance)
                {
                    // A skipped roll is not retried, so fewer items than the count may appear.
                    continue;
                }

                // roll the dice to decide what item we are getting
                int lootDice = roll.Roll();

                // spawn the loot
                Framework.CreateMapObject(
                    MapObject.ObjectType.Item, 
                    loot[lootDice].item.name, 
                    x, 
                    y, 
                    null
                );
            }
        }
    }
}
