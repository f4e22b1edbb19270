/*
 * CanPerform needs a hostile actor on a tile next to the owner. Perform, however, attacks an actor
 * of another faction standing on the owner's own tile, using a Rune attack with Magic damage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Elvavel
{
    [AddComponentMenu("Scripts/Elvavel/Actions/Action_RuneContact")]
    public class Action_RuneContact : Action
	{
		public Action_RuneContact()
		{	
		}
		
		public override bool CanPerform(object info)
		{
			Vector2 dest = (Vector2)info;

			Actor target = Framework.map.GetActorAt((int)dest.x, (int)dest.y);

			if (target != null)
			{
				if (!owner.CompareActorFaction(target))
				{
					if (Vector2.Distance(owner.GetPosition(),target.GetPosition()) < 1.5f)
						return base.CanPerform(info);
				}
			}

			return false;	
		}

		public override void Perform(object info)
		{
			base.Perform(info);

			List<Actor> toAttack1 = Framework.map.GetActorsAt((int)owner.GetPosition().x, (int)owner.GetPosition().y);
			List<Actor> toAttack = new List<Actor>();
			// Keeps only actors whose faction differs from the owner's; if several remain, only
			// the first in list order is attacked, and if none remain nothing happens.
			for (int i = 0; i < toAttack1.Count; i++)
			{
				if (toAttack1[i].faction != owner.faction)
				{
					toAttack.Add(toAttack1[i]);
				}
			}

			if (toAttack.Count > 0)
			{
				Vector2 dest = (Vector2)info;
				Actor target = toAttack[0];
				Combat.Perform(owner, target, 1.0f, TELNODOR.attackType.Rune, TELNODOR.damageType.Magic);				
			}
		}
	}
}
