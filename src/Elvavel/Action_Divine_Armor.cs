using UnityEngine;

namespace Elvavel
{
  [AddComponentMenu("Scripts/Elvavel/Actions/Action_Divine_Armor")]
  public class Action_Divine_Armor : Action
  {
    /// <summary>
    /// Determines whether this instance can perform the specified info.
    /// </summary>
    public override bool CanPerform(object info)
    {
      // Only the active hero's mana is checked, not the owner's, and the base checks are skipped,
      // so this never fails for energy.
      if (Main.ActiveHero.statistics.mana.Current < this.manaCost)
      {
        return false;
      }
      return true;
    }

    public override void Perform(object info)
    {
      base.Perform(info);

      //Add this protection 

      int powerVal = 10 + (int)Main.ActiveHeroStats.Rune1 * 5;
      // Power grows by five per Rune1 level, e.g. Rune1 of 2 gives 10 + 2 * 5 = 20; the last
      // argument is passed as 5.
      ELVAVEL_UI.instance.SetUpBuff(TELNODOR.Buffs.Divine_Armor, powerVal, 5);
    }
  }
}
