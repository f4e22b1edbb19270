/*
 * Casts the active rune's spell at a chosen tile for the owning actor. CanPerform takes a Vector2
 * target and accepts it only if it lies in the owner's range and is not the owner's own tile.
 * Perform then switches on Main.myActiveRune.Name and builds a pattern of target tiles. It passes
 * each tile to a helper that spawns a hit actor, a cloud, a trap or a minion, replaces an enemy,
 * or knocks a target back. The helpers read shared fields that Perform sets before any helper
 * runs: PlaceDeco, NameEffect, isPoison and isDeath. The pattern code overwrites dest and
 * direction at every step, and the delayed Multi_Shot hits read dest when they fire.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Elvavel
{
	[AddComponentMenu("Scripts/Elvavel/Actions/Action_Spells")]
	public class Action_Spells : Action
	{
		float speed = 1.0f;
		/// <summary>
		/// Rounded unit step used by Fire_Pillar, Tsunami, Tornado and GoAttackPillar. Each of
		/// these overwrites it before use, and GoRejectThis declares its own unrounded local of the
		/// same name instead.
		/// </summary>
		Vector2 direction = Vector2.zero;

		/// <summary>
		/// Scratch tile that each pattern step overwrites. GoAttackThis2 also reads it when its
		/// delayed Invoke fires, so it must still hold the Multi_Shot target at that moment.
		/// </summary>
		Vector2 dest;
		/// <summary>
		/// Last actor spawned by GoReincarnateThis, GoFogThis, GoVoidThis or GoAttackThis.
		/// GoRaiseThis uses a local of the same name and leaves this field untouched.
		/// </summary>
		Actor mySpell;
		/// <summary>
		/// Prefab name under Prefabs/Effects that the helpers load when PlaceDeco is set. Perform
		/// does not reset it, so every case that turns PlaceDeco on also assigns it.
		/// </summary>
		string NameEffect;
		GameObject myEffect;
		/// <summary>
		/// When true, each helper call also spawns the NameEffect prefab on its tile. A 3x3 pattern
		/// therefore places nine effect instances.
		/// </summary>
		bool PlaceDeco;
		/// <summary>
		/// Read by GoAttackThis (adds poison stats), GoVoidThis (poison cloud instead of void) and
		/// GoTrapThis (poison stats on the trap).
		/// </summary>
		bool isPoison;
		/// <summary>
		/// Makes GoAttackThis give the hit actor a curse chance of 100 and a curse power.
		/// </summary>
		bool isDeath;

		/// <summary>
		/// Side-lane start and target tiles for the three parallel lanes of Tsunami and Tornado.
		/// </summary>
		Vector2 posi2, posi3, attack2, attack3;
		
		GameObject ico;
		
		public Action_Spells () {
		}
		
		/// <summary>
		/// The (Vector2) unboxing throws if info holds any other type. Targets outside the points
		/// returned by GetPointsAround2 for the owner's range are refused, and so is the owner's
		/// own tile. Only then do the base class checks decide.
		/// </summary>
		public override bool CanPerform(System.Object info)
		{
			Vector2 position = (Vector2)info;

			List<Vector2> range2D = Framework.GetPointsAround2(owner.GetPosition(), range, true, false, false, true);
			
			if(position == owner.GetPosition())
				return false;
			
			if(range2D.Contains(position))
				return base.CanPerform(info);
			else
				return false;
		}

		/// <summary>
		/// True when the tile is inside the map. The (int) casts truncate toward zero before the
		/// bounds query.
		/// </summary>
		bool TestThis(Vector2 dest) 
		{
			bool test = false;
			
			if (!Framework.map.IsPositionOutOfBound((int)dest.x, (int)dest.y)) 
				test = true;

			return test;
		}

		/// <summary>
		/// base.Perform runs before any spell work. Directional spells measure from
		/// Main.ActiveHero's position, not from owner's.
		/// </summary>
		public override void Perform(System.Object info)
		{
			base.Perform(info);

			Vector2 position = (Vector2)info;
			Vector2 posHero = Main.ActiveHero.GetPosition();

			// The three flags are cleared on every cast so that no setting carries over from the
			// previous spell. Cases that need them set them again below.
			PlaceDeco = false;
			isPoison = false;
			isDeath = false;

			switch (Main.myActiveRune.Name) 
			{
			// 3x3 blast. The eight neighbours are visited counterclockwise starting east, and each
			// is hit only if TestThis finds it on the map. The centre is hit last without that
			// check.
			case TELNODOR.SpellNames.Dragon_Fire:

				PlaceDeco = true;
				NameEffect = "Dragon_Fire";

				dest = new Vector2(position.x + 1, position.y);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x + 1, position.y + 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x, position.y + 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x - 1, position.y + 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x - 1, position.y);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x - 1, position.y - 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x, position.y - 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x + 1, position.y - 1);
				if (TestThis(dest)) GoAttackThis(dest);

				GoAttackThis (position);

				break;

			// Hits the target and then pushes whatever stands there up to 3 tiles further from the
			// hero.
			case TELNODOR.SpellNames.Wind_Arrow:

				PlaceDeco = false;

				GoAttackThis (position);
				GoRejectThis (position, posHero, 3);

				break;

			case TELNODOR.SpellNames.Poison_Bolt:

				PlaceDeco = false;
				// With isPoison set, GoAttackThis adds poison damage and a poison chance of 100 to
				// the single hit.
				isPoison = true;

				GoAttackThis (position);

				break;

			// Three hits on the same tile: one now and two more 0.2 s and 0.4 s later. Invoke
			// finds GoAttackThis2 by its string name, so renaming that method stops the delayed
			// hits without any compile error.
			case TELNODOR.SpellNames.Multi_Shot:

				PlaceDeco = false;
				isPoison = false;

				GoAttackThis (position);
				dest = position;
				Invoke ("GoAttackThis2", 0.2f);
				Invoke ("GoAttackThis2", 0.4f);

				break;
				
			// 3x3 of GoFogThis tiles. GoFogThis chooses an ice storm or plain fog from the owner's
			// element, not from the spell.
			case TELNODOR.SpellNames.Fog_Of_War:

				PlaceDeco = true;
				NameEffect = "Fog_of_War";
				
				dest = new Vector2(position.x + 1, position.y);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x + 1, position.y + 1);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x, position.y + 1);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x - 1, position.y + 1);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x - 1, position.y);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x - 1, position.y - 1);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x, position.y - 1);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x + 1, position.y - 1);
				if (TestThis(dest)) GoFogThis(dest);
				
				GoFogThis (position);

				break;
								
			// isPoison is false here, so every GoVoidThis call spawns Actor_Void with magic damage
			// rather than poison.
			case TELNODOR.SpellNames.Underworld_Spores:
				
				PlaceDeco = true;
				NameEffect = "Underworld_Spores";
				
				dest = new Vector2(position.x + 1, position.y);
				if (TestThis(dest)) GoVoidThis(dest);
				dest = new Vector2(position.x + 1, position.y + 1);
				if (TestThis(dest)) GoVoidThis(dest);
				dest = new Vector2(position.x, position.y + 1);
				if (TestThis(dest)) GoVoidThis(dest);
				dest = new Vector2(position.x - 1, position.y + 1);
				if (TestThis(dest)) GoVoidThis(dest);
				dest = new Vector2(position.x - 1, position.y);
				if (TestThis(dest)) GoVoidThis(dest);
				dest = new Vector2(position.x - 1, position.y - 1);
				if (TestThis(dest)) GoVoidThis(dest);
				dest = new Vector2(position.x, position.y - 1);
				if (TestThis(dest)) GoVoidThis(dest);
				dest = new Vector2(position.x + 1, position.y - 1);
				if (TestThis(dest)) GoVoidThis(dest);
				
				GoVoidThis (position);
				
				break;

			case TELNODOR.SpellNames.Raise_Dead:

				// PlaceDeco stays false from the reset, so GoRaiseThis draws its own effect
				// instead.
				GoRaiseThis (position);

				break;

			// Same 3x3 order as Dragon_Fire. isDeath adds curse stats to each of the nine hits.
			case TELNODOR.SpellNames.Bring_Death:
				
				PlaceDeco = true;
				isDeath = true;
				
				NameEffect = "Bring_Death";
				
				dest = new Vector2(position.x + 1, position.y);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x + 1, position.y + 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x, position.y + 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x - 1, position.y + 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x - 1, position.y);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x - 1, position.y - 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x, position.y - 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x + 1, position.y - 1);
				if (TestThis(dest)) GoAttackThis(dest);
				
				GoAttackThis (position);
				
				break;

			case TELNODOR.SpellNames.Reincarnate:

				// Changes the target only if it is an enemy other than a Dragon. Otherwise nothing
				// happens.
				GoReincarnateThis (position);

				break;

			// Same 3x3 hit pattern as Dragon_Fire, with its own effect.
			case TELNODOR.SpellNames.Call_Lightning:

				PlaceDeco = true;
				NameEffect = "Call_Lightning";
				
				dest = new Vector2(position.x + 1, position.y);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x + 1, position.y + 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x, position.y + 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x - 1, position.y + 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x - 1, position.y);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x - 1, position.y - 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x, position.y - 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x + 1, position.y - 1);
				if (TestThis(dest)) GoAttackThis(dest);
				
				GoAttackThis (position);

				break;

			case TELNODOR.SpellNames.Fire_Pillar:

				PlaceDeco = true;
				NameEffect = "Fire_Pillar";
				
				// The unit direction is snapped to one of eight directions, as for Tsunami, so
				// each step lands on a new tile. For a hero at (0,0) aiming at (3,1), the
				// direction is about (0.95,0.32), which rounds to (1,0); step 1 gives (4,1).
				direction = position - posHero;
				direction.Normalize ();
				direction = new Vector2 (Mathf.RoundToInt (direction.x), Mathf.RoundToInt (direction.y));

				dest = position + (1 * direction);
				// The cast truncates the stepped tile, and each of the four steps past the target
				// is bounds-checked. The target itself is hit last without a check, so the pillar
				// covers up to five tiles.
				dest = new Vector2((int)dest.x, (int)dest.y);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = position + (2 * direction);
				dest = new Vector2((int)dest.x, (int)dest.y);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = position + (3 * direction);
				dest = new Vector2((int)dest.x, (int)dest.y);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = position + (4 * direction);
				dest = new Vector2((int)dest.x, (int)dest.y);
				if (TestThis(dest)) GoAttackThis(dest);
				
				GoAttackThis (position);
				
				break;

			case TELNODOR.SpellNames.Fire_Ball:

				PlaceDeco = true;
				// Single-tile hit that reuses the Dragon_Fire effect prefab.
				NameEffect = "Dragon_Fire";

				GoAttackThis (position);

				break;

			case TELNODOR.SpellNames.Meteor_Sworm:

				PlaceDeco = true;
				// The ring of eight neighbours is followed by an outer ring, so the cast covers 21
				// tiles including the centre.
				NameEffect = "Meteor_Sworm";

				/* Niveau 1 */
				dest = new Vector2(position.x + 1, position.y);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x + 1, position.y + 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x, position.y + 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x - 1, position.y + 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x - 1, position.y);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x - 1, position.y - 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x, position.y - 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x + 1, position.y - 1);
				if (TestThis(dest)) GoAttackThis(dest);

				/* Niveau 2 */
				dest = new Vector2(position.x + 2, position.y + 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x + 2, position.y);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x + 2, position.y - 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x - 2, position.y + 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x - 2, position.y);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x - 2, position.y - 1);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x + 1, position.y - 2);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x, position.y - 2);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x - 1, position.y - 2);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x + 1, position.y + 2);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x, position.y + 2);
				if (TestThis(dest)) GoAttackThis(dest);
				dest = new Vector2(position.x - 1, position.y + 2);
				if (TestThis(dest)) GoAttackThis(dest);

				GoAttackThis (position);

				break;

			case TELNODOR.SpellNames.Tsunami:
				
				PlaceDeco = true;
				NameEffect = "Tsunami";
				
				posi2 = posHero + Vector2.left;
				posi3 = posHero + Vector2.right;

				attack2 = position + Vector2.left;
				attack3 = position + Vector2.right;
				
				// Rounding snaps the heading to one of eight steps. For example, a hero at (0,0)
				// aiming at (3,3) gives about (0.71,0.71), which rounds to (1,1).
				direction = position - posHero;
				direction.Normalize ();
				direction = new Vector2 (Mathf.RoundToInt (direction.x), Mathf.RoundToInt (direction.y));

				// The side lanes are offset perpendicular to the heading. With a hero at (0,0) and
				// a target at (0,4), the heading is up, so the lanes start at (-1,0) and (1,0) and
				// aim at (-1,4) and (1,4).
				if (direction == Vector2.left || direction == Vector2.right)
				{
					posi2 = posHero + Vector2.up;
					posi3 = posHero + Vector2.down;

					attack2 = position + Vector2.up;
					attack3 = position + Vector2.down;
				} 
				else if (direction == Vector2.up || direction == Vector2.down) 
				{
					posi2 = posHero + Vector2.left;
					posi3 = posHero + Vector2.right;
					
					attack2 = position + Vector2.left;
					attack3 = position + Vector2.right;
				} 
				else if (direction == Vector2.left + Vector2.up || direction == Vector2.right + Vector2.down) 
				{
					posi2 = posHero + Vector2.left + Vector2.down;
					posi3 = posHero + Vector2.right + Vector2.up;
					
					attack2 = position + Vector2.left + Vector2.down;
					attack3 = position + Vector2.right + Vector2.up;
				} 
				else 
				{
					posi2 = posHero + Vector2.left + Vector2.up;
					posi3 = posHero + Vector2.right + Vector2.down;

					attack2 = position + Vector2.left + Vector2.up;
					attack3 = position + Vector2.right + Vector2.down;
				}

				// Each lane hits five tiles past its target plus the target itself.
				GoAttackPillar(posHero, position);
				GoAttackPillar(posi2, attack2);
				GoAttackPillar(posi3, attack3);

				break;

			// Same 21-tile layout as Meteor_Sworm, but every tile gets a GoFogThis cloud instead
			// of a hit.
			case TELNODOR.SpellNames.Ice_Storm:
				
				PlaceDeco = true;
				NameEffect = "Ice_Storm";
				
				dest = new Vector2(position.x + 1, position.y);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x + 1, position.y + 1);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x, position.y + 1);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x - 1, position.y + 1);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x - 1, position.y);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x - 1, position.y - 1);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x, position.y - 1);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x + 1, position.y - 1);
				if (TestThis(dest)) GoFogThis(dest);
				
				dest = new Vector2(position.x + 2, position.y + 1);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x + 2, position.y);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x + 2, position.y - 1);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x - 2, position.y + 1);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x - 2, position.y);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x - 2, position.y - 1);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x + 1, position.y - 2);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x, position.y - 2);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x - 1, position.y - 2);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x + 1, position.y + 2);
				if (TestThis(dest)) GoFogThis (dest);
				dest = new Vector2(position.x, position.y + 2);
				if (TestThis(dest)) GoFogThis(dest);
				dest = new Vector2(position.x - 1, position.y + 2);
				if (TestThis(dest)) GoFogThis(dest);
				
				GoFogThis(position);
				
				break;
				
			// Lane layout identical to Tsunami. Only the effect prefab differs.
			case TELNODOR.SpellNames.Tornado:
				
				PlaceDeco = true;
				NameEffect = "Tornado";
				
				posi2 = posHero + Vector2.left;
				posi3 = posHero + Vector2.right;
				
				attack2 = position + Vector2.left;
				attack3 = position + Vector2.right;
				
				direction = position - posHero;
				direction.Normalize ();
				direction = new Vector2 (Mathf.RoundToInt (direction.x), Mathf.RoundToInt (direction.y));
				
				if (direction == Vector2.left || direction == Vector2.right)
				{
					posi2 = posHero + Vector2.up;
					posi3 = posHero + Vector2.down;
					
					attack2 = position + Vector2.up;
					attack3 = position + Vector2.down;
				} 
				else if (direction == Vector2.up || direction == Vector2.down) 
				{
					posi2 = posHero + Vector2.left;
					posi3 = posHero + Vector2.right;
					
					attack2 = position + Vector2.left;
					attack3 = position + Vector2.right;
				} 
				else if (direction == Vector2.left + Vector2.up || direction == Vector2.right + Vector2.down) 
				{
					posi2 = posHero + Vector2.left + Vector2.down;
					posi3 = posHero + Vector2.right + Vector2.up;
					
					attack2 = position + Vector2.left + Vector2.down;
					attack3 = position + Vector2.right + Vector2.up;
				} 
				else 
				{
					posi2 = posHero + Vector2.left + Vector2.up;
					posi3 = posHero + Vector2.right + Vector2.down;
					
					attack2 = position + Vector2.left + Vector2.up;
					attack3 = position + Vector2.right + Vector2.down;
				}
				
				GoAttackPillar(posHero, position);
				GoAttackPillar(posi2, attack2);
				GoAttackPillar(posi3, attack3);
				
				break;

			case TELNODOR.SpellNames.Earth_Grab:
				
				PlaceDeco = true;
				NameEffect = "Earth_Grab";
				
				// Single-tile hit with the Earth_Grab effect.
				GoAttackThis (position);
				
				break;

			case TELNODOR.SpellNames.Air_Impact:

				PlaceDeco = false;

				GoAttackThis (position);
				// Like Wind_Arrow, but the push reaches up to 5 tiles.
				GoRejectThis (position, posHero, 5);

				break;

			// isPoison makes every GoVoidThis call spawn Actor_Poison with poison stats, in the
			// 3x3 layout.
			case TELNODOR.SpellNames.Poison_Burst:
				
				PlaceDeco = true;
				isPoison = true;
				
				NameEffect = "Poison_Burst";
				
				dest = new Vector2(position.x + 1, position.y);
				if (TestThis(dest)) GoVoidThis(dest);
				dest = new Vector2(position.x + 1, position.y + 1);
				if (TestThis(dest)) GoVoidThis(dest);
				dest = new Vector2(position.x, position.y + 1);
				if (TestThis(dest)) GoVoidThis(dest);
				dest = new Vector2(position.x - 1, position.y + 1);
				if (TestThis(dest)) GoVoidThis(dest);
				dest = new Vector2(position.x - 1, position.y);
				if (TestThis(dest)) GoVoidThis(dest);
				dest = new Vector2(position.x - 1, position.y - 1);
				if (TestThis(dest)) GoVoidThis(dest);
				dest = new Vector2(position.x, position.y - 1);
				if (TestThis(dest)) GoVoidThis(dest);
				dest = new Vector2(position.x + 1, position.y - 1);
				if (TestThis(dest)) GoVoidThis(dest);
				
				GoVoidThis (position);
				
				break;

			// 3x3 traps with no effect prefab. isPoison gives each trap poison damage equal to the
			// rune's Power.
			case TELNODOR.SpellNames.Poison_Trap:
				
				PlaceDeco = false;
				isPoison = true;
				
				dest = new Vector2(position.x + 1, position.y);
				if (TestThis(dest)) GoTrapThis(dest);
				dest = new Vector2(position.x + 1, position.y + 1);
				if (TestThis(dest)) GoTrapThis(dest);
				dest = new Vector2(position.x, position.y + 1);
				if (TestThis(dest)) GoTrapThis(dest);
				dest = new Vector2(position.x - 1, position.y + 1);
				if (TestThis(dest)) GoTrapThis(dest);
				dest = new Vector2(position.x - 1, position.y);
				if (TestThis(dest)) GoTrapThis(dest);
				dest = new Vector2(position.x - 1, position.y - 1);
				if (TestThis(dest)) GoTrapThis(dest);
				dest = new Vector2(position.x, position.y - 1);
				if (TestThis(dest)) GoTrapThis(dest);
				dest = new Vector2(position.x + 1, position.y - 1);
				if (TestThis(dest)) GoTrapThis(dest);
				
				GoTrapThis (position);
				
				break;

			default:

				// Any spell not named above falls back to one plain hit with no effect.
				PlaceDeco = false;

				GoAttackThis (position);

				break;
			}

			// Runs right after the switch, so it comes before the Multi_Shot delayed hits fire.
			ELVAVEL_UI.instance.ResetMagicCompass ();
		}

		/// <summary>
		/// Parameterless so that Invoke can call it by name. It hits whatever tile the dest field
		/// holds when it fires.
		/// </summary>
		void GoAttackThis2()
		{
			GoAttackThis (dest);
		}

		/// <summary>
		/// The parameter shadows the dest field. An empty tile, a non-enemy or a Dragon leaves the
		/// map unchanged.
		/// </summary>
		void GoReincarnateThis(Vector2 dest)
		{
			Actor actor = Framework.map.GetActorAt ((int)dest.x, (int)dest.y);

			if (actor != null && actor.faction == Actor.Faction.BadGuys && actor.MobType != TELNODOR.typeMob.Dragon) 
			{
				// The old actor is taken off the map and its GameObject destroyed before the
				// Zone1-Rat is created on the same tile. The new actor's faction is not set here.
				Framework.map.RemoveMapObject(actor.GetMapObject());
				
				GameObject.Destroy(actor.gameObject);
				
				mySpell = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Zone1-Rat", (int)dest.x, (int)dest.y);

				AudioController.Play ("Reincarnate");
			}
		}

		/// <summary>
		/// Fires a lane from posi through positionToAttack and on for five more tiles. For example,
		/// posi (-1,0) and target (-1,4) give heading (0,1), so it hits (-1,5) to (-1,9) and then
		/// (-1,4). Unlike Fire_Pillar, the target is bounds-checked too. It overwrites the
		/// direction and dest fields.
		/// </summary>
		void GoAttackPillar(Vector2 posi, Vector2 positionToAttack)
		{
			direction = positionToAttack - posi;
			direction.Normalize ();
			direction = new Vector2 (Mathf.RoundToInt (direction.x), Mathf.RoundToInt (direction.y));
			
			dest = positionToAttack + (1 * direction);
			dest = new Vector2((int)dest.x, (int)dest.y);
			if (TestThis(dest)) GoAttackThis(dest);
			dest = positionToAttack + (2 * direction);
			dest = new Vector2((int)dest.x, (int)dest.y);
			if (TestThis(dest)) GoAttackThis(dest);
			dest = positionToAttack + (3 * direction);
			dest = new Vector2((int)dest.x, (int)dest.y);
			if (TestThis(dest)) GoAttackThis(dest);
			dest = positionToAttack + (4 * direction);
			dest = new Vector2((int)dest.x, (int)dest.y);
			if (TestThis(dest)) GoAttackThis(dest);
			dest = positionToAttack + (5 * direction);
			dest = new Vector2((int)dest.x, (int)dest.y);
			if (TestThis(dest)) GoAttackThis(dest);
			
			if (TestThis(positionToAttack)) GoAttackThis (positionToAttack);
		}

		/// <summary>
		/// Summons a friendly undead on the tile. The local mySpell shadows the field, and the Map
		/// is looked up from the scene.
		/// </summary>
		void GoRaiseThis(Vector2 dest)
		{
			Vector2 posEnemy = dest;
			
			Actor mySpell = null;
			
			Map map = (Map)FindObjectOfType(typeof(Map));
			
			// Zone1
			if ((int)Main.ActiveHeroStats.Rune1 <= 0) 
			{
				mySpell = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Zone1-Undead1", Mathf.RoundToInt(posEnemy.x), Mathf.RoundToInt(posEnemy.y), map);
				mySpell.LifeSpan = Main.ActiveHero.experienceSystem.level * 2 + (int)Main.ActiveHeroStats.Rune1*4;
			}
			else if ((int)Main.ActiveHeroStats.Rune1 <= 1) 
			{
				mySpell = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Zone1-Undead2", Mathf.RoundToInt(posEnemy.x), Mathf.RoundToInt(posEnemy.y), map);
				mySpell.LifeSpan = Main.ActiveHero.experienceSystem.level * 2 + (int)Main.ActiveHeroStats.Rune1*4;
			}
			else if ((int)Main.ActiveHeroStats.Rune1 <= 2) 
			{
				mySpell = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Zone1-Undead3", Mathf.RoundToInt(posEnemy.x), Mathf.RoundToInt(posEnemy.y), map);
				mySpell.LifeSpan = Main.ActiveHero.experienceSystem.level * 2 + (int)Main.ActiveHeroStats.Rune1*4;
			}
			
			//Zone2
			else if ((int)Main.ActiveHeroStats.Rune1 <= 3) 
			{
				mySpell = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Zone2-Undead1", Mathf.RoundToInt(posEnemy.x), Mathf.RoundToInt(posEnemy.y), map);
				mySpell.LifeSpan = Main.ActiveHero.experienceSystem.level * 2 + (int)Main.ActiveHeroStats.Rune1*4;
			}
			else if ((int)Main.ActiveHeroStats.Rune1 <= 4) 
			{
				mySpell = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Zone2-Undead2", Mathf.RoundToInt(posEnemy.x), Mathf.RoundToInt(posEnemy.y), map);
				mySpell.LifeSpan = Main.ActiveHero.experienceSystem.level * 2 + (int)Main.ActiveHeroStats.Rune1*4;
			}
			else if ((int)Main.ActiveHeroStats.Rune1 <= 5) 
			{
				mySpell = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Zone2-Undead3", Mathf.RoundToInt(posEnemy.x), Mathf.RoundToInt(posEnemy.y), map);
				mySpell.LifeSpan = Main.ActiveHero.experienceSystem.level * 2 + (int)Main.ActiveHeroStats.Rune1*4;
			}
			
			//Zone3
			else if ((int)Main.ActiveHeroStats.Rune1 <= 6) 
			{
				mySpell = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Zone3-Undead1", Mathf.RoundToInt(posEnemy.x), Mathf.RoundToInt(posEnemy.y), map);
				mySpell.LifeSpan = Main.ActiveHero.experienceSystem.level * 2 + (int)Main.ActiveHeroStats.Rune1*4;
			}
			else if ((int)Main.ActiveHeroStats.Rune1 <= 7) 
			{
				mySpell = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Zone3-Undead2", Mathf.RoundToInt(posEnemy.x), Mathf.RoundToInt(posEnemy.y), map);
				mySpell.LifeSpan = Main.ActiveHero.experienceSystem.level * 2 + (int)Main.ActiveHeroStats.Rune1*4;

			}
			else if ((int)Main.ActiveHeroStats.Rune1 <= 8) 
			{
				mySpell = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Zone3-Undead3", Mathf.RoundToInt(posEnemy.x), Mathf.RoundToInt(posEnemy.y), map);
				mySpell.LifeSpan = Main.ActiveHero.experienceSystem.level * 2 + (int)Main.ActiveHeroStats.Rune1*4;
			}
			
			//Zone4
			else if ((int)Main.ActiveHeroStats.Rune1 <= 9) 
			{
				mySpell = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Zone4-Undead1", Mathf.RoundToInt(posEnemy.x), Mathf.RoundToInt(posEnemy.y), map);
				mySpell.LifeSpan = Main.ActiveHero.experienceSystem.level * 2 + (int)Main.ActiveHeroStats.Rune1*4;
			}
			else if ((int)Main.ActiveHeroStats.Rune1 > 9)
			{
				mySpell = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Zone4-Undead2", Mathf.RoundToInt(posEnemy.x), Mathf.RoundToInt(posEnemy.y), map);
				mySpell.LifeSpan = Main.ActiveHero.experienceSystem.level * 2 + (int)Main.ActiveHeroStats.Rune1*4;
			}
			
			// Health and defense become twice their Max for both current and max values. Attack
			// doubles its current and max values separately.
			mySpell.statistics.health.Set ((mySpell.statistics.health.Max * 2), (mySpell.statistics.health.Max * 2));
			mySpell.statistics.defense.Set ((mySpell.statistics.defense.Max * 2), (mySpell.statistics.defense.Max * 2));
			mySpell.statistics.attack.Set ((mySpell.statistics.attack.Current * 2), (mySpell.statistics.attack.Max * 2));
			
			mySpell.faction = Actor.Faction.GoodGuys;
			// The minion switches to the GoodGuys side, and its AI uses an aggro distance of 20.
			mySpell.GetComponent<AI>().aggroDistance = 20;
			
			ELVAVEL_UI.instance.messageBox.AddEntry (Main.TSprite ["magic"] + "<color=yellow> Your " + mySpell.Name + " minion have raised.<color=white>");
			
			//Decoration
			GameObject magicEffect = GameData.Instance.MyEffect [11 + (int)Main.ActiveHero.AttackElement];
			magicEffect = Instantiate(magicEffect, new Vector3(mySpell.transform.position.x, mySpell.transform.position.y, 0.0f), Quaternion.identity) as GameObject;
			
			// A second compass reset 2 s later, on top of the immediate one at the end of Perform.
			ELVAVEL_UI.instance.Invoke ("ResetMagicCompass", 2.0f);			
		}
		
		/// <summary>
		/// A Water owner spawns Actor_IceStorm with magic chance 2 × Power and fixed damage Power;
		/// for example, Power 6 gives chance 12 and damage 6–6. Any other element spawns Actor_Fog,
		/// and this method sets no damage stats on it.
		/// </summary>
		void GoFogThis(Vector2 dest)
		{
			if (owner.AttackElement == TELNODOR.attackElement.Water) 
			{
				mySpell = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Actor_IceStorm", (int)dest.x, (int)dest.y);
				
				mySpell.statistics.magicChance.Set ((Main.myActiveRune.Power * 2), (Main.myActiveRune.Power * 2));
				mySpell.statistics.magicDamage.Set (Main.myActiveRune.Power, (Main.myActiveRune.Power));
			}
			else 
			{
				mySpell = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Actor_Fog", (int)dest.x, (int)dest.y);
			}
			
			// Both kinds share the owner's faction and element, the rune's name, and the rune's
			// Duration as lifespan. They then sit in Action_Idle.
			mySpell.faction = owner.faction;
			mySpell.Name = string.Empty + Main.myActiveRune.Name;
			mySpell.AttackElement = owner.AttackElement;
			mySpell.LifeSpan = Main.myActiveRune.Duration;
			
			mySpell.SetAction<Action_Idle>();
			mySpell.PerformAction();
			
			//Decoration
			if (PlaceDeco) 
			{
				myEffect = Resources.Load<GameObject>("Prefabs/Effects/" + NameEffect);				
				Instantiate(myEffect, new Vector3((int)dest.x, (int)dest.y, 0.0f), Quaternion.identity);
			}
		}
		
		/// <summary>
		/// isPoison chooses between Actor_Void, with a magic chance and damage, and Actor_Poison,
		/// with a poison chance and damage. Both use 2 × Power for the chance and Power for the
		/// damage.
		/// </summary>
		void GoVoidThis(Vector2 dest)
		{
			if (!isPoison) 
			{
				mySpell = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Actor_Void", (int)dest.x, (int)dest.y);
				
				mySpell.faction = owner.faction;
				mySpell.Name = string.Empty + Main.myActiveRune.Name;
				
				mySpell.statistics.magicChance.Set ((Main.myActiveRune.Power * 2), (Main.myActiveRune.Power * 2));
				mySpell.statistics.magicDamage.Set (Main.myActiveRune.Power, (Main.myActiveRune.Power));
			}
			else
			{
				mySpell = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Actor_Poison", (int)dest.x, (int)dest.y);
				
				mySpell.faction = owner.faction;
				mySpell.Name = string.Empty + Main.myActiveRune.Name;
				
				mySpell.statistics.poisonChance.Set ((Main.myActiveRune.Power * 2), (Main.myActiveRune.Power * 2));
				mySpell.statistics.poisonDamage.Set (Main.myActiveRune.Power, (Main.myActiveRune.Power));
			}
			
			mySpell.AttackElement = owner.AttackElement;
			mySpell.LifeSpan = Main.myActiveRune.Duration;
			
			mySpell.SetAction<Action_Idle>();
			mySpell.PerformAction();
			
			//Decoration
			if (PlaceDeco) 
			{
				myEffect = Resources.Load<GameObject>("Prefabs/Effects/" + NameEffect);				
				Instantiate(myEffect, new Vector3((int)dest.x, (int)dest.y, 0.0f), Quaternion.identity);
			}
		}
		
		/// <summary>
		/// If the tile's miscellaneous object can shudder, it shudders and no hit actor is created,
		/// though the effect is still placed. The node lookup does no bounds check of its own, so
		/// callers test neighbour tiles first.
		/// </summary>
		void GoAttackThis(Vector2 dest)
		{
			bool noSprout = false;
			
			MapObject sprout = Framework.map.GetNodeAt((int)dest.x, (int)dest.y).miscellaneous;
			
			if (sprout != null && sprout.CanShudder) 
			{
				sprout.Shudder();
				
				noSprout = true;
			}
			
			if (!noSprout) 
			{
				mySpell = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Actor_Spells", (int)dest.x, (int)dest.y);
				
				mySpell.faction = owner.faction;
				
				mySpell.GetComponent<AI_Spells>().destination = dest;
				
				// Damage spreads ±2 around the rune's Power, for example 8 to 12 at Power 10. The
				// chance is fixed at 100.
				mySpell.statistics.magicDamage.Set (Main.myActiveRune.Power - 2, Main.myActiveRune.Power + 2);
				mySpell.statistics.magicChance.Set (100, 100);
				mySpell.Name = string.Empty + Main.myActiveRune.Name;

				// Poison damage is the ±2 range divided by 10 with integer division, plus the
				// hero's level in the rune slot this rune belongs to. For example, Power 10 with
				// Rune1 level 3 gives 0+3 to 1+3, that is 3 to 4.
				if (isPoison)
				{
					if (Main.myActiveRune.Type == TELNODOR.Skills.Rune1)
						mySpell.statistics.poisonDamage.Set ((Main.myActiveRune.Power - 2) / 10 + (int)Main.ActiveHeroStats.Rune1, (Main.myActiveRune.Power + 2) / 10 + (int)Main.ActiveHeroStats.Rune1);
					else if (Main.myActiveRune.Type == TELNODOR.Skills.Rune2)
						mySpell.statistics.poisonDamage.Set ((Main.myActiveRune.Power - 2) / 10 + (int)Main.ActiveHeroStats.Rune2, (Main.myActiveRune.Power + 2) / 10 + (int)Main.ActiveHeroStats.Rune2);
					else if (Main.myActiveRune.Type == TELNODOR.Skills.Rune3)
						mySpell.statistics.poisonDamage.Set ((Main.myActiveRune.Power - 2) / 10 + (int)Main.ActiveHeroStats.Rune3, (Main.myActiveRune.Power + 2) / 10 + (int)Main.ActiveHeroStats.Rune3);
					else if (Main.myActiveRune.Type == TELNODOR.Skills.Rune4)
						mySpell.statistics.poisonDamage.Set ((Main.myActiveRune.Power - 2) / 10 + (int)Main.ActiveHeroStats.Rune4, (Main.myActiveRune.Power + 2) / 10 + (int)Main.ActiveHeroStats.Rune4);

					mySpell.statistics.poisonChance.Set (100, 100);
				}
				
				// Curse power is 50 plus the hero's level in the rune's slot, so Rune2 level 4
				// gives 54.
				if (isDeath) 
				{
					mySpell.statistics.curseChance.Set (100, 100);

					if (Main.myActiveRune.Type == TELNODOR.Skills.Rune1)
						mySpell.statistics.cursePower.Set (50 + (int)Main.ActiveHeroStats.Rune1, 50 + (int)Main.ActiveHeroStats.Rune1);
					else if (Main.myActiveRune.Type == TELNODOR.Skills.Rune2)
						mySpell.statistics.cursePower.Set (50 + (int)Main.ActiveHeroStats.Rune2, 50 + (int)Main.ActiveHeroStats.Rune2);
					else if (Main.myActiveRune.Type == TELNODOR.Skills.Rune3)
						mySpell.statistics.cursePower.Set (50 + (int)Main.ActiveHeroStats.Rune3, 50 + (int)Main.ActiveHeroStats.Rune3);
					else if (Main.myActiveRune.Type == TELNODOR.Skills.Rune4)
						mySpell.statistics.cursePower.Set (50 + (int)Main.ActiveHeroStats.Rune4, 50 + (int)Main.ActiveHeroStats.Rune4);
				}
				
				mySpell.AttackElement = owner.AttackElement;
				
				// The hit actor acts only if Action_RuneContact accepts the tile. Otherwise it
				// stays spawned with its stats set but takes no action.
				if (mySpell.CanPerform<Action_RuneContact>(dest)) 
				{
					mySpell.SetAction<Action_RuneContact>(dest);
					mySpell.PerformAction();
				}
			}

			//Place Decoration Effect
			if (PlaceDeco) 
			{
				myEffect = Resources.Load<GameObject>("Prefabs/Effects/" + NameEffect);				
				Instantiate(myEffect, new Vector3((int)dest.x, (int)dest.y, 0.0f), Quaternion.identity);
			}
		}
		
		/// <summary>
		/// Uses RoundToInt for the placement and (int) truncation for the effect, which can differ
		/// on fractional tiles. A trap is created even when isPoison is false, just without poison
		/// stats.
		/// </summary>
		void GoTrapThis(Vector2 dest)
		{			
			Map map = (Map) FindObjectOfType(typeof(Map));
			
			Actor trap = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Actor_PoisonTrap", Mathf.RoundToInt(dest.x), Mathf.RoundToInt(dest.y), map);

			if(isPoison)
			{
				trap.statistics.poisonDamage.Set(Main.myActiveRune.Power, Main.myActiveRune.Power);
				trap.statistics.poisonChance.Set(100, 100);
			}
			
			trap.SetAction<Action_Idle>();
			trap.PerformAction();
			
			//Decoration
			if (PlaceDeco) 
			{
				myEffect = Resources.Load<GameObject>("Prefabs/Effects/" + NameEffect);				
				Instantiate(myEffect, new Vector3((int)dest.x, (int)dest.y, 0.0f), Quaternion.identity);
			}			
		}
		
		/// <summary>
		/// Pushes the actor on posAttack away from posStart along an unrounded normalized step.
		/// Fractional spots are truncated when the map is queried.
		/// </summary>
		void GoRejectThis(Vector2 posAttack, Vector2 posStart, int distance)
		{
			Vector2 nextSpot;
			Vector2 newPosit = Vector2.zero;
			
			Vector2 direction = posAttack - posStart;
			direction.Normalize ();
			
			nextSpot = posAttack + direction;
			
			bool agitatedRejectAttack = false;
			
			// When a spot is solid or out of bounds, nextSpot stops advancing and the later
			// iterations recheck that same spot. The push therefore ends at the last free tile
			// before the first blocker. For example, from (0,0) to (2,0) with distance 3 and (4,0)
			// solid, the target lands on (3,0).
			for (int i = 0; i < distance; i++) 
			{
				if (!Framework.map.IsPositionOutOfBound ((int)nextSpot.x, (int)nextSpot.y) && !Framework.map.GetNodeAt ((int)nextSpot.x, (int)nextSpot.y).geometry.isSolid) 
				{
					newPosit = nextSpot;
					
					nextSpot += direction;
					
					agitatedRejectAttack = true;
				}
			}
			
			Actor target = Framework.map.GetActorAt ((int)posAttack.x, (int)posAttack.y);
			
			// Any actor found is rooted for a counter of 3, even if no free tile let it move. An
			// empty tile does nothing.
			if (target != null) 
			{
				target.GetComponent<AI>().isRoot = true;
				target.GetComponent<AI>().rootCounter = 3;
				
				if (agitatedRejectAttack) 
				{
					Framework.map.MoveActorTo(target, (int)newPosit.x, (int)newPosit.y);
				}
			}
		}
	}
}
