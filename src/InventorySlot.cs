/*
 * Decides what happens when a dragged item icon is released on one slot of the inventory screen.
 * The slot's type and the dragged item's state choose one outcome: binding a shortcut, uncursing,
 * selling, identifying, dropping, examining, equipping, stacking, moving or using the item. The
 * drop handler reads the shared dragged object from DragWHandler and updates the hero's inventory
 * model through Main.ActiveHero. It then moves the dragged and displaced icons between slots and
 * asks the UIInventory and ELVAVEL_UI singletons to refresh. A slot counts as occupied when it has
 * a first child, so moving an item means reparenting its icon. The foundTarget flag on the dragged
 * handler records whether the drop was accepted, and some follow-up syncs are scheduled 0.2
 * seconds later through Invoke.
 */
using UnityEngine;
using UnityEngine.UI;
using Elvavel;
using TMPro;
using UnityEngine.EventSystems;

/// <summary>
/// Implements IDropHandler, so Unity's event system calls OnDrop on this component when a drag ends
/// over its GameObject. For that to happen, the GameObject needs a graphic that receives raycasts,
/// such as the Image that myImage reads.
/// </summary>
public class InventorySlot : MonoBehaviour, IDropHandler {

    public string myItemName;
	/// <summary>
	/// Selects which branch of OnDrop handles a drop on this slot. For equipment slots it is
	/// matched against the dragged item's equipmentSlot. For bag and consumable swaps it is matched
	/// against UIInventory.myDragType, the type of slot the drag started in.
	/// </summary>
	public TELNODOR.SlotType mySlotType;
    /// <summary>
    /// Log that receives the uncurse message. Every other message in this class goes through
    /// ELVAVEL_UI.instance.messageBox instead.
    /// </summary>
    public Elvavel.UI_MessageLog messageBox;
    /// <summary>
    /// Private but set in the Inspector through SerializeField.
    /// </summary>
    [SerializeField] TextMeshProUGUI myStackTXT;
    /// <summary>
    /// Looks up the Image on this slot's own GameObject on every access, with no caching. It
    /// therefore returns null whenever that component is absent.
    /// </summary>
    public Image myImage {
        get {
            return this.transform.gameObject.GetComponent<Image>();
        }
    }
    /// <summary>
    /// Occupancy comes from the hierarchy: the item icon is the slot's first child, and an empty
    /// slot yields null. Swap code reads this before reparenting. Once the dragged icon is also
    /// parented here, the slot briefly has two children, and this still returns child 0, which is
    /// the previous occupant.
    /// </summary>
    public GameObject item {
        get
        {
            if (transform.childCount > 0)
            {
                return transform.GetChild(0).gameObject;
            }
            return null;
        }
    }
    /// <summary>
    /// Item bound to this slot when it acts as a shortcut. A dragged consumable is stored here, and
    /// the field is set to null when a rune is bound instead.
    /// </summary>
    public Item itemRef;
    /// <summary>
    /// Slot number. Placing an item in a bag or consumable slot copies this value into
    /// Item.SlotNum, while equipped items store 0 there. Shortcut slots treat it as 1-based, so
    /// slot 1 writes index 0 of the Main shortcut arrays.
    /// </summary>
    public int myID;

    /// <summary>
    /// Runs once per drop. All branches form one else-if chain ordered by priority, so a drop
    /// matches at most one outcome. When an item is rejected, most branches set foundTarget to
    /// false and play the "NotGood" sound.
    /// </summary>
    public void OnDrop(PointerEventData eventData)
    {
        // OnDrop fires for any pointer released over the slot. With nothing being dragged there is
        // nothing to handle.
        if (DragWHandler.itemBeingDragged != null)
        {
            // Shortcut slots do not take the icon itself. They record where it came from, and
            // nothing is reparented in this branch.
            if (mySlotType == TELNODOR.SlotType.Shortcut)
            {
                // This is the ID of the slot the dragged icon came from, not an item ID, and it is
                // the value written into Main.myShortcutID. A rune dragged from rune slot 4 onto
                // shortcut slot 2 stores 4 at index 1.
                int myItem = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent.GetComponent<InventorySlot>().myID;
                // Is it a rune?
                if(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent.GetComponent<InventorySlot>().mySlotType == TELNODOR.SlotType.Rune)
                {

                    AudioController.Play("Click");
                    // Indexing with myID-1 requires shortcut slots to be numbered from 1. A
                    // shortcut slot with myID 0 would index position -1.
                    Main.myShortcutType[myID-1] = TELNODOR.ShortcutType.rune;
                    Main.myShortcutID[myID-1] = myItem;
                    // A rune shortcut has no Item, so any consumable previously bound to this slot
                    // is dropped.
                    itemRef = null;
                    // Builds the shortcut from the Main arrays written just above, so it has to
                    // come after both assignments.
                    UIInventory.instance.SetShortCut(myID-1);
                }
                // Is it a consumable?
                else if(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.Consumable &
                        DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem != null)              
                {          
                    // A potion whose SlotNum is 0 is refused. Equipping stores 0 in SlotNum, so
                    // this catches a potion sitting in the Thrown equipment slot rather than in a
                    // consumable slot.
                    if (DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Potion &
                        DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum == 0)
                    {
                        AudioController.Play("NotGood");
                    }
                    else
                    {
                        // An accepted consumable records both the Item reference and its source
                        // slot ID for the shortcut.
                        AudioController.Play("Click");
                        itemRef = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem;
                        // Only Potion, Scroll and Food update the shortcut type. Any other
                        // consumable type leaves the previous type in place, although the ID below
                        // is still written.
                        switch (DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType)
                        {
                            case Item.EquipmentType.Potion:
                                Main.myShortcutType[myID - 1] = TELNODOR.ShortcutType.potion;
                                break;
                            case Item.EquipmentType.Scroll:
                                Main.myShortcutType[myID - 1] = TELNODOR.ShortcutType.scroll;
                                break;
                           case Item.EquipmentType.Food:
                                Main.myShortcutType[myID - 1] = TELNODOR.ShortcutType.food;
                                break;
                        }
                        // myItem here is still the source slot ID read at the top of the shortcut
                        // branch, not the Item.
                        Main.myShortcutID[myID - 1] = myItem;
                        UIInventory.instance.SetShortCut(myID - 1);
                    }
                }
                else
                {
                    AudioController.Play("NotGood");
                }
            }
            else {
                // Every remaining branch needs an Item behind the dragged icon. An icon without
                // one is ignored and nothing further happens.
                if (DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem != null) {
                    if(mySlotType == TELNODOR.SlotType.Rune) {
                        

                    }
                    else if (mySlotType == TELNODOR.SlotType.Uncurse && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isCursed)
                    {
                        // Reached only for cursed items. An uncursed item dropped on an Uncurse
                        // slot falls through to later branches. The curse is lifted before the
                        // enchantment is reset below.
                        DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isCursed = false;
                        AudioController.Play("Uncurse");
                        // When the uncurse came from an altar, an "AltarOff" map object is created
                        // at the altar's position. Its float coordinates are truncated to ints, so
                        // 12.9 becomes 12.
                        if (Main.AltarUncursing)
                        {                        
                            Framework.CreateMapObject(MapObject.ObjectType.Miscellaneous,"AltarOff",(int)Main.AltarPos.x,(int)Main.AltarPos.y,Framework.map);
                        }
                        // The uncurse slot does not keep the item. Its icon goes back to the slot
                        // it was dragged from and is recentred, and foundTarget is set true so the
                        // drop still counts as accepted.
                        GameObject myItem = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent;
                        DragWHandler.itemBeingDragged.transform.SetParent(myItem.transform);
                        DragWHandler.itemBeingDragged.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                        DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = myItem;
                        DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                        DragWHandler.itemBeingDragged.GetComponent<CanvasGroup>().blocksRaycasts = true;
                        // Weapons lose their attack enchantment; every other item type loses its
                        // defense enchantment. The current value is read and its negation passed
                        // to SetEnchantment, so a +2 armour passes -2.
                        float statEnchant;
                        if(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Weapon)
                        {
                            statEnchant = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.statistics.attack.Enchantment;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.statistics.attack.SetEnchantment(-statEnchant);
                        }
                        else
                        {
                            statEnchant = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.statistics.defense.Enchantment;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.statistics.defense.SetEnchantment(-statEnchant);
                        }
                        // The UI refresh runs after the stats change so it shows the uncursed
                        // values. ToggleInventory is called once the item is back in place.
                        ELVAVEL_UI.instance.UpdateUI();
                        UIInventory.instance.RefreshUI();
                        ELVAVEL_UI.instance.ToggleInventory();
                        // itemBeingDragged still refers to the same icon after it was handed back,
                        // so the name here is the uncursed item's.
                        messageBox.AddEntry("<color=yellow>" + DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.Name + " uncursed!!<color=white>");

                    }
                    else if (mySlotType == TELNODOR.SlotType.Sell && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isCursed && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified) {
                        // Vendors refuse items known to be cursed. A cursed item that is still
                        // unidentified passes this test and reaches the sale proposal further
                        // down.
                        UIInventory.instance.MessageVendor(Main.InfoVendor[5]);
                        // Rejects the drop and hides the vendor's question panel before the
                        // refusal sound.
                        DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                        UIInventory.instance.VendorQuestion.SetActive(false);
                        AudioController.Play("NotGood");
                    }
                    else if(mySlotType == TELNODOR.SlotType.Sell && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Seed) {
                        // Seeds cannot be sold. The message comes from a different index of
                        // Main.InfoVendor.
                        UIInventory.instance.MessageVendor(Main.InfoVendor[6]);
                        DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                        UIInventory.instance.VendorQuestion.SetActive(false);
                        AudioController.Play("NotGood");
                    }
                    else if(mySlotType == TELNODOR.SlotType.Sell && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Key)
                    {
                        // Keys cannot be sold either, with their own vendor message.
                        UIInventory.instance.MessageVendor(Main.InfoVendor[8]);
                        DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                        UIInventory.instance.VendorQuestion.SetActive(false);
                        AudioController.Play("NotGood");
                    }
                    else if (mySlotType == TELNODOR.SlotType.Sell) {


                        // Every other item gets a price proposal. The Item and its icon are both
                        // passed along, and this handler sets neither a new parent nor foundTarget
                        // for the icon.
                        UIInventory.instance.ProposePrice(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, DragWHandler.itemBeingDragged);
                    }
                    else if (mySlotType == TELNODOR.SlotType.Identify && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified)
                    {
                        // Items already identified are refused at the identify slot, with the
                        // message taken from Main.InfoWerewolf.
                        UIInventory.instance.MessageID(Main.InfoWerewolf[3]);
                        DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                        UIInventory.instance.IDQuestion.SetActive(false);
                        AudioController.Play("NotGood");
                    }
                    else if (mySlotType == TELNODOR.SlotType.Identify) {


                        // Unidentified items get a price proposal for identification, with both
                        // the Item and its icon passed along.
                        UIInventory.instance.ProposePriceID(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, DragWHandler.itemBeingDragged);
                    }
                    // goes to drop
                    else if (mySlotType == TELNODOR.SlotType.Drop && !DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType != Item.EquipmentType.Seed) {
                        
                        // Dropping needs an item that is neither equipped nor a seed. The hero's
                        // inventory model is updated first, then SlotNum 0 marks the item as no
                        // longer occupying a slot.
                        Main.ActiveHero.inventory.DropItem(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem);
                        DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                        // Unity's Destroy removes the object only at the end of the frame. The
                        // following lines can therefore still read the icon's Item, weight and
                        // MapObject through itemBeingDragged.
                        Destroy(DragWHandler.itemBeingDragged);
                        // Both free-space tests run because the dropped item may have come from
                        // either the bag or the consumable slots.
                        UIInventory.instance.testInvFreeSpace();
                        UIInventory.instance.testConsFreeSpace();
                        // Carried weight falls by the item's weight. A total of 42.5 with an item
                        // of weight 3 leaves 39.5.
                        Main.ActiveHeroStats.TotalWeight -= DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.Weight;
                        UIInventory.instance.RefreshUI();

                        // Passes the dropped item to TestDropShortcut so shortcuts can be checked
                        // against it. The sound played is the one named by ShudderSound on the
                        // item's MapObject.
                        UIInventory.instance.TestDropShortcut(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem);
                        AudioController.Play(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.gameObject.GetComponent<MapObject>().ShudderSound);
                    }
                    else if (mySlotType == TELNODOR.SlotType.Drop && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Seed)
                    {
                        // Seeds cannot be dropped and are refused with a sound only.
                        AudioController.Play("NotGood");
                    }
                    else if (mySlotType == TELNODOR.SlotType.Examine && !DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified)
                    {
                        // Examination normally takes several turns. When Main.AutoID is set, a
                        // one-turn examination runs instead and the flag is cleared at the end of
                        // that path.
                        if (!Main.AutoID) {
                            Main.isExamining = true;
                            // The examined item's current slot number is recorded. ExaminingType
                            // starts at 1 and becomes 2 for potions and scrolls.
                            Main.ExaminingID = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum;
                            Main.ExaminingType = 1;

                            if (DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Potion || DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Scroll)
                            {
                                Main.ExaminingType = 2;
                            }
                            ELVAVEL_UI.instance.ExaminedItem = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem;
                            // Turns needed equal the base duration reduced by 10% per Appraise
                            // level, then rounded. With a base of 20 and Appraise 3, the result is
                            // 20 - 20 * 30 / 100 = 14 turns. At Appraise 10 or more the result is
                            // 0 or below.
                            ELVAVEL_UI.instance.ExamineTurnLeft = Mathf.RoundToInt(Main.ActiveHeroStats.BaseExamineDuration - Main.ActiveHeroStats.BaseExamineDuration * ((int)Main.ActiveHeroStats.Appraise * 10f) / 100f);
                            // Remaining and total turns start equal. The total is also copied into
                            // Main as an int.
                            ELVAVEL_UI.instance.ExamineTurnTotal = ELVAVEL_UI.instance.ExamineTurnLeft;
                            Main.ExamineTurnTotal = (int)ELVAVEL_UI.instance.ExamineTurnTotal;
                            ELVAVEL_UI.instance.ShowExamine();
                        }else {
                            // On the one-turn path, ExaminingID and ExaminingType keep whatever
                            // values they already held.
                            Main.isExamining = true;
                            ELVAVEL_UI.instance.ExaminedItem = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem;
                            ELVAVEL_UI.instance.ExamineTurnLeft = 1;
                            ELVAVEL_UI.instance.ExamineTurnTotal = 1;
                            ELVAVEL_UI.instance.ShowExamine();
                            // BlitExamine runs straight after ShowExamine on this path. The
                            // multi-turn path above calls only ShowExamine.
                            ELVAVEL_UI.instance.BlitExamine();
                            // Clears the flag so only one examination takes the one-turn path.
                            Main.AutoID = false;
                        }
                    } else if (transform.childCount == 0 && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped && mySlotType == TELNODOR.SlotType.Inventory)
                    {
                        
                        // Unequipping into an empty bag slot. A cursed equipped item cannot be
                        // taken off. An equipped potion is also refused here; it leaves the Thrown
                        // slot through a consumable slot instead.
                        if (!DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isCursed) {
                            if(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Potion) {
                                AudioController.Play("NotGood");
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                            }else {
                                // The model is unequipped by the item's own equipment slot before
                                // the UI is refreshed and the icon moved.
                                Main.ActiveHero.inventory.UnEquip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.equipmentSlot);
                                ELVAVEL_UI.instance.UpdateUI();
                                UIInventory.instance.RefreshUI();
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = false;
                                DragWHandler.itemBeingDragged.transform.SetParent(transform);
                                    // The equip icon to switch off is found through the slot the
                                    // icon came from. This must run before MyParent is reassigned
                                    // on the next line.
                                    UIInventory.instance.DeActivateEquipIcon(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent.GetComponent<InventorySlot>().mySlotType);
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                                // Back in the bag, the item's SlotNum becomes this slot's ID
                                // instead of the 0 it held while equipped.
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = myID;
                                UIInventory.instance.testInvFreeSpace();                           
                                // Every case plays the item's DestroyedSound; Weapon is the only
                                // case that also changes state.
                                switch (DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType)
                                {
                                    case Item.EquipmentType.Armor:
                                        AudioController.Play(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.gameObject.GetComponent<MapObject>().DestroyedSound);
                                        break;
                                    case Item.EquipmentType.Weapon:
                                        // Because | binds tighter than &&, this reads as
                                        // "main-hand weapon and (Melee2 or Melee1)". Taking off
                                        // the main-hand weapon leaves the hero wielding Nothing.
                                        if (DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.MainHand &&
                                            Main.myActiveWeaponMelee == TELNODOR.Wielded.Melee2 | Main.myActiveWeaponMelee == TELNODOR.Wielded.Melee1)
                                        {
                                            Main.myActiveWeaponMelee = TELNODOR.Wielded.Nothing;
                                        }
                                        AudioController.Play(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.gameObject.GetComponent<MapObject>().DestroyedSound);
                                        break;
                                    case Item.EquipmentType.Jewel:
                                        AudioController.Play(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.gameObject.GetComponent<MapObject>().DestroyedSound);
                                        break;
                                    default:
                                        AudioController.Play(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.gameObject.GetComponent<MapObject>().DestroyedSound);
                                        break;
                                }
                            }

                        }
                        else
                        {
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                            AudioController.Play("NotGood");
                        }
                        // Requirements are checked again after this branch, whether the item was
                        // unequipped or refused.
                        UIInventory.instance.CheckRequirements();
                    }  else if(!DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped && this.mySlotType == TELNODOR.SlotType.Head && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.Head && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().RequirementOK)
                    {

                        // Equipping a helmet needs an unequipped item, a Head slot, a Head item
                        // and RequirementOK. An occupied slot leads to a swap, unless its occupant
                        // is cursed.
                        if (UIInventory.instance.Head.item != null)
                        {
                            if (UIInventory.instance.Head.item.GetComponent<DragWHandler>().myItem.isCursed)
                            {
                                // A cursed head item stays on, and the dragged one is rejected.
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                                return;
                            }
                            // The old item leaves the model before the new one is equipped, so the
                            // model never holds two items for Head.
                            Main.ActiveHero.inventory.UnEquip(Item.EquipmentSlot.Head);
                            // The dragged icon's origin slot and the current occupant are both
                            // captured before anything is reparented, because the swap sends the
                            // occupant to that origin slot.
                            GameObject parent = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent;
                            GameObject go = UIInventory.instance.Head.item;
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            // Equipping marks the item as identified.
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            // The displaced helmet takes the dragged one's old place, recentred
                            // and unequipped. Dragging a helmet from bag slot 7 onto an occupied
                            // Head slot leaves the old helmet in slot 7 with SlotNum 7.
                            go.transform.SetParent(parent.transform);
                            go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                            go.GetComponent<DragWHandler>().equiped = false;
                            go.GetComponent<DragWHandler>().MyParent = parent;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            go.GetComponent<DragWHandler>().myItem.SlotNum = parent.GetComponent<InventorySlot>().myID;
                            UIInventory.instance.testInvFreeSpace();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            // ShowInfo receives this slot, so the details panel describes the
                            // newly equipped item.
                            UIInventory.instance.ShowInfo(this);
                        }
                        else
                        {
                            // Empty Head slot: with nothing to swap, the item is equipped, moved
                            // here, and the slot's equip icon is switched on.
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            // The equip icon to switch on is chosen by this slot's type.
                            UIInventory.instance.ActivateEquipIcon(mySlotType);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            UIInventory.instance.testInvFreeSpace();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);
                        }
                    } else if(!DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped && this.mySlotType == TELNODOR.SlotType.Torso && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.Torso &&  DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().RequirementOK)
                    {
                        // Torso follows the same steps as Head: a cursed occupant blocks the drop;
                        // otherwise the occupant goes back to the dragged item's origin slot.
                        if (UIInventory.instance.Torso.item != null)
                        {
                            if (UIInventory.instance.Torso.item.GetComponent<DragWHandler>().myItem.isCursed)
                            {
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                                return;
                            }
                            // Clears Torso in the hero's model before the new torso item is
                            // equipped.
                            Main.ActiveHero.inventory.UnEquip(Item.EquipmentSlot.Torso);
                            // Read while MyParent still names the origin slot; the assignment
                            // further down overwrites it.
                            GameObject parent = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent;
                            GameObject go = UIInventory.instance.Torso.item;
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            // The swap is only visual here. The model was already updated by the
                            // UnEquip and Equip calls above.
                            go.transform.SetParent(parent.transform);
                            go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                            go.GetComponent<DragWHandler>().equiped = false;
                            go.GetComponent<DragWHandler>().MyParent = parent;
                            // SlotNum 0 marks the equipped torso item, and the returned one takes
                            // the origin slot's ID.
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            go.GetComponent<DragWHandler>().myItem.SlotNum = parent.GetComponent<InventorySlot>().myID;
                            UIInventory.instance.testInvFreeSpace();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);
                        }
                        else
                        {
                            // Empty Torso slot: the item is equipped, moved here, and the Torso
                            // equip icon is switched on.
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            UIInventory.instance.ActivateEquipIcon(mySlotType);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            UIInventory.instance.testInvFreeSpace();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);
                        }     
                        
                    } else if(!DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped && this.mySlotType == TELNODOR.SlotType.Ring && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.Ring &&  DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().RequirementOK)
                    {
                        // Ring drops work against the single slot held as
                        // UIInventory.instance.Ring. A cursed ring there blocks the swap.
                        if (UIInventory.instance.Ring.item != null)
                        {
                            if (UIInventory.instance.Ring.item.GetComponent<DragWHandler>().myItem.isCursed)
                            {
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                                return;
                            }
                            // Removes the current ring from the model before equipping the dragged
                            // one.
                            Main.ActiveHero.inventory.UnEquip(Item.EquipmentSlot.Ring);
                            GameObject parent = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent;
                            GameObject go = UIInventory.instance.Ring.item;
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            // The old ring returns to the bag slot the new ring came from,
                            // recentred and marked unequipped.
                            go.transform.SetParent(parent.transform);
                            go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                            go.GetComponent<DragWHandler>().equiped = false;
                            go.GetComponent<DragWHandler>().MyParent = parent;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            // The returned ring's SlotNum is taken from the InventorySlot on its
                            // new parent.
                            go.GetComponent<DragWHandler>().myItem.SlotNum = parent.GetComponent<InventorySlot>().myID;
                            UIInventory.instance.testInvFreeSpace();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);
                        }
                        else
                        {
                            // Empty Ring slot: the ring is equipped without a swap and the ring
                            // icon is switched on.
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            UIInventory.instance.ActivateEquipIcon(mySlotType);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            UIInventory.instance.testInvFreeSpace();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);
                            ELVAVEL_UI.instance.UpdateUI();
                        }                    
                    }
                    else if (!DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped && this.mySlotType == TELNODOR.SlotType.Necklace && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.Necklace && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().RequirementOK)
                    {
                        // Necklaces use the same swap-or-place steps, checked against
                        // UIInventory.instance.Necklace.
                        if (UIInventory.instance.Necklace.item != null)
                        {
                            if (UIInventory.instance.Necklace.item.GetComponent<DragWHandler>().myItem.isCursed)
                            {
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                                return;
                            }
                            // Removes the necklace being replaced from the model.
                            Main.ActiveHero.inventory.UnEquip(Item.EquipmentSlot.Necklace);
                            GameObject parent = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent;
                            GameObject go = UIInventory.instance.Necklace.item;
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            // The necklace being replaced goes to the origin slot of the dragged
                            // one.
                            go.transform.SetParent(parent.transform);
                            go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                            go.GetComponent<DragWHandler>().equiped = false;
                            go.GetComponent<DragWHandler>().MyParent = parent;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            go.GetComponent<DragWHandler>().myItem.SlotNum = parent.GetComponent<InventorySlot>().myID;
                            UIInventory.instance.testInvFreeSpace();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);
                        }
                        else
                        {
                            // Empty Necklace slot: equip, identify, move here and switch on the
                            // icon.
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            UIInventory.instance.ActivateEquipIcon(mySlotType);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            UIInventory.instance.testInvFreeSpace();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);
                        }
    
                    } else if(!DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped && this.mySlotType == TELNODOR.SlotType.Boots && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.Boots &&  DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().RequirementOK)
                    {
                        // The Boots slot is reached through UIInventory.instance.Boot. A cursed
                        // pair already there blocks the swap.
                        if (UIInventory.instance.Boot.item != null)
                        {
                            if (UIInventory.instance.Boot.item.GetComponent<DragWHandler>().myItem.isCursed)
                            {
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                                return;
                            }
                            // Takes the current boots out of the model first.
                            Main.ActiveHero.inventory.UnEquip(Item.EquipmentSlot.Boots);
                            GameObject parent = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent;
                            GameObject go = UIInventory.instance.Boot.item;
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            // The swapped-out boots land in the dragged pair's old slot with that
                            // slot's ID.
                            go.transform.SetParent(parent.transform);
                            go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                            go.GetComponent<DragWHandler>().equiped = false;
                            go.GetComponent<DragWHandler>().MyParent = parent;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            go.GetComponent<DragWHandler>().myItem.SlotNum = parent.GetComponent<InventorySlot>().myID;
                            UIInventory.instance.testInvFreeSpace();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);

                        }
                        else
                        {

                            // Empty Boots slot: the boots are equipped directly and the Boots icon
                            // is switched on.
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            UIInventory.instance.ActivateEquipIcon(mySlotType);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            UIInventory.instance.testInvFreeSpace();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);
                        }

                    } else if(!DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped && this.mySlotType == TELNODOR.SlotType.Cloak && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.Cloak &&  DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().RequirementOK)
                    {
                        // Cloaks are swapped or placed against UIInventory.instance.Cloak, and a
                        // cursed cloak there blocks the swap.
                        if (UIInventory.instance.Cloak.item != null)
                        {
                            if (UIInventory.instance.Cloak.item.GetComponent<DragWHandler>().myItem.isCursed)
                            {
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                                return;
                            }
                            // The current cloak leaves the model before the new one is equipped.
                            Main.ActiveHero.inventory.UnEquip(Item.EquipmentSlot.Cloak);
                            GameObject parent = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent;
                            GameObject go = UIInventory.instance.Cloak.item;
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            // The replaced cloak returns to the dragged cloak's origin slot,
                            // recentred.
                            go.transform.SetParent(parent.transform);
                            go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                            go.GetComponent<DragWHandler>().equiped = false;
                            go.GetComponent<DragWHandler>().MyParent = parent;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            go.GetComponent<DragWHandler>().myItem.SlotNum = parent.GetComponent<InventorySlot>().myID;
                            UIInventory.instance.testInvFreeSpace();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);
                        }
                        else
                        {
                            // Empty Cloak slot: equip, identify, move here and switch on the Cloak
                            // icon.
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            UIInventory.instance.ActivateEquipIcon(mySlotType);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            UIInventory.instance.testInvFreeSpace();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);
                        }

                    } else if(!DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped && this.mySlotType == TELNODOR.SlotType.Gauntlet && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.Gauntlet &&  DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().RequirementOK)
                    {
                        // Gauntlets use UIInventory.instance.Gauntlet for the occupancy and curse
                        // checks.
                        if (UIInventory.instance.Gauntlet.item != null)
                        {
                            if (UIInventory.instance.Gauntlet.item.GetComponent<DragWHandler>().myItem.isCursed)
                            {
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                                return;
                            }
                            // Takes the current gauntlets out of the model before equipping the
                            // dragged pair.
                            Main.ActiveHero.inventory.UnEquip(Item.EquipmentSlot.Gauntlet);
                            GameObject parent = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent;
                            GameObject go = UIInventory.instance.Gauntlet.item;
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            // The replaced gauntlets go to the origin slot and take its ID.
                            go.transform.SetParent(parent.transform);
                            go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                            go.GetComponent<DragWHandler>().equiped = false;
                            go.GetComponent<DragWHandler>().MyParent = parent;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            go.GetComponent<DragWHandler>().myItem.SlotNum = parent.GetComponent<InventorySlot>().myID;
                            UIInventory.instance.testInvFreeSpace();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);
                        }
                        else
                        {
                            // Empty Gauntlet slot: equip directly and switch on the icon.
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            UIInventory.instance.ActivateEquipIcon(mySlotType);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            UIInventory.instance.testInvFreeSpace();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);
                        }
                    } else if(!DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped && this.mySlotType == TELNODOR.SlotType.Ranged && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.Ranged &&  DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().RequirementOK)
                    {                  
                        // Ranged weapons swap against UIInventory.instance.Ranged, and a cursed
                        // ranged weapon there blocks the swap.
                        if (UIInventory.instance.Ranged.item != null) {
                            if (UIInventory.instance.Ranged.item.GetComponent<DragWHandler>().myItem.isCursed)
                            {
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                                return;
                            }
                            // Takes the current ranged weapon out of the model first.
                            Main.ActiveHero.inventory.UnEquip(Item.EquipmentSlot.Ranged);
                            GameObject parent = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent;
                            GameObject go = UIInventory.instance.Ranged.item;
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            // The replaced ranged weapon returns to the dragged one's origin slot.
                            go.transform.SetParent(parent.transform);
                            go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                            go.GetComponent<DragWHandler>().equiped = false;
                            go.GetComponent<DragWHandler>().MyParent = parent;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            go.GetComponent<DragWHandler>().myItem.SlotNum = parent.GetComponent<InventorySlot>().myID;
                            UIInventory.instance.testInvFreeSpace();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);
                            // On the Ranged swap path, the equip icon is switched on again after
                            // the info panel refresh.
                            UIInventory.instance.ActivateEquipIcon(mySlotType);
                        }else {
                            // Empty Ranged slot: equip, identify, move here and switch on the
                            // Ranged icon.
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;                          
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            UIInventory.instance.ActivateEquipIcon(mySlotType);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            UIInventory.instance.testInvFreeSpace();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);
                        }                
                    }
                    else if (!DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped && this.mySlotType == TELNODOR.SlotType.Thrown && (DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.Thrown || DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Potion) && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().RequirementOK)
                    {
                        // The Thrown slot takes thrown items and potions. A potion is passed to
                        // TestDropShortcut before anything else happens to it.
                        if(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Potion) {
                            UIInventory.instance.TestDropShortcut(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem);
                        }
                        // A cursed item already in the Thrown slot blocks any replacement.
                        if (UIInventory.instance.Thrown.item != null) {
                            if (UIInventory.instance.Thrown.item.GetComponent<DragWHandler>().myItem.isCursed)
                            {
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                                return;
                            }
                            // && binds tighter than ||, so this is a like-for-like swap: a thrown
                            // item replacing a thrown item, or a potion replacing a potion. Only
                            // in that case can the occupant go straight back to the dragged item's
                            // origin slot.
                            if(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.Thrown && Main.ActiveHero.inventory.thrown.equipmentSlot == Item.EquipmentSlot.Thrown ||
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Potion && Main.ActiveHero.inventory.thrown.myType == Item.EquipmentType.Potion)
                            {
                                // Clears Thrown in the hero's model before equipping the new item.
                                Main.ActiveHero.inventory.UnEquip(Item.EquipmentSlot.Thrown);
                                GameObject parent = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent;
                                GameObject go = UIInventory.instance.Thrown.item;
                                Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                                // Potions stay unidentified when equipped here; other thrown items
                                // become identified.
                                if (DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType != Item.EquipmentType.Potion) {
                                    DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                                }
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                                DragWHandler.itemBeingDragged.transform.SetParent(transform);
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                                go.transform.SetParent(parent.transform);
                                go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                                go.GetComponent<DragWHandler>().equiped = false;
                                go.GetComponent<DragWHandler>().MyParent = parent;
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                                // The occupant sent back takes the origin slot's ID, and the new
                                // Thrown item takes SlotNum 0.
                                go.GetComponent<DragWHandler>().myItem.SlotNum = parent.GetComponent<InventorySlot>().myID;
                                UIInventory.instance.testInvFreeSpace();
                                ELVAVEL_UI.instance.UpdateUI();
                                UIInventory.instance.RefreshUI();
                                UIInventory.instance.ShowInfo(this);
                                UIInventory.instance.ActivateEquipIcon(mySlotType);
                            }else if(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.Thrown && Main.ActiveHero.inventory.thrown.myType == Item.EquipmentType.Potion)
                            {
                                // A thrown item replacing an equipped potion cannot hand the
                                // potion to the bag slot it came from. The potion needs a free
                                // consumable slot, so the swap is refused when those are full.
                                if (Main.ConsummableFull)
                                {
                                    AudioController.Play("NotGood");
                                    ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["bag"] + " <color=red> Can't switch usables inventory full.<color=white>");
                                    DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                                    return;
                                }
                                Main.ActiveHero.inventory.UnEquip(Item.EquipmentSlot.Thrown);
                                GameObject parent = null;
                                GameObject go = UIInventory.instance.Thrown.item;
                                // Takes the first empty consumable slot in array order. This path
                                // needs at least one empty slot, which the ConsummableFull check
                                // above is relied on to guarantee; with none, parent stays null.
                                for(int i = 0; i< UIInventory.instance.Consummables.Length; i++) {
                                    if (UIInventory.instance.Consummables[i].item == null) {
                                        parent = UIInventory.instance.Consummables[i].gameObject;
                                        break;
                                    }
                                }
                                Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);                             
                                // The dragged item here is a thrown item, and it becomes
                                // identified on being equipped.
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;                              
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                                DragWHandler.itemBeingDragged.transform.SetParent(transform);
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                                go.transform.SetParent(parent.transform);
                                go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                                go.GetComponent<DragWHandler>().equiped = false;
                                go.GetComponent<DragWHandler>().MyParent = parent;
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                                // The displaced potion's SlotNum becomes the chosen consumable
                                // slot's ID.
                                go.GetComponent<DragWHandler>().myItem.SlotNum = parent.GetComponent<InventorySlot>().myID;
                                UIInventory.instance.testInvFreeSpace();
                                ELVAVEL_UI.instance.UpdateUI();
                                UIInventory.instance.RefreshUI();
                                UIInventory.instance.ShowInfo(this);
                                UIInventory.instance.ActivateEquipIcon(mySlotType);
                            }else if(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Potion && Main.ActiveHero.inventory.thrown.equipmentSlot == Item.EquipmentSlot.Thrown) {
                                // The opposite pairing: a potion replacing an equipped thrown
                                // item. The thrown item must go to a free bag slot, so the swap is
                                // refused when the inventory is full.
                                if (Main.InventoryFull)
                                {
                                    AudioController.Play("NotGood");
                                    ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["bag"] + " <color=red> Can't switch inventory full.<color=white>");
                                    DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                                    return;
                                }
                                Main.ActiveHero.inventory.UnEquip(Item.EquipmentSlot.Thrown);
                                GameObject parent = null;
                                GameObject go = UIInventory.instance.Thrown.item;
                                // Gives the displaced thrown item the first empty bag slot in
                                // array order; InventoryFull is relied on to ensure one exists.
                                for (int i = 0; i < UIInventory.instance.BaseInventory.Length; i++) {
                                    if (UIInventory.instance.BaseInventory[i].item == null) {
                                        parent = UIInventory.instance.BaseInventory[i].gameObject;
                                        break;
                                    }
                                }
                                Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                                // A potion equipped into the Thrown slot keeps its unidentified
                                // state.
                                if(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType != Item.EquipmentType.Potion) {
                                    DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                                }
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                                DragWHandler.itemBeingDragged.transform.SetParent(transform);
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                                go.transform.SetParent(parent.transform);
                                go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                                go.GetComponent<DragWHandler>().equiped = false;
                                go.GetComponent<DragWHandler>().MyParent = parent;
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                                // The displaced thrown item is numbered with the bag slot it
                                // landed in.
                                go.GetComponent<DragWHandler>().myItem.SlotNum = parent.GetComponent<InventorySlot>().myID;
                                UIInventory.instance.testInvFreeSpace();
                                ELVAVEL_UI.instance.UpdateUI();
                                UIInventory.instance.RefreshUI();
                                UIInventory.instance.ShowInfo(this);
                                UIInventory.instance.ActivateEquipIcon(mySlotType);
                            }
                        }else {
                            // Empty Thrown slot: no swap is needed, and potions again stay
                            // unidentified. If none of the three pairings above matches an
                            // occupied slot, the drop changes nothing.
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            if (DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType != Item.EquipmentType.Potion) {
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            }

                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            UIInventory.instance.ActivateEquipIcon(mySlotType);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            UIInventory.instance.testInvFreeSpace();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);

                        }
                    }
                    else if (!DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped && this.mySlotType == TELNODOR.SlotType.OffHand && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.Offhand &&  DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().RequirementOK)
                    {
                        // Off-hand items swap against UIInventory.instance.OffHand, and a cursed
                        // off-hand item there blocks the swap.
                        if (UIInventory.instance.OffHand.item != null)
                        {
                            if (UIInventory.instance.OffHand.item.GetComponent<DragWHandler>().myItem.isCursed)
                            {
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                                return;
                            }
                            // Removes the current off-hand item from the model before equipping
                            // the new one.
                            Main.ActiveHero.inventory.UnEquip(Item.EquipmentSlot.Offhand);
                            GameObject parent = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent;
                            GameObject go = UIInventory.instance.OffHand.item;
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            // The replaced off-hand item goes to the dragged item's origin slot.
                            go.transform.SetParent(parent.transform);
                            go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                            go.GetComponent<DragWHandler>().equiped = false;
                            go.GetComponent<DragWHandler>().MyParent = parent;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            go.GetComponent<DragWHandler>().myItem.SlotNum = parent.GetComponent<InventorySlot>().myID;
                            UIInventory.instance.testInvFreeSpace();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);
                        }
                        else
                        {
                            // An empty off-hand slot still cannot be filled while a two-handed
                            // weapon is in the main hand. The check reads the MainHand slot's
                            // icon, not the hero's model.
                            if (UIInventory.instance.MainHand.item != null && UIInventory.instance.MainHand.item.GetComponent<DragWHandler>().myItem.is2Handed)
                            {
                                AudioController.Play("NotGood");
                                ELVAVEL_UI.instance.messageBox.AddEntry("<color=red>Remove your 2 Handed weapon first!<color=white>");
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                                return;
                            }
                            // Equips the off-hand item and refreshes the UI before the icon is
                            // moved here.
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            ELVAVEL_UI.instance.UpdateUI();
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            UIInventory.instance.ActivateEquipIcon(mySlotType);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            UIInventory.instance.testInvFreeSpace();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);
                        }
                    }
                    else if (!DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped && this.mySlotType == TELNODOR.SlotType.MainHand && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.MainHand &&  DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().RequirementOK)
                    {
                        // Main-hand weapons either replace the current one or fill an empty slot,
                        // subject to two-handed rules.
                        if (UIInventory.instance.MainHand.item != null)
                        {
                            // Unlike the other equipment slots, only a cursed occupant that is
                            // also identified blocks the swap here. An unidentified cursed
                            // main-hand weapon can be swapped out.
                            if (UIInventory.instance.MainHand.item.GetComponent<DragWHandler>().myItem.isCursed && UIInventory.instance.MainHand.item.GetComponent<DragWHandler>().myItem.isIdentified)
                                {
                                return;
                            }
                            // A two-handed weapon cannot replace the main-hand item while the
                            // off-hand slot holds something. The non-short-circuit & evaluates
                            // both sides.
                            if (UIInventory.instance.OffHand.item != null & DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.is2Handed)
                            {
                                AudioController.Play("NotGood");
                                ELVAVEL_UI.instance.messageBox.AddEntry("<color=red>Remove your Shield first!<color=white>");
                                return;
                            }
                            // Takes the current weapon out of the model before equipping the
                            // dragged one.
                            Main.ActiveHero.inventory.UnEquip(Item.EquipmentSlot.MainHand);
                            GameObject parent = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent;
                            GameObject go = UIInventory.instance.MainHand.item;
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            // Keeps the wield state in step with the new weapon: Melee1 becomes
                            // Melee2 for a two-handed weapon, and Melee2 becomes Melee1 for a
                            // one-handed one. The two ifs never both change it, because they
                            // require opposite handedness; other states are left as they are.
                            if(Main.myActiveWeaponMelee == TELNODOR.Wielded.Melee1 & DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.is2Handed)
                            {
                                Main.myActiveWeaponMelee = TELNODOR.Wielded.Melee2;
                            }
                            if (Main.myActiveWeaponMelee == TELNODOR.Wielded.Melee2 & !DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.is2Handed)
                            {
                                Main.myActiveWeaponMelee = TELNODOR.Wielded.Melee1;
                            }
                            // The replaced weapon returns to the origin slot of the dragged one,
                            // unequipped and numbered with that slot's ID.
                            go.transform.SetParent(parent.transform);
                            go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                            go.GetComponent<DragWHandler>().equiped = false;
                            go.GetComponent<DragWHandler>().MyParent = parent;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            go.GetComponent<DragWHandler>().myItem.SlotNum = parent.GetComponent<InventorySlot>().myID;
                            UIInventory.instance.testInvFreeSpace();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);
                            UIInventory.instance.ActivateEquipIcon(mySlotType);
                        }
                        else if ((DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.is2Handed && Main.ActiveHero.inventory.offHand == null) | !DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.is2Handed)
                        {
                            Main.ActiveHero.inventory.Equip(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem, false);
                            // From Nothing, the wield state becomes Melee2 or Melee1 depending on
                            // handedness; any other state is kept.
                            if(Main.myActiveWeaponMelee == TELNODOR.Wielded.Nothing & DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.is2Handed)
                            {
                                Main.myActiveWeaponMelee = TELNODOR.Wielded.Melee2;
                            }
                            if (Main.myActiveWeaponMelee == TELNODOR.Wielded.Nothing & !DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.is2Handed)
                            {
                                Main.myActiveWeaponMelee = TELNODOR.Wielded.Melee1;
                            }
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = true;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.isIdentified = true;
                            DragWHandler.itemBeingDragged.transform.SetParent(transform);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                            UIInventory.instance.ActivateEquipIcon(mySlotType);
                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                            UIInventory.instance.testInvFreeSpace();
                            ELVAVEL_UI.instance.UpdateUI();
                            UIInventory.instance.RefreshUI();
                            UIInventory.instance.ShowInfo(this);
                        }
                        else if (UIInventory.instance.OffHand.item != null & DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.is2Handed)
                        {
                            AudioController.Play("NotGood");
                            ELVAVEL_UI.instance.messageBox.AddEntry("<color=red>Remove your Shield first!<color=white>");
                            return;
                        }
                    }
                    // goes to drag/drop item
                    else if (!DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped && transform.childCount > 0)
                    {
                        // Unequipped item onto an occupied slot: stacks merge or the two items
                        // swap places, but only between slots of the same kind as where the drag
                        // started.
                        switch (mySlotType)
                        {
                            case TELNODOR.SlotType.Inventory:
                                // myDragType holds the type of slot the drag began in. An item
                                // from a different kind of slot is refused here.
                                if (UIInventory.instance.myDragType == TELNODOR.SlotType.Inventory)
                                {
                                    bool canMove = true;
                                    // Stacks merge when the occupant is stackable and both items
                                    // share a Name. The non-short-circuit & evaluates both sides.
                                    if (item.GetComponent<DragWHandler>().myItem.isStackable & item.GetComponent<DragWHandler>().myItem.Name == DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.Name)
                                    {
                                        // Counts add up, capped at 30 per stack. For example, 18
                                        // dropped onto 15 makes 33, so the target keeps 30 and the
                                        // dragged stack keeps 3.
                                        int tmp = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.usageCount;
                                        item.GetComponent<DragWHandler>().myItem.usageCount += tmp;
                                        // A combined total of exactly 30 is merged as well, so
                                        // the dragged stack is destroyed.
                                        if (item.GetComponent<DragWHandler>().myItem.usageCount <= 30)
                                        {
                                            // The merged-away item is removed from the model and
                                            // its SlotNum cleared before its icon is destroyed.
                                            Main.ActiveHero.inventory.DestroyInvItem(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem);
                                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                                            Destroy(DragWHandler.itemBeingDragged);
                                            AudioController.Play("MoveItem");
                                        }
                                        else
                                        {
                                            // Whatever exceeds 30 goes back to the dragged item: a
                                            // 33 total leaves it holding 3.
                                            tmp = item.GetComponent<DragWHandler>().myItem.usageCount - 30;
                                            item.GetComponent<DragWHandler>().myItem.usageCount = 30;
                                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.usageCount = tmp;
                                            AudioController.Play("MoveItem");
                                        }
                                        // After a merge, the swap below is skipped.
                                        canMove = false;
                                        // Invoke finds the method by name after 0.2 seconds, so
                                        // renaming SyncItems below would silently stop this call.
                                        Invoke("SyncItems", 0.2f);
                                    }
                                    if (canMove) {
                                        // A plain swap: the occupant goes to startDragSlot, the
                                        // slot where the drag began, and each item's SlotNum
                                        // becomes its new slot's ID.
                                        GameObject parent = UIInventory.instance.startDragSlot.gameObject;
                                        // Read before reparenting, while item still returns the
                                        // occupant.
                                        GameObject child = item.gameObject;
                                        DragWHandler.itemBeingDragged.transform.SetParent(transform);
                                        DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                                        DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                                        child.transform.SetParent(parent.transform);
                                        child.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                                        child.GetComponent<DragWHandler>().MyParent = parent;
                                        DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = myID;
                                        child.GetComponent<DragWHandler>().myItem.SlotNum = parent.GetComponent<InventorySlot>().myID;
                                        // The info panel is refreshed for this slot once both
                                        // icons have moved.
                                        UIInventory.instance.ShowInfo(this);
                                        AudioController.Play("MoveItem");
                                    }
                                }
                                else
                                {
                                    AudioController.Play("NotGood");
                                }
                                break;
                            case TELNODOR.SlotType.Consummable:
                                if (UIInventory.instance.myDragType == TELNODOR.SlotType.Consummable)
                                {
                                    bool canMove = true;
                                    // Consumable stacks merge under the same Name and stackable
                                    // rule and the same cap of 30 as bag stacks.
                                    if (item.GetComponent<DragWHandler>().myItem.isStackable & item.GetComponent<DragWHandler>().myItem.Name == DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.Name)
                                    {
                                        // For example, 12 dropped onto 18 makes exactly 30, so the
                                        // dragged stack is destroyed.
                                        int tmp = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.usageCount;
                                        item.GetComponent<DragWHandler>().myItem.usageCount += tmp;
                                        if (item.GetComponent<DragWHandler>().myItem.usageCount <= 30)
                                        {
                                            Main.ActiveHero.inventory.DestroyInvItem(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem);
                                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = 0;
                                            Destroy(DragWHandler.itemBeingDragged);
                                            AudioController.Play("MoveItem");
                                        }
                                        else
                                        {
                                            // Overflow above 30 stays with the dragged consumable.
                                            tmp = item.GetComponent<DragWHandler>().myItem.usageCount - 30;
                                            item.GetComponent<DragWHandler>().myItem.usageCount = 30;
                                            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.usageCount = tmp;
                                            AudioController.Play("MoveItem");
                                        }
                                        canMove = false;
                                        // Consumable merges schedule SyncConso, which also calls
                                        // SynchroShortCut; it is found by name, like the bag case.
                                        Invoke("SyncConso", 0.2f);
                                    }
                                    if (canMove) {
                                        // Swaps the two consumables, sending the occupant to the
                                        // slot the drag began in.
                                        GameObject parent = UIInventory.instance.startDragSlot.gameObject;
                                        GameObject child = item.gameObject;
                                        DragWHandler.itemBeingDragged.transform.SetParent(transform);
                                        DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                                        DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                                        child.transform.SetParent(parent.transform);
                                        child.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                                        child.GetComponent<DragWHandler>().MyParent = parent;
                                        DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = myID;
                                        child.GetComponent<DragWHandler>().myItem.SlotNum = parent.GetComponent<InventorySlot>().myID;
                                        UIInventory.instance.ShowInfo(this);
                                        AudioController.Play("MoveItem");
                                    }
                                }
                                else
                                {
                                    AudioController.Play("NotGood");
                                }
                                break;
                            // An occupied slot of any other type refuses the drop.
                            default:
                                AudioController.Play("NotGood");
                                break;
                        }
                    }
                    //goes to consumable
                    else if (transform.childCount == 0 && DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.Consumable)
                    {
                        
                        // A consumable dropped on an empty slot is moved into a consumable slot,
                        // used in an Eat slot, or examined in an Examine slot.
                        switch (mySlotType)
                        {
                            case TELNODOR.SlotType.Consummable:                     
                                // Records this slot as the icon's parent and the item's slot
                                // number, and marks the drop as accepted.
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = myID;
                                // An equipped consumable is taken out of the Thrown slot, and the
                                // Thrown equip icon is switched off.
                                if (DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped)
                                {
                                    AudioController.Play("MoveItem");
                                    Main.ActiveHero.inventory.UnEquip(Item.EquipmentSlot.Thrown);
                                    DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().equiped = false;
                                    UIInventory.instance.DeActivateEquipIcon(TELNODOR.SlotType.Thrown);
                                }
                                // Shortcut data is resynchronised 0.2 seconds later;
                                // SynchroShortCut is found by name.
                                Invoke("SynchroShortCut", 0.2f);
                                break;
                            case TELNODOR.SlotType.Eat:
                                // Seeds and keys are not used. Every other consumable is passed to
                                // the inventory's Use.
                                if (DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType != Item.EquipmentType.Seed &DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType != Item.EquipmentType.Key)
                                {
                                    Main.ActiveHero.inventory.Use(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem);
                                }
                                else
                                {
                                    AudioController.Play("NotGood");
                                }
                                // Sound and effect flag depend on the type. A potion with SlotNum
                                // 0 plays no drink sound and sets no flag.
                                if (DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Potion & DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum != 0)
                                    {
                                    AudioController.Play("Drink");
                                    // Quaffing effect
                                    if (Main.potionBool.ContainsKey(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.Name)) {
                                        Main.potionBool[DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.Name] = true;
                                    }
                                }
                                else if (DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Scroll)
                                {                                   
                                    AudioController.Play("Read");
                                    // Read effect
                                    if (Main.scrollBool.ContainsKey(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.Name)) {
                                        Main.scrollBool[DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.Name] = true;
                                    }
                                }
                                else if (DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Food)
                                {                            
                                     AudioController.Play("Eat");
                                }
                                // An item whose usageCount is 0 or less loses its icon. Seeds keep
                                // theirs whatever their count.
                                if(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType != Item.EquipmentType.Seed & DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.usageCount <= 0)
                                {   
                                    Destroy(DragWHandler.itemBeingDragged);
                                    UIInventory.instance.testConsFreeSpace();
                                }
                                else {
                                    // Otherwise the stack label, if the icon has one, is rewritten
                                    // with the current usageCount.
                                    if (DragWHandler.itemBeingDragged.GetComponentInChildren<TextMeshProUGUI>() != null)
                                    {
                                        DragWHandler.itemBeingDragged.GetComponentInChildren<TextMeshProUGUI>().text = "" + DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.usageCount;
                                    }                                
                                    // The Eat slot does not keep the icon: foundTarget is set
                                    // false and consumables are resynchronised at once.
                                    DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = false;
                                    AudioController.Play("NotGood");
                                    UIInventory.instance.SyncConso();
                                }
                                // Shortcuts are resynchronised after any use, together with an
                                // immediate UI update.
                                Invoke("SynchroShortCut", 0.2f);
                                ELVAVEL_UI.instance.UpdateUI();
                                break;
                            case TELNODOR.SlotType.Examine:
                                // Reached only for consumables that are already identified,
                                // because unidentified items are taken by the earlier Examine
                                // branch. A potion or scroll is examined only when its Name is a
                                // key in the matching dictionary.
                                if (DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Potion & Main.potionBool.ContainsKey(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.Name))
                                {
                                    if (!Main.AutoID)
                                    {
                                        Main.isExamining = true;
                                        Main.ExaminingID = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum;
                                        Main.ExaminingType = 2;
                                        ELVAVEL_UI.instance.ExaminedItem = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem;
                                        ELVAVEL_UI.instance.messageBox.AddEntry("<color=yellow>Examining new " + ELVAVEL_UI.instance.ExaminedItem.myType + "<color=white>");
                                        // Potions scale the reduction by Main.SkillLevelBonus at
                                        // the Appraise index, not by the level itself. With a base
                                        // of 20 and a bonus of 2, the result is 20 - 20 * 20 / 100
                                        // = 16 turns.
                                        ELVAVEL_UI.instance.ExamineTurnLeft = Mathf.RoundToInt(Main.ActiveHeroStats.BaseExamineDuration - Main.ActiveHeroStats.BaseExamineDuration * (Main.SkillLevelBonus[(int)Main.ActiveHeroStats.Appraise] * 10f) / 100f);
                                        ELVAVEL_UI.instance.ExamineTurnTotal = ELVAVEL_UI.instance.ExamineTurnLeft;
                                        Main.ExamineTurnTotal = (int)ELVAVEL_UI.instance.ExamineTurnTotal;
                                        ELVAVEL_UI.instance.ShowExamine();
                                        // This path calls ShowExamine, then BlitExamine, and plays
                                        // "StartID" as the examination begins.
                                        ELVAVEL_UI.instance.BlitExamine();
                                        AudioController.Play("StartID");
                                    }
                                    else
                                    {
                                        // When AutoID is set, the potion is examined in a single
                                        // turn and the flag is cleared afterwards.
                                        Main.isExamining = true;
                                        ELVAVEL_UI.instance.ExaminedItem = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem;
                                        ELVAVEL_UI.instance.ExamineTurnLeft = 1;
                                        ELVAVEL_UI.instance.ExamineTurnTotal = 1;
                                        ELVAVEL_UI.instance.ShowExamine();
                                        ELVAVEL_UI.instance.BlitExamine();
                                        Main.AutoID = false;
                                    }
                                }
                                else if (DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Scroll & Main.scrollBool.ContainsKey(DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.Name))
                                {
                                    if (!Main.AutoID)
                                    {
                                        Main.isExamining = true;
                                        Main.ExaminingID = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum;
                                        Main.ExaminingType = 2;
                                        ELVAVEL_UI.instance.ExaminedItem = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem;
                                        ELVAVEL_UI.instance.messageBox.AddEntry("<color=yellow>Examining new " + ELVAVEL_UI.instance.ExaminedItem.myType + "<color=white>");
                                        // Scrolls use the Appraise level directly. With a base of
                                        // 20 and Appraise 2, the result is 20 - 20 * 20 / 100 = 16
                                        // turns.
                                        ELVAVEL_UI.instance.ExamineTurnLeft = Mathf.RoundToInt(Main.ActiveHeroStats.BaseExamineDuration - Main.ActiveHeroStats.BaseExamineDuration * ((int)Main.ActiveHeroStats.Appraise * 10f) / 100f);
                                        ELVAVEL_UI.instance.ExamineTurnTotal = ELVAVEL_UI.instance.ExamineTurnLeft;
                                        Main.ExamineTurnTotal = (int)ELVAVEL_UI.instance.ExamineTurnTotal;
                                        ELVAVEL_UI.instance.ShowExamine();
                                        ELVAVEL_UI.instance.BlitExamine();
                                        AudioController.Play("StartID");
                                    }
                                    else
                                    {
                                        // AutoID gives scrolls the same one-turn examination and
                                        // then clears the flag.
                                        Main.isExamining = true;
                                        ELVAVEL_UI.instance.ExaminedItem = DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem;
                                        ELVAVEL_UI.instance.ExamineTurnLeft = 1;
                                        ELVAVEL_UI.instance.ExamineTurnTotal = 1;
                                        ELVAVEL_UI.instance.ShowExamine();
                                        ELVAVEL_UI.instance.BlitExamine();
                                        Main.AutoID = false;
                                    }
                                }
                                else
                                {
                                    // Other consumables, or potions and scrolls whose names are
                                    // not in the dictionaries, cannot be examined.
                                    AudioController.Play("NotGood");
                                }
                                break;
                            default:
                                AudioController.Play("NotGood");
                                break;
                        }
                    }
                    else if (transform.childCount == 0)
                    {
                        // Any other unequipped item dropped on an empty slot: only bag slots
                        // accept it, and the item takes this slot's ID.
                        switch (mySlotType)
                        {
                            case TELNODOR.SlotType.Inventory:
                             {
                                DragWHandler.itemBeingDragged.transform.SetParent(transform);
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().MyParent = this.gameObject;
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
                                DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().myItem.SlotNum = myID;
                                AudioController.Play("MoveItem");
                            }
                            break;
                            default:
                                AudioController.Play("NotGood");
                                break;
                        }
                    }
                    else
                    {
                        // Remaining cases are refused, for example an equipped item dropped on an
                        // occupied bag slot.
                        AudioController.Play("NotGood");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called by name 0.2 seconds after two bag stacks merge.
    /// </summary>
    private void SyncItems() {
        UIInventory.instance.SyncItems();
    }
    /// <summary>
    /// Called by name after two consumable stacks merge. It resynchronises consumables first, then
    /// shortcuts.
    /// </summary>
    private void SyncConso() {
        UIInventory.instance.SyncConso();
        UIInventory.instance.SynchroShortCut();
    }

    /// <summary>
    /// GetComponent on its own GameObject returns this slot when the object carries a single
    /// InventorySlot, so the panel shows this slot's info.
    /// </summary>
    public void OnShowInfo() {
        InventorySlot targetSlot = gameObject.GetComponent<InventorySlot>();
        UIInventory.instance.ShowInfo(targetSlot);
    }
    /// <summary>
    /// Called by name after a delay once a consumable has been moved into a slot or used.
    /// </summary>
    private void SynchroShortCut() {
        UIInventory.instance.SynchroShortCut();
    }

}
