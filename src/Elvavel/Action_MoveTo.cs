/*
 * Moves an actor to a walkable tile, drains nutrition when hunger is on, and lets a hostile
 * projectile found on the destination hit it. GetEnergyCost scales the turn cost by movement
 * speed.
 */
using UnityEngine;

namespace Elvavel
{
  [AddComponentMenu("Scripts/Elvavel/Actions/Action_MoveTo")]
  public class Action_MoveTo : Action
  {
    /// <summary>
    /// Determines whether this instance can perform the specified info.
    /// </summary>
    public override bool CanPerform(object info)
    {
      Vector2 position = (Vector2)info;
      return base.CanPerform(info) && Framework.map.IsNodeWalkable((int)position.x, (int)position.y);
    }

    public override void Perform(object info)
    {
      base.Perform(info);

      Vector2 position = (Vector2)info;

      Framework.map.MoveActorTo(owner, (int)position.x, (int)position.y);

      //hunger
      if (Main.ActiveHeroStats.UseHunger)
      {
        // Hunger is switched on by the active hero's setting but drains the owner's nutrition; for
        // example, turnCost 10 removes 1.
        owner.statistics.Nutrition.Modify(-turnCost / 10f);
      }
    

      Actor attackAttempt = Framework.map.GetActorAt((int)position.x, (int)position.y);
      //HIT SYSTEM
      if (attackAttempt!=null &&  attackAttempt.actorType == TELNODOR.ActorType.Projectile & attackAttempt.faction!=owner.faction)
       {
        owner.gameObject.transform.position = new Vector3((int)position.x, (int)position.y, 1);

        Combat.Perform(attackAttempt, owner, 1.0f, TELNODOR.attackType.Melee, TELNODOR.damageType.Classic);
      }
    }

    /// <summary>
    /// Overrides getting the energycost for the action.
    /// </summary>
    public override int GetEnergyCost()
    {
      // Energy is 1000 per unit of turnCost divided by speed/100. At turnCost 1, speed 100 costs
      // 1000 and speed 200 costs 500.
      return (int)((1000 * turnCost) / ((owner.GetTotalStatistics().movementSpeed.Current / 100)));
    }
  }
}
