using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// Class is responsible for the handling of basic weapons in the game.
    /// </summary>
    [UnityEngine.AddComponentMenu("Scripts/Elvavel/Items/Weapons/SimpleWeapon")]
    public class SimpleWeapon: Item
    {
        /// <summary>
        /// Equipping adds nothing here, and the base OnEquip is not called.
        /// </summary>
        public override void OnEquip()
        {
            
        }
    }
}
