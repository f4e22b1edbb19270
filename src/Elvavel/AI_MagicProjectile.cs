using UnityEngine;
using System.Collections.Generic;

namespace Elvavel
{
	/// <summary>
	/// Simple AI class that only applys to projectiles and deletes them when they reach their destination.
	/// </summary>
	[AddComponentMenu("Scripts/Elvavel/AI/AI_MagicProjectile")]
	public class AI_MagicProjectile : AI 
	{
		public Vector2 destination;

		public override void OnUpdate()
		{
			// The path is recomputed every turn from the current tile to the fixed destination.
			Path movementPath = PathFindSystem.FindPath(this.owner.GetPosition(), this.destination, true, true, true);
			List<Actor> targets = Framework.map.GetActorsAt ((int)owner.GetPosition ().x, (int)owner.GetPosition ().y);
			// The current tile is checked for hostiles before moving, so a projectile spawned on
			// or arriving at an enemy hits it. Only the first hostile is hit, and the projectile
			// is destroyed.
			for (int i=0; i<targets.Count; i++){
				if (!(targets[i].CompareActorFaction(owner))) {
						// This is a ranged magic hit.
						Combat.Perform(owner, targets[i], 1, TELNODOR.attackType.Ranged, TELNODOR.damageType.Magic);
						owner.SetAction<Action_Idle>();
						Framework.DestroyMapObject(owner.GetMapObject(), null);
						return;
				}
			}
			// Distance 0 means the destination tile was reached without a hit, and the projectile
			// vanishes.
			if (movementPath.GetDistance () == 0) {
				// Reached destination
				this.owner.SetAction<Action_Idle>();
				Framework.DestroyMapObject(this.owner.GetMapObject(), null);
			} else {
				Vector2 nextMovementPoint = movementPath.GetNextPoint();
				// The projectile is destroyed as soon as its next step is not walkable, rather
				// than rerouting.
				if (Framework.map.IsNodeWalkable((int) nextMovementPoint.x, (int) nextMovementPoint.y, true, false, false, true)) {
					this.owner.SetAction<Action_MoveTo>(nextMovementPoint);
				} else {
					this.owner.SetAction<Action_Idle>();
					Framework.DestroyMapObject(this.owner.GetMapObject(), null);
				}
			}
		}

		#region << Methods >>
		/// <summary>
		/// Serialize this AIPacket.
		/// </summary>
		/// <returns>Returns a string that was serialized.</returns>
		public override string Serialize (Framework.LoadStyle loadStyle)
		{
			string serialization = string.Empty;
			
			// The destination is stored as whole tile coordinates. (4,7) gives "4 7 |".
			serialization += string.Empty + (int) this.destination.x + " " + (int) this.destination.y + " |";
			
			return serialization;
		}
		
		/// <summary>
		/// Deserilalize the specified loadStyle and fileLine.
		/// </summary>
		/// <param name="loadStyle">Load style.</param>
		/// <param name="fileLine">File line.</param>
		public override void Deserialize(Framework.LoadStyle loadStyle, string fileLine)
		{
			base.Deserialize (loadStyle, fileLine);

			// Only the first two space-separated values are read. "4 7 |" yields 4 and 7, and the
			// trailing separator is ignored.
			string [] values = fileLine.Split (' ');
			this.destination.x = int.Parse (values [0]);
			this.destination.y = int.Parse (values [1]);
		}
		#endregion
	}
}
