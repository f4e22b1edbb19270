/*
 * Throws the owner's equipped thrown item at a tile. The target must be within range and must not
 * be the owner's own tile. If the tile holds an object that can shudder, the object shudders and
 * no projectile is spawned. Otherwise an "Actor_Thrown" actor is created at the target: a weapon
 * gets the hero's distance stats and strikes any actor there, and a potion gets magic damage
 * scaled by hero level. Each throw uses up the item unless InfiniteArrow is set, then refreshes
 * the inventory UI.
 */
using UnityEngine;

namespace Elvavel
{
	[AddComponentMenu("Scripts/Elvavel/Actions/Action_ThrowWeapon")]
	public class Action_ThrowWeapon : Action
	{
		/// <summary>
		/// Percent threshold compared with Random.Range(0, 100). Perform overwrites it with 80 or
		/// 90 for class-matched ammo, and the field keeps that value for later throws.
		/// </summary>
		public float dropChance = 50;

		public override bool CanPerform(System.Object info)
		{
			// info must be a boxed Vector2 tile position, or the unboxing cast throws.
			var target = (Vector2)info;

			var pointsAround = Framework.GetPointsAround2(owner.GetPosition(), this.range, true, true, true, true);

			// The owner's own tile is rejected even if it appears among the surrounding points.
			if (target == owner.GetPosition())
			{
				return false;
			}
			else if (pointsAround.Contains(target))
			{
				// The target is in range, so base rules decide the rest.
				return base.CanPerform(info);
			}
			
			return false;
		}

		public override void Perform(System.Object info)
		{
			base.Perform(info);

			var target = (Vector2)info;
			var targetActor = Framework.map.GetActorAt( (int)target.x, (int) target.y );
			var targetMisc = Framework.map.GetNodeAt( (int)target.x, (int) target.y).miscellaneous;

			var healthPotion = false;

			// Any name ending in "ion", such as "Health Potion", takes the potion branch below.
			if( Main.lastThrown.Substring(Main.lastThrown.Length - 3) == "ion" ){
				healthPotion = true;
			}

			var shudder = false;
			// A shuddering object absorbs the throw, so neither spawning branch below runs.
			if( targetMisc!= null && targetMisc.CanShudder){
				targetMisc.Shudder();
				shudder = true;
				if(Main.lastThrown == "Arrow" && Main.ActiveHeroStats.HeroClass == TELNODOR.typeClass.Archer)
					dropChance = 80;
				if(Main.lastThrown == "Stone" && Main.ActiveHeroStats.HeroClass == TELNODOR.typeClass.Thief)
					dropChance = 90;
				if(Main.lastThrown == "Stone"  || Main.lastThrown == "Arrow" ){
					// Example: dropChance 80 and a roll of 63.2 gives 63.2 < 80, so the item is
					// recreated on the target tile. With InfiniteArrow nothing is consumed, so
					// nothing drops.
					float val = UnityEngine.Random.Range (0f, 100f);
					if(val < dropChance && !Main.ActiveHeroStats.InfiniteArrow){
						Item temp = Framework.CreateMapObject<Item>( MapObject.ObjectType.Item, Main.lastThrown, (int)target.x, (int)target.y );
					}
				}
			}

			// Weapon throw: the spawned actor carries the hero's ranged stats and element.
			if( !shudder && !healthPotion ){

				var newActor = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Actor_Thrown", (int)target.x, (int)target.y);			
				newActor.faction = owner.faction;
				// Stats come from Main.ActiveHero, not from owner, even though faction comes from
				// owner.
				var tpStatistics = Main.ActiveHero.GetTotalStatisticsDist();
				newActor.GetComponent<AI_Spells>().destination = target;			


				newActor.statistics.attack.Set(tpStatistics.attack.Current, tpStatistics.attack.Max);
				newActor.statistics.magicChance.Set(tpStatistics.magicChance.Current, tpStatistics.magicChance.Max);
				newActor.statistics.magicDamage.Set(tpStatistics.magicDamage.Current, tpStatistics.magicDamage.Max);
				newActor.statistics.poisonChance.Set(tpStatistics.poisonChance.Current, tpStatistics.poisonChance.Max);
				newActor.statistics.poisonDamage.Set(tpStatistics.poisonDamage.Current, tpStatistics.poisonDamage.Max);
				newActor.statistics.criticalChance.Set(tpStatistics.criticalChance.Current, tpStatistics.criticalChance.Max);
				newActor.statistics.criticalDamage.Set(tpStatistics.criticalDamage.Current, tpStatistics.criticalDamage.Max);
				
				// A non-Basic element on the thrower takes precedence over the element of the
				// thrown item.
				if(owner.AttackElement != TELNODOR.attackElement.Basic )
					newActor.AttackElement = owner.AttackElement;
				else
					newActor.AttackElement = owner.inventory.thrown.AttackElement;

				newActor.Name = Main.lastThrown;

				// The ranged attack fires only when an actor occupies the target tile.
				if(newActor.CanPerform<Action_RangedContact>(newActor.GetPosition()) && targetActor != null){
					newActor.SetAction<Action_RangedContact>(target);
					newActor.PerformAction();
				}
				// This is the same drop roll as in the shudder case, keyed on the new actor's
				// name.
				if(newActor.Name == "Arrow" && Main.ActiveHeroStats.HeroClass == TELNODOR.typeClass.Archer)
					dropChance = 90;
				if(newActor.Name == "Stone" && Main.ActiveHeroStats.HeroClass == TELNODOR.typeClass.Thief)
					dropChance = 90;
				if(newActor.Name == "Stone"  || newActor.Name == "Arrow" ){
					float val = UnityEngine.Random.Range (0f, 100f);
					if(val < dropChance && !Main.ActiveHeroStats.InfiniteArrow){
						Item temp = Framework.CreateMapObject<Item>( MapObject.ObjectType.Item, newActor.Name, (int)target.x, (int)target.y );
						}

				}

			}else if( !shudder && healthPotion ){			
				// Potion throw: attack, defense and magic chance are zeroed, so magicDamage alone
				// carries the potion's amount.
				var newActor = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Actor_Thrown", (int)target.x, (int)target.y);			
				newActor.faction = owner.faction;
				newActor.GetComponent<AI_Spells>().destination = target;

				var value = 0;
				
				newActor.AttackElement = TELNODOR.attackElement.Magic;
				newActor.statistics.attack.Set(0f, 0);
				newActor.statistics.defense.Set(0f, 0);
				newActor.statistics.magicChance.Set(0f, 0);
				newActor.Name = Main.lastThrown;
				if(Main.lastThrown == "Health Potion" ){
					// Example: potion health 20 at hero level 4 gives 20 + 4*5 = 40.
					value =  (int)Main.ActiveHero.inventory.thrown.statistics.health.Current + (Main.ActiveHero.experienceSystem.level*5);
					newActor.statistics.magicDamage.Set(value, value);
				}else if(Main.lastThrown == "Poison Potion" ){
					// Integer division: level 5 adds 2.
					value =  (int)Main.ActiveHero.inventory.thrown.statistics.poisonDamage.Current + (Main.ActiveHero.experienceSystem.level/2);
					newActor.statistics.magicDamage.Set(value, value);
				}else if(Main.lastThrown == "Acid Potion" ){
					value =  (int)Main.ActiveHero.inventory.thrown.statistics.health.Current + (Main.ActiveHero.experienceSystem.level*3);
					newActor.statistics.magicDamage.Set(value, value);
				}else if(Main.lastThrown == "Mana Potion" ){
					value =  (int)Main.ActiveHero.inventory.thrown.statistics.mana.Current + (Main.ActiveHero.experienceSystem.level*5);
					newActor.statistics.magicDamage.Set(value, value);
				}else if(Main.lastThrown == "Weakness Potion" ){
					value =  (int)Main.ActiveHero.inventory.thrown.statistics.Strength.Current + (Main.ActiveHero.experienceSystem.level/2);
					newActor.statistics.magicDamage.Set(value, value);
				}else if(Main.lastThrown == "Strength Potion" ){
					value =  (int)Main.ActiveHero.inventory.thrown.statistics.Strength.Current + (Main.ActiveHero.experienceSystem.level/2);
					newActor.statistics.magicDamage.Set(value, value);
				}else if(Main.lastThrown == "Water Potion" ){
					value =  (Main.ActiveHero.experienceSystem.level*2);
					newActor.statistics.magicDamage.Set(value, value);
				}else if(Main.lastThrown == "Cure Potion" ){
					value =  (Main.ActiveHero.experienceSystem.level*5);
					newActor.statistics.magicDamage.Set(value, value);
				}
				
	
			}

			// InfiniteArrow leaves the thrown stack untouched.
			if(!Main.ActiveHeroStats.InfiniteArrow){
				owner.inventory.UseThrown(owner.inventory.thrown);
			}

			// Refreshed after consumption so the UI reflects the remaining stack.
			UIInventory.instance.CalcRangedThrown();
			UIInventory.instance.CheckExpiredThrown();

			ELVAVEL_UI.instance.UpdateUI();

		}
	}
}
