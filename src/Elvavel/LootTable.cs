using System.Collections.Generic;
using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// Class is responsible for handling a list of items, and how likely they are to be dropped on a given scenario.
    /// This class is generic enough to be used for any actor.
    /// </summary>
    [AddComponentMenu("Scripts/Elvavel/Items/LootTable")]
    public class LootTable: MonoBehaviour
    {
        //per actor che comprano oggetti random
        public bool buyItem;
        public enum buyType {Nothing, Weapon, Armor, Jewel};
        public buyType mybuyType;

        /// <summary>
        /// Set before the loot rolls so each table drops random loot only once. The buy branch
        /// never sets it, so that branch can run again on later calls.
        /// </summary>
        private bool alreadyDroped;

        /// <summary>
        /// Item data structure to define a single item and it's
        /// chance to drop.
        /// </summary>
        [System.Serializable]
        public struct Item
        {
            [SerializeField]
            [Tooltip("Prefab name of this particular item. Remember that it is assumed the prefab resides on a 'Resources' folder. Look at Simple Sword as an example.")]
            public Elvavel.Item item;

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
            // Later calls do nothing once loot has dropped.
            if (!alreadyDroped)
            {
                //non un vero e proprio loottable
                if (buyItem)
                {
                    // Shows the item held by the matching ModifyBuy component on this object. That
                    // component must exist for the chosen type, and Nothing shows nothing.
                    switch (mybuyType)
                    {
                        case buyType.Weapon:
                            gameObject.GetComponent<ModifyBuyWeapon>().myItem.gameObject.SetActive(true);
                            break;
                        case buyType.Armor:
                            gameObject.GetComponent<ModifyBuyArmor>().myItem.gameObject.SetActive(true);
                            break;
                        case buyType.Jewel:
                            gameObject.GetComponent<ModifyBuyJewelery>().myItem.gameObject.SetActive(true);
                            break;
                    }
                }
                else
                {
                    ChanceRoll rollLoot = new ChanceRoll(false);
                    // Set before spawning so that a repeat call during the drop cannot roll again.
                    alreadyDroped = true;
                    // all this junk is so we can use ChanceRoll class
                    // ChanceRoll class needs an array of floats so we can get our random item
                    for (int i = 0; i < loot.Count; i++)
                    {
                        rollLoot.Add(loot[i].chanceToDrop);
                    }

                    // get our items we need to spawn
                    int itemsToDrop = UnityEngine.Random.Range(this.minItemsToDrop, this.maxItemsToDrop + 1);

                    // roll the dice, test the luck, hope you get something good
                    for (int i = 0; i < itemsToDrop; ++i)
                    {
                        // drop NOTHING
                        if (UnityEngine.Random.Range(0, 100) < noDropChance)
                        {
                            continue;
                        }

                        // roll the dice to decide what item we are getting
                        int lootDice = rollLoot.Roll();

                        // spawn the loot
                        Framework.CreateMapObject(MapObject.ObjectType.Item, loot[lootDice].item.name, x, y, null);
                    }

                    //card
                    int tempmobID = 0;
                    // Objects without an Actor keep ID 0, which skips the card roll.
                    if (gameObject.GetComponent<Actor>() != null)
                    {
                        tempmobID = gameObject.GetComponent<Actor>().ID;
                    }

                    // Main.MobsID is indexed by ID minus one, so ID 1 uses entry 0. A true entry
                    // means this creature's card has already dropped.
                    if (tempmobID != 0 && !Main.MobsID[tempmobID - 1])
                    {
                        int chance = UnityEngine.Random.Range(0, 100);
                        // Values 0 to 33 pass, a 34% chance.
                        if (chance < 34)
                        {
                            Map tmpMap = Framework.map;
                            MapObject tmpMyMapObject = Framework.CreateMapObject<MapObject>(MapObject.ObjectType.Item, "MobCard", x, y, tmpMap);
                            // The card is marked as dropped and saved only if the spawned object
                            // carries UseMobCard; otherwise it can roll again later.
                            if (tmpMyMapObject.gameObject.GetComponent<UseMobCard>() != null)
                            {
                                tmpMyMapObject.gameObject.GetComponent<UseMobCard>().cardID = tempmobID;
                                tmpMyMapObject.gameObject.GetComponent<UseMobCard>().cardName = gameObject.GetComponent<Actor>().Name;
                                Main.MobsID[tempmobID - 1] = true;
                                // Saved at once so the card stays marked as dropped without
                                // waiting for a full game save.
                                SaveGame.PlayerPref();
                            }
                        }
                    }
                }
            }
        }
    }
}
