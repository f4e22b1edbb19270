/*
 * Resolves a plain melee hit on a hostile actor standing on one of the eight tiles around the
 * attacker, with that tile given as info.
 */
using UnityEngine;

namespace Elvavel
{
  [AddComponentMenu("Scripts/Elvavel/Actions/Action_MeleeAttack")]
  public class Action_MeleeAttack : Action
  {
    /// <summary>
    /// Determines whether this instance can perform the specified info.
    /// </summary>
    public override bool CanPerform(object info)
    {
      Vector2 position = (Vector2)info;

      Actor target = Framework.map.GetActorAt((int)position.x, (int)position.y);

      if (target != null && !owner.CompareActorFaction(target) && Vector2.Distance(owner.GetPosition(), target.GetPosition()) < 1.5f)
      {
        return base.CanPerform(info);
      }

      return false;
    }

    public override void Perform(object info)
    {
      base.Perform(info);

      Vector2 position = (Vector2)info;

      Actor target = Framework.map.GetActorAt((int)position.x, (int)position.y);

      // Damage is resolved first, with multiplier 1.0, as a classic melee hit; then the owner's
      // PunchIt is called with the attacked tile.
      Combat.Perform(owner, target, 1.0f, TELNODOR.attackType.Melee, TELNODOR.damageType.Classic);

      owner.PunchIt(position);
    }
  }
}
