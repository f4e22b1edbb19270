using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// Class is responsible for the handling of basic armor in the game.
    /// </summary>
    [UnityEngine.AddComponentMenu("Scripts/Elvavel/Items/Armor/SimpleArmor")]
    public class SimpleArmor: Item
    {
        /// <summary>
        /// Equipping adds nothing here, and the base OnEquip is not called.
        /// </summary>
        public override void OnEquip()
        {
            
        }
    }
}
