/*
 * Keeps an actor's carried items in a list plus eleven single-item equipment slots, and moves
 * items between the list, the slots and the ground. AddItem merges arrows, stones and stackable
 * consumables into stacks capped at 30, topping up the equipped thrown stack before carried ones.
 * Equip moves a listed item into its slot and UnEquip moves it back, each followed by a
 * recalculation through the ELVAVEL_UI and UIInventory singletons. The Use methods spend counts
 * and remove items that reach zero, the two statistics methods sum equipped items with special
 * handling of weapon attack, and combat events are forwarded to each occupied slot. Serialize and
 * Deserialize write and read one '='-separated line in a fixed slot order, and SetOwner must run
 * before AddItem or Deserialize since both use the owner.
 */
using TELNODOR;
using System;
using System.Collections.Generic;
using System.Runtime;
using UnityEngine;

namespace Elvavel
{

    /// <summary>
    /// Implements CombatEvents so an actor's combat, level and experience events can be passed on
    /// to whatever is equipped; [Serializable] lets Unity serialize the public list and slot fields
    /// when an Inventory is a field of a serialized object.
    /// </summary>
    [Serializable]
    public class Inventory : CombatEvents
    {
        /// <summary>
        /// Carried, unequipped items. Equip removes an item from here when it lands in a slot and
        /// UnEquip appends it back, so an equipped item is normally held by its slot alone; each
        /// stack kept by AddItem is one entry with its own usageCount.
        /// </summary>
        public List<Item> items = new List<Item>();
        /// <summary>
        /// Each slot field holds at most one item and null means empty; Equip only fills a slot
        /// that is null, and the statistics methods, the combat events and Serialize all read these
        /// fields directly.
        /// </summary>
        public Item head;
        public Item torso;
        public Item boots;
        public Item mainHand;
        public Item offHand;
        /// <summary>
        /// The equipped ranged weapon. Its myAmmoItem link is cleared by DropItem, by DestroyItem
        /// when it pointed at the thrown item, and by Use when that ammo stack expires, each time
        /// followed by a UIInventory ammo check.
        /// </summary>
        public Item ranged;
        /// <summary>
        /// The thrown slot also holds equipped potions, since Equip puts Potion consumables here;
        /// AddItem tops this stack up first when the incoming item has a matching name.
        /// </summary>
        public Item thrown;
        public Item ring;
        public Item necklace;
        public Item cloak;
        public Item gauntlet;

        /// <summary>
        /// The actor this inventory belongs to. AddItem passes it to every item it keeps and calls
        /// owner.GetMapObject() to run the OnItemAdded script, and Deserialize hands it to
        /// PickUpItem, so SetOwner must run before either; owner.GetMapObject() throws while it is
        /// null.
        /// </summary>
        private Actor owner;
        public void SetOwner(Actor owner)
        {
            this.owner = owner;
        }


        /// <summary>
        /// Adds a picked-up item, choosing a branch by name or type: Arrows, Stones, stackable
        /// consumables, or anything else. The stacking branches cap each stack at 30 and try, in
        /// order, the equipped thrown stack, then carried stacks with room, then a new list entry.
        /// Whenever an existing stack absorbs the whole count, the incoming item itself is never
        /// added to the list. Each item that is kept gets the owner, is deactivated in the scene
        /// and is reported to the owner's OnItemAdded script.
        /// </summary>
        public void AddItem(Item item)
        {
            // incomingAmount is the picked-up count, addAmount the merged total tested against the
            // cap of 30, and left the overflow still looking for a stack.
            var incomingAmount = 0;
            var addAmount = 0;
            var left = 0;
            // ret becomes true as soon as an existing stack has taken the pickup, which tells the
            // later fallback stages to skip.
            var ret = false;

            MapObject myOject = item.gameObject.GetComponent<MapObject>();
            // Arrows are recognised by exact name, so an item named any other way falls through to
            // the consumable or generic branch.
            if (item.Name == "Arrows")
            {
                incomingAmount = item.usageCount;
                // The equipped thrown stack is filled first; the && guard avoids reading Name on
                // an empty slot.
                if (thrown != null && thrown.Name == "Arrows")
                {
                    addAmount = thrown.usageCount;

                    addAmount = addAmount + incomingAmount;

                    // Example: thrown holds 25 and 10 arrows arrive, so addAmount is 35, left
                    // becomes 5 and thrown is capped at 30.
                    if (addAmount > 30)
                    {
                        left = addAmount - 30;
                        thrown.usageCount = 30;
                        // The UI is synced once after the thrown stack is capped and again after
                        // the carried stacks have changed.
                        UIInventory.instance.SyncItems();


                        // Overflow is pushed into carried Arrows stacks in list order. A stack
                        // gains all of left and is then re-capped, so a carried stack at 28 with
                        // left 5 reaches 33, keeps 30 and passes 3 on; a full stack at 30 simply
                        // passes the same amount along. The first stack that can absorb the rest
                        // sets left to 0 and ends the loop.
                        for (int xx =0; xx < items.Count; xx ++)
                        {
                            if (items[xx].Name == "Arrows")
                            {
                                items[xx].usageCount = items[xx].usageCount + left;

                                if (items[xx].usageCount > 30)
                                {
                                    left = items[xx].usageCount - 30;
                                    items[xx].usageCount = 30;
                                }
                                else
                                {
                                    left = 0;
                                    break;
                                }

                            }
                        }

                        UIInventory.instance.SyncItems();

                        // Whatever no stack could take stays on the incoming item, which becomes a
                        // new list entry; it is added to the UI and then hidden with
                        // SetActive(false), since it is no longer shown in the scene.
                        if (left > 0)
                        {
                            item.usageCount = left; // arrows left over
                            items.Add(item);
                            item.SetOwner(owner);
                            AddToInventoryUI(item);
                            item.gameObject.SetActive(false);
                            owner.GetMapObject().scriptObject.CallScript("OnItemAdded", item);
                        }
                        // The sound and ret are set whether or not a remainder entry was created.
                        AudioController.Play("TakeWood");
                        ret = true;
                    }
                    else
                    {
                        // The total fits under the cap, so the incoming count is merged into
                        // thrown and the incoming item is not added to the list.
                        thrown.usageCount = addAmount;

                        UIInventory.instance.SyncItems();
                        AudioController.Play("TakeWood");
                        ret = true;
                    }
                }

                // Reached when the thrown slot is empty or holds something other than arrows.
                if (!ret)
                { 
                    for (int xx = 0; xx < items.Count; xx++)
                    {
                        // The single & operators evaluate all three tests each time; the ret ==
                        // false test lets only the first partial stack absorb the pickup when it
                        // fits, because that path keeps looping after setting ret.
                        if (items[xx].Name == "Arrows" & items[xx].usageCount < 30 & ret == false)
                        {
                            addAmount = items[xx].usageCount;

                            addAmount = addAmount + incomingAmount;

                            // Example: a carried stack at 24 plus 10 incoming gives 34, so the
                            // stack is capped at 30 and the incoming item becomes a new entry of
                            // 4; the method returns at once, so no second partial stack is tried.
                            if (addAmount > 30)
                            {
                                left = addAmount - 30;
                                items[xx].usageCount = 30;
                                item.usageCount = left;
                                UIInventory.instance.SyncItems();
                                items.Add(item);
                                item.SetOwner(owner);
                                item.gameObject.SetActive(false);
                                AddToInventoryUI(item);
                                owner.GetMapObject().scriptObject.CallScript("OnItemAdded", item);
                                ret = true;
                                AudioController.Play("TakeWood");
                                return;
                            }
                            else
                            {
                                items[xx].usageCount = addAmount;

                                UIInventory.instance.SyncItems();
                                AudioController.Play("TakeWood");
                                ret = true; 
                            }

                        }
                    }

                    // No partial stack existed, so the item becomes a new entry with its full
                    // count; CalcRangedAmmo is rerun when a ranged weapon is equipped so
                    // UIInventory can recount ammo for it.
                    if (ret != true)
                    {
                        items.Add(item);
                        item.SetOwner(owner);
                        item.gameObject.SetActive(false);
                        AddToInventoryUI(item);
                        owner.GetMapObject().scriptObject.CallScript("OnItemAdded", item);
                        if (ranged != null)
                        {
                            UIInventory.instance.CalcRangedAmmo(ranged);
                        }
                        AudioController.Play("TakeWood");
                    }
                }
            }
            else
            if (item.Name == "Stones")
            {
                // Stones go through the same three stages as arrows, matched by the name Stones,
                // capped at 30 per stack and played with the TakeStone sound.
                incomingAmount = item.usageCount;
                if (thrown != null && thrown.Name == "Stones")
                {
                    addAmount = thrown.usageCount;

                    addAmount = addAmount + incomingAmount;

                    if (addAmount > 30)
                    {
                        left = addAmount - 30;
                        thrown.usageCount = 30;
                        UIInventory.instance.SyncItems();


                        // Overflow from the thrown stack spreads over carried Stones stacks in
                        // list order as for arrows. Example: thrown at 29 plus 6 gives left 5, a
                        // carried stack at 27 becomes 32, keeps 30 and leaves 2 for the next one.
                        for (int xx = 0; xx < items.Count; xx++)
                        {
                            if (items[xx].Name == "Stones")
                            {
                                items[xx].usageCount = items[xx].usageCount + left;

                                if (items[xx].usageCount > 30)
                                {
                                    left = items[xx].usageCount - 30;
                                    items[xx].usageCount = 30;
                                }
                                else
                                {
                                    left = 0;
                                    break;
                                }

                            }
                        }

                        UIInventory.instance.SyncItems();

                        // Stones that no carried stack could hold stay on the incoming item, which
                        // becomes a new entry with that remainder.
                        if (left > 0)
                        {
                            item.usageCount = left; // stones left over
                            items.Add(item);
                            item.SetOwner(owner);
                            AddToInventoryUI(item);
                            item.gameObject.SetActive(false);
                            owner.GetMapObject().scriptObject.CallScript("OnItemAdded", item);
                        }

                        AudioController.Play("TakeStone");
                        ret = true;
                    }
                    else
                    {
                        thrown.usageCount = addAmount;

                        UIInventory.instance.SyncItems();
                        AudioController.Play("TakeStone");
                        ret = true;
                    }
                }

                // Fallback when no stone stack is equipped: fill the first carried Stones stack
                // below 30, or else add the item whole.
                if (!ret)
                {
                    for (int xx = 0; xx < items.Count; xx++)
                    {
                        if (items[xx].Name == "Stones" & items[xx].usageCount < 30 & ret == false)
                        {
                            addAmount = items[xx].usageCount;

                            addAmount = addAmount + incomingAmount;

                            // Example: a carried stack at 20 plus 15 stones gives 35, so it is
                            // capped at 30 and the incoming item is kept as a new entry of 5
                            // before the method returns.
                            if (addAmount > 30)
                            {
                                left = addAmount - 30;
                                items[xx].usageCount = 30;
                                item.usageCount = left;
                                UIInventory.instance.SyncItems();
                                items.Add(item);
                                item.SetOwner(owner);
                                item.gameObject.SetActive(false);
                                AddToInventoryUI(item);
                                owner.GetMapObject().scriptObject.CallScript("OnItemAdded", item);
                                ret = true;
                                AudioController.Play("TakeStone");
                                return;
                            }
                            else
                            {
                                items[xx].usageCount = addAmount;

                                UIInventory.instance.SyncItems();
                                AudioController.Play("TakeStone");
                                ret = true;
                            }

                        }
                    }

                    // No partial Stones stack existed, so the item is added whole and the ranged
                    // ammo is recounted when a ranged weapon is equipped.
                    if (ret != true)
                    {
                        items.Add(item);
                        item.SetOwner(owner);
                        item.gameObject.SetActive(false);
                        AddToInventoryUI(item);
                        owner.GetMapObject().scriptObject.CallScript("OnItemAdded", item);
                        if (ranged != null)
                        {
                            UIInventory.instance.CalcRangedAmmo(ranged);
                        }
                        AudioController.Play("TakeStone");
                    }
                }
            }
            else
            if (item.equipmentSlot == Item.EquipmentSlot.Consumable & item.isStackable)
            {
                // Any stackable consumable stacks with items of the same Name. Unlike arrows and
                // stones, overflow from the thrown stack is not spread over carried stacks but
                // becomes a new entry straight away.
                incomingAmount = item.usageCount;

                // The thrown slot can hold a potion, so an equipped potion stack with the same
                // name is topped up first.
                if (thrown != null && thrown.Name == item.Name)
                {
                    addAmount = thrown.usageCount;

                    addAmount = addAmount + incomingAmount;

                    // Example: an equipped stack of 28 plus 5 gives 33, so thrown keeps 30 and the
                    // incoming item is added as a new entry of 3 before the method returns.
                    if (addAmount > 30)
                    {
                        left = addAmount - 30;
                        thrown.usageCount = 30;
                        UIInventory.instance.SyncItems();

                        item.usageCount = left;
                        items.Add(item);
                        item.SetOwner(owner);
                        AddToInventoryUI(item);
                        item.gameObject.SetActive(false);
                        owner.GetMapObject().scriptObject.CallScript("OnItemAdded", item);
                        ret = true;
                        return;
                    }
                    else
                    {
                        // This branch plays the item's own ShudderSound, read from its MapObject,
                        // instead of a fixed sound name.
                        AudioController.Play(item.GetMapObject().ShudderSound);
                        thrown.usageCount = addAmount;

                        UIInventory.instance.SyncItems();
                        ret = true;
                    }
                }

                if (!ret)
                {
                    // Same first-partial-stack search as for arrows, but matching on the incoming
                    // item's Name; these paths refresh through SyncConso rather than SyncItems.
                    for (int xx = 0; xx < items.Count; xx++)
                    {
                        if (items[xx].Name == item.Name & items[xx].usageCount < 30 & ret == false)
                        {
                            addAmount = items[xx].usageCount;

                            addAmount = addAmount + incomingAmount;

                            if (addAmount > 30)
                            {
                                left = addAmount - 30;
                                items[xx].usageCount = 30;
                                item.usageCount = left;
                                // The capped stack stays at 30 and the incoming item carries the
                                // overflow into its own new entry.
                                UIInventory.instance.SyncConso();
                                items.Add(item);
                                item.SetOwner(owner);
                                item.gameObject.SetActive(false);
                                AddToInventoryUI(item);
                                owner.GetMapObject().scriptObject.CallScript("OnItemAdded", item);
                                ret = true;
                                AudioController.Play(item.GetMapObject().ShudderSound);
                                return;
                            }
                            else
                            {
                                AudioController.Play(item.GetMapObject().ShudderSound);
                                items[xx].usageCount = addAmount;

                                UIInventory.instance.SyncConso();
                                ret = true;
                            }

                        }
                    }

                    // No partial stack with that name exists, so the item is kept whole as a new
                    // entry.
                    if (ret != true)
                    {
                        items.Add(item);
                        item.SetOwner(owner);
                        item.gameObject.SetActive(false);
                        AddToInventoryUI(item);
                        owner.GetMapObject().scriptObject.CallScript("OnItemAdded", item);
                        AudioController.Play(item.GetMapObject().ShudderSound);
                    }
                }
            }




            else
            { 
                // Every other item, including non-stackable consumables, is appended whole with no
                // stacking; this branch neither calls AddToInventoryUI nor plays a sound.
                items.Add(item);
                item.SetOwner(owner);
                item.gameObject.SetActive(false);
                owner.GetMapObject().scriptObject.CallScript("OnItemAdded", item);
            }

        }

        /// <summary>
        /// Registers the item with the UIInventory singleton and plays its ShudderSound unless
        /// Main.ReloadEquip is true, which silences it. Whenever the sound plays, the item's
        /// GameObject must carry a MapObject component, since the sound is read from it.
        /// </summary>
        public void AddToInventoryUI(Item item)
        {
            UIInventory.instance.AddItem(item);
            if (Main.ReloadEquip == false)
            {
                AudioController.Play(item.gameObject.GetComponent<MapObject>().ShudderSound);
            }

        }

        /// <summary>
        /// Index overload: checks 0 &lt;= index &lt; items.Count, throws a plain Exception
        /// otherwise, then drops the item at that position.
        /// </summary>
        public void DropItem(int index)
        {
            if (index < 0 || index >= items.Count)
            {
                throw new Exception("Attempted to an access an item in the inventory which is out of bounds.");
            }
            DropItem(items[index]);
        }

        /// <summary>
        /// Removes the item from the list and hands it to Framework.DropItemToGround at its owner's
        /// position. The float coordinates are cast to int, which truncates toward zero, so 3.7
        /// becomes 3 and -0.5 becomes 0. The item must still be listed, which Equip's
        /// full-inventory path relies on when it calls this.
        /// </summary>
        public void DropItem(Item item)
        {
            if (!items.Contains(item))
            {
                throw new Exception("Attempted to drop an item that isn't on your inventory");
            }
            items.Remove(item);
            // Uses item.GetOwner() rather than the owner field, so the item must have had its
            // owner set when it was added.
            Framework.DropItemToGround(item, (int)item.GetOwner().transform.position.x, (int)item.GetOwner().transform.position.y);

            // Any equipped ranged weapon loses its ammo link here, whichever item was dropped, and
            // UIInventory recomputes its ammo.
            if (ranged != null)
            {
                ranged.myAmmoItem = null;
                UIInventory.instance.CalcRangedAmmo(ranged);
            }
        }

        /// <summary>
        /// Works on the thrown slot: throws if it is empty, otherwise destroys its GameObject and
        /// clears the slot.
        /// </summary>
        public void DestroyItem(Item item)
        {
            if (thrown == null)
            {
                throw new Exception("Attempted to destroy an trwon item that isn't on your inventory");
            }

            // The ranged ammo link is cleared before the destroy so the weapon does not keep a
            // reference to the destroyed thrown item.
            if (ranged != null)
            {
                if (ranged.myAmmoItem == thrown)
                {
                    ranged.myAmmoItem = null;
                    UIInventory.instance.CalcRangedAmmo(ranged);
                }
            }

            GameObject.Destroy(thrown.gameObject);
            thrown = null;

        }

        /// <summary>
        /// Removes the item from the list and destroys its GameObject; when the item is not listed,
        /// nothing happens and no exception is thrown.
        /// </summary>
        public void DestroyInvItem(Item item)
        {
            for (int xx = 0; xx < items.Count; xx++)
            {
                if (items[xx] == item)
                {
                    items.Remove(item);
                    GameObject.Destroy(item.gameObject);
                }
            }
           
        }

        /// <summary>
        /// Index overload with the same bounds check as DropItem, passing isNew on unchanged.
        /// </summary>
        public void Equip(int index, bool isNew)
        {
            if (index < 0 || index >= items.Count)
            {
                throw new Exception("Attempted to an access an item in the inventory which is out of bounds.");
            }
            Equip(items[index], isNew);
        }

        /// <summary>
        /// Moves a listed item into its slot. An empty slot takes the item, the UI slot is filled
        /// only when isNew is true, the equip sound is skipped while Main.ReloadEquip is set, and
        /// the item leaves the list. An occupied slot is never replaced: with Main.InventoryFull
        /// set the new item is dropped to the ground, otherwise it stays listed and is re-added to
        /// the UI. Paths that keep the item end with CalcModifiedStats, UpdateUI and RefreshUI.
        /// </summary>
        public void Equip(Item item, bool isNew)
        {
            // Only items already in the list can be equipped; Deserialize therefore picks an item
            // up before equipping it.
            if (!items.Contains(item))
            {
                throw new Exception("Attempted to equip an item which is not in the Actor's inventory.");
            }
            // NonEquipable items and consumables other than potions are rejected, so a potion is
            // the only consumable that reaches the switch.
            if (item.equipmentSlot == Item.EquipmentSlot.NonEquipable || ((item.equipmentSlot == Item.EquipmentSlot.Consumable) && (item.myType != Item.EquipmentType.Potion)))
            {
                throw new Exception("Attempted to equip an item that isn't equipable.");
            }
            //Many items have activable components
            item.OnEquip();
            // OnEquip has already run at this point, even when the slot below turns out to be
            // taken.
            switch (item.equipmentSlot)
            {
                // The Head case shows the pattern that Torso, Boots, Offhand, Necklace, Ring,
                // Cloak, Gauntlet, Ranged and Thrown repeat with their own slot field and UI
                // method.
                case Item.EquipmentSlot.Head:
                    if (head == null)
                    {
                        head = item;

                        if (isNew)
                        {
                            // Only a caller passing isNew true, as Deserialize does, gets the item
                            // placed in the UI head slot.
                            UIInventory.instance.AddHead(item);
                        }

                        if (Main.ReloadEquip == false)
                        {
                            // The equip sound is the MapObject's DestroyedSound and is suppressed
                            // while Main.ReloadEquip is true.
                            AudioController.Play(item.gameObject.GetComponent<MapObject>().DestroyedSound);
                        }

                        // Removing the item from the list after the slot is set keeps it in one
                        // place only; UnEquip reverses this by appending it back.
                        items.Remove(item);
                        // Stats and UI are recomputed after the slot change so they reflect the
                        // newly equipped item.
                        ELVAVEL_UI.instance.CalcModifiedStats();
                        ELVAVEL_UI.instance.UpdateUI();
                        UIInventory.instance.RefreshUI();
                    }
                    else
                    {
                        // Slot already taken, so the old item stays equipped. With
                        // Main.InventoryFull set the new item goes to the ground and a red message
                        // is logged; otherwise it stays in the list and is re-added to the UI.
                        if (Main.InventoryFull)
                        {
                            DropItem(item);
                            // The message text is prefixed with the sprite stored under bag in
                            // Main.TSprite and uses inline color tags.
                            ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["bag"] + "<color=red> Inventory Full!<color=white>");
                            AudioController.Play("InventoryFull");
                        }
                        else
                        {
                            AddToInventoryUI(item);
                            ELVAVEL_UI.instance.CalcModifiedStats();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();

                        }
                    }
                    break;
                case Item.EquipmentSlot.Torso:
                    if (torso == null)
                    {
                        torso = item;

                        if (isNew)
                        {
                            UIInventory.instance.AddTorso(item);
                        }

                        if (Main.ReloadEquip == false)
                        {
                            AudioController.Play(item.gameObject.GetComponent<MapObject>().DestroyedSound);
                        }

                        items.Remove(item);
                        ELVAVEL_UI.instance.CalcModifiedStats();
                        ELVAVEL_UI.instance.UpdateUI();
                        UIInventory.instance.RefreshUI();
                    }
                    else
                    {
                        if (Main.InventoryFull)
                        {
                            DropItem(item);
                            ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["bag"] + "<color=red> Inventory Full!<color=white>");
                            AudioController.Play("InventoryFull");
                        }
                        else
                        {
                            AddToInventoryUI(item);
                            ELVAVEL_UI.instance.CalcModifiedStats();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();

                        }
                    }
                    break;
                case Item.EquipmentSlot.Boots:
                    if (boots == null)
                    {
                        boots = item;

                        if (isNew)
                        {
                            UIInventory.instance.AddBoots(item);
                        }

                        if (Main.ReloadEquip == false)
                        {
                            AudioController.Play(item.gameObject.GetComponent<MapObject>().DestroyedSound);
                        }

                        items.Remove(item);
                        ELVAVEL_UI.instance.CalcModifiedStats();
                        ELVAVEL_UI.instance.UpdateUI();
                        UIInventory.instance.RefreshUI();
                    }
                    else
                    {
                        if (Main.InventoryFull)
                        {
                            DropItem(item);
                            ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["bag"] + "<color=red> Inventory Full!<color=white>");
                            AudioController.Play("InventoryFull");
                        }
                        else
                        {
                            AddToInventoryUI(item);
                            ELVAVEL_UI.instance.CalcModifiedStats();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();

                        }
                    }
                    break;
                case Item.EquipmentSlot.MainHand:

                    // Main-hand equipping has an extra rule for two-handed weapons, which cannot
                    // share the hands with an off-hand item.
                    if (mainHand == null)
                    {
                        if (item.is2Handed)
                        {
                            // When the off-hand is occupied, a two-handed weapon is equipped only
                            // if the inventory has room for the off-hand item that UnEquip will
                            // return to the list.
                            if (offHand != null)
                            {
                                if (!Main.InventoryFull)
                                {
                                    // UnEquip runs first: it appends the off-hand item to the
                                    // list, clamps the hero's health and mana and refreshes the
                                    // UI, and only then is the main hand filled.
                                    UnEquip(Item.EquipmentSlot.Offhand);

                                    mainHand = item;

                                    if (isNew)
                                    {
                                        UIInventory.instance.AddMainHand(item);
                                    }

                                    if (Main.ReloadEquip == false)
                                    {
                                        AudioController.Play(item.gameObject.GetComponent<MapObject>().DestroyedSound);
                                    }

                                    items.Remove(item);
                                    ELVAVEL_UI.instance.CalcModifiedStats();
                                    ELVAVEL_UI.instance.UpdateUI();
                                    UIInventory.instance.RefreshUI();
                                }
                                else
                                {
                                    // Inventory full: the two-handed weapon is not equipped and
                                    // stays in the list, re-added to the UI, while the off-hand
                                    // item stays where it is.
                                    AddToInventoryUI(item);
                                    ELVAVEL_UI.instance.CalcModifiedStats();
                                    ELVAVEL_UI.instance.UpdateUI();
                                    UIInventory.instance.RefreshUI();
                                }

                            }
                            else
                            {
                                // No off-hand item, so the two-handed weapon is equipped directly.
                                mainHand = item;

                                if (isNew)
                                {
                                    UIInventory.instance.AddMainHand(item);
                                }

                                if (Main.ReloadEquip == false)
                                {
                                    AudioController.Play(item.gameObject.GetComponent<MapObject>().DestroyedSound);
                                }

                                items.Remove(item);
                                ELVAVEL_UI.instance.CalcModifiedStats();
                                ELVAVEL_UI.instance.UpdateUI();
                                UIInventory.instance.RefreshUI();
                            }

                        }
                        else
                        {
                            // One-handed weapons ignore the off-hand slot entirely.
                            mainHand = item;

                            if (isNew)
                            {
                                UIInventory.instance.AddMainHand(item);
                            }

                            if (Main.ReloadEquip == false)
                            {
                                AudioController.Play(item.gameObject.GetComponent<MapObject>().DestroyedSound);
                            }

                            items.Remove(item);
                            ELVAVEL_UI.instance.CalcModifiedStats();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();

                        }
                    }
                    else
                    {
                        // Main hand occupied: handled like any other taken slot, dropping the item
                        // when the inventory is full.
                        if (Main.InventoryFull)
                        {
                            DropItem(item);
                            ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["bag"] + "<color=red> Inventory Full!<color=white>");
                            AudioController.Play("InventoryFull");
                        }
                        else
                        {
                            AddToInventoryUI(item);
                            ELVAVEL_UI.instance.CalcModifiedStats();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();

                        }
                    }
                    break;
                case Item.EquipmentSlot.Offhand:
                    if (offHand == null)
                    {
                        offHand = item;

                        if (isNew)
                        {
                            UIInventory.instance.AddOffHand(item);
                        }

                        if (Main.ReloadEquip == false)
                        {
                            AudioController.Play(item.gameObject.GetComponent<MapObject>().DestroyedSound);
                        }

                        items.Remove(item);
                        ELVAVEL_UI.instance.CalcModifiedStats();
                        ELVAVEL_UI.instance.UpdateUI();
                        UIInventory.instance.RefreshUI();
                    }
                    else
                    {
                        if (Main.InventoryFull)
                        {
                            DropItem(item);
                            ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["bag"] + "<color=red> Inventory Full!<color=white>");
                            AudioController.Play("InventoryFull");
                        }
                        else
                        {
                            AddToInventoryUI(item);
                            ELVAVEL_UI.instance.CalcModifiedStats();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();

                        }
                    }
                    break;

                case Item.EquipmentSlot.Necklace:
                    if (necklace == null)
                    {
                        necklace = item;

                        if (isNew)
                        {
                            UIInventory.instance.AddNecklace(item);
                        }

                        if (Main.ReloadEquip == false)
                        {
                            AudioController.Play(item.gameObject.GetComponent<MapObject>().DestroyedSound);
                        }

                        items.Remove(item);
                        ELVAVEL_UI.instance.CalcModifiedStats();
                        ELVAVEL_UI.instance.UpdateUI();
                        UIInventory.instance.RefreshUI();
                    }
                    else
                    {
                        if (Main.InventoryFull)
                        {
                            DropItem(item);
                            ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["bag"] + "<color=red> Inventory Full!<color=white>");
                            AudioController.Play("InventoryFull");
                        }
                        else
                        {
                            AddToInventoryUI(item);
                            ELVAVEL_UI.instance.CalcModifiedStats();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();

                        }
                    }
                    break;
                case Item.EquipmentSlot.Ring:
                    if (ring == null)
                    {
                        ring = item;

                        if (isNew)
                        {
                            UIInventory.instance.AddRing(item);
                        }

                        if (Main.ReloadEquip == false)
                        {
                            AudioController.Play(item.gameObject.GetComponent<MapObject>().DestroyedSound);
                        }

                        items.Remove(item);
                        ELVAVEL_UI.instance.CalcModifiedStats();
                        ELVAVEL_UI.instance.UpdateUI();
                        UIInventory.instance.RefreshUI();
                    }
                    else
                    {
                        if (Main.InventoryFull)
                        {
                            DropItem(item);
                            ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["bag"] + "<color=red> Inventory Full!<color=white>");
                            AudioController.Play("InventoryFull");
                        }
                        else
                        {
                            AddToInventoryUI(item);
                            ELVAVEL_UI.instance.CalcModifiedStats();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();

                        }
                    }
                    break;
                case Item.EquipmentSlot.Cloak:
                    if (cloak == null)
                    {
                        cloak = item;

                        if (isNew)
                        {
                            UIInventory.instance.AddCloak(item);
                        }

                        if (Main.ReloadEquip == false)
                        {
                            AudioController.Play(item.gameObject.GetComponent<MapObject>().DestroyedSound);
                        }

                        items.Remove(item);
                        ELVAVEL_UI.instance.CalcModifiedStats();
                        ELVAVEL_UI.instance.UpdateUI();
                        UIInventory.instance.RefreshUI();
                    }
                    else
                    {
                        if (Main.InventoryFull)
                        {
                            DropItem(item);
                            ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["bag"] + "<color=red> Inventory Full!<color=white>");
                            AudioController.Play("InventoryFull");
                        }
                        else
                        {
                            AddToInventoryUI(item);
                            ELVAVEL_UI.instance.CalcModifiedStats();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();

                        }
                    }
                    break;

                case Item.EquipmentSlot.Gauntlet:
                    if (gauntlet == null)
                    {
                        gauntlet = item;

                        if (isNew)
                        {
                            UIInventory.instance.AddGauntlet(item);
                        }

                        if (Main.ReloadEquip == false)
                        {
                            AudioController.Play(item.gameObject.GetComponent<MapObject>().DestroyedSound);
                        }

                        items.Remove(item);
                        ELVAVEL_UI.instance.CalcModifiedStats();
                        ELVAVEL_UI.instance.UpdateUI();
                        UIInventory.instance.RefreshUI();
                    }
                    else
                    {
                        if (Main.InventoryFull)
                        {
                            DropItem(item);
                            ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["bag"] + "<color=red> Inventory Full!<color=white>");
                            AudioController.Play("InventoryFull");
                        }
                        else
                        {
                            AddToInventoryUI(item);
                            ELVAVEL_UI.instance.CalcModifiedStats();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();

                        }
                    }
                    break;

                case Item.EquipmentSlot.Ranged:
                    if (ranged == null)
                    {
                        ranged = item;

                        if (isNew)
                        {
                            UIInventory.instance.AddRanged(item);
                        }

                        if (Main.ReloadEquip == false)
                        {
                            AudioController.Play(item.gameObject.GetComponent<MapObject>().DestroyedSound);
                        }

                        items.Remove(item);
                        ELVAVEL_UI.instance.CalcModifiedStats();
                        ELVAVEL_UI.instance.UpdateUI();
                        UIInventory.instance.RefreshUI();
                    }
                    else
                    {
                        if (Main.InventoryFull)
                        {
                            DropItem(item);
                            ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["bag"] + "<color=red> Inventory Full!<color=white>");
                            AudioController.Play("InventoryFull");
                        }
                        else
                        {
                            AddToInventoryUI(item);
                            ELVAVEL_UI.instance.CalcModifiedStats();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();

                        }
                    }
                    break;

                // Only potions reach this case, and they go into the thrown slot with the fixed
                // EquipPotion sound.
                case Item.EquipmentSlot.Consumable:
                    if (item.myType == Item.EquipmentType.Potion)
                    {
                        if (thrown == null)
                        {
                            thrown = item;

                            if (isNew)
                            {
                                UIInventory.instance.AddThrown(item);
                            }

                            if (Main.ReloadEquip == false)
                            {
                                AudioController.Play("EquipPotion");
                            }

                            items.Remove(item);
                            ELVAVEL_UI.instance.CalcModifiedStats();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                        }
                        else
                        {
                            // When thrown holds real thrown gear, the InventoryFull flag decides
                            // whether the potion is dropped; when it holds another potion, the
                            // ConsummableFull flag decides instead.
                            if (thrown.equipmentSlot == Item.EquipmentSlot.Thrown)
                            {
                                if (Main.InventoryFull)
                                {
                                    DropItem(item);
                                    ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["bag"] + "<color=red> Inventory Full!<color=white>");
                                    AudioController.Play("InventoryFull");
                                }
                                else
                                {
                                    AddToInventoryUI(item);
                                    ELVAVEL_UI.instance.CalcModifiedStats();
                                    ELVAVEL_UI.instance.UpdateUI();
                                    UIInventory.instance.RefreshUI();

                                }
                            }
                            else
                            {
                                if (Main.ConsummableFull)
                                {
                                    DropItem(item);
                                    ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["bag"] + "<color=red> Inventory Full!<color=white>");
                                    AudioController.Play("InventoryFull");
                                }
                                else
                                {
                                    AddToInventoryUI(item);
                                    ELVAVEL_UI.instance.CalcModifiedStats();
                                    ELVAVEL_UI.instance.UpdateUI();
                                    UIInventory.instance.RefreshUI();
                                }
                            }
                        }

                    }
                    
                    break;
                // Thrown weapons share the thrown slot with potions, so a slot holding a potion
                // sends this case down the occupied path.
                case Item.EquipmentSlot.Thrown:
                    if (thrown == null)
                    {
                        thrown = item;

                        if (isNew)
                        {
                            UIInventory.instance.AddThrown(item);
                        }

                        if (Main.ReloadEquip == false)
                        {
                            AudioController.Play(item.gameObject.GetComponent<MapObject>().DestroyedSound);
                        }

                        items.Remove(item);
                        ELVAVEL_UI.instance.CalcModifiedStats();
                        ELVAVEL_UI.instance.UpdateUI();
                        UIInventory.instance.RefreshUI();
                    }
                    else
                    {
                        if (Main.InventoryFull)
                        {
                            DropItem(item);
                            ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["bag"] + "<color=red> Inventory Full!<color=white>");
                            AudioController.Play("InventoryFull");
                        }
                        else
                        {
                            AddToInventoryUI(item);
                            ELVAVEL_UI.instance.CalcModifiedStats();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();

                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Moves the item in a slot back into the list and empties the slot, throwing when the slot
        /// is already empty. Slots without a case here, such as Consumable or NonEquipable, change
        /// nothing but still reach the clamp and the refresh below.
        /// </summary>
        public void UnEquip(Item.EquipmentSlot equipmentSlot)
        {
            switch (equipmentSlot)
            {

                case Item.EquipmentSlot.Head:
                    if (head == null)
                    {
                        throw new Exception("Attempted to unequip from a slot which has nothing equipped.");
                    }
                    // The item is appended at the end of the list, so its earlier list position is
                    // not restored.
                    items.Add(head);
                    head = null;
                    break;
                case Item.EquipmentSlot.Torso:
                    if (torso == null)
                    {
                        throw new Exception("Attempted to unequip from a slot which has nothing equipped.");
                    }
                    items.Add(torso);
                    torso = null;
                    break;
                case Item.EquipmentSlot.Boots:
                    if (boots == null)
                    {
                        throw new Exception("Attempted to unequip from a slot which has nothing equipped.");
                    }
                    items.Add(boots);
                    boots = null;
                    break;
                case Item.EquipmentSlot.MainHand:
                    if (mainHand == null)
                    {
                        throw new Exception("Attempted to unequip from a slot which has nothing equipped.");
                    }
                    items.Add(mainHand);
                    mainHand = null;
                    break;
                case Item.EquipmentSlot.Offhand:
                    if (offHand == null)
                    {
                        throw new Exception("Attempted to unequip from a slot which has nothing equipped.");
                    }
                    items.Add(offHand);
                    offHand = null;
                    break;
                case Item.EquipmentSlot.Necklace:
                    if (necklace == null)
                    {
                        throw new Exception("Attempted to unequip from a slot which has nothing equipped.");
                    }
                    items.Add(necklace);
                    necklace = null;
                    break;
                case Item.EquipmentSlot.Ring:
                    if (ring == null)
                    {
                        throw new Exception("Attempted to unequip from a slot which has nothing equipped.");
                    }
                    items.Add(ring);
                    ring = null;
                    break;

                case Item.EquipmentSlot.Cloak:
                    if (cloak == null)
                    {
                        throw new Exception("Attempted to unequip from a slot which has nothing equipped.");
                    }
                    items.Add(cloak);
                    cloak = null;
                    break;

                case Item.EquipmentSlot.Gauntlet:
                    if (gauntlet == null)
                    {
                        throw new Exception("Attempted to unequip from a slot which has nothing equipped.");
                    }
                    items.Add(gauntlet);
                    gauntlet = null;
                    break;

                case Item.EquipmentSlot.Ranged:
                    if (ranged == null)
                    {
                        throw new Exception("Attempted to unequip from a slot which has nothing equipped.");
                    }
                    items.Add(ranged);
                    ranged = null;
                    break;

                case Item.EquipmentSlot.Thrown:
                    if (thrown == null)
                    {
                        throw new Exception("Attempted to unequip from a slot which has nothing equipped.");
                    }
                    items.Add(thrown);
                    thrown = null;
                    break;
            }  

            // prevent player from dying when equipment is removed

            if (Main.ActiveHero.statistics.health.Current <= 0) Main.ActiveHero.statistics.health.Set(1f, Main.ActiveHero.statistics.health.Max);
            // The clamps act on Main.ActiveHero, not on this inventory's owner. Current health at
            // or below zero is set back to 1 with the same Max, and mana at or below zero is set
            // to exactly 0.
            if (Main.ActiveHero.statistics.mana.Current <= 0) Main.ActiveHero.statistics.mana.Set(0f, Main.ActiveHero.statistics.mana.Max);
            // Recomputed after the slot change, as in Equip, so stats and UI reflect the removed
            // item.
            ELVAVEL_UI.instance.CalcModifiedStats();
            ELVAVEL_UI.instance.UpdateUI();
            UIInventory.instance.RefreshUI();


        }

        /// <summary>
        /// Index overload with the usual bounds check before using the item at that position.
        /// </summary>
        public void Use(int index)
        {
            if (index < 0 || index >= items.Count)
            {
                throw new Exception("Attempted to an access an item in the inventory which is out of bounds.");
            }
            Use(items[index]);
        }

        /// <summary>
        /// Counts carried items only; equipped items are not included.
        /// </summary>
        public int GetItemCount()
        {
            return items.Count;
        }

        public int GetItemIndex(Item item)
        {
            return 0;
        }

        /// <summary>
        /// Applies a carried item's effect through OnUse and syncs the consumable UI. The item must
        /// be listed and have usageCount above 0 beforehand; afterwards, if its count has reached 0
        /// and it does not use charges, it is removed from the list and its GameObject destroyed.
        /// Items with useCharge set stay in the list at zero.
        /// </summary>
        public void Use(Item item)
        {
            if (!items.Contains(item))
            {
                throw new Exception("Attempted to use item that does exist in the inventory.");
            }
            //Item effect
            if (item.usageCount <= 0)
            {
                throw new Exception("Attempted to use an item which has already expired.");
            }
            item.OnUse();
            UIInventory.instance.SyncConso();

            //Remove object from inventory?
            if (item.usageCount <= 0 && !item.useCharge)
            {
                // If the expiring item was the equipped ranged weapon's ammo, the link is cleared
                // and UIInventory checks for expired ammo before the UI refresh; otherwise the
                // item is just removed.
                if (ranged != null)
                {
                    if (item == ranged.myAmmoItem)
                    {
                        ranged.myAmmoItem = null;
                        items.Remove(item);
                        UIInventory.instance.CheckExpiredAmmo(ranged);
                        ELVAVEL_UI.instance.UpdateUI();
                        UIInventory.instance.RefreshUI();
                    }
                    else
                    {
                        items.Remove(item);
                    }
                }
                else
                {
                    items.Remove(item);
                }

                
                // The GameObject is destroyed only when the item still has a MapObject; the list
                // removal happens either way.
                if (item.GetMapObject() != null)
                {
                    GameObject.Destroy(item.gameObject);
                }
            }
        }

        /// <summary>
        /// Spends one use of the equipped thrown item, doing nothing while the thrown slot is
        /// empty. A potion loses exactly one count here, so a stack of 3 becomes 2, while other
        /// thrown items go through OnUse. When the count reaches 0 and the item does not use
        /// charges, the slot is emptied and the item is destroyed through
        /// Framework.DestroyMapObject.
        /// </summary>
        public void UseThrown(Item item)
        {
            if (thrown != null)
            {
                if (item.usageCount <= 0)
                {
                    throw new Exception("Attempted to use an item which has already expired.");
                }
                if (item.myType != Item.EquipmentType.Potion)
                {
                    item.OnUse();
                }
                else
                {
                    item.usageCount -= 1;
                }


                //Remove object from inventory?
                if (item.usageCount <= 0 && !item.useCharge)
                {
                    // UnEquip appends the item to the list and the next line removes it again, so
                    // the order matters: reversing them would leave the spent item listed. UnEquip
                    // also clamps the hero's health and mana and refreshes the UI.
                    UnEquip(Item.EquipmentSlot.Thrown);
                    items.Remove(item);
                    if (item.GetMapObject() != null)
                    {
                        Framework.DestroyMapObject(item.GetMapObject(), null);
                    }
                }
            }
            
        }


        /// <summary>
        /// Spends one use through OnUse while a ranged weapon is equipped; when the count reaches 0
        /// and the item does not use charges, the ranged slot is emptied, the item is removed from
        /// the list and its map object destroyed.
        /// </summary>
        public void UseRanged(Item item)
        {
            if (ranged != null)
            {
                if (item.usageCount <= 0)
                {
                    throw new Exception("Attempted to use an item which has already expired.");
                }
                item.OnUse();

                //Remove object from inventory?
                if (item.usageCount <= 0 && !item.useCharge)
                {
                    // Same UnEquip-then-Remove order as in UseThrown, for the same reason.
                    UnEquip(Item.EquipmentSlot.Ranged);
                    items.Remove(item);
                    if (item.GetMapObject() != null)
                    {
                        Framework.DestroyMapObject(item.GetMapObject(), null);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a combined Statistics by adding each equipped item's totals. Cursed items in the
        /// armour, jewellery and melee slots are skipped; the ranged weapon and non-potion thrown
        /// items are not curse-checked and add every stat except attack. A potion in the thrown
        /// slot adds nothing.
        /// </summary>
        public Statistics GetTotalStatistics()
        {
            var tStats = new Statistics();
            float t = 0;
            float c = 0;

            if (head != null)
                if (head.isCursed == false) tStats.Add(head.GetTotalStatistics());
            
            if (torso != null)
                if (torso.isCursed == false) tStats.Add(torso.GetTotalStatistics());
            
            if (boots != null)
                if (boots.isCursed == false) tStats.Add(boots.GetTotalStatistics());

            if (ring != null)
                if (ring.isCursed == false) tStats.Add(ring.GetTotalStatistics());

            if (necklace != null)
                if (necklace.isCursed == false) tStats.Add(necklace.GetTotalStatistics());

            if (cloak != null)
                if (cloak.isCursed == false) tStats.Add(cloak.GetTotalStatistics());

            if (gauntlet != null)
                if (gauntlet.isCursed == false) tStats.Add(gauntlet.GetTotalStatistics());

            if (offHand != null)
                if (offHand.isCursed == false) tStats.Add(offHand.GetTotalStatistics());

            if (mainHand != null)
                if (mainHand.isCursed == false) tStats.Add(mainHand.GetTotalStatistics());

            // The ranged weapon's stats are added, then attack is set back to the total without it
            // and the attack enchantment zeroed. Example: slots so far give attack 5 and the bow
            // adds 8, so the sum is 13 and t = 13 - 8 = 5; the same subtraction gives Max.
            if (ranged != null)
            {
                tStats.Add(ranged.GetTotalStatistics());
                t = tStats.attack.Current - ranged.GetTotalStatistics().attack.Current;
                c = tStats.attack.Max - ranged.GetTotalStatistics().attack.Max;
                tStats.attack.SetEnchantment(0);
                tStats.attack.Set(t, c);
            }

            if (thrown != null)
            {
                // Thrown items are handled like the ranged weapon, keeping only their non-attack
                // stats; potions are skipped entirely.
                if (thrown.myType != Item.EquipmentType.Potion)
                {
                    tStats.Add(thrown.GetTotalStatistics());
                    t = tStats.attack.Current - thrown.GetTotalStatistics().attack.Current;
                    c = tStats.attack.Max - thrown.GetTotalStatistics().attack.Max;
                    tStats.attack.SetEnchantment(0);
                    tStats.attack.Set(t, c);
                }
            }

            return tStats;
        }

        /// <summary>
        /// Variant that follows the weapons currently wielded according to Main. Armour and
        /// jewellery are added as in GetTotalStatistics; the ranged or thrown weapon chosen by
        /// Main.myActiveWeaponRanged then adds all its stats including attack, and the mode in
        /// Main.myActiveWeaponMelee adds the main hand without its attack. Melee1 also adds the
        /// off-hand in full, Melee2 does not, and a mode with no case here adds nothing for that
        /// switch.
        /// </summary>
        public Statistics GetTotalStatisticsDist()
        {

            var tStats = new Statistics();
            float t = 0;
            float c = 0;

            if (head != null)
                if (head.isCursed == false) tStats.Add(head.GetTotalStatistics());

            if (torso != null)
                if (torso.isCursed == false) tStats.Add(torso.GetTotalStatistics());

            if (boots != null)
                if (boots.isCursed == false) tStats.Add(boots.GetTotalStatistics());

            if (ring != null)
                if (ring.isCursed == false) tStats.Add(ring.GetTotalStatistics());

            if (necklace != null)
                if (necklace.isCursed == false) tStats.Add(necklace.GetTotalStatistics());

            if (cloak != null)
                if (cloak.isCursed == false) tStats.Add(cloak.GetTotalStatistics());

            if (gauntlet != null)
                if (gauntlet.isCursed == false) tStats.Add(gauntlet.GetTotalStatistics());

            // Here the selected ranged or thrown weapon keeps its attack, unlike in
            // GetTotalStatistics.
            switch (Main.myActiveWeaponRanged)
            {
                case Wielded.Ranged:
                    if (ranged != null)
                    {
                        tStats.Add(ranged.GetTotalStatistics());
                    }
                    break;

                case Wielded.Thrown:
                    if (thrown != null && thrown.myType != Item.EquipmentType.Potion)
                    {
                        tStats.Add(thrown.GetTotalStatistics());
                    }
                    break;
            }

            switch (Main.myActiveWeaponMelee)
            {

                case Wielded.Melee1:
                    if (mainHand != null)
                    {
                        tStats.Add(mainHand.GetTotalStatistics());
                        // t is taken from the running total, so the result keeps any attack the
                        // ranged weapon already added. Example: armour 2 plus bow 8 gives 10, the
                        // main hand adds 6 to reach 16, and t = 16 - 6 = 10.
                        t = tStats.attack.Current - mainHand.GetTotalStatistics().attack.Current;
                        c = tStats.attack.Max - mainHand.GetTotalStatistics().attack.Max;
                        tStats.attack.SetEnchantment(0);
                        tStats.attack.Set(t, c);
                    }
                    // In Melee1 the off-hand counts with all its stats, attack included.
                    if (offHand != null)
                        tStats.Add(offHand.GetTotalStatistics());
                    break;

                case Wielded.Melee2:
                    if (mainHand != null)
                    {
                        tStats.Add(mainHand.GetTotalStatistics());
                        t = tStats.attack.Current - mainHand.GetTotalStatistics().attack.Current;
                        c = tStats.attack.Max - mainHand.GetTotalStatistics().attack.Max;
                        tStats.attack.SetEnchantment(0);
                        tStats.attack.Set(t, c);
                    }
                    break;
            }

            return tStats;
        }

        #region CombatEvents

        /// <summary>
        /// Forwards the death event to each occupied slot in the fixed order head, torso, boots,
        /// main hand, off-hand, ring, necklace, cloak, gauntlet, ranged, thrown. Carried items in
        /// the list are not notified, and cursed items are notified like any other.
        /// </summary>
        public void OnDeath(Actor deadActor, Actor killingActor)
        {
            if (head != null)
            {
                head.OnDeath(deadActor, killingActor);
            }
            if (torso != null)
            {
                torso.OnDeath(deadActor, killingActor);
            }
            if (boots != null)
            {
                boots.OnDeath(deadActor, killingActor);
            }
            if (mainHand != null)
            {
                mainHand.OnDeath(deadActor, killingActor);
            }
            if (offHand != null)
            {
                offHand.OnDeath(deadActor, killingActor);
            }
            if (ring != null)
            {
                ring.OnDeath(deadActor, killingActor);
            }
            if (necklace != null)
            {
                necklace.OnDeath(deadActor, killingActor);
            }
            if (cloak != null)
            {
                cloak.OnDeath(deadActor, killingActor);
            }
            if (gauntlet != null)
            {
                gauntlet.OnDeath(deadActor, killingActor);
            }
            if (ranged != null)
            {
                ranged.OnDeath(deadActor, killingActor);
            }
            if (thrown != null)
            {
                thrown.OnDeath(deadActor, killingActor);
            }
        }

        /// <summary>
        /// Same slot order and null checks as OnDeath, for a kill made by the actor.
        /// </summary>
        public void OnKill(Actor killingActor, Actor deadActor)
        {
            if (head != null)
            {
                head.OnKill(killingActor, deadActor);
            }
            if (torso != null)
            {
                torso.OnKill(killingActor, deadActor);
            }
            if (boots != null)
            {
                boots.OnKill(killingActor, deadActor);
            }
            if (mainHand != null)
            {
                mainHand.OnKill(killingActor, deadActor);
            }
            if (offHand != null)
            {
                offHand.OnKill(killingActor, deadActor);
            }
            if (ring != null)
            {
                ring.OnKill(killingActor, deadActor);
            }
            if (necklace != null)
            {
                necklace.OnKill(killingActor, deadActor);
            }
            if (cloak != null)
            {
                cloak.OnKill(killingActor, deadActor);
            }
            if (gauntlet != null)
            {
                gauntlet.OnKill(killingActor, deadActor);
            }
            if (ranged != null)
            {
                ranged.OnKill(killingActor, deadActor);
            }
            if (thrown != null)
            {
                thrown.OnKill(killingActor, deadActor);
            }
        }

        /// <summary>
        /// Notifies each equipped item of a level-up, in the OnDeath slot order.
        /// </summary>
        public void OnLevelUp(Actor actor)
        {
            if (head != null)
            {
                head.OnLevelUp(actor);
            }
            if (torso != null)
            {
                torso.OnLevelUp(actor);
            }
            if (boots != null)
            {
                boots.OnLevelUp(actor);
            }
            if (mainHand != null)
            {
                mainHand.OnLevelUp(actor);
            }
            if (offHand != null)
            {
                offHand.OnLevelUp(actor);
            }
            if (ring != null)
            {
                ring.OnLevelUp(actor);
            }
            if (necklace != null)
            {
                necklace.OnLevelUp(actor);
            }
            if (cloak != null)
            {
                cloak.OnLevelUp(actor);
            }
            if (gauntlet != null)
            {
                gauntlet.OnLevelUp(actor);
            }
            if (ranged != null)
            {
                ranged.OnLevelUp(actor);
            }
            if (thrown != null)
            {
                thrown.OnLevelUp(actor);
            }
        }

        /// <summary>
        /// Forwards a critical hit to each equipped item in the same slot order.
        /// </summary>
        public void OnCritical(Actor attackingActor, Actor defendingActor)
        {
            if (head != null)
            {
                head.OnCritical(attackingActor, defendingActor);
            }
            if (torso != null)
            {
                torso.OnCritical(attackingActor, defendingActor);
            }
            if (boots != null)
            {
                boots.OnCritical(attackingActor, defendingActor);
            }
            if (mainHand != null)
            {
                mainHand.OnCritical(attackingActor, defendingActor);
            }
            if (offHand != null)
            {
                offHand.OnCritical(attackingActor, defendingActor);
            }
            if (ring != null)
            {
                ring.OnCritical(attackingActor, defendingActor);
            }
            if (necklace != null)
            {
                necklace.OnCritical(attackingActor, defendingActor);
            }
            if (cloak != null)
            {
                cloak.OnCritical(attackingActor, defendingActor);
            }
            if (gauntlet != null)
            {
                gauntlet.OnCritical(attackingActor, defendingActor);
            }
            if (ranged != null)
            {
                ranged.OnCritical(attackingActor, defendingActor);
            }
            if (thrown != null)
            {
                thrown.OnCritical(attackingActor, defendingActor);
            }
        }

        /// <summary>
        /// Forwards an evade to each equipped item in the same slot order.
        /// </summary>
        public void OnEvade(Actor evadingActor, Actor evadedActor)
        {
            if (head != null)
            {
                head.OnEvade(evadingActor, evadedActor);
            }
            if (torso != null)
            {
                torso.OnEvade(evadingActor, evadedActor);
            }
            if (boots != null)
            {
                boots.OnEvade(evadingActor, evadedActor);
            }
            if (mainHand != null)
            {
                mainHand.OnEvade(evadingActor, evadedActor);
            }
            if (offHand != null)
            {
                offHand.OnEvade(evadingActor, evadedActor);
            }
            if (ring != null)
            {
                ring.OnEvade(evadingActor, evadedActor);
            }
            if (necklace != null)
            {
                necklace.OnEvade(evadingActor, evadedActor);
            }
            if (cloak != null)
            {
                cloak.OnEvade(evadingActor, evadedActor);
            }
            if (gauntlet != null)
            {
                gauntlet.OnEvade(evadingActor, evadedActor);
            }
            if (ranged != null)
            {
                ranged.OnEvade(evadingActor, evadedActor);
            }
            if (thrown != null)
            {
                thrown.OnEvade(evadingActor, evadedActor);
            }
        }

        /// <summary>
        /// These three handlers have empty bodies, so equipped items receive no miss, magic blast
        /// or drain life events through the inventory.
        /// </summary>
        public void OnMiss(Actor evadingActor, Actor evadedActor)
        {
        }
        public void OnMagicBlast(Actor actorThatGaveDamage, float damageAmount)
        {
        }
        public void OnDrainLife (Actor actorThatGaveDamage, float damageAmount)
        {
        }

        /// <summary>
        /// Forwards damage dealt to each equipped item, passing the same damageAmount to all; it is
        /// passed by value, so no item can change what the next one sees.
        /// </summary>
        public void OnDamageGiven(Actor actorThatGaveDamage, Actor actorThatTookDamage, float damageAmount)
        {
            if (head != null)
            {
                head.OnDamageGiven(actorThatGaveDamage, actorThatTookDamage, damageAmount);
            }
            if (torso != null)
            {
                torso.OnDamageGiven(actorThatGaveDamage, actorThatTookDamage, damageAmount);
            }
            if (boots != null)
            {
                boots.OnDamageGiven(actorThatGaveDamage, actorThatTookDamage, damageAmount);
            }
            if (mainHand != null)
            {
                mainHand.OnDamageGiven(actorThatGaveDamage, actorThatTookDamage, damageAmount);
            }
            if (offHand != null)
            {
                offHand.OnDamageGiven(actorThatGaveDamage, actorThatTookDamage, damageAmount);
            }
            if (ring != null)
            {
                ring.OnDamageGiven(actorThatGaveDamage, actorThatTookDamage, damageAmount);
            }
            if (necklace != null)
            {
                necklace.OnDamageGiven(actorThatGaveDamage, actorThatTookDamage, damageAmount);
            }
            if (cloak != null)
            {
                cloak.OnDamageGiven(actorThatGaveDamage, actorThatTookDamage, damageAmount);
            }
            if (gauntlet != null)
            {
                gauntlet.OnDamageGiven(actorThatGaveDamage, actorThatTookDamage, damageAmount);
            }
            if (ranged != null)
            {
                ranged.OnDamageGiven(actorThatGaveDamage, actorThatTookDamage, damageAmount);
            }
            if (thrown != null)
            {
                thrown.OnDamageGiven(actorThatGaveDamage, actorThatTookDamage, damageAmount);
            }
        }
        
        /// <summary>
        /// Forwards damage taken to each equipped item, in the same slot order and by value.
        /// </summary>
        public void OnDamageTaken(Actor actorThatTookDamage, Actor actorThatGaveDamage, float damageAmount)
        {
            if (head != null)
            {
                head.OnDamageTaken(actorThatTookDamage, actorThatGaveDamage, damageAmount);
            }
            if (torso != null)
            {
                torso.OnDamageTaken(actorThatTookDamage, actorThatGaveDamage, damageAmount);
            }
            if (boots != null)
            {
                boots.OnDamageTaken(actorThatTookDamage, actorThatGaveDamage, damageAmount);
            }
            if (mainHand != null)
            {
                mainHand.OnDamageTaken(actorThatTookDamage, actorThatGaveDamage, damageAmount);
            }
            if (offHand != null)
            {
                offHand.OnDamageTaken(actorThatTookDamage, actorThatGaveDamage, damageAmount);
            }
            if (ring != null)
            {
                ring.OnDamageTaken(actorThatTookDamage, actorThatGaveDamage, damageAmount);
            }
            if (necklace != null)
            {
                necklace.OnDamageTaken(actorThatTookDamage, actorThatGaveDamage, damageAmount);
            }
            if (cloak != null)
            {
                cloak.OnDamageTaken(actorThatTookDamage, actorThatGaveDamage, damageAmount);
            }
            if (gauntlet != null)
            {
                gauntlet.OnDamageTaken(actorThatTookDamage, actorThatGaveDamage, damageAmount);
            }
            if (ranged != null)
            {
                ranged.OnDamageTaken(actorThatTookDamage, actorThatGaveDamage, damageAmount);
            }
            if (thrown != null)
            {
                thrown.OnDamageTaken(actorThatTookDamage, actorThatGaveDamage, damageAmount);
            }
        }

        /// <summary>
        /// The experience amount is passed by ref through the slots one after another, so each item
        /// sees the value left by the previous one: if the head item raised 100 to 110, the torso
        /// item would receive 110. The variable holds the final value when the method returns.
        /// </summary>
        public void OnExperienceToGain(Actor actor, ref float experienceToGain)
        {
            if (head != null)
            {
                head.OnExperienceToGain(actor, ref experienceToGain);
            }
            if (torso != null)
            {
                torso.OnExperienceToGain(actor, ref experienceToGain);
            }
            if (boots != null)
            {
                boots.OnExperienceToGain(actor, ref experienceToGain);
            }
            if (mainHand != null)
            {
                mainHand.OnExperienceToGain(actor, ref experienceToGain);
            }
            if (offHand != null)
            {
                offHand.OnExperienceToGain(actor, ref experienceToGain);
            }
            if (ring != null)
            {
                ring.OnExperienceToGain(actor, ref experienceToGain);
            }
            if (necklace != null)
            {
                necklace.OnExperienceToGain(actor, ref experienceToGain);
            }
            if (cloak != null)
            {
                cloak.OnExperienceToGain(actor, ref experienceToGain);
            }
            if (gauntlet != null)
            {
                gauntlet.OnExperienceToGain(actor, ref experienceToGain);
            }
            if (ranged != null)
            {
                ranged.OnExperienceToGain(actor, ref experienceToGain);
            }
            if (thrown != null)
            {
                thrown.OnExperienceToGain(actor, ref experienceToGain);
            }
        }

        /// <summary>
        /// Reports the experience actually gained to each equipped item; the amount is passed by
        /// value.
        /// </summary>
        public void OnExperienceGained(Actor actor, float experienceGained)
        {
            if (head != null)
            {
                head.OnExperienceGained(actor, experienceGained);
            }
            if (torso != null)
            {
                torso.OnExperienceGained(actor, experienceGained);
            }
            if (boots != null)
            {
                boots.OnExperienceGained(actor, experienceGained);
            }
            if (mainHand != null)
            {
                mainHand.OnExperienceGained(actor, experienceGained);
            }
            if (offHand != null)
            {
                offHand.OnExperienceGained(actor, experienceGained);
            }
            if (ring != null)
            {
                ring.OnExperienceGained(actor, experienceGained);
            }
            if (necklace != null)
            {
                necklace.OnExperienceGained(actor, experienceGained);
            }
            if (cloak != null)
            {
                cloak.OnExperienceGained(actor, experienceGained);
            }
            if (gauntlet != null)
            {
                gauntlet.OnExperienceGained(actor, experienceGained);
            }
            if (ranged != null)
            {
                ranged.OnExperienceGained(actor, experienceGained);
            }
            if (thrown != null)
            {
                thrown.OnExperienceGained(actor, experienceGained);
            }
        }

        #endregion



        /// <summary>
        /// Writes the equipment and carried items as one line. The eleven slots are written in the
        /// order head, torso, boots, main hand, off-hand, ring, necklace, cloak, gauntlet, ranged,
        /// thrown as =name=data, or =0=0 when empty; then = and the item count, then =name=data per
        /// carried item, and finally ' | '. Deserialize reads fields by position, so the slot order
        /// and pair layout must stay in step with it.
        /// </summary>
        public string Serialize(Framework.LoadStyle loadStyle)
        {
            string ret = string.Empty;

            if (head == null)
            {
                // An empty slot still writes two fields, keeping every later field at a fixed
                // index.
                ret += "=0=0";
            }
            else
            {
                // The Unity object name is written and Deserialize recreates the item from it; a
                // name or data string containing '=' would shift every later field.
                ret += "=" + head.name;
                ret += "=" + head.SerializeInventory(loadStyle);
            }

            if (torso == null)
            {
                ret += "=0=0";
            }
            else
            {
                ret += "=" + torso.name;
                ret += "=" + torso.SerializeInventory(loadStyle);
            }

            if (boots == null)
            {
                ret += "=0=0";
            }
            else
            {
                ret += "=" + boots.name;
                ret += "=" + boots.SerializeInventory(loadStyle);
            }

            if (mainHand == null)
            {
                ret += "=0=0";
            }
            else
            {
                ret += "=" + mainHand.name;
                ret += "=" + mainHand.SerializeInventory(loadStyle);
            }

            if (offHand == null)
            {
                ret += "=0=0";
            }
            else
            {
                ret += "=" + offHand.name;
                ret += "=" + offHand.SerializeInventory(loadStyle);
            }

            if (ring == null)
            {
                ret += "=0=0";
            }
            else
            {
                ret += "=" + ring.name;
                ret += "=" + ring.SerializeInventory(loadStyle);
            }

            if (necklace == null)
            {
                ret += "=0=0";
            }
            else
            {
                ret += "=" + necklace.name;
                ret += "=" + necklace.SerializeInventory(loadStyle);
            }

            if (cloak == null)
            {
                ret += "=0=0";
            }
            else
            {
                ret += "=" + cloak.name;
                ret += "=" + cloak.SerializeInventory(loadStyle);
            }

            if (gauntlet == null)
            {
                ret += "=0=0";
            }
            else
            {
                ret += "=" + gauntlet.name;
                ret += "=" + gauntlet.SerializeInventory(loadStyle);
            }

            if (ranged == null)
            {
                ret += "=0=0";
            }
            else
            {
                ret += "=" + ranged.name;
                ret += "=" + ranged.SerializeInventory(loadStyle);
            }

            if (thrown == null)
            {
                ret += "=0=0";
            }
            else
            {
                ret += "=" + thrown.name;
                ret += "=" + thrown.SerializeInventory(loadStyle);
            }

            // Because the line starts with '=', splitting it gives an empty first field: the slots
            // occupy fields 1 to 22, the count is field 23 and carried items start at field 24.
            ret += "=" + items.Count;
            for (int i = 0; i < items.Count; i++)
            {
                ret += "=" + items[i].name;
                ret += "=" + items[i].SerializeInventory(loadStyle);
            }    
            ret += " | ";

            return ret;
        }

        /// <summary>
        /// Rebuilds the inventory from a line written by Serialize. Fields are split on '=' and
        /// trimmed; the eleven slot pairs are read from odd indices 1 to 21 and the carried items
        /// follow the count at index 23. Every item is created through Framework.CreateMapObject by
        /// name, restored with DeserializeInventory and given to the owner through
        /// Framework.PickUpItem, so SetOwner must have run first.
        /// </summary>
        public void Deserialize(Framework.LoadStyle loadStyle, string fileLine, Map mapBeingLoaded)
        {
            string[] lineElement = fileLine.Split('=');

            for (int xxx = 0; xxx < (lineElement.Length); xxx++)
            {
                lineElement[xxx] = lineElement[xxx].Trim();
            }

            // xx takes 1, 3, ..., 21, eleven values matching Serialize's slot order; a name field
            // of 0 marks an empty slot and is skipped.
            for (int xx = 1; xx <= 21; xx += 2)
            {
                if (lineElement[xx] != "0")
                {
                    Item eItem = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, lineElement[xx], 0, 0, mapBeingLoaded);
                    eItem.DeserializeInventory(loadStyle, lineElement[xx + 1]);
                    Framework.PickUpItem(owner, eItem, mapBeingLoaded);
                    // Equip throws unless the item is already listed, so this relies on PickUpItem
                    // having put it in the list; isNew is true so the UI slot is filled as well.
                    Equip(eItem, true);
                }
            }

            // Example: a count of 2 makes the loop run for xx = 24 and 26, reading names from
            // fields 24 and 26 and data from 25 and 27. Carried items are only picked up, never
            // equipped.
            int itemCount = int.Parse(lineElement[23]);
            for (int xx = 24; xx < (itemCount * 2) + 24; xx += 2)
            {
                Item newItem = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, lineElement[xx], 0, 0, mapBeingLoaded);
                newItem.DeserializeInventory(loadStyle, lineElement[xx + 1]);
                Framework.PickUpItem(owner, newItem, mapBeingLoaded);
            }
        }
    }
}
