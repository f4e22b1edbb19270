using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// Class is responsible for the handling of unique armor in the game.
    /// </summary>
    [UnityEngine.AddComponentMenu("Scripts/Elvavel/Items/Armor/UniqueArmor")]
    public class UniqueArmor: Item
    {
        /// <summary>
        /// Defers to the base OnEquip, which itself does nothing at present.
        /// </summary>
        public override void OnEquip()
        {
            base.OnEquip();
        }
    }
}
