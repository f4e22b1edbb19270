/*
 * Lets an actor strike an adjacent hostile actor when either the target or the acting actor is a
 * trap map object, and resolves the hit through Combat as a rune-type magic attack. CanPerform and
 * Perform both look up the target from the Vector2 tile passed as info.
 */
using UnityEngine;

namespace Elvavel
{
  [AddComponentMenu("Scripts/Elvavel/Actions/Action_GoTrap")]
  public class Action_GoTrap : Action
  {
    /// <summary>
    /// Determines whether this instance can perform the specified info.
    /// </summary>
    public override bool CanPerform(object info)
    {
      Vector2 position = (Vector2)info;
      Actor target = Framework.map.GetActorAt((int)position.x, (int)position.y);

      // A distance below 1.5 admits the eight surrounding tiles, including diagonals at about
      // 1.41, but not tiles two steps away.
      if (target != null && !owner.CompareActorFaction(target) && Vector2.Distance(owner.GetPosition(), target.GetPosition()) < 1.5f)
      {
        MapObject tgObj = target.GetMapObject();
        MapObject botObj = owner.GetMapObject();
         
        if(tgObj.objectsubType==MapObject.ObjectSubType.Trap && target.faction!= owner.faction)
        {
          return base.CanPerform(info);
        }
        else if(botObj.objectsubType == MapObject.ObjectSubType.Trap && target.faction != owner.faction)
        {
          return base.CanPerform(info);
        }
      }

      return false;
    }

    public override void Perform(object info)
    {
      base.Perform(info);

      Vector2 position = (Vector2)info;

      Actor target = Framework.map.GetActorAt((int)position.x, (int)position.y);

      Combat.Perform(owner, target, 1.0f, TELNODOR.attackType.Rune, TELNODOR.damageType.Magic);
    }
  }
}
