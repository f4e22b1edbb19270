using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// Class is responsible for the handling of all simple accesory items in the game.
    /// </summary>
    [UnityEngine.AddComponentMenu("Scripts/Elvavel/Items/Armor/SimpleAccesory")]
    public class SimpleAccesory: Item
    {
        /// <summary>
        /// Equipping adds nothing here, and the base OnEquip is not called.
        /// </summary>
        public override void OnEquip()
        {
            
        }
    }
}
