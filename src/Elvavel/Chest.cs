using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// Class is responsible for the behaviour of chests in the game map.
    /// </summary>
    [AddComponentMenu("Scripts/Elvavel/Items/General/Chest")]
    [RequireComponent(typeof(LootTable))]
    public class Chest: Item
    {
        #region Functions

        /// <summary>
        /// Called when a chest is used.
        /// </summary>
        public override void OnUse()
        {
            // The base call decrements usageCount and plays a type sound only for Potion, Food or
            // Scroll.
            base.OnUse();

            AudioController.Play("OpenChest");

            //get the location of the picked up chest;
            //spawn the items contained in this chest
            LootTable lootTable = GetComponent<LootTable>();
            // The position is truncated to whole map cells. The LootTable rolls random loot only
            // on its first call, so opening again spawns nothing more.
            lootTable.DropItems((int)transform.position.x, (int)transform.position.y);
        }
        #endregion
    }
}
