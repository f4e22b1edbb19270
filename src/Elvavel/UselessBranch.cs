using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// Class is responsible for the behaviour of uselessbranch objects in the game map.
    /// </summary>
    [AddComponentMenu("Scripts/Elvavel/Items/General/Useless Branch")]
    public class UselessBranch: Item
    {
        #region Functions

        /// <summary>
        /// Called when a useless branch is picked up. Just displays the 'useless' text.
        /// </summary>
        public override void OnUse()
        {
            // The base call still decrements usageCount even though the branch has no effect.
            base.OnUse();

            ELVAVEL_UI.instance.messageBox.AddEntry("This branch is useless.. why would I pick it up?");
        }
        #endregion
    }
}
