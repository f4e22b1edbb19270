/*
 * Starts the Retribution buff through the UI when the active hero has enough mana.
 */
using UnityEngine;

namespace Elvavel
{
    [AddComponentMenu("Scripts/Elvavel/Actions/Action_Retribution")]
    public class Action_Retribution : Action
    {
        public Action_Retribution() { }

        public override bool CanPerform(object info)
        {
            // The mana check reads Main.ActiveHero, not owner.
            if (Main.ActiveHero.statistics.mana.Current < this.manaCost)
                return false;
            return true;
        }
         
		public override void Perform(object info)
		{
			base.Perform(info);
			// The buff value grows by 5 per Rune1 level: Rune1 of 2 gives 10 + 10 = 20.
			ELVAVEL_UI.instance.SetUpBuff(TELNODOR.Buffs.Retribution, 10 + (int)Main.ActiveHeroStats.Rune1 * 5);				
		}
    }
}
