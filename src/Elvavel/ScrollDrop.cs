/*
 * Applies the effect of a read scroll, chosen by the item's Name, to the active hero's equipment,
 * spells or position, and logs each outcome with sounds. Equipment scrolls scan the hero's slots
 * in a fixed order and act on the first one that qualifies. Every matched case runs base.OnUse
 * before its effect, while a Name that matches no case does nothing at all. Results are written
 * straight into the shared Main, Framework and UI singletons rather than returned.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;
namespace Elvavel
{
	[AddComponentMenu("Scripts/Elvavel/Items/Consumables/ScrollDrop")]
	public class ScrollDrop : Item
	{
		public override void OnUse()
		{
			var vfX = new GameObject();
			string spellType = string.Empty;
			// Dispatch is by exact Name string, so an item whose Name differs from these labels
			// produces no effect.
			switch (this.Name)
				{
				case "Scroll Curse":
					base.OnUse ();
					// Curses only the first equipped item among main hand, off hand and ranged,
					// lowering its enchantment by one. Weapon slots lose attack enchantment and
					// the off hand loses defense, so a +2 sword becomes +1 and is flagged cursed.
					if (Main.ActiveHero.inventory.mainHand != null) {
						float n = Main.ActiveHero.inventory.mainHand.statistics.attack.Enchantment;
						Main.ActiveHero.inventory.mainHand.statistics.attack.SetEnchantment(n - 1);
						Main.ActiveHero.inventory.mainHand.isCursed = true;
						ELVAVEL_UI.instance.messageBox.AddEntry(""+Main.ActiveHero.inventory.mainHand.Name+" is now Cursed!");
						AudioController.Play (this.gameObject.GetComponent<MapObject> ().ShudderSound);
					} else 					
					if (Main.ActiveHero.inventory.offHand != null) {
						float n = Main.ActiveHero.inventory.offHand.statistics.defense.Enchantment;
						Main.ActiveHero.inventory.offHand.statistics.defense.SetEnchantment(n - 1);
						Main.ActiveHero.inventory.offHand.isCursed = true;
						ELVAVEL_UI.instance.messageBox.AddEntry(""+Main.ActiveHero.inventory.offHand.Name+" is now Cursed!");
						AudioController.Play (this.gameObject.GetComponent<MapObject> ().ShudderSound);
					} else 			
						if (Main.ActiveHero.inventory.ranged != null) {
						float n = Main.ActiveHero.inventory.ranged.statistics.attack.Enchantment;
						Main.ActiveHero.inventory.ranged.statistics.attack.SetEnchantment(n - 1);
						Main.ActiveHero.inventory.ranged.isCursed = true;
						ELVAVEL_UI.instance.messageBox.AddEntry(""+Main.ActiveHero.inventory.ranged.Name+" is now Cursed!");
						AudioController.Play (this.gameObject.GetComponent<MapObject> ().ShudderSound);
					} else {
					// With no weapon slot filled, nothing is cursed; only a message and the
					// Shudder sound result.
					ELVAVEL_UI.instance.messageBox.AddEntry("You feel observed.");
					AudioController.Play (this.gameObject.GetComponent<MapObject> ().ShudderSound);
					}
					// Plays after whichever branch ran, so every reading adds the Curse sound on
					// top of the Shudder sound.
					AudioController.Play ("Curse");
				return;
				case "Scroll Destruction":
					base.OnUse ();
					// Destroys only the first equipped item among main hand, off hand and ranged,
					// using the same slot order as the curse scroll.
					if (Main.ActiveHero.inventory.mainHand != null) {
					Item left = Main.ActiveHero.inventory.mainHand;
						// The item is unequipped, then dropped, then its map object is destroyed.
						// After that, the slot icon is deactivated and the icon object held by
						// UIInventory is destroyed.
						Main.ActiveHero.inventory.UnEquip(left.equipmentSlot);
						Main.ActiveHero.inventory.DropItem(left);
						ELVAVEL_UI.instance.messageBox.AddEntry(""+left.Name+" destroyed!");
						Framework.DestroyMapObject(left.gameObject.GetComponent<MapObject> (), Framework.map);
						GameObject oldWeaponM = UIInventory.instance.MainHand.item;
						// Only the main-hand branch resets the melee wield state to Nothing.
						Main.myActiveWeaponMelee = TELNODOR.Wielded.Nothing;
						UIInventory.instance.DeActivateEquipIcon(TELNODOR.SlotType.MainHand);
						UnityEngine.Object.Destroy (oldWeaponM);
				} else 					
					if (Main.ActiveHero.inventory.offHand != null) {
					Item left2 = Main.ActiveHero.inventory.offHand;
						Main.ActiveHero.inventory.UnEquip(left2.equipmentSlot);
						Main.ActiveHero.inventory.DropItem(left2);
						ELVAVEL_UI.instance.messageBox.AddEntry(""+left2.Name+" destroyed!");
						Framework.DestroyMapObject(left2.gameObject.GetComponent<MapObject> (), Framework.map);
						GameObject oldWeaponM = UIInventory.instance.OffHand.item;
						UIInventory.instance.DeActivateEquipIcon(TELNODOR.SlotType.OffHand);
						UnityEngine.Object.Destroy (oldWeaponM);
				} else 				
					if (Main.ActiveHero.inventory.ranged != null) {
					Item left3 = Main.ActiveHero.inventory.ranged;
						Main.ActiveHero.inventory.UnEquip(left3.equipmentSlot);
						Main.ActiveHero.inventory.DropItem(left3);
						ELVAVEL_UI.instance.messageBox.AddEntry(""+left3.Name+" destroyed!");
						Framework.DestroyMapObject(left3.gameObject.GetComponent<MapObject> (), Framework.map);
						GameObject oldWeaponM = UIInventory.instance.Ranged.item;
						UIInventory.instance.DeActivateEquipIcon(TELNODOR.SlotType.Ranged);
						UnityEngine.Object.Destroy (oldWeaponM);
				} else {
					// With nothing equipped, the scroll only logs a message; the Curse sound and
					// UI refresh below still run.
					ELVAVEL_UI.instance.messageBox.AddEntry("A bolt of thunder just strike near you.");
				}
					AudioController.Play ("Curse");
					ELVAVEL_UI.instance.UpdateUI ();
				return;
				case "Scroll Enchantment":
					base.OnUse ();

					// Works like the curse scroll in reverse: the first equipped item among main
					// hand, off hand and ranged gains one enchantment level and loses its curse
					// flag, so a cursed -1 weapon becomes an uncursed +0.
					if (Main.ActiveHero.inventory.mainHand != null) {
						float n = Main.ActiveHero.inventory.mainHand.statistics.attack.Enchantment;
						Main.ActiveHero.inventory.mainHand.statistics.attack.SetEnchantment(n + 1);
						Main.ActiveHero.inventory.mainHand.isCursed = false;
						// The log reads the enchantment after the increment, so it shows the new
						// value.
						ELVAVEL_UI.instance.messageBox.AddEntry(""+Main.ActiveHero.inventory.mainHand.Name+" is now Enchanted +"+Main.ActiveHero.inventory.mainHand.statistics.attack.Enchantment);
						AudioController.Play (this.gameObject.GetComponent<MapObject> ().ShudderSound);
					} else 					
					if (Main.ActiveHero.inventory.offHand != null) {
						float n = Main.ActiveHero.inventory.offHand.statistics.defense.Enchantment;
						Main.ActiveHero.inventory.offHand.statistics.defense.SetEnchantment(n + 1);
						Main.ActiveHero.inventory.offHand.isCursed = false;
						ELVAVEL_UI.instance.messageBox.AddEntry(""+Main.ActiveHero.inventory.offHand.Name+" is now Enchanted +"+Main.ActiveHero.inventory.offHand.statistics.defense.Enchantment);
						AudioController.Play (this.gameObject.GetComponent<MapObject> ().ShudderSound);
					} else 			
						if (Main.ActiveHero.inventory.ranged != null) {
						float n = Main.ActiveHero.inventory.ranged.statistics.attack.Enchantment;
						Main.ActiveHero.inventory.ranged.statistics.attack.SetEnchantment(n + 1);
						Main.ActiveHero.inventory.ranged.isCursed = false;
						ELVAVEL_UI.instance.messageBox.AddEntry(""+Main.ActiveHero.inventory.ranged.Name+" is now Enchanted +"+Main.ActiveHero.inventory.ranged.statistics.attack.Enchantment);
						AudioController.Play (this.gameObject.GetComponent<MapObject> ().ShudderSound);
					} else {
					ELVAVEL_UI.instance.messageBox.AddEntry("You feel observed.");
					AudioController.Play (this.gameObject.GetComponent<MapObject> ().ShudderSound);
					}
					// The Benediction sound plays after any branch, including the one with nothing
					// equipped.
					AudioController.Play ("Benediction");
				return;
				case "Scroll Fireball":
				base.OnUse ();
					// Does not cast the spell. It loads a copy of MageRunes[1] into
					// Main.myActiveRune, raises Main.SpellPrecasted and activates the compass,
					// leaving the target to be chosen afterwards.
					ELVAVEL_UI.instance.ShowSpellCursor (2, 10);
					Main.myActiveRune = UnityEngine.Object.Instantiate<TELNODOR.Rune> (GameData.Instance.MageRunes[1]);
					Main.SpellPrecasted = true;
					// Fireball power is 30 plus five per hero level, so level 4 gives 50.
					float pow = 30 + Main.ActiveHero.experienceSystem.level*5;
			Main.myActiveRune.Power = (int)pow;
					ELVAVEL_UI.instance.messageBox.AddEntry ("<color=yellow>Fireball precasted, chose a target.<color=white>");
					Main.ActiveHero.AttackElement = TELNODOR.attackElement.Fire;
					ELVAVEL_UI.instance.ActivateCompass ();
					AudioController.Play (this.gameObject.GetComponent<MapObject> ().ShudderSound);
				return;
				case "Scroll Identification":
				base.OnUse ();
					// Only raises Main.AutoID; nothing is identified here.
					Main.AutoID = true;
				ELVAVEL_UI.instance.messageBox.AddEntry ("Drag an item to the eye to identify it automaticaly.");
					AudioController.Play (this.gameObject.GetComponent<MapObject> ().ShudderSound);
				return;
				case "Scroll Recharge":
				base.OnUse ();
				bool canRead=false;
					// Recharges only a ranged item of type Scepter. Any other ranged item, or
					// none, falls through to the failure message.
					if (Main.ActiveHero.inventory.ranged != null && Main.ActiveHero.inventory.ranged.rangedType == Item.RangedType.Scepter) {
						// Sets usage to a fixed 30 rather than adding to it, then lets UIInventory
						// recheck the item's ammo state.
						Main.ActiveHero.inventory.ranged.usageCount = 30;
						UIInventory.instance.CheckExpiredAmmo (Main.ActiveHero.inventory.ranged);
						ELVAVEL_UI.instance.messageBox.AddEntry (""+Main.ActiveHero.inventory.ranged.Name+" is now Recharged!");
					AudioController.Play ("Recharge");
					canRead = true;
						}
					// canRead is set only by the scepter branch, so only that branch avoids the
					// Fail sound.
					if(!canRead) {
				ELVAVEL_UI.instance.messageBox.AddEntry("Nothing happened.");
					AudioController.Play ("Fail");
					}
				return;

				case "Scroll Teleport":
				base.OnUse ();
					// Teleport tries up to 200 random tiles and keeps the first non-solid one that
					// is more than 10 units from the hero. If all 200 tries fail, the hero stays
					// put and a failure message is logged.
					int attempts = 200;

					Vector2 fromPos = Main.ActiveHero.GetPosition ();
					Vector2 destTo = Vector2.zero;
					bool destFound = false;
					int width = Framework.map.width;
					int height = Framework.map.height;
					Vector2 finalDest= Vector2.zero;
					for(int a=0;a<attempts;a++)
					{
				
						// Integer Random.Range excludes its upper bound, so x runs 0..width-1 and
						// y runs 0..height-1, always inside the map.
						destTo = new Vector2((float)UnityEngine.Random.Range(0,width),(float)UnityEngine.Random.Range(0,height));
						// Uses the non-short-circuit &, so the node lookup and the distance are
						// both evaluated on each attempt. Both positions are Vector2 converted to
						// Vector3, so z plays no part in the distance.
						if(!Framework.map.GetNodeAt((int)destTo.x,(int)destTo.y).geometry.isSolid 
							& Vector3.Distance(fromPos,destTo)>10 & !destFound)
						{
							destFound = true;
							finalDest = destTo;
							break;
						}
					}


			if (destFound) {
						// Moves the hero by setting an Action_MoveTo to the chosen tile, then
						// simulates a map turn and updates lights before the teleport sound plays.
						Main.ActiveHero.SetAction<Action_MoveTo>(finalDest);
						ELVAVEL_UI.instance.messageBox.AddEntry ("Your surroundings have changed...");
						AudioController.Play (this.gameObject.GetComponent<MapObject> ().ShudderSound);
						Framework.map.SimulateTurn ();
						Framework.map.UpdateLights ();
						AudioController.Play ("Teleport");
					} else {

						// Failure leaves the hero's position and turn state untouched.
						ELVAVEL_UI.instance.messageBox.AddEntry ("You seem strange, something didn't work.");		
						AudioController.Play ("Fail");
					}


				return;
				case "Scroll Uncurse":
				base.OnUse ();
				// Uncurse checks slots in a fixed order (main hand, off hand, ranged, torso, head,
				// ring, boots, cloak, gauntlet, necklace, thrown) and fixes only the first cursed
				// one; canDo then blocks the later checks. An equipped but uncursed item is
				// skipped, so a cursed ring is still found when the weapons are clean.
				bool canDo=false;
					if (Main.ActiveHero.inventory.mainHand != null & !canDo) {
						if (Main.ActiveHero.inventory.mainHand.isCursed) {
							// Lifting a curse also adds one enchantment level, matching the curse
							// scroll's minus one. Main hand, ranged and thrown gain attack; the
							// other slots gain defense.
							float n = Main.ActiveHero.inventory.mainHand.statistics.attack.Enchantment;
							Main.ActiveHero.inventory.mainHand.statistics.attack.SetEnchantment(n + 1);
							Main.ActiveHero.inventory.mainHand.isCursed = false;
							ELVAVEL_UI.instance.messageBox.AddEntry(""+Main.ActiveHero.inventory.mainHand.Name+" is now Uncursed");
							AudioController.Play ("Benediction");
							canDo = true;
						}
					} 					
					if (Main.ActiveHero.inventory.offHand != null & !canDo) {
						if (Main.ActiveHero.inventory.offHand.isCursed) {
							float n = Main.ActiveHero.inventory.offHand.statistics.defense.Enchantment;
							Main.ActiveHero.inventory.offHand.statistics.defense.SetEnchantment(n + 1);
							Main.ActiveHero.inventory.offHand.isCursed = false;
							ELVAVEL_UI.instance.messageBox.AddEntry(""+Main.ActiveHero.inventory.offHand.Name+" is now Uncursed");
							AudioController.Play ("Benediction");
							canDo = true;
						}
					} 			
					if (Main.ActiveHero.inventory.ranged != null & !canDo) {
						if (Main.ActiveHero.inventory.ranged.isCursed) {
							float n = Main.ActiveHero.inventory.ranged.statistics.attack.Enchantment;
							Main.ActiveHero.inventory.ranged.statistics.attack.SetEnchantment(n + 1);
							Main.ActiveHero.inventory.ranged.isCursed = false;
							ELVAVEL_UI.instance.messageBox.AddEntry(""+Main.ActiveHero.inventory.ranged.Name+" is now Uncursed");
							AudioController.Play ("Benediction");
							canDo = true;
						}
					} 
					if (Main.ActiveHero.inventory.torso != null & !canDo) {
						if (Main.ActiveHero.inventory.torso.isCursed) {
							float n = Main.ActiveHero.inventory.torso.statistics.defense.Enchantment;
							Main.ActiveHero.inventory.torso.statistics.defense.SetEnchantment(n + 1);
							Main.ActiveHero.inventory.torso.isCursed = false;
							ELVAVEL_UI.instance.messageBox.AddEntry(""+Main.ActiveHero.inventory.torso.Name+" is now Uncursed");
							AudioController.Play ("Benediction");
							canDo = true;
						}
					} 	
					if (Main.ActiveHero.inventory.head != null & !canDo) {
						if (Main.ActiveHero.inventory.head.isCursed) {
							float n = Main.ActiveHero.inventory.head.statistics.defense.Enchantment;
							Main.ActiveHero.inventory.head.statistics.defense.SetEnchantment(n + 1);
							Main.ActiveHero.inventory.head.isCursed = false;
							ELVAVEL_UI.instance.messageBox.AddEntry(""+Main.ActiveHero.inventory.head.Name+" is now Uncursed");
							AudioController.Play ("Benediction");
							canDo = true;
						}
					} 	
					if (Main.ActiveHero.inventory.ring != null & !canDo) {
						if (Main.ActiveHero.inventory.ring.isCursed) {
							float n = Main.ActiveHero.inventory.ring.statistics.defense.Enchantment;
							Main.ActiveHero.inventory.ring.statistics.defense.SetEnchantment(n + 1);
							Main.ActiveHero.inventory.ring.isCursed = false;
							ELVAVEL_UI.instance.messageBox.AddEntry(""+Main.ActiveHero.inventory.ring.Name+" is now Uncursed");
							AudioController.Play ("Benediction");
							canDo = true;
						}
					} 	
					if (Main.ActiveHero.inventory.boots != null & !canDo) {
						if (Main.ActiveHero.inventory.boots.isCursed) {
							float n = Main.ActiveHero.inventory.boots.statistics.defense.Enchantment;
							Main.ActiveHero.inventory.boots.statistics.defense.SetEnchantment(n + 1);
							Main.ActiveHero.inventory.boots.isCursed = false;
							ELVAVEL_UI.instance.messageBox.AddEntry(""+Main.ActiveHero.inventory.boots.Name+" is now Uncursed");
							AudioController.Play ("Benediction");
							canDo = true;
						}
					} 
					if (Main.ActiveHero.inventory.cloak != null & !canDo) {
						if (Main.ActiveHero.inventory.cloak.isCursed) {
							float n = Main.ActiveHero.inventory.cloak.statistics.defense.Enchantment;
							Main.ActiveHero.inventory.cloak.statistics.defense.SetEnchantment(n + 1);
							Main.ActiveHero.inventory.cloak.isCursed = false;
							ELVAVEL_UI.instance.messageBox.AddEntry(""+Main.ActiveHero.inventory.cloak.Name+" is now Uncursed");
							AudioController.Play ("Benediction");
							canDo = true;
						}
					} 
					if (Main.ActiveHero.inventory.gauntlet != null & !canDo) {
						if (Main.ActiveHero.inventory.gauntlet.isCursed) {
							float n = Main.ActiveHero.inventory.gauntlet.statistics.defense.Enchantment;
							Main.ActiveHero.inventory.gauntlet.statistics.defense.SetEnchantment(n + 1);
							Main.ActiveHero.inventory.gauntlet.isCursed = false;
							ELVAVEL_UI.instance.messageBox.AddEntry(""+Main.ActiveHero.inventory.gauntlet.Name+" is now Uncursed");
							AudioController.Play ("Benediction");
							canDo = true;
						}
					} 
					if (Main.ActiveHero.inventory.necklace != null & !canDo) {
						if (Main.ActiveHero.inventory.necklace.isCursed) {
							float n = Main.ActiveHero.inventory.necklace.statistics.defense.Enchantment;
							Main.ActiveHero.inventory.necklace.statistics.defense.SetEnchantment(n + 1);
							Main.ActiveHero.inventory.necklace.isCursed = false;
							ELVAVEL_UI.instance.messageBox.AddEntry(""+Main.ActiveHero.inventory.necklace.Name+" is now Uncursed");
							AudioController.Play ("Benediction");
							canDo = true;
						}
					} 
					if (Main.ActiveHero.inventory.thrown != null & !canDo) {
						if (Main.ActiveHero.inventory.thrown.isCursed) {
							float n = Main.ActiveHero.inventory.thrown.statistics.attack.Enchantment;
							Main.ActiveHero.inventory.thrown.statistics.attack.SetEnchantment(n + 1);
							Main.ActiveHero.inventory.thrown.isCursed = false;
							ELVAVEL_UI.instance.messageBox.AddEntry(""+Main.ActiveHero.inventory.thrown.Name+" is now Uncursed");
							AudioController.Play ("Benediction");
							canDo = true;
						}
					} 
					// When no slot held a cursed item, a neutral message is logged with the
					// Shudder sound.
					if(!canDo)
					{
					ELVAVEL_UI.instance.messageBox.AddEntry ("You feel examined.");
					AudioController.Play (this.gameObject.GetComponent<MapObject> ().ShudderSound);
					}
				// Plays on every path, so a successful uncurse sounds Benediction twice.
				AudioController.Play ("Benediction");
				return;
				}
		}
}
}
