/*
 * Uses the same adjacency and hostile-faction check as the contact actions, but on success calls
 * the owner's PunchIt with the target tile.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Elvavel
{
    [AddComponentMenu("Scripts/Elvavel/Actions/Action_ReadInfo")]
    public class Action_ReadInfo : Action
	{
		public Action_ReadInfo()
		{	
		}
		
		public override bool CanPerform(object info)
		{
			// info must be a boxed Vector2 tile position; any other type makes the cast throw.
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
			Vector2 dest = (Vector2)info; owner.PunchIt(dest); 
		}
	}
}
