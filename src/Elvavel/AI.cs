/*
 * Drives one NPC's decisions each game tick. Zone-effect actors apply an effect to every actor of
 * another faction standing on their own tile. All other actors run a two-state passive/aggressive
 * machine that chooses one queued action on the owning Actor. Awake must cache the owner before
 * OnUpdate is called. The fields isRoot, rootCounter and earthGrab are public so that other AI
 * instances, such as an ice storm zone, can pin this actor in place. Serialize and Deserialize are
 * empty hooks for subclasses to override.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Elvavel
{
	/// <summary>
	/// Simple AI class that only applys to NPCs. Use this as a base for all AI.
	/// </summary>
	[AddComponentMenu("Scripts/Elvavel/AI/AI")]
	public class AI : MonoBehaviour
	{
		#region << Fields >>
		// AI State
		protected State state;

		// Movement
		public Movement movement;

		// AI
		[Tooltip("This actor will never become aggressive.")]
		public bool isPacifist;

		/// <summary>
		/// A value of 0 or less turns off proximity aggro. While aggressive, the same value is also
		/// the path distance beyond which the target is dropped.
		/// </summary>
		[Tooltip("Once an unfriendly actor is this distance or closer from this actor, this actor will begin being aggressive.")]
		public int aggroDistance;

		/// <summary>
		/// A value of 0 or less turns off fleeing. When it is enabled, fleeing takes priority over
		/// wandering and attacking.
		/// </summary>
		[Tooltip("Once an unfriendly actor is this distance away or closer from this actor, this actor will start moving away from it.")]
		public int evadeDistance;
		
		/// <summary>
		/// Read only in AggressiveBehaviour. While true, that method skips movement and attacks and
		/// counts rootCounter down instead.
		/// </summary>
		public bool isRoot;
		/// <summary>
		/// An ice storm sets this to 1. Tick one sees 1 and keeps the root, then decrements to 0.
		/// Tick two sees 0, releases the root and leaves -1. Any unrooted aggressive tick resets it
		/// to 0.
		/// </summary>
		public int rootCounter = 0;
		/// <summary>
		/// The centre of the Earth Grab damage range, spread by plus or minus 2. It is cleared when
		/// the root ends.
		/// </summary>
		public int earthGrab = 0;
		/// <summary>
		/// An Earth Grab is spawned on each rooted tick that finds this false. It is set false
		/// after every such check and set true when the root ends.
		/// </summary>
		private bool firstGrab;
		// AI events
		public OnPassive onPassive;
		public OnAggressive onAggressive;
		public OnPassiveBehaviour onPassiveBehaviour;
		public OnAggressiveBehaviour onAggressiveBehaviour;

		// Other
		public Actor target;
		/// <summary>
		/// Cached in Awake. Every method dereferences it without a null check, so the GameObject
		/// needs an Actor component.
		/// </summary>
		protected Actor owner;
		#endregion

		#region << Nested types >>
		public enum State
		{
			Passive,
			Aggressive,
		}

		public enum Movement
		{
			Idle,
			Wander,
		}

		/// <summary>
		/// A null OnAggressiveBehaviour or OnPassiveBehaviour falls back to the built-in behaviour.
		/// A null OnAggressive or OnPassive is simply not raised.
		/// </summary>
		public delegate void OnAggressive();
		public delegate void OnAggressiveBehaviour();
		public delegate void OnPassive();
		public delegate void OnPassiveBehaviour();
		#endregion
		
		#region << Methods >>
		void Awake()
		{
			// Runs before the first OnUpdate, so owner is already set when any behaviour method
			// runs.
			this.owner = this.GetComponent<Actor>();
		}

		/// <summary>
		/// Called when this AI is updated.
		/// </summary>
		public virtual void OnUpdate()
		{
			// Subclasses override this and may bypass the standard logic entirely.
			this.PerformStandardAI();
		}

		// The default AI
		public void PerformStandardAI () {
			if (owner.actorType == TELNODOR.ActorType.ZoneEffect) {
				// Only actors on the zone's exact tile count, using truncated coordinates. The
				// faction filter below removes the zone itself and its allies.
				List<Actor> actorGone = Framework.map.GetActorsAt ((int)owner.GetPosition ().x, (int)owner.GetPosition ().y);
				List<Actor> ziele = new List<Actor> ();
				for (int i=0; i<actorGone.Count; i++) {
					if (actorGone [i].faction != owner.faction) {
						ziele.Add (actorGone [i]);
					}
				}
				if (ziele.Count>0) {
					switch (owner.MobType) {
					case TELNODOR.typeMob.FogZone:
						for (int i=0; i<ziele.Count; i++) {
							// A Buff of zero means the victim is not yet debuffed, so standing in
							// the fog does not stack the penalty. For example, a zone attack of 5
							// gives SetBuff(-5) and floating text "-5".
							if (ziele [i].statistics.attackSkill.Buff==0) {
								Vector2 position = ziele[i].GetPosition ();
								ziele[i].statistics.attackSkill.SetBuff(-owner.statistics.attackSkill.Current);

								GameObject damagetext = GameData.Instance.MyEffect [27];
								damagetext = GameObject.Instantiate(damagetext, new Vector3( (int) position.x, (int) position.y, 1), Quaternion.EulerRotation (new Vector3(0, 0, 0)));
								damagetext.GetComponentInChildren<ChangeText> ().NewText ("-" + (int) owner.statistics.attackSkill.Current);
								AudioController.Play("DeBuff");
							}
						}
					break;

					case TELNODOR.typeMob.PoisonZone:	
						for (int i=0; i<ziele.Count; i++) {
							Actor ziel = ziele[i];
							Vector2 position = ziele [i].GetPosition ();
							// Each victim gets its own spell actor on its tile, carrying the
							// zone's faction and element. Damage is magicDamage plus or minus 2,
							// so 10 gives a range of 8 to 12, with a 100 chance.
							Actor acid = Framework.CreateMapObject<Actor> (MapObject.ObjectType.Actor, "Actor_Spells", (int) position.x, (int) position.y, null);
							acid.faction = owner.faction;
							acid.GetComponent<AI_Spells>().destination = position;
							acid.statistics.poisonDamage.Set (owner.statistics.magicDamage.Current - 2, owner.statistics.magicDamage.Current + 2);
							acid.statistics.poisonChance.Set (100, 100);
							acid.Name = "Poison Cloud";
							acid.AttackElement = owner.AttackElement;
							if ((acid.CanPerform<Action_RuneContact> (position)) & (ziel != null)) { 
								acid.SetAction<Action_RuneContact> (position);
								// The action runs immediately rather than waiting for the spell
								// actor's own turn.
								acid.PerformAction();
							}
						}
					break;

					case TELNODOR.typeMob.FireZone:
						for (int i=0; i<ziele.Count; i++) {
							Actor ziel = ziele[i];
							Vector2 position = ziele [i].GetPosition ();
							Actor fire = Framework.CreateMapObject<Actor> (MapObject.ObjectType.Actor, "Actor_Spells", (int) position.x, (int) position.y, null);
							fire.faction = owner.faction;
							fire.GetComponent<AI_Spells>().destination = position;
							fire.statistics.magicDamage.Set (owner.statistics.magicDamage.Current - 2, owner.statistics.magicDamage.Current + 2);
							fire.statistics.magicChance.Set (100, 100);
							fire.Name = "Fire Wall";
							fire.MobType=TELNODOR.typeMob.FireZone;
							fire.AttackElement = owner.AttackElement;
							// Unlike the other zones, fire skips the CanPerform check. It also
							// tags the spawned actor as a FireZone.
							if (ziel != null) {
								fire.SetAction<Action_RuneContact> (position);
								fire.PerformAction();
							} 
						}
					break;

					case TELNODOR.typeMob.VoidZone:
						for (int i=0; i<ziele.Count; i++) {
							Actor ziel = ziele[i];
							Vector2 position = ziele [i].GetPosition ();
							Actor dark = Framework.CreateMapObject<Actor> (MapObject.ObjectType.Actor, "Actor_Spells", (int) position.x, (int) position.y, null);
							dark.faction = owner.faction;
							dark.GetComponent<AI_Spells>().destination = position;
							dark.statistics.magicDamage.Set (owner.statistics.magicDamage.Current - 2, owner.statistics.magicDamage.Current + 2);
							dark.statistics.magicChance.Set (100, 100);
							dark.Name = "Dark Cloud";
							dark.AttackElement = owner.AttackElement;
							if ((dark.CanPerform<Action_RuneContact> (position)) & (ziel != null)) { 
								dark.SetAction<Action_RuneContact> (position);
								dark.PerformAction();
							}
						}
					break;

					case TELNODOR.typeMob.IceStormZone:
						for (int i=0; i<ziele.Count; i++) {
							Actor ziel = ziele[i];
							Vector2 position = ziele [i].GetPosition ();
							Actor ices = Framework.CreateMapObject<Actor> (MapObject.ObjectType.Actor, "Actor_Spells", (int) position.x, (int) position.y, null);
							ices.faction = owner.faction;
							ices.GetComponent<AI_Spells>().destination = position;
							ices.statistics.magicDamage.Set (owner.statistics.magicDamage.Current - 2, owner.statistics.magicDamage.Current + 2);
							ices.statistics.magicChance.Set (100, 100);
							ices.Name = "Ice Storm";
							ices.AttackElement = owner.AttackElement;
							if ((ices.CanPerform<Action_RuneContact> (position)) & (ziel != null)) { 
								ices.SetAction<Action_RuneContact> (position);
								ices.PerformAction();
							}
							// Assumes every victim carries an AI component. The root takes effect
							// only when that AI is in the aggressive state, and with a counter of
							// 1 it lasts two ticks.
							ziele[i].GetComponent<AI>().rootCounter =1;
							ziele[i].GetComponent<AI>().isRoot=true;
							GameObject dahwohl = (GameObject)Resources.Load("Prefabs/Effects/Ice_Root");
							GameObject.Instantiate(dahwohl, new Vector3( (int) position.x, (int) position.y, 0), Quaternion.identity);
						}
					break;
					}
				}
				// The zone itself never moves; it idles after every tick, whether or not it found
				// targets.
				owner.SetAction<Action_Idle> ();
			} else {
				if (this.state == State.Passive) {
					// If a trigger makes the actor aggressive here, the aggressive checks below
					// still run in this same tick.
					this.CheckNormalTriggers ();
				}
				if (this.state == State.Passive) {
					if (this.onPassiveBehaviour == null) {
						this.PassiveBehaviour ();
					} else {
						this.onPassiveBehaviour ();
					}
					return;
				} else if (this.state == State.Aggressive) {
					// This can drop the actor back to Passive; it then idles for this tick instead
					// of wandering.
					this.CheckAggresiveTriggers ();
				}
				if (this.state == State.Passive) {
					this.owner.SetAction<Action_Idle> ();
				} else if (this.state == State.Aggressive) {
					if (this.onAggressiveBehaviour == null) {
						this.AggressiveBehaviour ();
					} else {
						this.onAggressiveBehaviour ();
					}
				}
			}
		}

		private void CheckNormalTriggers()
		{
			// Peaceful mobs never aggro
			if (this.isPacifist)
				return;
			// Check of target comes close
			if (this.aggroDistance > 0) {
				// BadGuys look for GoodGuys, and every other faction looks for BadGuys.
				List<Actor> actorList = Framework.map.GetActorsWithinCircle ((int)this.owner.GetPosition ().x, (int)this.owner.GetPosition ().y, this.aggroDistance, owner.faction == Actor.Faction.BadGuys ? Actor.Faction.GoodGuys : Actor.Faction.BadGuys);
				for (int i = 0; i < actorList.Count; i++) {
					if ((this.IsTargetNearby (this.owner, actorList [i], this.aggroDistance, true)) & (actorList [i].actorType != TELNODOR.ActorType.ZoneEffect)) {
						// A main actor in peace mode is ignored, but the loop still breaks, so no
						// other candidate is considered this tick.
						if (actorList [i].isTheMainActor & Main.ActiveHeroStats.Peace) {
						} 
						else {
							this.SetToAggressive (actorList [i]);
						}
						break;
					}
				}
			}
		}

		private void CheckAggresiveTriggers()
		{
			if (owner.actorType == TELNODOR.ActorType.ZoneEffect) {
				return;
			}
			// With aggroDistance 0, the target is dropped unless the path distance is 0. This
			// applies even to a target set through OnAttacked.
			if ((this.target == null) || this.IsTargetNearby(this.owner, this.target, this.aggroDistance, true) == false)
			{
				this.SetToPassive();
			}
		}

		private void PassiveBehaviour()
		{
			// Need to flea from nearly target?
			if (this.evadeDistance > 0 && this.EvasionBehaviour())
			{
				return;
			}
			if (this.movement == Movement.Idle)
			{
				this.owner.SetAction<Action_Idle>();
			} else if (this.movement == Movement.Wander) {
				// Random wandering
				this.PerformRandomWalkBehaviour (25);
			}
		}

		/// <summary>
		/// Priority order: flee, face the target, cast a spell, spring a trap, step closer, melee,
		/// then idle. Each choice returns as soon as an action is set.
		/// </summary>
		private void AggressiveBehaviour()
		{
			// Attack target
			if (isRoot == false) {
				this.rootCounter=0;
				if (this.evadeDistance > 0 && this.EvasionBehaviour()) {
					return;
				}
				Path movementPath = PathFindSystem.FindPath(this.owner, this.target, false, true, false);
				// The sign of localScale.x flips the sprite toward the target.
				if (this.target.transform.position.x > this.owner.transform.position.x) {
					this.owner.Child.transform.localScale = new Vector3(1, 1, 1);
				} else {
					this.owner.Child.transform.localScale = new Vector3(-1, 1, 1);
				}
				if (((this.owner.MobType == TELNODOR.typeMob.Magical) | (this.owner.MobType == TELNODOR.typeMob.Dragon)) && !(this.target.isTheMainActor & Main.ActiveHeroStats.Peace)) {
					// With integer bounds this yields 0 to 99. Because the test uses <=, a
					// magicChance of 30 succeeds on 31 of 100 rolls, and 100 or more always
					// succeeds. Spells are cast only at a distance greater than 2.
					float chanceRoll = UnityEngine.Random.Range (0, 100);
					if ((chanceRoll <= this.owner.statistics.magicChance.Current) & 
					    (Utilities.GetDistanceBetweenActors (this.owner, this.target) > 2) &
					    (this.target.isActive) && (this.owner.CanPerform<Action_MobSpell> (this.target.GetPosition ()))) {
					this.owner.SetAction<Action_MobSpell> (this.target.GetPosition ());
						return;
					}
				} 
				if ((this.owner.MobType == TELNODOR.typeMob.Trap) 
				    && (this.owner.CanPerform<Action_GoTrap>(this.target.GetPosition()))) {
					this.owner.SetAction<Action_GoTrap>(this.target.GetPosition());
				return;
				}
				// Force walls and trap objects never step. A main actor in peace mode is not
				// approached, and the code falls through to the melee check.
				if (movementPath.GetDistance () > 1 & this.owner.actorType != TELNODOR.ActorType.ForceWall & this.owner.GetMapObject().objectsubType != MapObject.ObjectSubType.Trap) {
					if (this.target.isTheMainActor & Main.ActiveHeroStats.Peace) {
						
					} else {
						Vector2 step = movementPath.GetNextPoint ();
						this.owner.SetAction<Action_MoveTo> (step);
						return;
					}
				}
				if (this.owner.MobType != TELNODOR.typeMob.Trap && this.target.isActive && this.owner.CanPerform<Action_MeleeAttack>(this.target.GetPosition()))
				{
					this.owner.SetAction<Action_MeleeAttack>(this.target.GetPosition());
					
					return;
				}
				this.owner.SetAction<Action_Idle>();
			} else {
				// Rooted branch: no movement or attack, only the optional Earth Grab and the
				// countdown.
				if (earthGrab > 0) {
					if (firstGrab == false) {
						Vector2 position = this.owner.GetPosition ();
						Actor earth = Framework.CreateMapObject<Actor> (MapObject.ObjectType.Actor, "Actor_Spells", (int) position.x, (int) position.y, null);
						// The grab is always GoodGuys and is placed on this rooted actor's own
						// tile.
						earth.faction = Actor.Faction.GoodGuys;
						earth.GetComponent<AI_Spells>().destination = position;
						earth.statistics.magicDamage.Set (this.earthGrab - 2 , this.earthGrab + 2);
						earth.statistics.magicChance.Set (100, 100);
						earth.Name = "Earth Grab";

						GameObject dahwohl = (GameObject)Resources.Load("Prefabs/Effects/Earth_Grab");
						GameObject.Instantiate(dahwohl, new Vector3((int)this.owner.GetPosition().x, (int)this.owner.GetPosition().y, 0), Quaternion.identity);

						earth.AttackElement = TELNODOR.attackElement.Earth;
						if ((earth.CanPerform<Action_RuneContact> (position))) { 
							earth.SetAction<Action_RuneContact> (position);
							earth.PerformAction();
						}
					}
					this.firstGrab=false;
				}
				if (rootCounter<=0) {
					isRoot = false;
					earthGrab = 0;
					firstGrab = true;
				}
				rootCounter-=1;
				this.owner.SetAction<Action_Idle> ();
			}
		}
		
		private bool EvasionBehaviour()
		{
			// Flees from the first actor the circle query returns, not necessarily the nearest
			// one.
			List<Actor> actorList = Framework.map.GetActorsWithinCircle ((int)this.owner.GetPosition ().x, (int)this.owner.GetPosition ().y, this.evadeDistance, owner.faction == Actor.Faction.BadGuys ? Actor.Faction.GoodGuys : Actor.Faction.BadGuys);
			if (actorList.Count == 0) {
				return false;
			}
			Vector2 oppositeDirection = (owner.GetPosition () - actorList [0].GetPosition ());
			oppositeDirection.Normalize ();
			if (this.owner.GetPosition().x > actorList [0].GetPosition().x) {
							this.owner.Child.transform.localScale = new Vector3(-1, 1, 1);
						} else {
							this.owner.Child.transform.localScale = new Vector3(1, 1, 1);
						}
			// The rounded unit vector picks one neighbouring tile. A threat offset of (3,4)
			// normalizes to (0.6,0.8) and becomes a step of (1,1).
			int offsetX = (int)Mathf.Round (oppositeDirection.x);
			int offsetY = (int)Mathf.Round (oppositeDirection.y);
			Vector2 desintation = this.owner.GetPosition () + new Vector2 (offsetX, offsetY);
			if (this.owner.CanPerform<Action_MoveTo> (desintation) & this.owner.actorType != TELNODOR.ActorType.ForceWall & this.owner.GetMapObject().objectsubType != MapObject.ObjectSubType.Trap) {
				this.owner.SetAction<Action_MoveTo> (desintation);
				return true;
			}
			this.owner.SetAction<Action_Idle> ();
			// Returns true even when blocked, so the caller still stops and the actor idles rather
			// than attacking.
			return true;
		}

		public void OnAttacked(Actor attacker)
		{
			// Performs no pacifist or faction check, so any attacker becomes the target.
			SetToAggressive(attacker);
		}
		
		public void SetToAggressive(Actor target)
		{
			this.target = target;
			// onAggressive is raised only on the passive-to-aggressive transition. Retargeting
			// while already aggressive does not raise it.
			if (this.state == State.Passive && this.onAggressive != null) {
								this.onAggressive ();
			}
			this.state = State.Aggressive;
		}

		public void SetToPassive()
		{
			this.target = null;
			// onPassive is raised only when leaving the aggressive state.
			if (this.state == State.Aggressive && this.onPassive != null) {
								this.onPassive ();
			}
			this.state = State.Passive;
		}

		protected bool IsTargetNearby(Actor actor, Actor target, int thresholdDistance, bool usePathFind)
		{
			if (usePathFind)
			{
				// Path distance respects obstacles. The straight-line branch is used when
				// usePathFind is false, as AI_Follow does.
				Path path = PathFindSystem.FindPath(actor, target, false, false, false);
				return path.GetDistance () <= thresholdDistance;
			}
			return Utilities.GetDistanceBetweenActors(actor, target) <= thresholdDistance;
		}
		
		protected void PerformRandomWalkBehaviour(int chanceToRemainIdle = 25) {
			// Both operands are always evaluated. Force walls always idle, and a value of 25 idles
			// on 25 of the 100 possible rolls.
			if (UnityEngine.Random.Range(0, 100) < chanceToRemainIdle | this.owner.actorType == TELNODOR.ActorType.ForceWall) {
				this.owner.SetAction<Action_Idle>();
				return;
			} 
			Vector2 position = this.owner.GetPosition();
			// Integer bounds give 0 to 3, one per direction. A blocked direction is not retried;
			// the actor idles instead.
			int randomDirection = UnityEngine.Random.Range(0, 4);
			switch (randomDirection)
			{
			case 0:
				if (this.owner.CanPerform<Action_MoveTo>(position + Vector2.up))
				{
					this.owner.SetAction<Action_MoveTo>(position + Vector2.up);
					return;
				}
				break;
			case 1:
				if (this.owner.CanPerform<Action_MoveTo>(position + Vector2.down))
				{
					this.owner.SetAction<Action_MoveTo>(position + Vector2.down);
					return;
				}
				break;
			case 2:
				if (this.owner.CanPerform<Action_MoveTo>(position + Vector2.left))
				{
					this.owner.SetAction<Action_MoveTo>(position + Vector2.left);
					this.owner.Child.transform.localScale = new Vector3(1, 1, 1);
					return;
				}
				break;
			case 3:
				if (this.owner.CanPerform<Action_MoveTo>(position + Vector2.right))
				{
					this.owner.SetAction<Action_MoveTo>(position + Vector2.right);
					this.owner.Child.transform.localScale = new Vector3(-1, 1, 1);
					return;
				}
				break;
			}
			this.owner.SetAction<Action_Idle>();
		}

		/// <summary>
		/// Serialize this AIPacket.
		/// </summary>
		/// <returns>Returns a string that was serialized.</returns>
		public virtual string Serialize (Framework.LoadStyle loadStyle)
		{
			// The base class writes only a field separator. AI_MagicProjectile replaces this with
			// its destination followed by the separator.
			string serialization = " | ";
			
			return serialization;
		}
		
		/// <summary>
		/// Deserilalize the specified loadStyle and fileLine.
		/// </summary>
		/// <param name="loadStyle">Load style.</param>
		/// <param name="fileLine">File line.</param>
		public virtual void Deserialize(Framework.LoadStyle loadStyle, string fileLine)
		{
		}
		
		#endregion
	}
}
