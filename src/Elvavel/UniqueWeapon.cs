using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// Class is responsible for the handling of unique weapons in the game.
    /// </summary>
    [UnityEngine.AddComponentMenu("Scripts/Elvavel/Items/Weapons/UniqueWeapon")]
    public class UniqueWeapon: Item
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
