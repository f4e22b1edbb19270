/*
 * Fires the hero's current ranged ammunition at a tile within range. Perform stores the target in
 * positionToAttack and calls GoAttackThis, and calls it again 0.2 seconds later through Invoke
 * when ElvenSpeed is set. GoAttackThis makes a breakable object on the tile shudder if one can;
 * otherwise it spawns an arrow missile on the tile, copies the hero's ranged statistics and
 * element onto it, and has it perform Action_RangedContact on any actor there. Each shot may then
 * leave an Arrow or Stone item on the tile.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Elvavel 
{
    [AddComponentMenu ("Scripts/Elvavel/Actions/Action_Shoot_Arrow")]
	public class Action_Shoot_Arrow : Action
	{
		/// <summary>
		/// Holds the target so the delayed GoAttackThis2, which Invoke calls without arguments, can
		/// reuse it; a second Perform before the delay ends replaces it.
		/// </summary>
		private Vector2 positionToAttack;
		/// <summary>
		/// Percent chance, on a 0 to 100 scale, that a spent Arrow or Stone is left on the target
		/// tile.
		/// </summary>
		public float dropChance = 30.0f;
	
		public Action_Shoot_Arrow() {}
			
		//Returns true if actor can attack the target node
		public override bool CanPerform(object info)	
		{
			Vector2 dest = (Vector2)info;
			// Tiles in range come from GetPointsAround2; the owner's own tile is refused even if
			// that list contains it.
			List<Vector2> nodes = Framework.GetPointsAround2(owner.GetPosition(), range, true, true, true, true);

			if (dest == owner.GetPosition())
				return false;
				
			if ( nodes.Contains(dest))
				return base.CanPerform(info);

			return false;	
		}
		
		public override void Perform(object info)
		{
			base.Perform(info);
			
			Vector2 dest = (Vector2)info;

			positionToAttack = dest;

			GoAttackThis(dest);

			if (Main.ActiveHeroStats.ElvenSpeed)
			{
				// Invoke finds the method by its name string, so renaming GoAttackThis2 silently
				// stops the second shot.
				Invoke("GoAttackThis2", 0.2f);
			}
		}

		private void GoAttackThis2()
		{
			GoAttackThis(positionToAttack);
		}

		private void GoAttackThis(Vector2 dest)
		{
			float rand;

			//===========================
			//Breakable object in the way
			//===========================
			MapObject breakableObject = Framework.map.GetNodeAt((int)dest.x, (int)dest.y).miscellaneous;
			bool foundSth = false;

			if (breakableObject != null)
			{
				// A breakable object that can shudder takes the shot and no missile is created,
				// though the drop roll below still happens.
				if (breakableObject.CanShudder)
				{
					foundSth = true;
					breakableObject.Shudder();
				}
			}
			//============================
			if (!foundSth)
			{
				Actor target = Framework.map.GetActorAt((int)dest.x, (int)dest.y);
				
				Actor missile = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Actor_Missile_Arrow", (int)dest.x, (int)dest.y, Framework.map);
				
				// The element is set in order, with later settings winning: the owner's element if
				// not Basic, otherwise the ranged weapon's; PoisonArrow ammo then sets Poison, and
				// IceArrows sets Water.
				if (owner.AttackElement != TELNODOR.attackElement.Basic)
				{
					missile.AttackElement = owner.AttackElement;
				}
				else
				{
					missile.AttackElement = owner.inventory.ranged.AttackElement;
				}
				
				if (Main.lastRanged == "PoisonArrow")
				{
					if (Main.ActiveHero.inventory.ranged.myAmmoItem != null)
					{
						// Ammo poison values are set first so that the totals below add the hero's
						// poison stats on top of them.
						missile.statistics.poisonChance.Set(Main.ActiveHero.inventory.ranged.myAmmoItem.statistics.poisonChance.Current, Main.ActiveHero.inventory.ranged.myAmmoItem.statistics.poisonChance.Max);
						missile.statistics.poisonDamage.Set(Main.ActiveHero.inventory.ranged.myAmmoItem.statistics.poisonDamage.Current, Main.ActiveHero.inventory.ranged.myAmmoItem.statistics.poisonDamage.Max);
						missile.AttackElement = TELNODOR.attackElement.Poison;
					}
				}
				missile.faction = owner.faction;
				
				Statistics stat = Main.ActiveHero.GetTotalStatisticsDist();

				missile.GetComponent<AI_Spells>().destination = dest;
				
				missile.statistics.attack.Set(stat.attack.Current, stat.attack.Max);
				missile.statistics.magicChance.Set(stat.magicChance.Current, stat.magicChance.Max);
				missile.statistics.magicDamage.Set(stat.magicDamage.Current, stat.magicDamage.Max);
				missile.statistics.poisonChance.Set(stat.poisonChance.Current + missile.statistics.poisonChance.Current,
				                                    stat.poisonChance.Max + missile.statistics.poisonChance.Max);
				missile.statistics.poisonDamage.Set(stat.poisonDamage.Current + missile.statistics.poisonDamage.Current,
				                                    stat.poisonDamage.Max + missile.statistics.poisonDamage.Max);
				missile.statistics.criticalChance.Set(stat.criticalChance.Current, stat.criticalChance.Max);
				missile.statistics.criticalDamage.Set(stat.criticalDamage.Current, stat.criticalDamage.Max);
				
				missile.statistics.energy.Set(1000, 1000);
				missile.Name = Main.lastRanged;

				if (Main.ActiveHeroStats.IceArrows > 0)
				{
					// Example: with Rune3 at 2, magic chance gains 50 + 10 = 60, and the IceArrows
					// value itself is added to magic damage.
					missile.statistics.magicChance.Set(stat.magicChance.Current + 50.0f + (int)Main.ActiveHeroStats.Rune3 * 5,
					                                   stat.magicChance.Max + 50.0f + (int)Main.ActiveHeroStats.Rune3 * 5);
					missile.statistics.magicDamage.Set(stat.magicDamage.Current + Main.ActiveHeroStats.IceArrows,
					                                   stat.magicDamage.Max + Main.ActiveHeroStats.IceArrows);
					missile.AttackElement = TELNODOR.attackElement.Water;
				}


				// The missile stands on dest, so the contact check runs from there; with no actor
				// on the tile it makes no attack.
				if (missile.CanPerform<Action_RangedContact>(dest) && target != null)
				{
					missile.SetAction<Action_RangedContact>(dest);
					missile.PerformAction();
				}

			}

			//item drop
			float chance = dropChance;
			// Only Arrow or Stone can drop: the base is dropChance, raised to 60 for an Archer
			// shooting Arrow or a Thief throwing Stone, and InfiniteArrow blocks any drop.
			if (Main.lastRanged != "Arrow" && Main.lastRanged != "Stone")
			{
				chance = 0;
			}
			if (Main.lastRanged == "Arrow" && Main.ActiveHeroStats.HeroClass ==  TELNODOR.typeClass.Archer)
			{
				chance = 60;
			}
			if (Main.lastRanged == "Stone" && Main.ActiveHeroStats.HeroClass ==  TELNODOR.typeClass.Thief)
			{
				chance = 60;
			}
			// With a chance of 0 no item ever drops, and with 60 an item drops on about 60 percent
			// of shots.
			rand = Random.Range(0.0f, 100.0f);
			if (rand < chance && !Main.ActiveHeroStats.InfiniteArrow)
			{
				Item missileArrow = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, Main.lastRanged,
				                                                      (int)dest.x, (int)dest.y);
			}
		}
	}

}
