/*
 * Resolves one hit of an attacker on a defender and applies everything that follows from it.
 * Perform first drops calls where an actor is null or inactive, where the defender is immune to
 * projectiles, is a zone effect or is already dead. It then runs a fixed chain of branches that
 * can end the hit early: protection bubble, Mirror Image, Evil Eye, Turn Undead, evasion and a
 * failed hit roll. If the hit lands, damage is built from the attack range, status effects,
 * resistances, a critical roll, tiered armor reduction with soft caps and magic damage, and is
 * then shown, reflected, taken from health and, on a kill, turned into experience and death
 * events. The static bubblebreak flag keeps its value from one call to the next, while the other
 * static flags are cleared at the start of every call.
 */
using UnityEngine;

namespace Elvavel {
	public class Combat  {

		/// <summary>
		/// Perform never clears this at its start. It is set when the bubble or Mirror Image
		/// absorbs a hit, and while it is true the bubble branch is skipped. Only the death branch
		/// resets it, and only when the attacker is the main actor itself, so a kill made by the
		/// hero's projectile leaves it set.
		/// </summary>
		private static bool bubblebreak=false; //break the protection bubble on spell cast
		private static bool multishoot=false; //hit multiple target with ammo

		private static bool damageLeft=false;
		private static int showdamage=0;

		/// <summary>
		/// Instances hold no state. Perform and the helpers it uses are static, so callers use
		/// Combat.Perform directly.
		/// </summary>
		public Combat(){
		}

		//static function Mobs are attacking Actors
		public static void Perform(Actor attacker, Actor defender,
			float multiplier=1f, TELNODOR.attackType myAttackType=TELNODOR.attackType.Melee, TELNODOR.damageType myDamageType=TELNODOR.damageType.Classic   ) 
		{
			float hitBonus=0f;
			// These per-hit static flags are cleared on every call so that nothing leaks from the
			// previous hit. bubblebreak is not among them.
			multishoot=false;
			damageLeft=false;
			showdamage=0;
			// Set by any potion branch below. Near the end it hides the damage number of a potion
			// hit whose classic damage stayed at the 1-point floor.
			bool potionCollide = false;

			//security for superfast attack
			if (defender == null) {
				return;
			}
			if (attacker == null) {
				return;
			}
			// A spent projectile has isActive cleared at the end of its own hit, so this guard
			// stops it from striking a second time.
			if (defender.isActive==false || attacker.isActive==false) {
				return;
			}

			//Activate Mobs
			if(defender.isTheMainActor==false)
			{	
				// Any non-hero defender is made aggressive toward the active hero and stops
				// evading, even when the attacker is another mob. The AI component must be present
				// on every non-hero defender.
				defender.GetComponent<AI>().evadeDistance = 0;
				defender.GetComponent<AI>().SetToAggressive(Main.ActiveHero);
			}

			// Runs on every call that passes the guards, including hits between two mobs, and
			// keeps the hero in combat for six more units of the out-of-fight counter.
			Main.ActiveHeroStats.OutOfFight = 6; //always reset OutOfFight to 6

			//###################################################
			//Check immunity
			//###################################################
			if(attacker.actorType == TELNODOR.ActorType.Projectile && defender.immuneProjectiles == true)
			{
				// The hit ends before any stats are computed, so the projectile-removal block at
				// the end of Perform is not reached for this hit.
				ELVAVEL_UI.instance.messageBox.AddEntry(""  + defender.Name + "<color=red> Immune to projectiles.<color=white>");
				return;
			}

			
			//###################################################
			//Zoneffect
			//###################################################
			if (defender.actorType == TELNODOR.ActorType.ZoneEffect) {
				// Zone effects can be attacked but never take damage or react.
				return;
			}


			//###################################################
			//calculate all stats
			//###################################################
			Statistics AttackerStats = RecalculateStat(attacker);
			// The defender stats always come from the active hero, whoever is defending.
			// DefenderStats is read only by the Turn Undead curse below.
			Statistics DefenderStats = RecalculateStat(Main.ActiveHero);

			// A defender already at minimum health ends the call here. This keeps the death block
			// below from granting experience and loot twice for the same body.
			if (defender.GetTotalStatistics().health.ReachedMin())
			{
				return;
			}


			//###################################################
			//Elven Speed
			//###################################################
			if(attacker.Name == "Arrow" && attacker.actorParentName == "Hero" && defender.isFighting == false && Main.ActiveHeroStats.ElvenSpeed == true){
				// Only an arrow from the hero's side against a mob that is not yet fighting is
				// rooted here. isFighting is read before the lifebar block sets it to true, so
				// only the opening arrow of an engagement applies the root.
				defender.GetComponent<AI>().isRoot = true;
				defender.GetComponent<AI>().rootCounter = 0;
			}

			//###################################################
			//Ice Arrow
			//###################################################
			if(attacker.Name == "Arrow" && attacker.actorParentName == "Hero" && defender.isFighting == false && Main.ActiveHeroStats.IceArrows > 0){
				// The check is the same as for Elven Speed. When both perks are active this branch
				// runs second, so rootCounter ends at 1.
				defender.GetComponent<AI>().isRoot = true;
				defender.GetComponent<AI>().rootCounter = 1;

				//###################################################
				//play Effect
				//###################################################
				GameObject chargingPrefab = GameData.Instance.MyEffect[28];
				// The effect is placed at the defender's position truncated to whole grid
				// coordinates, at z 0.
				Object.Instantiate(chargingPrefab, new Vector3((int)defender.GetPosition().x, (int)defender.GetPosition().y, 0), Quaternion.identity);

				AudioController.Play("Freeze");
			}

			//###################################################
			//Aura Effects
			//###################################################
			if(attacker.isTheMainActor == false && Main.ActiveHeroStats.DivinePresence > 0 && attacker.actorType != TELNODOR.ActorType.Projectile && attacker.statistics.defense.Buff == 0f){
				// Divine Presence lowers the defense of any non-hero, non-projectile attacker by
				// the perk's value. It applies only while that actor's defense Buff is exactly 0,
				// so it never stacks and never overrides another buff. Example: DivinePresence 3
				// sets the Buff to -3, and later hits skip this branch because the Buff is no
				// longer 0.
				attacker.statistics.defense.SetBuff(-Main.ActiveHeroStats.DivinePresence);
				ELVAVEL_UI.instance.ShowArmorBreak(attacker.gameObject, (int)Main.ActiveHeroStats.DivinePresence);
			}

			// The same one-time armor debuff is applied to the defender when that defender is a
			// mob.
			if(defender.isTheMainActor == false && Main.ActiveHeroStats.DivinePresence > 0 && defender.actorType != TELNODOR.ActorType.Projectile && defender.statistics.defense.Buff == 0f){
				defender.statistics.defense.SetBuff(-Main.ActiveHeroStats.DivinePresence);
				ELVAVEL_UI.instance.ShowArmorBreak(defender.gameObject, (int)Main.ActiveHeroStats.DivinePresence);
			}

			//###################################################
			//Display Mob Lifebar when attacked
			//###################################################
			if(defender.isTheMainActor == false && defender.lifeBar != null && defender.actorType != TELNODOR.ActorType.Projectile){

				//Display Lifebar
				defender.lifeBar.SetActive(true);
				// The first hit on a mob puts it into combat: it is marked as fighting, its aggro
				// range becomes 12 and it switches to the attack animation. Only BadGuys are
				// pointed at the hero.
				defender.isFighting = true;
				defender.gameObject.GetComponent<AI>().aggroDistance = 12;
				defender.GetMapObject().myAnimState = TELNODOR.AnimState.Attack;
				defender.GetMapObject().TestAnimState();
				if(defender.faction == Actor.Faction.BadGuys){
					defender.gameObject.GetComponent<AI>().target = Main.ActiveHero;
				}

				//Update Lifebar
				float hp = defender.GetTotalStatistics().health.Current/defender.GetTotalStatistics().health.Max;
				if(hp < 0f){
					hp = 0f;
				}
				defender.lifeBar.transform.localScale = new Vector3 (hp, 1f, 1f);

				//Orientation Mob
				if(attacker.gameObject.transform.position.x > defender.gameObject.transform.position.x){
					// The mob's child sprite is flipped so that it faces the attacker. An attacker
					// to the right gives an x scale of -1.
					defender.Child.gameObject.transform.localScale = new Vector3(-1,1,1);
				}else {
					defender.Child.gameObject.transform.localScale = new Vector3(1,1,1);
				}
				
				//#################################################
				//Potions on mobs
				//#################################################
				int potiondamage = 0;
				GameObject potionBlast;
				string potiontext = string.Empty;

				if(attacker.Name == "Health Potion"){
					potionCollide = true;
					potiondamage = (int)attacker.statistics.magicDamage.Current;
					// The healing potion raises health by its strength through a positive Modify,
					// not through the damage steps.
					defender.statistics.health.Modify(potiondamage);
					potionBlast = GameData.Instance.MyEffect[9];
					potiontext = "+" + potiondamage;
					potionBlast = GameObject.Instantiate(potionBlast, defender.gameObject.transform.position,Quaternion.EulerRotation(new Vector3(0, 0,0)))as GameObject;
					potionBlast.GetComponentInChildren<ChangeText>().NewText("" + potiontext);
					ELVAVEL_UI.instance.messageBox.AddEntry("" + Main.TSprite["life"] + " <color=orange>" + defender.GetComponent<Actor>().Name + " is healed for " + potiondamage + " HP!<color=white>");
					AudioController.Play("PotionBreak");
					// Marks this potion type as having hit a mob. Only names that already exist as
					// keys in potionBool are flagged.
					if(Main.potionBool.ContainsKey(attacker.Name)){
						Main.potionBool[attacker.Name] = true; //Test for achievement
					}
				}else if(attacker.Name == "Mana Potion"){
					potionCollide = true;
					potiondamage = (int)attacker.statistics.magicDamage.Current;
					defender.statistics.mana.Modify(potiondamage);
					potionBlast = GameData.Instance.MyEffect[10];
					potiontext = "+" + potiondamage;
					potionBlast = GameObject.Instantiate(potionBlast, defender.gameObject.transform.position,Quaternion.EulerRotation(new Vector3(0, 0,0)))as GameObject;
					potionBlast.GetComponentInChildren<ChangeText>().NewText("" + potiontext);
					ELVAVEL_UI.instance.messageBox.AddEntry("" + Main.TSprite["mana"] + " <color=orange>" + defender.GetComponent<Actor>().Name + " have restored " + potiondamage + " Mana!<color=white>");
					AudioController.Play("PotionBreak");
					if(Main.potionBool.ContainsKey(attacker.Name)){
						Main.potionBool[attacker.Name] = true; //Test for achievement
					}
				}else if(attacker.Name == "Acid Potion"){
					potionCollide = true;
					potiondamage = (int)attacker.statistics.magicDamage.Current;
					// Acid takes its strength straight from health. The later damage steps still
					// add at least 1 more point.
					defender.statistics.health.Modify(-potiondamage);
					potionBlast = GameData.Instance.MyEffect[25];
					potiontext = "" + potiondamage;
					potionBlast = GameObject.Instantiate(potionBlast, defender.gameObject.transform.position,Quaternion.EulerRotation(new Vector3(0, 0,0)))as GameObject;
					potionBlast.GetComponentInChildren<ChangeText>().NewText("" + potiontext);
					ELVAVEL_UI.instance.messageBox.AddEntry("" + Main.TSprite["life"] + " <color=orange>" + defender.GetComponent<Actor>().Name + " lose " + potiondamage + " HP from Acid!<color=white>");
					AudioController.Play("PotionBreak");
					if(Main.potionBool.ContainsKey(attacker.Name)){
						Main.potionBool[attacker.Name] = true; //Test for achievement
					}
				}else if(attacker.Name == "Weakness Potion"){
					potionCollide = true;
					potiondamage = (int)attacker.statistics.magicDamage.Current;
					// The attack buff becomes minus one and a half times the attack Max,
					// truncated. Example: Max 10 gives a buff of -15. The Strength Potion below
					// gives +15 for the same Max.
					defender.statistics.attack.SetBuff(-(int)(defender.statistics.attack.Max + (defender.statistics.attack.Max * 0.5f)));
					ELVAVEL_UI.instance.messageBox.AddEntry("" + Main.TSprite["strength"] + " <color=orange>" + defender.GetComponent<Actor>().Name + " is weakened!<color=white>");
					AudioController.Play("PotionBreak");
					if(Main.potionBool.ContainsKey(attacker.Name)){
						Main.potionBool[attacker.Name] = true; //Test for achievement
					}
				}else if(attacker.Name == "Strength Potion"){
					potionCollide = true;
					potiondamage = (int)attacker.statistics.magicDamage.Current;
					defender.statistics.attack.SetBuff(+(int)(defender.statistics.attack.Max + (defender.statistics.attack.Max * 0.5f)));
					ELVAVEL_UI.instance.messageBox.AddEntry("" + Main.TSprite["strength"] + " <color=orange>" + defender.GetComponent<Actor>().Name + " is strengthen!<color=white>");
					AudioController.Play("PotionBreak");
					if(Main.potionBool.ContainsKey(attacker.Name)){
						Main.potionBool[attacker.Name] = true; //Test for achievement
					}
				}else if(attacker.Name == "Poison Potion"){
					potionCollide = true;
					potiondamage = (int)attacker.statistics.magicDamage.Current;
					// Poison Resistance of 100 or more grants full immunity. Otherwise the
					// duration shrinks in proportion to the resistance, and the cast to int covers
					// the whole result. Example: PoisonDuration 10 with resistance 30 gives 10 - 3
					// = 7. The poison strength is not reduced by resistance.
					if(defender.statistics.PoisonResistance.Current < 100){
						int myDuration = (int)(Main.PoisonDuration - (defender.statistics.PoisonResistance.Current * Main.PoisonDuration)/ 100);
						defender.statistics.myPoisonDuration.Set(myDuration,myDuration);
						defender.statistics.myPoison.Set(potiondamage,potiondamage);
						defender.isPoisoned = true;
						potionBlast = GameData.Instance.MyEffect[2];
						potionBlast = GameObject.Instantiate(potionBlast, defender.gameObject.transform.position,Quaternion.EulerRotation(new Vector3(0, 0,0)))as GameObject;
						ELVAVEL_UI.instance.messageBox.AddEntry("" + Main.TSprite["poison"] + " <color=orange>" + defender.GetComponent<Actor>().Name + " is Poisoned!<color=white>");
					}else{
						ELVAVEL_UI.instance.messageBox.AddEntry("" + Main.TSprite["poison"] + " <color=orange>" + defender.GetComponent<Actor>().Name + " is immune to Poison!<color=white>");
					}
					AudioController.Play("PotionBreak");
					if(Main.potionBool.ContainsKey(attacker.Name)){
						Main.potionBool[attacker.Name] = true; //Test for achievement
					}
				}else if(attacker.Name == "Water Potion"){
					potionCollide = true;
					bool reduceHealth = false;
					// Water hurts only Fire-element defenders that have a positive magicDamage.
					// Every other defender just gets the "wet" message and loses no health.
					if(defender.AttackElement == TELNODOR.attackElement.Fire && defender.statistics.magicDamage.Current > 0f){
						reduceHealth = true;
					}
					potiondamage = (int)attacker.statistics.magicDamage.Current;
					if(reduceHealth == true){defender.statistics.health.Modify(-potiondamage);}
					potionBlast = GameData.Instance.MyEffect[26];
					potionBlast = GameObject.Instantiate(potionBlast, defender.gameObject.transform.position,Quaternion.EulerRotation(new Vector3(0, 0,0)))as GameObject;
					if(reduceHealth == true){
						potiontext = "-" + potiondamage;
						potionBlast.GetComponentInChildren<ChangeText>().NewText("" + potiontext);
						ELVAVEL_UI.instance.messageBox.AddEntry("" + Main.TSprite["water"] + " <color=orange>" + defender.GetComponent<Actor>().Name + " lose " + potiondamage + " HP from Water!<color=white>");
					}else{
						ELVAVEL_UI.instance.messageBox.AddEntry("" + Main.TSprite["water"] + " <color=orange>" + defender.GetComponent<Actor>().Name + " is now wet!<color=white>");
					}
					AudioController.Play("PotionBreak");
					if(Main.potionBool.ContainsKey(attacker.Name)){
						Main.potionBool[attacker.Name] = true; //Test for achievement
					}
				}else if(attacker.Name == "Cure Potion"){
					// Clears the flag and the strength and duration values of all four
					// damage-over-time states. Health is left untouched.
					potionCollide = true;
					defender.isPoisoned = false;
					defender.statistics.myPoison.Set(0,0);
					defender.statistics.myPoisonDuration.Set(0,0);
					defender.isOnFire = false;
					defender.statistics.myFire.Set(0,0);
					defender.statistics.myFireDuration.Set(0,0);
					defender.isCursed = false;
					defender.statistics.myCurse.Set(0,0);
					defender.statistics.myCurseDuration.Set(0,0);
					defender.isBleeding = false;
					defender.statistics.myBleed.Set(0,0);
					defender.statistics.myBleedDuration.Set(0,0);
					ELVAVEL_UI.instance.messageBox.AddEntry("" + Main.TSprite["vitality"] + " <color=orange>" + defender.GetComponent<Actor>().Name + " is cured!<color=white>");
					AudioController.Play("PotionBreak");
					if(Main.potionBool.ContainsKey(attacker.Name)){
						Main.potionBool[attacker.Name] = true; //Test for achievement
					}
				}

			}

			//###################################################
			//Protection bubble - Mobs don't Attack
			//###################################################
			if(defender.isTheMainActor == true && bubblebreak == false && attacker.actorType != TELNODOR.ActorType.Projectile && Main.ActiveHeroStats.ProtectionBubble){
				GameObject protectionBlast = GameData.Instance.MyEffect[24];
				defender.isFighting = true;

				//Display Lifebar
				defender.lifeBar.SetActive(true);
				float hp = defender.GetTotalStatistics().health.Current/defender.GetTotalStatistics().health.Max;
				if(hp < 0f){
					hp = 0f;
				}
				defender.lifeBar.transform.localScale = new Vector3 (hp, 1f, 1f);

				ELVAVEL_UI.instance.ChangeFace();

				// The effect is parented to the hero so that it follows the hero's movement.
				protectionBlast = GameObject.Instantiate(protectionBlast, defender.transform.position,Quaternion.EulerRotation(new Vector3(-90, 0,0)))as GameObject;
				protectionBlast.transform.SetParent(defender.transform);
				
				ELVAVEL_UI.instance.ChangeFace();

				AudioController.Play("BreakBubble");
				bubblebreak = true;
				return;
			}
			//###################################################
			//Mirror Image
			//###################################################
			if(defender.isTheMainActor == true && attacker.actorType != TELNODOR.ActorType.Projectile && Main.ActiveHeroStats.MirrorImage > 0){
				// Each absorbed non-projectile hit costs one Mirror Image charge. Example: with 2
				// charges, two hits are absorbed, and the second one also stops the buff icon.
				// This branch also sets bubblebreak.
				Main.ActiveHeroStats.MirrorImage--;

				GameObject protectionBlast = GameData.Instance.MyEffect[29];
				defender.isFighting = true;

				//Display Lifebar
				defender.lifeBar.SetActive(true);
				float hp = defender.GetTotalStatistics().health.Current/defender.GetTotalStatistics().health.Max;
				if(hp < 0f){
					hp = 0f;
				}
				defender.lifeBar.transform.localScale = new Vector3 (hp, 1f, 1f);
				
				ELVAVEL_UI.instance.ChangeFace();
				
				protectionBlast = GameObject.Instantiate(protectionBlast, defender.transform.position,Quaternion.EulerRotation(new Vector3(-90, 0,0)))as GameObject;
				protectionBlast.transform.SetParent(defender.transform);
				
				ELVAVEL_UI.instance.ChangeFace();
				
				AudioController.Play("BreakBubble");
				bubblebreak = true;
				if(Main.ActiveHeroStats.MirrorImage <= 0){
					ELVAVEL_UI.instance.StopBuff(TELNODOR.Buffs.Mirror_Image);
				}
				return;
			}

	
			//###################################################
			//Display Heroe's Lifebar
			//###################################################
			if(defender.isTheMainActor == true){

				//Display Lifebar
				defender.isFighting = true;
				// The hero's lifebar is shown here with the health from before the hit. It is
				// refreshed again after the damage is applied.
				defender.lifeBar.SetActive(true);
				float hp = defender.GetTotalStatistics().health.Current/defender.GetTotalStatistics().health.Max;
				if(hp < 0f){
					hp = 0f;
				}
				defender.lifeBar.transform.localScale = new Vector3 (hp, 1f, 1f);

				//Update Hero faceHud0
				ELVAVEL_UI.instance.ChangeFace();
			}

			if(attacker.isTheMainActor == true){
							//Display Lifebar
				attacker.isFighting = true;
				// When the hero attacks, it also enters fight mode and its lifebar and face are
				// refreshed.
				attacker.lifeBar.SetActive(true);
				float hp = attacker.GetTotalStatistics().health.Current/attacker.GetTotalStatistics().health.Max;
				if(hp < 0f){
					hp = 0f;
				}
				attacker.lifeBar.transform.localScale = new Vector3 (hp, 1f, 1f);

				//Update Hero faceHud0
				ELVAVEL_UI.instance.ChangeFace();
			}

			//Attacker Animation
			if(attacker.isTheMainActor == false &&  attacker.isFighting == false && attacker.actorType != TELNODOR.ActorType.Projectile
			   ){
				// Only the first swing of a mob that is not yet fighting switches its animation
				// and facing. Later swings find isFighting already true.
				attacker.GetMapObject().myAnimState = TELNODOR.AnimState.Attack;
				attacker.GetMapObject().TestAnimState();
				attacker.isFighting = true;

				//Orientation Mob
				if(defender.gameObject.transform.position.x > attacker.gameObject.transform.position.x){
					if(attacker.Child != null)
						attacker.Child.gameObject.transform.localScale = new Vector3(-1,1,1);
				}else { 
					if(attacker.Child != null)
						attacker.Child.gameObject.transform.localScale = new Vector3(1,1,1);
				}
			}

			//####################################################
			//Calculate Damage
			//####################################################
			CheckColor(defender);
			// Sets each actor's state colour from its current poison or curse before any new
			// effect is applied. Both actors are checked again after the damage.
			CheckColor(attacker);

			//for cultist's Mass Sleep
			if (defender.isTheMainActor && defender.gameObject.GetComponent<AI_Player>().isSleeping) {       
				// Being hit wakes a sleeping hero before any dodge or miss is rolled. The main
				// actor must carry an AI_Player component.
				defender.gameObject.GetComponent<AI_Player>().EndSleep();
				ELVAVEL_UI.instance.messageBox.AddEntry("<color=yellow>Awaken.<color=white>");
			}

			//###################################################
			//Evil Eye
			//###################################################
			if(attacker.isTheMainActor == true && Main.ActiveHeroStats.EvilEye > 0 && defender.MobType != TELNODOR.typeMob.Demon && defender.MobType != TELNODOR.typeMob.Dragon   
			   && Random.Range(0,100) <= Main.ActiveHeroStats.EvilEye){
				ELVAVEL_UI.instance.ShowEvilEye(defender.gameObject);
				defender.ai.target = null;
				defender.ai.SetToPassive();
				defender.ai.evadeDistance = 5;
				AudioController.Play("Scared");
				return;
			}

			//###################################################
			//Turn Undead
			//###################################################
			if(defender.isTheMainActor == true && Main.ActiveHeroStats.TurnUndead > 0 &&  Random.Range(0,100) <= Main.ActiveHero.statistics.curseChance.Current ){
				if(attacker.MobType == TELNODOR.typeMob.Undead){
					ELVAVEL_UI.instance.ShowEvilEye(attacker.gameObject);
					attacker.ai.target = null;
					attacker.ai.SetToPassive();
					attacker.ai.evadeDistance = 5;
					ELVAVEL_UI.instance.messageBox.AddEntry("<color=yellow>"+attacker.Name+" is Turned.<color=white>");
					AudioController.Play("Scared");
					return;
				}else{
					//Curse mob
					attacker.isCursed = true;
					float CurseResistance = attacker.statistics.CurseResistance.Current;
					// myValue is computed here but not read in this branch.
					float myValue = DefenderStats.curseChance.Current - (int)((CurseResistance * DefenderStats.curseChance.Current) / 100);
					// Each point of curse resistance shortens the curse by one percent, and the
					// share is truncated before it is subtracted. Example: CurseDuration 10 with
					// resistance 25 gives 10 - 2 = 8.
					float myDuration = Main.CurseDuration - (int)(CurseResistance * Main.CurseDuration / 100);
					
					//add buff curse
					attacker.statistics.myCurse.Set(DefenderStats.cursePower.Current,DefenderStats.cursePower.Current);
					attacker.statistics.myCurseDuration.Set(myDuration,myDuration);
					
					//Create Curse Icon
					GameObject curseEffect = GameData.Instance.MyEffect[3];
					curseEffect = GameObject.Instantiate(curseEffect, attacker.transform.position,Quaternion.EulerRotation(new Vector3(-90, 0,0)))as GameObject;
				}
			}

			//###################################################
			//Test Evave Chance
			//###################################################
			if(Random.Range(0 , 100) <= defender.GetTotalStatistics().evasionChance.Current && defender.faction != Actor.Faction.Unknown)
			{
				defender.OnEvade(defender, attacker);
				ELVAVEL_UI.instance.ShowEvade(defender.gameObject);
				AudioController.Play("Evade");
				return;
			}

			//Weapon Use Bonus
			int WeaponBonus = 0;
			if(attacker.isTheMainActor == true && defender.actorType != TELNODOR.ActorType.Projectile){
				if(Main.myActiveWeaponMelee == TELNODOR.Wielded.Melee1){
					WeaponBonus = (int)Main.ActiveHeroStats.Melee1H*2;
				}else{
					WeaponBonus = (int)Main.ActiveHeroStats.Melee2H*2;
				}
			}

			//Test Hit Chance
			int attackLuck = Random.Range(0 , (int)attacker.GetTotalStatistics().attackSkill.Current+WeaponBonus); 
			int defenseLuck = Random.Range(0 , (int)defender.GetTotalStatistics().defenseSkill.Current);

			//Dark Aura
			int myDarkAura = (int)defender.GetTotalStatistics().DarkAura.Current;

			// Dark Aura is subtracted from the attack roll. Example: attack roll 12 with aura 5
			// gives 7, which loses to a defense roll of 9. Projectile defenders can never make the
			// attacker miss.
			if(attackLuck - myDarkAura < defenseLuck && defender.actorType != TELNODOR.ActorType.Projectile)
			{
				attacker.OnMiss(attacker, defender);
				ELVAVEL_UI.instance.ShowMiss(attacker.gameObject);
				AudioController.Play("Miss");
				return;
			}else{
				AudioController.Play(attacker.AttackSound);
			}

			//Damage reduction
			float damage = Random.Range(attacker.GetTotalStatistics().attack.Current,attacker.GetTotalStatistics().attack.Max);		
			
			//#############################################
			//poisonChance + poisonDamage
			//#############################################
			if(AttackerStats.poisonChance.Current > 0f)
			{
				if(Random.Range(0 , 100) <= attacker.GetTotalStatistics().poisonChance.Current && defender.isPoisoned == false)
				{
					Statistics hisStats = defender.GetTotalStatistics();
					float hisPRes = hisStats.PoisonResistance.Current;
					
					float myDuration1 = Main.PoisonDuration - (int)(hisPRes * Main.PoisonDuration / 100);
					// Resistance scales both duration and strength. Example: PoisonDuration 10,
					// poisonDamage 5 and resistance 40 give a duration of 6 and a strength of 3.
					// The poison is applied only if both stay positive.
					float myDamage1 = AttackerStats.poisonDamage.Current - (int)(hisPRes * AttackerStats.poisonDamage.Current / 100);
					
					if(myDuration1 > 0 && myDamage1 > 0){
						defender.isPoisoned = true;
						defender.statistics.myPoison.Set(myDamage1,myDamage1);
						defender.statistics.myPoisonDuration.Set(myDuration1,myDuration1);
						
						//Create POison Icon
						GameObject poisonEffect = GameData.Instance.MyEffect[2];
						poisonEffect = GameObject.Instantiate(poisonEffect, defender.transform.position,Quaternion.EulerRotation(new Vector3(-90, 0,0)))as GameObject;
						poisonEffect.transform.SetParent(defender.transform);
						if(defender.isTheMainActor == true){
							ELVAVEL_UI.instance.SetUpBuff(TELNODOR.Buffs.Poisoned, myDuration1, myDamage1);
						}
					}
				}
			}
			
			//#############################################
			//bleed Chance
			//#############################################
			if(AttackerStats.bleedChance.Current > 0f && defender.isBleeding == false)
			{
				float myDuration1 = Main.PoisonDuration/1f;
				float PRes1 = 0f;
				float myDamage1 = AttackerStats.bleedDamage.Current;

				if(defender.MobType == TELNODOR.typeMob.Undead){
					ELVAVEL_UI.instance.messageBox.AddEntry("<color=red>" + defender.Name + " is immune to Bleeding!<color=white>");
				}else if(Random.Range(0 , 100) <= AttackerStats.bleedChance.Current && defender.isBleeding == false)
				{
					PRes1 = 0f;
					PRes1 = defender.GetTotalStatistics().PoisonResistance.Current;
					if(PRes1 >= 100){
						ELVAVEL_UI.instance.messageBox.AddEntry("<color=red>" + defender.Name + " is immune to Bleeding!<color=white>");
					}

					// Example: bleedDamage 6 with resistance 20 gives (int)(6 - 1.2) = 4. Poison
					// Resistance is the resistance used against bleeding.
					myDamage1 = (int)(myDamage1 - ( myDamage1 * PRes1 / 100));

					// The base duration is half of PoisonDuration, but resistance removes a share
					// of the full duration. Example: PoisonDuration 10 with resistance 20 gives 5
					// - 2 = 3. At 100 resistance the result is -5, so no bleeding is applied.
					myDuration1 = (int)(Main.PoisonDuration/2f) - (int)(PRes1 * Main.PoisonDuration / 100);
					if(myDuration1 > 0){
						defender.isBleeding = true;
						defender.statistics.myBleed.Set(myDamage1,myDamage1);
						defender.statistics.myBleedDuration.Set(myDuration1,myDuration1);
						
						//Create bleed Icon
						if(ELVAVEL_UI.instance.myBleedEffect == null && defender.isTheMainActor == true){
							GameObject bleedEffect = GameData.Instance.MyEffect[11];
							bleedEffect = GameObject.Instantiate(bleedEffect, defender.transform.position,Quaternion.EulerRotation(new Vector3(-90, 0,0)))as GameObject;
							bleedEffect.transform.SetParent(defender.transform);
							ELVAVEL_UI.instance.myBleedEffect = bleedEffect;
							ELVAVEL_UI.instance.SetUpBuff(TELNODOR.Buffs.Bleeding,myDuration1, AttackerStats.bleedDamage.Current);
						}else{
							GameObject bleedEffect = GameData.Instance.MyEffect[11];
							bleedEffect = GameObject.Instantiate(bleedEffect, defender.transform.position,Quaternion.EulerRotation(new Vector3(-90, 0,0)))as GameObject;
							bleedEffect.transform.SetParent(defender.transform);
						}
					}
				}
			}
			
			//#############################################
			//Armor Breaker
			//#############################################
			if(attacker.GetTotalStatistics().ArmorBreaker.Current > 0f && defender.statistics.defense.Buff >= 0 && Random.Range(0 , 100) <= 50f + ( attacker.GetTotalStatistics().ArmorBreaker.Current * 3f )){
				defender.statistics.defense.SetBuff(-attacker.GetTotalStatistics().ArmorBreaker.Current);
				ELVAVEL_UI.instance.ShowArmorBreak(defender.gameObject, (int)attacker.GetTotalStatistics().ArmorBreaker.Current);
			}
			
			//#############################################
			//curse Chance
			//#############################################
			if(AttackerStats.curseChance.Current > 0f)
			{
				float CurseResistance = defender.statistics.CurseResistance.Current;
				// Resistance lowers the chance itself. Example: curseChance 30 with resistance 50
				// gives 30 - 15 = 15. A defender that is already cursed is not cursed again.
				float myValue = AttackerStats.curseChance.Current - (int)((CurseResistance * AttackerStats.curseChance.Current) / 100);
				
				if(Random.Range(0 , 100) <= myValue && defender.isCursed == false)
				{
					float myDuration1 = Main.CurseDuration;
					myDuration1 = Main.CurseDuration - (int)(CurseResistance * Main.CurseDuration / 100);
					
					if(myDuration1 > 0){
						defender.isCursed = true;
						//add buff curse
						defender.statistics.myCurse.Set(AttackerStats.cursePower.Current,AttackerStats.cursePower.Current);
						defender.statistics.myCurseDuration.Set(myDuration1,myDuration1);
						
						//Create Curse Icon
						GameObject curseEffect = GameData.Instance.MyEffect[3];
						curseEffect = GameObject.Instantiate(curseEffect, defender.transform.position,Quaternion.EulerRotation(new Vector3(-90, 0,0)))as GameObject;
						if(defender.isTheMainActor == true){
							ELVAVEL_UI.instance.SetUpBuff(TELNODOR.Buffs.Cursed, myDuration1, AttackerStats.cursePower.Current);
						}
					}
				}
			}

			//Elemental projectiles - reduce physical value by the matching resistance
			bool critABitMore = false;
			// Elemental projectiles lose physical damage to the matching resistance: Fire to fire,
			// Poison to poison, and any other non-Basic element to magic. Example: 12.7 damage
			// with resistance 30 removes (int)3.81 = 3 and leaves 9.7.
			if(attacker.AttackElement != TELNODOR.attackElement.Basic && attacker.actorType == TELNODOR.ActorType.Projectile){
				float myRes = 0f;
				float myAbso = 0f;
				if(attacker.AttackElement == TELNODOR.attackElement.Fire){
					myRes = defender.GetTotalStatistics().FireResistance.Current;
					myAbso = (int)(myRes * damage / 100);
					damage = damage - myAbso;
				}else if(attacker.AttackElement == TELNODOR.attackElement.Poison){
					myRes = defender.GetTotalStatistics().PoisonResistance.Current;
					myAbso = (int)(myRes * damage / 100);
					damage = damage - myAbso;
				}else{
					myRes = defender.GetTotalStatistics().MagicResistance.Current;
					myAbso = (int)(myRes * damage / 100);
					damage = damage - myAbso;
				}
			}
			
			//#############################################
			//life Drain
			//#############################################
			if(AttackerStats.drainDamage.Current > 0f )
			{
				// Drain heals the attacker by a random amount between the drain Current and Max +
				// 1. It does not depend on the damage dealt and does not reduce it.
				float myAbso = Random.Range(AttackerStats.drainDamage.Current, AttackerStats.drainDamage.Max+1);
				attacker.statistics.health.Modify(myAbso);
				attacker.OnDrainLife(attacker,myAbso);

				//Play Visual Effect
				if(attacker.AttackElement != TELNODOR.attackElement.Basic){
					// The effect index is 11 plus the element's enum value, so the MyEffect slots
					// after 11 follow the order of the attackElement enum.
					GameObject Plop = GameData.Instance.MyEffect[11 + (int)attacker.AttackElement];
					Plop = GameObject.Instantiate(Plop, new Vector3(defender.transform.position.x, defender.transform.position.y, 0), Quaternion.identity) as GameObject;
				}
			}
			
			//#############################################
			//critical strike
			//#############################################
			if(Random.Range(0 , 100) <= attacker.GetTotalStatistics().criticalChance.Current || critABitMore == true)
			{
				critABitMore = true;
				attacker.OnCritical(attacker, defender);
				damage = damage + (damage * (attacker.GetTotalStatistics().criticalDamage.Current/100f));
			}

			//##########################################
			//CALCUL FOR DAMAGE 25/10/2017
			//##########################################
			float ArmorReduction = CalcArmorReduction(damage, defender);
			float myOverDam = 0f;
			damage = damage - (damage * ArmorReduction);
			if(damage > 15f ){
				myOverDam = ( damage - 15f ) / 2f;
				damage = 15f + myOverDam;
			}
			if(attacker.faction == Actor.Faction.BadGuys && damage > 30f){
				myOverDam = ( damage - 30f ) / 2f;
				damage = 30f + myOverDam;
			}

			//#############################################
			//Magic Chance
			//#############################################
			float myMagicDamage = 0f;
			if(AttackerStats.magicChance.Current > 0f ){
				// Whenever the active rune is Multi_Shot, any GoodGuys attacker with a positive
				// magicChance roots the defender, whether or not the magic roll then succeeds.
				if(attacker.faction == Actor.Faction.GoodGuys && Main.myActiveRune.Name == TELNODOR.SpellNames.Multi_Shot){
					defender.GetComponent<AI>().isRoot = true;
					defender.GetComponent<AI>().rootCounter = 0;
				}

				if( Random.Range(0 , 100) <= AttackerStats.magicChance.Current){ 

					//Reduce damage by magic resistance
					float MagicResistance = 0f;
					float myAfterMagicDamage = 0f;
					if(attacker.AttackElement == TELNODOR.attackElement.Fire){
						MagicResistance = defender.GetTotalStatistics().FireResistance.Current;
						if(MagicResistance >= 100){
							ELVAVEL_UI.instance.messageBox.AddEntry("<color=red>" + defender.Name + " is immune to Fire!<color=white>");
						}
					}else if(attacker.AttackElement == TELNODOR.attackElement.Poison){
						MagicResistance = defender.GetTotalStatistics().PoisonResistance.Current;
						if(MagicResistance >= 100){
							ELVAVEL_UI.instance.messageBox.AddEntry("<color=red>" + defender.Name + " is immune to Poison!<color=white>");
						}
					}else{
						MagicResistance = defender.GetTotalStatistics().MagicResistance.Current;
						if(MagicResistance >= 100){
							ELVAVEL_UI.instance.messageBox.AddEntry("<color=red>" + defender.Name + " is immune to Magic!<color=white>");
						}
					}

					// The resistance share is taken from magicDamage.Current and subtracted from
					// both ends of the range. The top end is widened by 2. Example: magicDamage 8
					// to 12 with resistance 25 removes 2, giving a roll between 6 and 12.
					float myMagicAbso = (int)(MagicResistance * AttackerStats.magicDamage.Current / 100);
					myAfterMagicDamage = Random.Range(AttackerStats.magicDamage.Current-myMagicAbso, AttackerStats.magicDamage.Max+2-myMagicAbso);
					
					// Only a positive magic roll adds to myMagicDamage, so full resistance adds
					// nothing.
					if(myAfterMagicDamage > 0){
						myMagicDamage = myMagicDamage + myAfterMagicDamage;
						
						//Calcul +50% damage when fire dmg on undead
						if(defender.MobType == TELNODOR.typeMob.Undead && attacker.AttackElement == TELNODOR.attackElement.Fire){
							critABitMore = true;
							myMagicDamage = myMagicDamage + (myMagicDamage * (attacker.GetTotalStatistics().criticalDamage.Current / 100f));
						}
					
						//#############################################
						//Create Fire
						//#############################################
						if(attacker.AttackElement == TELNODOR.attackElement.Fire && (attacker.MobType == TELNODOR.typeMob.Dragon || attacker.MobType == TELNODOR.typeMob.Trap || attacker.MobType == TELNODOR.typeMob.FireZone) && defender.isOnFire == false)
						{
							defender.isOnFire = true;
							int damageFire = Mathf.CeilToInt(myAfterMagicDamage/3f - (myAfterMagicDamage/3f * defender.GetTotalStatistics().FireResistance.Current/100f));
							int damageFireDuration = 7;
							defender.statistics.myFire.Set(damageFire,damageFire);
							defender.statistics.myFireDuration.Set(damageFireDuration,damageFireDuration);
							
							//Create Fire Icon
							if(ELVAVEL_UI.instance.myFireEffect == null && defender.isTheMainActor == true){
								GameObject fireEffect = GameData.Instance.MyEffect[4];
								fireEffect = GameObject.Instantiate(fireEffect, defender.transform.position,Quaternion.EulerRotation(new Vector3(-90, 0,0)))as GameObject;
								fireEffect.transform.SetParent(defender.transform);
								ELVAVEL_UI.instance.myFireEffect = fireEffect;
								ELVAVEL_UI.instance.SetUpBuff(TELNODOR.Buffs.OnFire, damageFireDuration, damageFire);
							}else{
								GameObject fireEffect = GameData.Instance.MyEffect[4];
								fireEffect = GameObject.Instantiate(fireEffect, defender.transform.position,Quaternion.EulerRotation(new Vector3(-90, 0,0)))as GameObject;
								fireEffect.transform.SetParent(defender.transform);
							}
						}
					}
					// Reports the raw magic roll, even when it came out zero or negative.
					attacker.OnMagicBlast(attacker, myAfterMagicDamage);

					//Play Visual Effect
					if(attacker.AttackElement != TELNODOR.attackElement.Basic){
						GameObject Plop = GameData.Instance.MyEffect[11 + (int)attacker.AttackElement];
						Plop = GameObject.Instantiate(Plop, new Vector3(defender.transform.position.x, defender.transform.position.y, 0), Quaternion.identity) as GameObject;
					}
				}
			}
			
			//Reduce damage by magic armor
			float MagicArmorReduction = CalcArmorReductionVSMagic(myMagicDamage, defender);
			float myMagicOverDam = 0f;
			myMagicDamage = myMagicDamage - (myMagicDamage * MagicArmorReduction);
			// Magic uses the same 15-point soft cap as physical damage. Above 30, BadGuys keep the
			// excess divided by 1.5. Example: 80 becomes 47.5, and for BadGuys 42.
			if(myMagicDamage > 15f ){
				myMagicOverDam = ( myMagicDamage - 15f ) / 2f;
				myMagicDamage = 15f + myMagicOverDam;
			}
			if(attacker.faction == Actor.Faction.BadGuys && myMagicDamage > 30f){
				myMagicOverDam = ( myMagicDamage - 30f ) / 1.5f;
				myMagicDamage = 30f + myMagicOverDam;
			}
			
			//Add magic damage
			damage = damage + myMagicDamage;
			

			//Skills counters
			if(attacker.isTheMainActor == true && myAttackType == TELNODOR.attackType.Melee){
				//Skill point
				switch(Main.myActiveWeaponMelee){
				case TELNODOR.Wielded.Melee1:
					Main.ActiveHeroStats.Melee1HXP++;
					if(Main.ActiveHeroStats.HeroAffinity == TELNODOR.Affinity.OneHanded){
						Main.ActiveHeroStats.Melee1HXP++;
					}
					break;
				case TELNODOR.Wielded.Melee2:
					Main.ActiveHeroStats.Melee2HXP++;
					if(Main.ActiveHeroStats.HeroAffinity == TELNODOR.Affinity.TwoHanded){
						Main.ActiveHeroStats.Melee2HXP++;
					}
					break;
				}
			}
			// The ranged check is made by faction, not by main actor. A hero-side projectile
			// therefore counts as ranged or thrown experience for the active hero.
			if(attacker.faction == Actor.Faction.GoodGuys && myAttackType == TELNODOR.attackType.Ranged){
				//Skill point
				switch(Main.myActiveWeaponRanged){
				case TELNODOR.Wielded.Ranged:
					Main.ActiveHeroStats.RangedXP++;
					if(Main.ActiveHeroStats.HeroAffinity == TELNODOR.Affinity.Ranged){
						Main.ActiveHeroStats.RangedXP++;
					}
					break;
				case TELNODOR.Wielded.Thrown:
					Main.ActiveHeroStats.ThrownXP++;
					if(Main.ActiveHeroStats.HeroAffinity == TELNODOR.Affinity.Thrown){
						Main.ActiveHeroStats.ThrownXP++;
					}
					break;
				}
			}
			
			//###################################################
			//Rune dmg change attack capacity
			//###################################################
			if(attacker.faction == Actor.Faction.GoodGuys  && myAttackType == TELNODOR.attackType.Rune ){
				//Add Root
				if(Main.myActiveRune.Name == TELNODOR.SpellNames.Earth_Grab){
					// Earth Grab roots the defender for the rune's Duration and stores the rune's
					// Power in earthGrab.
					defender.GetComponent<AI>().isRoot = true;
					defender.GetComponent<AI>().rootCounter = Main.myActiveRune.Duration;
					defender.GetComponent<AI>().earthGrab = Main.myActiveRune.Power;
				}

				// Every rune hit by a GoodGuys attacker resets the magic compass, whatever the
				// rune.
				ELVAVEL_UI.instance.ResetMagicCompass();
			}

			//###################################################
			//Projectils Are Half Damage against Dragons, Undead, Elemental and Cube
			//###################################################
			if(myDamageType == TELNODOR.damageType.Classic && attacker.actorType == TELNODOR.ActorType.Projectile  && myAttackType != TELNODOR.attackType.Rune){
				// Classic projectile damage is halved against these four mob types. Runes are
				// excluded.
				if(defender.MobType == TELNODOR.typeMob.Dragon ||  defender.MobType == TELNODOR.typeMob.Undead || defender.MobType == TELNODOR.typeMob.Elemental || defender.MobType == TELNODOR.typeMob.Cube){
					damage = damage/2;
					ELVAVEL_UI.instance.messageBox.AddEntry("<color=red>" + attacker.Name + " damages halved!<color=white>");
				}
			}
			
			//Update damage
			damage = Mathf.CeilToInt(damage);
			if(damage < 1)
			{
				damage = 1;
			}
			
			//Check for damage cap
			if(damage > 60 && attacker.faction == Actor.Faction.BadGuys)
			{
				damage = 60;
			}

			// The damage is stored before haste, because the main number shows this value and the
			// haste bonus is shown as a separate number.
			float myClassicDamage = damage;
			// The haste bonus is rounded up. Example: 10 damage with Haste 25 gives ceil(2.5) = 3,
			// and the hero deals 13 in total.
			float myHasteExtra = Mathf.CeilToInt(damage * Main.ActiveHeroStats.Haste / 100);
			
			//Hero Haste bonus
			if(attacker.isTheMainActor == true && Main.ActiveHeroStats.Haste > 0){
				damage = (int)(damage + myHasteExtra);
				if(critABitMore == true){
					// The popup side is chosen by comparing local x positions. The same rule
					// applies to the main damage number below.
					if(attacker.gameObject.transform.localPosition.x >= defender.gameObject.transform.localPosition.x){
						ELVAVEL_UI.instance.ShowCrit2(defender.gameObject, true, (int)myHasteExtra);
					}else {
						ELVAVEL_UI.instance.ShowCrit2(defender.gameObject, false, (int)myHasteExtra);
					}
				}else	{
					if(attacker.gameObject.transform.localPosition.x >= defender.gameObject.transform.localPosition.x){
						ELVAVEL_UI.instance.ShowDamage2(defender.gameObject, true, (int)myHasteExtra);
					}else {
						ELVAVEL_UI.instance.ShowDamage2(defender.gameObject, false, (int)myHasteExtra);
					}
				}
			}

			// Because damage is at least 1, this hides the number only when a potion hit dealt
			// exactly the 1-point floor.
			if(potionCollide == false || (potionCollide == true && myClassicDamage > 1f) ){
				//###################################################
				//Display Damage and Sprite
				//###################################################
				if(critABitMore == true){
					if(attacker.gameObject.transform.localPosition.x >= defender.gameObject.transform.localPosition.x){
						// GoodGuys attackers use the hero's number styles, and every other faction
						// uses the mob styles.
						if(attacker.faction == Actor.Faction.GoodGuys){
							ELVAVEL_UI.instance.ShowCrit(defender.gameObject, true, (int)myClassicDamage);
						}else{
							ELVAVEL_UI.instance.ShowCritMob(defender.gameObject, true, (int)myClassicDamage);
						}
					}else {
						if(attacker.faction == Actor.Faction.GoodGuys){
							ELVAVEL_UI.instance.ShowCrit(defender.gameObject, false, (int)myClassicDamage);
						}else{
							ELVAVEL_UI.instance.ShowCritMob(defender.gameObject, false, (int)myClassicDamage);
						}
					}
				}else	{
					if(attacker.gameObject.transform.localPosition.x >= defender.gameObject.transform.localPosition.x){
						if(attacker.faction == Actor.Faction.GoodGuys){
							ELVAVEL_UI.instance.ShowDamage(defender.gameObject, true, (int)myClassicDamage);
						}else{
							ELVAVEL_UI.instance.ShowDamageMob(defender.gameObject, true, (int)myClassicDamage);
						}
					}else {
							if(attacker.faction == Actor.Faction.GoodGuys){
							ELVAVEL_UI.instance.ShowDamage(defender.gameObject, false, (int)myClassicDamage);
						}else{
							ELVAVEL_UI.instance.ShowDamageMob(defender.gameObject, false, (int)myClassicDamage);
						}
					}
				}
			}

			//#############################################
			//Damage Shield
			//#############################################
			if(defender.GetTotalStatistics().Retribution.Current > 0f && attacker.actorType != TELNODOR.ActorType.Projectile)
			{
				// Mob defenders add their level to the Retribution percent; the hero does not.
				// Example: 20 damage, Retribution 10 and level 5 reflect 20 × 0.15 = 3. At least 1
				// is reflected. This runs before the defender loses health, so a dying defender
				// still reflects.
				float defenderLevel = 0f;
				if(defender.isTheMainActor == true){
					defenderLevel = 0;
				}else{
					defenderLevel = defender.experienceSystem.level;
				}
				float myRetValue = damage * ((defender.GetTotalStatistics().Retribution.Current+defenderLevel)/ 100f);
				if(myRetValue < 1f)
				{
					myRetValue = 1f;
				}

				//Modify Life
				attacker.statistics.health.Modify(-myRetValue);
				attacker.OnDamageTaken(attacker, defender, myRetValue);

				ELVAVEL_UI.instance.ShowRetribution(attacker.gameObject, (int) myRetValue);

				//Display Lifebar
				attacker.lifeBar.SetActive(true);
				float hp = attacker.GetTotalStatistics().health.Current/attacker.GetTotalStatistics().health.Max;
				if(hp < 0f){
					hp = 0f;
				}
				attacker.lifeBar.transform.localScale = new Vector3 (hp, 1f, 1f);
			}
			
			//Modify Life
			defender.statistics.health.Modify(-damage);

			//Fatigue
			if(Main.ActiveHeroStats.UseHunger){
				// When hunger is on, every landed hit drains nutrition from the defender, whether
				// hero or mob.
				defender.statistics.Nutrition.Modify(-(Main.fatigueFactor*20f));
			}

			// These events fire after health has changed, so handlers see the new value.
			attacker.OnDamageGiven(attacker, defender, damage);
			defender.OnDamageTaken(defender, attacker, damage);
			
			//############################################
			//Create Damage Icon
			//############################################
			GameObject damageEffect = GameData.Instance.MyEffect[1];
			damageEffect = GameObject.Instantiate(damageEffect, defender.transform.position, Quaternion.EulerRotation(new Vector3(-45, 0,0))) as GameObject;
			
			//Update lifebar
			if(defender.actorType != TELNODOR.ActorType.Projectile && defender.lifeBar != null){
				float hp1 = defender.GetTotalStatistics().health.Current/defender.GetTotalStatistics().health.Max;
				if(hp1 < 0f){
					hp1 = 0f;
				}
				defender.lifeBar.transform.localScale = new Vector3 (hp1, 1f, 1f);
			}
			
			if(attacker.actorType != TELNODOR.ActorType.Projectile){
				float hp2 = attacker.GetTotalStatistics().health.Current/attacker.GetTotalStatistics().health.Max;
				if(hp2 < 0f){
					hp2 = 0f;
				}
				attacker.lifeBar.transform.localScale = new Vector3 (hp2, 1f, 1f);
			}

			ELVAVEL_UI.instance.UpdateUI();
			CheckColor(attacker);
			CheckColor(defender);

			// A projectile hit logs a message only above the 1-point floor.
			if(attacker.actorType == TELNODOR.ActorType.Projectile && damage > 1){
				ELVAVEL_UI.instance.messageBox.AddEntry("<color=yellow>" + attacker.Name + " has hit " + defender.Name + " for: "+ damage +" HP!<color=white>");
			}

			//##################################################
			//Death
			//##################################################
			if (defender.GetTotalStatistics().health.ReachedMin())
			{
				//get stuff
				Vector2 pos = defender.GetPosition();
				// Experience comes from the defender's experienceYield. Kills by hero-side
				// projectiles are credited to the active hero.
				float myXPToGain = defender.GetTotalStatistics().experienceYield.Current;
				Actor myAttacker = attacker;
				if(myAttacker.actorType == TELNODOR.ActorType.Projectile && myAttacker.faction == Actor.Faction.GoodGuys){
					myAttacker = Main.ActiveHero;
				}

				//need to send the experience from the killer to the hero
				myAttacker.OnExperienceToGain(myAttacker, ref myXPToGain);
				myAttacker.OnExperienceGained(myAttacker, myXPToGain);
				myAttacker.OnKill(myAttacker, defender);
				defender.OnDeath(defender, myAttacker);

				//remove lifebar
				float hp1 = 0f;
				// Only a direct hero attacker leaves fight mode, hides its bar when AutoBar is
				// set, and re-arms the protection bubble by clearing bubblebreak.
				if(attacker.isTheMainActor == true)
				{
					//Toggle fight Mode
					attacker.isFighting = false;
					hp1 = attacker.GetTotalStatistics().health.Current/attacker.GetTotalStatistics().health.Max;
					if(hp1 < 0f){
						hp1 = 0f;
					}
					attacker.lifeBar.transform.localScale = new Vector3 (hp1, 1f, 1f);
					if(Main.AutoBar){attacker.lifeBar.SetActive(false);}

					//Update Hero faceHud0
					ELVAVEL_UI.instance.ChangeFace();

					//Protection bubble
					bubblebreak = false;
				}
				else if(attacker.faction == Actor.Faction.GoodGuys && attacker.actorType != TELNODOR.ActorType.Projectile) // name of objects with lifebar on scene
				{
					//Toggle fight Mode
					attacker.isFighting = false;
					hp1 = attacker.GetTotalStatistics().health.Current/attacker.GetTotalStatistics().health.Max;
					if(hp1 < 0f){
						hp1 = 0f;
					}
					attacker.lifeBar.transform.localScale = new Vector3 (attacker.GetTotalStatistics().health.Current/attacker.GetTotalStatistics().health.Max,
					                                                    1f, 1f);
					attacker.lifeBar.SetActive(false);

					//Reset Action
					attacker.SetAction<Action_Idle>(null);
					attacker.PerformAction();
					attacker.GetMapObject().myAnimState = TELNODOR.AnimState.Walk;
					attacker.GetMapObject().TestAnimState();
				}
				
				//give loot
				if(attacker.isTheMainActor == true && Main.ActiveHeroStats.Larceny > 0){
					// Generate loot bonus
					int randomFlux1 = Random.Range(0, 100);
					// Larceny is rolled on 0 to 99 with <=, so Larceny 20 drops gold on 21% of the
					// hero's direct kills, at the defender's cell.
					if(randomFlux1 <= Main.ActiveHeroStats.Larceny) {
						AudioController.Play("TakeGold");
						Framework.CreateMapObject(MapObject.ObjectType.Item,"Gold",(int)pos.x, (int)pos.y);
					}
				}
			}

			//#####################################################
			//remove projectile
			//#####################################################
			if(attacker.actorType == TELNODOR.ActorType.Projectile){
				// Health is set to zero and isActive is cleared. The inactive guard at the top
				// then rejects any further hit from this projectile.
				attacker.statistics.health.Set(0f,1f);
				attacker.isActive = false;
				// Only a projectile of the hero's side turns its defender on the hero.
				if(attacker.faction == Actor.Faction.GoodGuys){
					// Only projectiles of the hero's side turn the defender against the hero.
					defender.ai.target = Main.ActiveHero;
					defender.ai.SetToAggressive(Main.ActiveHero);
					defender.ai.OnAttacked(Main.ActiveHero);
				}
			}

			//Attacker turns on the hero when hitting a projectile
			if(defender.actorType == TELNODOR.ActorType.Projectile ){
				// The attacker, not the projectile it hit, is turned against the hero.
				attacker.ai.target = Main.ActiveHero;
				attacker.ai.SetToAggressive(Main.ActiveHero);
				attacker.ai.OnAttacked(Main.ActiveHero);
			}

			//#############################################
			//Dark Repulsor
			//#############################################
			if(defender.isTheMainActor == true && Main.ActiveHeroStats.DarkRepulsor == true){
				//display shockwave
				GameObject shockWave = GameData.Instance.MyEffect[17];
				shockWave = GameObject.Instantiate(shockWave, new Vector3(attacker.transform.position.x,attacker.transform.position.y,0), Quaternion.identity) as GameObject;
				
				GoRejectThis(attacker.GetPosition(), defender.GetPosition(), 3, 1);
			}

			//#############################################
			//Trap Death
			//#############################################
			if(attacker.MobType == TELNODOR.typeMob.Trap){
				// Traps are used up after their first hit that lands, and are removed from the
				// current map.
				attacker.statistics.health.Set(0f,1f);
				Map myMap = Framework.map;
				Framework.RemoveMapObject(attacker.GetMapObject(),myMap);
			}
			
		}
		//########################################################################
		//End of Combat.Perform
		//########################################################################

		private void ShowCrit(GameObject defender, bool isright, int damage){
			// Instance helper that forwards to the UI's crit popup.
			ELVAVEL_UI.instance.ShowCrit(defender, isright, damage);
		}

		//############################################
		//Dark Repulsor shockwave
		//############################################
		private static void GoRejectThis(Vector2 posAttack, Vector2 posStart, int distance, int duration){
			
			// Pushes the actor standing at posAttack away from posStart, moving along their unit
			// direction vector.
			Vector2 newPos = Vector2.zero;
			Vector2 travel  = Vector2.zero;
			//Reject player
			Vector2 dir = posAttack - posStart;
			dir.Normalize();
			// The first candidate cell lies one step beyond the attacker.
			newPos = posAttack + dir;
			bool canMove = false;
			
			// Each pass tests the current cell and advances only if the cell is in bounds and not
			// solid. A blocked cell is tested again on every later pass, so the push stops at the
			// last open cell before the first obstacle. Example: hero at (5,5) and attacker at
			// (6,5) with open cells (7,5), (8,5) and (9,5) ends at (9,5). Positions are truncated
			// to ints when tested.
			for(int n=0;n < distance;n++){
				if(!Framework.map.IsPositionOutOfBound((int)newPos.x, (int)newPos.y) && !Framework.map.GetNodeAt((int)newPos.x, (int)newPos.y).geometry.isSolid){
					travel = newPos;
					newPos += dir;
					canMove = true;
				}
			}

			// The actor is looked up again at its own map cell and rooted even when no step was
			// possible.
			Actor victimActor = Framework.map.GetActorAt((int)posAttack.x, (int)posAttack.y);
			victimActor.GetComponent<AI>().isRoot = true;
			victimActor.GetComponent<AI>().rootCounter = duration;
			
			if(canMove){
				Framework.map.MoveActorTo(victimActor, (int)travel.x, (int)travel.y);
			}
			
		}

		/// <summary>
		/// Poison takes priority over curse when the state colour is chosen. A hero without either
		/// still gets the plain InFight state, and the HUD face is refreshed.
		/// </summary>
		private static void CheckColor(Actor myActor){
			//Apply Actor State color
			if(myActor.isPoisoned){
				myActor.Mystate = TELNODOR.StateEffect.InFightPoisoned;
			}else if(myActor.isCursed){
				myActor.Mystate = TELNODOR.StateEffect.InFightCursed;
			}else{
				myActor.Mystate = TELNODOR.StateEffect.InFight;
			}

			if(myActor.isTheMainActor){ELVAVEL_UI.instance.ChangeFace();}
		}

		//#####################################################
		//add trimmed down projectiles stats to attack stats
		//#####################################################
		static Statistics RecalculateStat(Actor myActor){
			// For the main actor, the poison, bleed, curse and magic stats of the equipped ranged
			// and thrown items are subtracted from the totals. Example: poisonChance 25 with a bow
			// adding 10 gives 15. Other actors get their totals unchanged.
			Statistics myStatResult = myActor.GetTotalStatistics();
			
			if(myActor.isTheMainActor){
				if(myActor.inventory.ranged != null){
					myStatResult.poisonChance.Modify( -myActor.inventory.ranged.statistics.poisonChance.Current);
					myStatResult.poisonDamage.Modify( -myActor.inventory.ranged.statistics.poisonDamage.Current);
					myStatResult.bleedChance.Modify( -myActor.inventory.ranged.statistics.bleedChance.Current);
					myStatResult.bleedDamage.Modify( -myActor.inventory.ranged.statistics.bleedDamage.Current);
					myStatResult.curseChance.Modify( -myActor.inventory.ranged.statistics.curseChance.Current);
					myStatResult.cursePower.Modify( -myActor.inventory.ranged.statistics.cursePower.Current);
					myStatResult.magicChance.Modify( -myActor.inventory.ranged.statistics.magicChance.Current);
					myStatResult.magicDamage.Modify( -myActor.inventory.ranged.statistics.magicDamage.Current);
				}
				if(myActor.inventory.thrown != null){
					myStatResult.poisonChance.Modify( -myActor.inventory.thrown.statistics.poisonChance.Current);
					myStatResult.poisonDamage.Modify( -myActor.inventory.thrown.statistics.poisonDamage.Current);
					myStatResult.bleedChance.Modify( -myActor.inventory.thrown.statistics.bleedChance.Current);
					myStatResult.bleedDamage.Modify( -myActor.inventory.thrown.statistics.bleedDamage.Current);
					myStatResult.curseChance.Modify( -myActor.inventory.thrown.statistics.curseChance.Current);
					myStatResult.cursePower.Modify( -myActor.inventory.thrown.statistics.cursePower.Current);
					myStatResult.magicChance.Modify( -myActor.inventory.thrown.statistics.magicChance.Current);
					myStatResult.magicDamage.Modify( -myActor.inventory.thrown.statistics.magicDamage.Current);
				}
			}
			
			return myStatResult;
		}

		//#################################
		//Damage Resistance check
		//#################################
		private static float CalcArmorReductionVSMagic(float damage, Actor defender){
			
			// Returns the fraction of magic damage blocked. Armor counts for only a quarter here,
			// and the top tier blocks 0.5.
			float myValue=0f;
			float myArmor=0f;
			
			// Example: defense 16 plus enchantment 4 gives 5.
			myArmor = myArmor = (defender.GetTotalStatistics().defense.Current + defender.GetTotalStatistics().defense.Enchantment)/4;
			float myPourcent = 0f;
			
			// When damage is 0, the ratio becomes infinite for positive armor and NaN for zero
			// armor. NaN fails every tier and returns 0.
			myPourcent = ((myArmor/damage)*100f);
			
			// Each full 10% of the ratio adds 0.05. Example: armor 5 against 10 magic is 50%,
			// which gives 0.25, so 10 becomes 7.5.
			if(myPourcent >= 100){
				myValue = 0.5f;
			}else if(myPourcent >= 90){
				myValue = 0.45f;
			}else if(myPourcent >= 80){
				myValue = 0.4f;
			}else if(myPourcent >= 70){
				myValue = 0.35f;
			}else if(myPourcent >= 60){
				myValue = 0.3f;
			}else if(myPourcent >= 50){
				myValue = 0.25f;
			}else if(myPourcent >= 40){
				myValue = 0.2f;
			}else if(myPourcent >= 30){
				myValue = 0.15f;
			}else if(myPourcent >= 20){
				myValue = 0.1f;
			}else if(myPourcent >= 10){
				myValue = 0.05f;
			}else{
				myValue = 0f;
			}
			
			return myValue;
		}
		
		/// <summary>
		/// Returns the fraction of physical damage blocked, taken from the ratio of defense plus
		/// enchantment to the incoming damage.
		/// </summary>
		private static float CalcArmorReduction(float damage, Actor defender){
			
			float myValue=0f;
			float myArmor=0f;
			
			myArmor = myArmor = defender.GetTotalStatistics().defense.Current + defender.GetTotalStatistics().defense.Enchantment;
			float myPourcent = 0f;
			
			// Example: 20 damage against 9 armor is 45%.
			myPourcent = ((myArmor/damage)*100f);
			
			// The tiers step by 0.1 from 20% up and reach 0.9 at 100% or more. 10% gives 0.05 and
			// anything below gives 0. In the example, 45% gives 0.3, so 20 becomes 14.
			if(myPourcent >= 100){
				myValue = 0.9f;
			}else if(myPourcent >= 90){
				myValue = 0.8f;
			}else if(myPourcent >= 80){
				myValue = 0.7f;
			}else if(myPourcent >= 70){
				myValue = 0.6f;
			}else if(myPourcent >= 60){
				myValue = 0.5f;
			}else if(myPourcent >= 50){
				myValue = 0.4f;
			}else if(myPourcent >= 40){
				myValue = 0.3f;
			}else if(myPourcent >= 30){
				myValue = 0.2f;
			}else if(myPourcent >= 20){
				myValue = 0.1f;
			}else if(myPourcent >= 10){
				myValue = 0.05f;
			}else{
				myValue = 0f;
			}
			
			return myValue;
		}
		

	}
	
}//NameSpace
