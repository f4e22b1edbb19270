using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// Class is responsible for the handling of all special accesory items in the game.
    /// </summary>
    [UnityEngine.AddComponentMenu("Scripts/Elvavel/Items/Armor/Special Accesory")]
    public class SpecialAccesory: Item
    {
        /// <summary>
        /// Equipping adds nothing here, and the base OnEquip is not called.
        /// </summary>
        public override void OnEquip()
        {
            
        }
    }
}
