/*
 * Applies a drunk potion's effect, chosen by the item's Name, to the owner: healing, mana, acid
 * damage, timed strength changes, poison, fire removal or cleansing. Each case runs base.OnUse
 * first, changes the owner's statistics or status flags, updates the UI and plays the item's
 * destroyed sound. Buff and status UI is driven only when the owner is the main actor. A Name that
 * matches no case does nothing, not even the base step.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;
namespace Elvavel
{
	[AddComponentMenu("Scripts/Elvavel/Items/Consumables/PotionDrop")]
	public class PotionDrop : Item
	{
		public override void OnUse()
		{
			var vfX = new GameObject();
			string spellType = string.Empty;
			float duration = 0f;
			int temp=0;
			switch (this.Name)
				{
				case "Health Potion":
					base.OnUse();
					 // The heal is the potion's health value plus five per active-hero level, so
					 // 25 at level 2 gives 35. The effect spawns at the hero, not at the item.
					 temp = (int)(this.statistics.health.Current + Main.ActiveHero.experienceSystem.level * 5);
					this.owner.statistics.health.Modify (temp);
					ELVAVEL_UI.instance.messageBox.AddEntry("Restored "+temp+" Hit Points!");
					vfX = GameData.Instance.MyEffect [9];
					spellType = "+" + temp;
					vfX = GameObject.Instantiate (vfX, Main.ActiveHero.gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0f,0f,0f)));
					vfX.GetComponentInChildren<ChangeText>().NewText("" + spellType);
					ELVAVEL_UI.instance.UpdateUI ();
					AudioController.Play (this.gameObject.GetComponent<MapObject> ().DestroyedSound);
					return;
				case "Mana Potion":
					base.OnUse();
					 temp = (int)(this.statistics.mana.Current + Main.ActiveHero.experienceSystem.level * 5);
					this.owner.statistics.mana.Modify (temp);
					ELVAVEL_UI.instance.messageBox.AddEntry("Restored "+temp+" Mana Points!");
					vfX = GameData.Instance.MyEffect [10];
					spellType = "+" + temp;
					vfX = GameObject.Instantiate (vfX, Main.ActiveHero.gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0f,0f,0f)));
					vfX.GetComponentInChildren<ChangeText>().NewText("" + spellType);
					ELVAVEL_UI.instance.UpdateUI ();
					AudioController.Play (this.gameObject.GetComponent<MapObject> ().DestroyedSound);
					return;
				case "Acid Potion":
					base.OnUse ();
					 // The drain is the potion value plus level*5, taken off. Value 10 at level 4
					 // gives -30, so Modify lowers health.
					 temp = (int)(-this.statistics.health.Current - Main.ActiveHero.experienceSystem.level * 5);
					this.owner.statistics.health.Modify (temp);
					// Death is checked on total statistics after the drain, so equipment bonuses
					// count. At zero or below, the hero's death, the end panel and a simulated
					// turn run, and the message and effect below still follow.
					if (this.owner.GetTotalStatistics ().health.Current <= 0f) {
							Main.KillingEffect = "Acid";
							Main.ActiveHero.OnDeath (Main.ActiveHero, ELVAVEL_UI.instance.KillingEffect);
							Framework.mainCamera.transform.SetParent (null);
							ELVAVEL_UI.instance.ShowEndPanel ();
							Framework.SimulateTurn ();
					}
					ELVAVEL_UI.instance.messageBox.AddEntry ("Acid ingested you lose "+Mathf.Abs(temp)+" Health Points!");
					vfX = GameData.Instance.MyEffect [25];
					spellType = temp + "";
					vfX = GameObject.Instantiate (vfX, Main.ActiveHero.gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0f,0f,0f)));
					vfX.GetComponentInChildren<ChangeText>().NewText("" + spellType);
					ELVAVEL_UI.instance.UpdateUI ();
					AudioController.Play (this.gameObject.GetComponent<MapObject> ().DestroyedSound);
					return;
				case "Weakness Potion":
					base.OnUse();
					// Weakness passes the potion's Strength value to SetBuff without level
					// scaling, unlike the Strength Potion. The UI buff timer is fixed at 100.
					this.owner.statistics.Strength.SetBuff(this.statistics.Strength.Current);
					ELVAVEL_UI.instance.messageBox.AddEntry("You feel so tired...");
					duration = 100f;
					if (this.owner.isTheMainActor) {
							ELVAVEL_UI.instance.SetUpBuff (TELNODOR.Buffs.Weakness, duration, this.statistics.Strength.Current);	
							ELVAVEL_UI.instance.CalcModifiedStats ();
							ELVAVEL_UI.instance.UpdateUI ();
					}
					AudioController.Play (this.gameObject.GetComponent<MapObject> ().DestroyedSound);
					return;
				case "Poison Potion":
					base.OnUse();
					Statistics totalStatistics = this.owner.GetTotalStatistics();
					// Resistance shortens the poison as a percentage of Main.PoisonDuration,
					// truncated to int. A duration of 20 with resistance 25 gives 20 - 5 = 15;
					// resistance 100 gives 0.
					duration = Main.PoisonDuration - (int)(totalStatistics.PoisonResistance.Current * Main.PoisonDuration / 100f);
					// Poison damage is the potion's value plus half the hero level, written as
					// both arguments of Set. The duration is stored the same way.
					this.owner.statistics.myPoison.Set(this.statistics.poisonDamage.Current + Main.ActiveHero.experienceSystem.level / 2, this.statistics.poisonDamage.Current + Main.ActiveHero.experienceSystem.level / 2);
					this.owner.statistics.myPoisonDuration.Set(duration, duration);
					ELVAVEL_UI.instance.messageBox.AddEntry("You got poisoned.");
					this.owner.isPoisoned = true;
					vfX = GameData.Instance.MyEffect[2];
					// The poison effect is rotated -90 about X and parented to the owner, so it
					// moves with them.
					vfX = GameObject.Instantiate (vfX, this.owner.transform.position, Quaternion.EulerRotation(new Vector3(-90f,0f,0f)));
					vfX.transform.SetParent (this.owner.transform);
					if (this.owner.isTheMainActor) {
							ELVAVEL_UI.instance.SetUpBuff (TELNODOR.Buffs.Poisoned, duration, this.statistics.poisonDamage.Current);
							ELVAVEL_UI.instance.UpdateUI ();
					}
					AudioController.Play (this.gameObject.GetComponent<MapObject> ().DestroyedSound);
					return;
				case "Strength Potion":
					base.OnUse();
					// Strength adds half the hero level on top of the potion value, both in the
					// stat buff and in the UI buff readout, and lasts a fixed 100.
					this.owner.statistics.Strength.SetBuff(this.statistics.Strength.Current + Main.ActiveHero.experienceSystem.level / 2);
					ELVAVEL_UI.instance.messageBox.AddEntry("You feel stonger.");
					duration = 100f;
					if (this.owner.isTheMainActor) {
							ELVAVEL_UI.instance.SetUpBuff (TELNODOR.Buffs.Strength, duration, this.statistics.Strength.Current+Main.ActiveHero.experienceSystem.level /2);	
							ELVAVEL_UI.instance.CalcModifiedStats ();
							ELVAVEL_UI.instance.UpdateUI ();
					}
					AudioController.Play (this.gameObject.GetComponent<MapObject> ().DestroyedSound);
					return;
				case "Water Potion":
					base.OnUse ();
					// Water only ends burning. An owner not on fire gets just the message, effect
					// and sound.
					if (this.owner.isOnFire) {
							this.owner.isOnFire = false;
							ELVAVEL_UI.instance.StopBuffSlow (TELNODOR.Buffs.OnFire);	
					}
					ELVAVEL_UI.instance.messageBox.AddEntry("Refreshing.");
					vfX = GameData.Instance.MyEffect [26];
					vfX = GameObject.Instantiate (vfX, Main.ActiveHero.gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0f,0f,0f)));
					vfX.GetComponentInChildren<ChangeText>().NewText("" + spellType);
					AudioController.Play (this.gameObject.GetComponent<MapObject> ().DestroyedSound);
					return;
				case "Cure Potion":
					base.OnUse();
					ELVAVEL_UI.instance.messageBox.AddEntry("You feel cleansed...");
					// For the main actor, curse, poison and the active hero's bleeding are each
					// cleared along with their UI buff, then stats, face and UI refresh. Any other
					// owner only loses the curse and poison flags; bleeding and UI are left alone.
					if (this.owner.isTheMainActor) {
						if (this.owner.isCursed) {
								this.owner.isCursed = false;
								ELVAVEL_UI.instance.StopBuffSlow (TELNODOR.Buffs.Cursed);
							}
							if (this.owner.isPoisoned) {
								this.owner.isPoisoned = false;
								ELVAVEL_UI.instance.StopBuffSlow (TELNODOR.Buffs.Poisoned);
							}
							if (Main.ActiveHero.isBleeding) {
								Main.ActiveHero.isBleeding = false;
								ELVAVEL_UI.instance.StopBuffSlow (TELNODOR.Buffs.Bleeding);
							}
							ELVAVEL_UI.instance.CalcModifiedStats ();
							ELVAVEL_UI.instance.ChangeFace ();
							ELVAVEL_UI.instance.UpdateUI ();
						} else {
							this.owner.isCursed = false;
							this.owner.isPoisoned = false;
						}
						AudioController.Play (this.gameObject.GetComponent<MapObject> ().DestroyedSound);
						return;
				}
			
		}
}
}
