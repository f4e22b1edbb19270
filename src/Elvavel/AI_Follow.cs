using UnityEngine;

namespace Elvavel
{
	/// <summary>
	/// Simple AI class that moves towards the main actor once it is close enough and attacks it,
	/// and wanders around otherwise.
	/// </summary>
	[AddComponentMenu("Scripts/Elvavel/AI/AI_Follow")]
	public class AI_Follow : AI 
	{
		/// <summary>
		/// This override replaces the standard AI entirely: no aggro state, no evasion and no root
		/// handling.
		/// </summary>
		public override void OnUpdate ()
		{
			Actor a = Framework.MainActor;
			if (a == null) {
				this.owner.SetAction<Action_Idle> ();
			} else if (this.IsTargetNearby (this.owner, a, 8, false) == false) {
				// Only move if far away
				this.PerformRandomWalkBehaviour(25);
			} else {
				Path movementPath = PathFindSystem.FindPath(this.owner, a, false, false, false);
				// A path distance of 1 or less means adjacent, so it attacks instead of moving.
				if (movementPath.GetDistance () > 1) {
					Vector2 nextMovementPoint = movementPath.GetNextPoint ();
					this.owner.SetAction<Action_MoveTo>(nextMovementPoint);
				} else if (this.owner.CanPerform<Action_MeleeAttack>(a.GetPosition())) {
					this.owner.SetAction<Action_MeleeAttack>(a.GetPosition());
				} else {
					this.owner.SetAction<Action_Idle>();
				}
			}
		}
	}
}
