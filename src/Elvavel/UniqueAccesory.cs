using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// Class is responsible for the handling of all unique accesory items in the game.
    /// </summary>
    [UnityEngine.AddComponentMenu("Scripts/Elvavel/Items/Armor/UniqueAccesory")]
    public class UniqueAccesory: Item
    {
        /// <summary>
        /// Equipping adds nothing here; the base OnEquip is not called.
        /// </summary>
        public override void OnEquip()
        {

        }
    }
}
