/*
 * Lets an actor take an item from the map node it stands on, if that node holds any. Perform takes
 * the item through Framework.PickUpItem and posts a pickup message. It then routes the item by its
 * behaviourOnPickUp: Normal items are checked against the consumable and general inventory limits,
 * Use items are used at once, and Equip items are equipped unless a two-handed or off-hand
 * conflict sends them to the inventory display instead.
 */
using UnityEngine;

namespace Elvavel
{

    [AddComponentMenu("Scripts/Elvavel/Actions/Action_PickUpItem")]
	public class Action_PickUpItem : Action
	{	
		public Action_PickUpItem()
		{	

		}
		
		public override bool CanPerform(object info = null)
		{
			// The node is found by truncating the owner's position to int, the same way Perform
			// does, so the check and the pickup look at the same node.
			if (Framework.map.GetNodeAt((int)owner.GetPosition().x,(int)owner.GetPosition().y).GetItemCount() == 0)
				return false;
			
			return true;	
		}

		public override void Perform(object info = null)
		{
			base.Perform(info);
			
			Item item = Framework.PickUpItem(owner, (int)owner.GetPosition().x, (int)owner.GetPosition().y);

			if (item.myType == Item.EquipmentType.Potion)
			{
				// A potion or scroll with no entry in its flag dictionary gets no pickup message
				// at all.
				if (Main.potionBool.ContainsKey(item.Name))
				{
					// True shows the item's own Name; false shows the name mapped in potionDico,
					// so such a potion is announced as "<mapped name> potion!".
					if (Main.potionBool[item.Name])
					{
						ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["pickup"] + " Picked up item: " + item.Name + "!");
					}
					else
					{
						ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["pickup"] + " Picked up item: " + Main.potionDico[item.Name] + " potion!");
					}
				}
			}
			else if (item.myType == Item.EquipmentType.Scroll)
			{
				if (Main.scrollBool.ContainsKey(item.Name))
				{
					if (Main.scrollBool[item.Name])
					{
						ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["pickup"] + " Picked up item: " + item.Name + "!");
					}
					else
					{
						ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["pickup"] + " Picked up item: " + Main.scrollDico[item.Name] + " scroll!");
					}
				}
			}
			else
			{
				ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["pickup"]+ " Picked up item: " + item.Name + "!");
			}
			if (item.behaviourOnPickUp == Item.BehaviourOnPickUp.Normal)
			{
				// At the consumable limit only a non-stackable item is dropped again, and either
				// way the method returns before the seed check and the inventory display step.
				if (item.equipmentSlot == Item.EquipmentSlot.Consumable && Main.ConsummableFull)
				{
					if (!item.isStackable)
					{
						owner.inventory.DropItem(item);
					}
					ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["bag"] +" Inventory Full!");
					AudioController.Play("InventoryFull");
					return;
				}
				else if (!(item.equipmentSlot == Item.EquipmentSlot.Consumable) && Main.InventoryFull)
				{
					// Items named Arrows or Stones are not dropped when the general inventory is
					// full.
					if (item.Name != "Arrows" && item.Name != "Stones")
					{
						owner.inventory.DropItem(item);
					}
					ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["bag"] +" Inventory Full!");
					AudioController.Play("InventoryFull");
					return;
				}
				else
				{
					// The item must carry a MapObject component; a seed spawns a teleport object
					// named "Teleport" plus the seed's ID on the owner's tile.
					MapObject mp = item.GetComponent<MapObject>();

					if (mp.objectsubType == MapObject.ObjectSubType.Seed)
					{
						Vector2 heroPos = owner.GetPosition();
						Framework.CreateMapObject<MapObject>(MapObject.ObjectType.GeneralObject,"Teleport" + mp.ID, (int)heroPos.x, (int)heroPos.y);
						ELVAVEL_UI.instance.messageBox.AddEntry("<color=orange>You activated a teleport towards the next Zone!<color=white>");
						AudioController.Play("TakeSeed");	
					}
					// Stackable items other than PoisonArrows are not added to the inventory
					// display here.
					if (!item.isStackable || item.Name == "PoisonArrows")
					{
						owner.inventory.AddToInventoryUI(item);
					}
				}
			}
			else if (item.behaviourOnPickUp == Item.BehaviourOnPickUp.Use)
			{
				owner.inventory.Use(item);
			}
			else if (item.behaviourOnPickUp == Item.BehaviourOnPickUp.Equip)
			{
				bool doEquip = true;
				// The Novice Bow also selects ranged wielding when no ranged weapon is held, and
				// is still equipped below.
				if (item.Name == "Novice Bow")
				{
					if (Main.ActiveHero.inventory.ranged == null)
					{
						ELVAVEL_UI.instance.SelectRangedWield();
					}
				}
				// A shield with a two-handed main hand, or a staff with an off-hand item, goes to
				// the inventory display and is not equipped.
				if (item.Name == "Novice Shield")
				{
					if (Main.ActiveHero.inventory.mainHand != null && Main.ActiveHero.inventory.mainHand.is2Handed)
					{
						doEquip = false;
						owner.inventory.AddToInventoryUI(item);
					}
				}
				if (item.Name == "Novice Staff")
				{
					if (Main.ActiveHero.inventory.offHand != null)
					{
						doEquip = false;
						owner.inventory.AddToInventoryUI(item);
					}
				}

				if (doEquip)
				{
					owner.inventory.Equip(item, true);
				}
			}
		}

	}
}
