/*
 * Lets an actor strike a hostile actor on a neighbouring tile as a ranged attack through Combat.
 */
using UnityEngine;

namespace Elvavel
{

    [AddComponentMenu("Scripts/Elvavel/Actions/Action_RangedContact")]
    public class Action_RangedContact : Action
	{
		public Action_RangedContact()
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
					// A distance under 1.5 admits all eight neighbouring tiles, since a diagonal
					// is about 1.41, and excludes tiles two steps away.
					if (Vector2.Distance(owner.GetPosition(),target.GetPosition()) < 1.5f)
						return base.CanPerform(info);
				}
			}

			return false;	
		}

		public override void Perform(object info)
		{
			base.Perform(info);
			Vector2 dest = (Vector2)info;
			
			Actor target = Framework.map.GetActorAt((int)dest.x, (int)dest.y);
			// The target is looked up again at dest, so Perform relies on CanPerform having passed
			// for the same tile.
			Combat.Perform(owner, target, 1.0f, TELNODOR.attackType.Ranged);
		}
	}
}
