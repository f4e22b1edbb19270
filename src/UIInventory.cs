/*
 * Drives the hero's inventory screen as a singleton MonoBehaviour. Item data lives in
 * Main.ActiveHero.inventory; this class turns each item into a prefab icon loaded from Resources
 * and parented under an InventorySlot, and keeps slot backgrounds, HUD weapon mirrors, weight,
 * requirement tints, ammo counters and the five-button shortcut bar in step with that data.
 * Loading runs through LoadUpInventory2, AddItem and the AddHead/AddTorso/... family, which also
 * add weight and call ActivateEquipIcon. Tooltip builders (ShowInfo, ShowInfoBuy, ShowInfoRune,
 * ShowBestiary) read the same slots. The vendor, identify, pedestal-buy and skill-point flows each
 * pair a Propose or Prepare call with a Yes/No or Validate call that consumes the fields it set.
 * State is shared through the static Main, Main.ActiveHeroStats and GameData.Instance, and the
 * 1-based Item.SlotNum links bag icons, consumable slots and shortcut IDs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using TELNODOR;
using Elvavel;



/// <summary>
/// Other scripts, and this class's own sell handler, reach it through the static instance field set
/// in Awake. Only the most recently awakened component is held there.
/// </summary>
public class UIInventory : MonoBehaviour
{

	/// <summary>
	/// Singleton reference assigned in Awake. SellItemYES and ApplyShortcut go through it even from
	/// inside the instance, so both paths reach the same object.
	/// </summary>
	public static UIInventory instance;
    public TextMeshProUGUI myTitle;
    public TextMeshProUGUI myInfo;
	public TextMeshProUGUI itemWeight;
	public TextMeshProUGUI myMaxWeight;
	public TextMeshProUGUI myTotalWeight;
	public InventorySlot startDragSlot;
	public SlotType myDragType;
	/// <summary>
	/// Equipment slots. Each InventorySlot's item holds the instantiated icon GameObject, or null
	/// when the slot is empty. Its myImage is the background, swapped between
	/// GameData.Instance.inventoryBack[0] when occupied and a per-slot empty sprite (indices 1 to
	/// 11) when vacated.
	/// </summary>
	public InventorySlot Head;
	public InventorySlot Ring;
	public InventorySlot Necklace;
	public InventorySlot Torso;
	public InventorySlot MainHand;
	public Canvas MyCanvas;
	public InventorySlot OffHand;
	public InventorySlot Cloak;
	public InventorySlot Boot;
	public InventorySlot Gauntlet;
	public InventorySlot Ranged;

	public GameObject myPedestal;

	/// <summary>
	/// Becomes true in Awake and is never cleared. Its only job is to let ShowBestiary play its
	/// click sound.
	/// </summary>
	private bool awake = false;

	/// <summary>
	/// Bestiary cards share their index with Main.MobsID: card i is visible only when MobsID[i] is
	/// true. ShowBestiary takes a 1-based card number, so card 1 is index 0.
	/// </summary>
	[SerializeField] private GameObject[] BestiaryCards;
	/// <summary>
	/// The five shortcut buttons. Shortcuts, ShortcutsImg, ShortcutsItemImg and ShortcutsTXT are
	/// parallel arrays indexed 0 to 4, matching Main.myShortcutType and Main.myShortcutID.
	/// </summary>
	[SerializeField] private GameObject[] Shortcuts;
	[SerializeField] private Image[] ShortcutsImg;
	[SerializeField] private Image[] ShortcutsItemImg;
	[SerializeField] private TextMeshProUGUI[] ShortcutsTXT;
	private GameObject[] ShortcutsItem;
	/// <summary>
	/// Frame sprites for shortcut buttons. Index 0 frames empty and item shortcuts; index 1 frames
	/// rune shortcuts.
	/// </summary>
	[SerializeField] private Sprite[] ShortCutSprite;
	/// <summary>
	/// Placed on a shortcut's item image when the shortcut holds nothing, so no icon appears.
	/// </summary>
	[SerializeField] private Sprite invisibleSprite;

	/// <summary>
	/// One bestiary sub-panel per dungeon zone, five in all, since both ShowBESTIARY and
	/// ShowDungeon hide indices 0 to 4. The one for zone n sits at index n-1.
	/// </summary>
	[SerializeField] private GameObject[] mySubBestInv;

	[SerializeField] private TextMeshProUGUI myMobName;
	[SerializeField] private TextMeshProUGUI myMobDescription;
	[SerializeField] private TextMeshProUGUI myMobDescription2;

	[SerializeField] private TextMeshProUGUI myDungeonName;

	[SerializeField] private Image myMobImage;

	public InventorySlot Thrown;

	/// <summary>
	/// Receives three lines from RefreshUI: hero title, hero class, and "Level n".
	/// </summary>
	[SerializeField] private TextMeshProUGUI StateUITXT;

	/// <summary>
	/// ShowInfo writes the requirement text ("Min. STR 12" or "--") into exactly one of these two
	/// labels, chosen by the icon's DragWHandler.RequirementOK flag. Both are cleared on every
	/// call.
	/// </summary>
	[SerializeField] private TextMeshProUGUI reqOK;
	[SerializeField] private TextMeshProUGUI reqBAD;

	/// <summary>
	/// Copies of the three weapon slots shown on the main HUD. ActivateEquipIcon and
	/// DeActivateEquipIcon update them together with the inventory slots.
	/// </summary>
	public Image MainHandUI;
	public Image RangedUI;
	public Image ThrownUI;

	/// <summary>
	/// Ammo or charge counters on the HUD. They turn green while PoisonArrows are the linked ammo
	/// and are white otherwise.
	/// </summary>
	public TextMeshProUGUI RangedUITXT;
	public TextMeshProUGUI ThrownUIXT;

	[SerializeField] private ShowInfoVendor myInfoVendor;
	[SerializeField] private ShowInfoVendor myInfoID;

	public GameObject portrait;

	public Image MainHandItem;
	public Image RangedItem;
	public Image ThrownItem;

	/// <summary>
	/// ProposePrice sets PriceToSell and ItemToSell, and SellItemYES consumes them. ProposePriceID
	/// sets PriceToID, and IDItemYES consumes it. The confirm handlers assume the matching propose
	/// call came first.
	/// </summary>
	public int PriceToSell = 0;
	public int PriceToID = 0;
	public Item ItemToSell;

	[SerializeField] private GameObject skillAlert;
	[SerializeField] private GameObject skillQuestion;
	[SerializeField] private GameObject[] skillMinus;
	[SerializeField] private GameObject[] skillPlus;
	[SerializeField] private TextMeshProUGUI skillRemainTXT;
	[SerializeField] private TextMeshProUGUI[] skillScore;
	[SerializeField] private TextMeshProUGUI skillTitle;
	[SerializeField] private TextMeshProUGUI skillExplain;
	/// <summary>
	/// Points tentatively put into each of the twelve skills during one allocation session, indexed
	/// 0 to 11 in the order ValidateSkillChoice applies them. PrepareSkillChoice recreates it.
	/// </summary>
	private int[] skillPointSpend;
	/// <summary>
	/// Points still unspent in the current session. PlusSkillChoice lowers it and MinusSkillChoice
	/// raises it. It starts from Main.skillPointsRemain.
	/// </summary>
	private int pointSkillToSpend;

	/// <summary>
	/// Slot-type icons shown in tooltips; CheckIconEquip holds the index for each equipment slot,
	/// for example 2 for head and 10 for ranged.
	/// </summary>
	[SerializeField] private Sprite[] mySpriteEquip;
	[SerializeField] private GameObject IconSpriteEquip;
	/// <summary>
	/// Tooltip title variants. Index 0 is the plain title that uses myTitle; indices 1 to 4 are the
	/// Common, Rare, Epic and Legendary titles filled by CheckNameRarity.
	/// </summary>
	[SerializeField] private GameObject[] myNameItemTXT;
	[SerializeField] private GameObject[] mySpreadTXT;
	/// <summary>
	/// Tooltip badges. Indices 0 to 3 are rarity badges, 4 marks a cursed item, 5 an unidentified
	/// one, and 6 holds the "Lvl n" text.
	/// </summary>
	[SerializeField] private GameObject[] myRarity;
	[SerializeField] private GameObject myBuyPanel;
	[SerializeField] private GameObject[] myRarityBuy;
	[SerializeField] private GameObject[] mySpreadBuy;
	[SerializeField] private GameObject[] myBuyTitle;
	[SerializeField] private TextMeshProUGUI myBuyLevel;
	[SerializeField] private TextMeshProUGUI myBuyDescrition;
	[SerializeField] private TextMeshProUGUI myBuyitemWeight;
	[SerializeField] private TextMeshProUGUI myBuyitemReqOK;
	[SerializeField] private TextMeshProUGUI myBuyitemReqBAD;
	[SerializeField] private TextMeshProUGUI myBuyitemLevel;

	/// <summary>
	/// The six inventory tab panels. ShowINV, ShowCONSO, ShowRUNES, ShowPERSO, ShowSKILL and
	/// ShowBESTIARY each leave exactly one active, indices 0 to 5 in that order.
	/// </summary>
	[SerializeField] private GameObject[] myINV;
	[SerializeField] private GameObject LeftPanel;
	[SerializeField] private GameObject[] RunePanels;

	/// <summary>
	/// Bag and consumable slots. An item's SlotNum is 1-based into one of these arrays, so SlotNum
	/// 3 means index 2, and SlotNum 0 marks an equipped item.
	/// </summary>
	public InventorySlot[] BaseInventory;
	public InventorySlot[] Consummables;

	/// <summary>
	/// Rune icon objects per class. Each array shares its index with the matching GameData.Instance
	/// rune list, and RefreshRunes shows entry i only when that rune's isKnown is true.
	/// </summary>
	[SerializeField] private GameObject[] RunesWarrior;
	[SerializeField] private GameObject[] RunesArcher;
	[SerializeField] private GameObject[] RunesPriest;
	[SerializeField] private GameObject[] RunesMage;
	[SerializeField] private GameObject[] RunesThief;
	[SerializeField] private TextMeshProUGUI CastString;
	/// <summary>
	/// Rune nodes of the casting diagram. ShowInfoRune lights node n, at index n-1, for every digit
	/// n in a rune's cast string.
	/// </summary>
	[SerializeField] private GameObject[] RunesSequence;
	[SerializeField] private TextMeshProUGUI RuneTitleTXT;
	[SerializeField] private TextMeshProUGUI RuneDescTXT;

	[SerializeField] private TextMeshProUGUI[] Runes1LevelTXT;
	[SerializeField] private TextMeshProUGUI[] Runes2LevelTXT;
	[SerializeField] private TextMeshProUGUI[] Runes3LevelTXT;
	[SerializeField] private TextMeshProUGUI[] Runes4LevelTXT;

	[SerializeField] private TextMeshProUGUI[] AttributsTXT;
	[SerializeField] private TextMeshProUGUI[] AttributsBonusTXT;
	[SerializeField] private TextMeshProUGUI[] CombatStatsTXT;
	[SerializeField] private TextMeshProUGUI PersoInfoTXT;


	public GameObject VendorQuestion;
	public GameObject IDQuestion;

	private GameObject InventoryToSell;
	private GameObject InventoryToID;

	/// <summary>
	/// Filled in Start. It maps each cast-string digit "1" to "9" to the letter printed in
	/// CastString, so the cast string "1-3-" displays as "A L ".
	/// </summary>
	private Dictionary<string, string> RuneConvert;

	/// <summary>
	/// Thickness in UI units of each connector line drawn between rune nodes.
	/// </summary>
	private float lineWidth = 6f;

	/// <summary>
	/// Eight connector lines and their RectTransforms, one per rune node and parallel by index. A
	/// line is stored at the index of the node it starts from. Its object sits on that node, so its
	/// position also serves as the node's position when lengths and angles are computed.
	/// </summary>
	[SerializeField] private GameObject[] MyLines = new GameObject[8];
	[SerializeField] private RectTransform[] MyRecTransforms = new RectTransform[8];

	string reqTEXTBUY = string.Empty;

	void Awake()
	{
		// Set in Awake so the singleton exists before any Start method reads it.
		instance = this;
		awake = true;
		ShortcutsItem = new GameObject[5];
	}

	void OnEnable()
	{
		// Rebuilds the weight, stats and specialization texts every time the panel is enabled, so
		// it never shows values from before it was hidden.
		RefreshUI();
	}

	// Use this for initialization
	void Start()
	{


		// Start follows the first OnEnable, so this second RefreshUI runs before the rune table
		// and lines are prepared.
		RefreshUI();

		// Built here and not in Awake, so ShowInfoRune needs Start to have run before it looks up
		// cast digits.
		RuneConvert = new Dictionary<string, string>();

		RuneConvert.Add("1", "A");
		RuneConvert.Add("2", "M");
		RuneConvert.Add("3", "L");
		RuneConvert.Add("4", "D");
		RuneConvert.Add("5", "O");
		RuneConvert.Add("6", "F");
		RuneConvert.Add("7", "N");
		RuneConvert.Add("8", "U");
		RuneConvert.Add("9", "v");


		// A zero sizeDelta collapses each line. The left-centre pivot makes a line's width grow
		// from its start node toward the next node when ShowInfoRune sets length and rotation.
		for (int i = 0; i < 8; i++)
		{
			MyRecTransforms[i].sizeDelta = Vector2.zero;
			MyRecTransforms[i].pivot = new Vector2(0f, 0.5f);
			MyLines[i].SetActive(false);
		}

		// Sets the HUD's ranged selector from the current wield state once the interface is up.
		RefreshRangedSelect();
	}

	/// <summary>
	/// Computes a sell offer, remembers the item and its icon for SellItemYES, shows the vendor
	/// message and opens the yes/no prompt. Base formula: 10 + Level*5 + rarity value*20 +
	/// particularity value*20, halved and truncated. For example Level 3, rarity value 1 and
	/// particularity value 0 gives 10+15+20+0 = 45, halved to 22.5 and truncated to 22.
	/// </summary>
	public void ProposePrice(Item myItem, GameObject myInventoryToSell)
	{
		InventoryToSell = myInventoryToSell;
		ItemToSell = myItem;
		PriceToSell = 10 + (myItem.Level * 5) + ((int)myItem.myRarity * 20) + ((int)myItem.myParticularity * 20);

		// Dividing by 2f and casting truncates toward zero, so an odd base loses half a coin: 45
		// becomes 22.
		PriceToSell = (int)(PriceToSell / 2f);

		// These branches replace the base price. Food sells for health.Current × usageCount / 2:
		// health 8 with 3 uses gives 12.
		if (myItem.myType == Item.EquipmentType.Food)
		{
			PriceToSell = (int)(myItem.statistics.health.Current * myItem.usageCount / 2f);
		}
		else if (myItem.myType == Item.EquipmentType.Potion)
		{
			// Potions ignore level and rarity: 5 × usageCount / 2, so 3 doses give 7 after
			// truncation.
			PriceToSell = (int)(5 * myItem.usageCount / 2f);
		}
		else if (myItem.Name == "Arrows")
		{
			PriceToSell = 2;
		}
		else if (myItem.Name == "Stones")
		{
			PriceToSell = 1;
		}
		else if (myItem.Name == "PoisonArrows")
		{
			PriceToSell = 30;
		}

		// The offer is sandwiched between entries 2 and 3 of Main.InfoVendor.
		MessageVendor(Main.InfoVendor[2] + PriceToSell + Main.InfoVendor[3]);

		VendorQuestion.SetActive(true);

		AudioController.Play("Cash");
	}

	public void ProposePriceID(Item myItem, GameObject myInventorytoID)
	{
		// Identification costs 50 unless the item is a potion (20) or a scroll (30). The Item
		// itself is not stored; IDItemYES reaches it later through the icon kept in InventoryToID.
		PriceToID = 50; // Default

		InventoryToID = myInventorytoID;

		if (myItem.myType == Item.EquipmentType.Potion)
		{
			PriceToID = 20;
		}
		else if (myItem.myType == Item.EquipmentType.Scroll)
		{
			PriceToID = 30;
		}

		// The price sits between entries 2 and 4 of Main.InfoWerewolf.
		MessageID(Main.InfoWerewolf[2] + PriceToID + Main.InfoWerewolf[4]);

		IDQuestion.SetActive(true);
		AudioController.Play("Click");
	}

	public void MessageVendor(string message)
	{
		myInfoVendor.WriteInfo(message);
	}

	public void MessageID(string message)
	{
		myInfoID.WriteInfo(message);
	}

	/// <summary>
	/// Picks which ranged selector ELVAVEL_UI highlights. A pending spell always wins; with no spell
	/// waiting and nothing better known, the ranged weapon is selected.
	/// </summary>
	public void RefreshRangedSelect()
	{
		// The first two branches require no spell to be waiting, so the SpellWaiting branch is
		// reached only when a spell is pending. The final else catches any other wield value with
		// no spell waiting.
		if (Main.myActiveWeaponRanged == Wielded.Ranged && !Main.ActiveHeroStats.SpellWaiting)
		{
			ELVAVEL_UI.instance.SelectRangedWield();
		}
		else if (Main.myActiveWeaponRanged == Wielded.Thrown && !Main.ActiveHeroStats.SpellWaiting)
		{
			ELVAVEL_UI.instance.SelectThrowndWield();
		}
		else if (Main.ActiveHeroStats.SpellWaiting)
		{
			ELVAVEL_UI.instance.SelectSpellWaiting();
		}
		else
		{
			ELVAVEL_UI.instance.SelectRangedWield();
		}
	}

	/// <summary>
	/// Sets Main.InventoryFull to false when at least one bag slot has no icon, and to true when
	/// every slot is occupied. An empty BaseInventory array counts as full. The loop does not stop
	/// early, but the result is the same as stopping at the first empty slot.
	/// </summary>
	public void testInvFreeSpace()
	{
		bool myBool = false;

		for (int i = 0; i < BaseInventory.Length; i++)
		{
			if (BaseInventory[i].item == null)
			{
				myBool = true;
			}
		}

		if (myBool)
		{
			Main.InventoryFull = false;
		}
		else
		{
			Main.InventoryFull = true;
		}
	}

	/// <summary>
	/// Same test as testInvFreeSpace, applied to the consumable slots and written to
	/// Main.ConsummableFull.
	/// </summary>
	public void testConsFreeSpace()
	{
		bool MyBool = false;

		for (int i = 0; i < Consummables.Length; i++)
		{
			if (Consummables[i].item == null)
			{
				MyBool = true;
			}
		}

		if (MyBool)
		{
			Main.ConsummableFull = false;
		}
		else
		{
			Main.ConsummableFull = true;
		}
	}

	#region GUI
	/// <summary>
	/// First of six tab switchers. Each plays a sound and activates one myINV panel while
	/// deactivating the other five.
	/// </summary>
	public void ShowINV()
	{
		AudioController.Play("Switch");
		myINV[0].SetActive(true);
		myINV[1].SetActive(false);
		myINV[2].SetActive(false);
		myINV[3].SetActive(false);
		myINV[4].SetActive(false);
		myINV[5].SetActive(false);
	}

	public void ShowCONSO()
	{
		AudioController.Play("Switch");
		myINV[0].SetActive(false);
		myINV[1].SetActive(true);
		myINV[2].SetActive(false);
		myINV[3].SetActive(false);
		myINV[4].SetActive(false);
		myINV[5].SetActive(false);
	}

	public void ShowRUNES()
	{
		AudioController.Play("Read");
		myINV[0].SetActive(false);
		myINV[1].SetActive(false);
		myINV[2].SetActive(true);
		myINV[3].SetActive(false);
		myINV[4].SetActive(false);
		myINV[5].SetActive(false);
	}

	public void ShowPERSO()
	{
		AudioController.Play("Read");
		myINV[0].SetActive(false);
		myINV[1].SetActive(false);
		myINV[2].SetActive(false);
		myINV[3].SetActive(true);
		myINV[4].SetActive(false);
		myINV[5].SetActive(false);
	}

	public void ShowSKILL()
	{
		AudioController.Play("Read");
		myINV[0].SetActive(false);
		myINV[1].SetActive(false);
		myINV[2].SetActive(false);
		myINV[3].SetActive(false);
		myINV[4].SetActive(true);
		myINV[5].SetActive(false);
	}

	/// <summary>
	/// Opens the bestiary tab. It shows only cards whose mob has been recorded in Main.MobsID,
	/// opens the sub-panel for the current dungeon zone and writes its title.
	/// </summary>
	public void ShowBESTIARY()
	{
		AudioController.Play("Read");
		myINV[0].SetActive(false);
		myINV[1].SetActive(false);
		myINV[2].SetActive(false);
		myINV[3].SetActive(false);
		myINV[4].SetActive(false);
		myINV[5].SetActive(true);

		// Hides all five zone sub-panels first, so only the current zone's remains after the line
		// below.
		for (int i = 0; i < 5; i++)
		{
			mySubBestInv[i].SetActive(false);
		}

		// Parcours toutes les cartes
		for (int i = 0; i < BestiaryCards.Length; i++)
		{
			// Main.MobsID is read at the same index as the card, so it must have at least as many
			// entries as BestiaryCards.
			if (Main.MobsID[i])
			{
				BestiaryCards[i].SetActive(true);
			}
			else
			{
				BestiaryCards[i].SetActive(false);
			}

		}

		// Main.DungeonZone is 1-based, so zone 1 opens sub-panel 0.
		mySubBestInv[Main.DungeonZone - 1].SetActive(true);

		string[] MyDungeonName;
		string MyDungeonString = string.Empty;
		// Casting to Dungeons and concatenating with a string produces the enum member's name.
		// Splitting on underscores and rejoining with spaces turns a name such as Lost_Caves into
		// "Lost Caves". An undefined value prints as its number.
		string TestMyDungeonString = string.Empty + (Dungeons)(Main.DungeonZone - 1);
		MyDungeonName = TestMyDungeonString.ToString().Split('_');

		for (int i = 0; i <= MyDungeonName.Length - 1; i++)
		{
			MyDungeonString += MyDungeonName[i] + " ";
		}

		// Removes the single trailing space left by the join loop.
		MyDungeonString = MyDungeonString.Substring(0, MyDungeonString.Length - 1);
		myDungeonName.text = MyDungeonString;
	}

	/// <summary>
	/// Same title building as ShowBESTIARY, but for the 1-based zone numi picked by a button rather
	/// than the current zone.
	/// </summary>
	public void ShowDungeon(int numi)
	{
		for (int i = 0; i < 5; i++)
		{
			mySubBestInv[i].SetActive(false);
		}

		mySubBestInv[numi - 1].SetActive(true);

		string[] MyDungeonName;
		string MyDungeonString = string.Empty;
		string TestMyDungeonString = string.Empty + (Dungeons)(numi - 1);
		MyDungeonName = TestMyDungeonString.ToString().Split('_');

		for (int i = 0; i <= MyDungeonName.Length - 1; i++)
		{
			MyDungeonString += MyDungeonName[i] + " ";
		}

		MyDungeonString = MyDungeonString.Substring(0, MyDungeonString.Length - 1);
		myDungeonName.text = MyDungeonString;

		AudioController.Play("Click");
	}

	/// <summary>
	/// Hides every rarity badge, particularity label, title variant and the slot-type icon. Tooltip
	/// builders call this first, so only the parts they turn back on are visible.
	/// </summary>
	void RemoveRarityTXT()
	{
		for (int i = 0; i < myRarity.Length; i++)
		{
			myRarity[i].SetActive(false);
		}

		for (int i = 0; i < mySpreadTXT.Length; i++)
		{
			mySpreadTXT[i].SetActive(false);
		}

		for (int i = 0; i < myNameItemTXT.Length; i++)
		{
			myNameItemTXT[i].SetActive(false);
		}

		IconSpriteEquip.SetActive(false);

	}

	/// <summary>
	/// Rebuilds the rune tab. It clears the casting diagram and texts, rewrites the four school
	/// level labels, then shows the current class's panel with only its known runes.
	/// </summary>
	public void RefreshRunes()
	{

		for (int i = 0; i < RunesSequence.Length; i++)
		{
			RunesSequence[i].SetActive(false);
		}

		for (int i = 0; i < RunePanels.Length; i++)
		{
			RunePanels[i].SetActive(false);
		}

		CastString.text = string.Empty;

		RuneTitleTXT.text = string.Empty;
		RuneDescTXT.text = string.Empty;

		for (int i = 0; i < Runes1LevelTXT.Length; i++)
		{
			// Each label shows the school level twice: its integer cast, then the value's own
			// string form.
			Runes1LevelTXT[i].text = string.Empty + (int)Main.ActiveHeroStats.Rune1 + " " + Main.ActiveHeroStats.Rune1;
		}
		for (int i = 0; i < Runes2LevelTXT.Length; i++)
		{
			Runes2LevelTXT[i].text = string.Empty + (int)Main.ActiveHeroStats.Rune2 + " " + Main.ActiveHeroStats.Rune2;
		}
		for (int i = 0; i < Runes3LevelTXT.Length; i++)
		{
			Runes3LevelTXT[i].text = string.Empty + (int)Main.ActiveHeroStats.Rune3 + " " + Main.ActiveHeroStats.Rune3;
		}
		for (int i = 0; i < Runes4LevelTXT.Length; i++)
		{
			Runes4LevelTXT[i].text = string.Empty + (int)Main.ActiveHeroStats.Rune4 + " " + Main.ActiveHeroStats.Rune4;
		}

		// Every class array is hidden entry by entry. Only the loop matching HeroClass re-shows
		// its known runes and its panel, so at most one class panel ends up active.
		for (int i = 0; i < RunesWarrior.Length; i++)
		{
			RunesWarrior[i].SetActive(false);

			if (Main.ActiveHeroStats.HeroClass == typeClass.Warrior)
			{
				if (GameData.Instance.WarriorRunes[i].isKnown == true)
				{
					RunesWarrior[i].SetActive(true);
				}

				RunePanels[0].SetActive(true);
			}
		}

		for (int i = 0; i < RunesArcher.Length; i++)
		{
			RunesArcher[i].SetActive(false);

			if (Main.ActiveHeroStats.HeroClass == typeClass.Archer)
			{
				if (GameData.Instance.ArcherRunes[i].isKnown == true)
				{
					RunesArcher[i].SetActive(true);
				}

				RunePanels[1].SetActive(true);
			}
		}

		for (int i = 0; i < RunesPriest.Length; i++)
		{
			RunesPriest[i].SetActive(false);

			if (Main.ActiveHeroStats.HeroClass == typeClass.Priest)
			{
				if (GameData.Instance.PriestRunes[i].isKnown == true)
				{
					RunesPriest[i].SetActive(true);
				}

				RunePanels[2].SetActive(true);
			}
		}

		for (int i = 0; i < RunesMage.Length; i++)
		{
			RunesMage[i].SetActive(false);

			if (Main.ActiveHeroStats.HeroClass == typeClass.Mage)
			{
				if (GameData.Instance.MageRunes[i].isKnown == true)
				{
					RunesMage[i].SetActive(true);
				}

				RunePanels[3].SetActive(true);
			}
		}

		for (int i = 0; i < RunesThief.Length; i++)
		{
			RunesThief[i].SetActive(false);

			if (Main.ActiveHeroStats.HeroClass == typeClass.Thief)
			{
				if (GameData.Instance.ThiefRunes[i].isKnown == true)
				{
					RunesThief[i].SetActive(true);
				}

				RunePanels[4].SetActive(true);
			}
		}
	}
	#endregion

	#region Controls_Equipement
	/// <summary>
	/// Returns the screen to its pristine state: bag tab shown, texts refreshed, every icon in
	/// equipment, bag and consumable slots destroyed, and all backgrounds and HUD mirrors reset to
	/// their empty sprites. Destroy takes effect at the end of the current frame.
	/// </summary>
	public void ResetInventory()
	{
		RemoveRarityTXT();

		myINV[0].SetActive(true);
		myINV[1].SetActive(false);
		myINV[2].SetActive(false);
		RefreshUI();
		RefreshRunes();
		LeftPanel.SetActive(true);

		// Detruire tous les gameObjetcs items d'un coup (fields slots)
		if (Head.item != null)
		{
			Destroy(Head.item);
		}

		if (Torso.item != null)
		{
			Destroy(Torso.item);
		}

		if (Boot.item != null)
		{
			Destroy(Boot.item);
		}

		if (Ring.item != null)
		{
			Destroy(Ring.item);
		}

		if (Necklace.item != null)
		{
			Destroy(Necklace.item);
		}

		if (MainHand.item != null)
		{
			Destroy(MainHand.item);
		}

		if (OffHand.item != null)
		{
			Destroy(OffHand.item);
		}

		if (Cloak.item != null)
		{
			Destroy(Cloak.item);
		}

		if (Gauntlet.item != null)
		{
			Destroy(Gauntlet.item);
		}

		if (Ranged.item != null)
		{
			Destroy(Ranged.item);
		}

		if (Thrown.item != null)
		{
			Destroy(Thrown.item);
		}

		// Desactiver tous les icones equipement

		Head.myImage.sprite = GameData.Instance.inventoryBack[1];
		Torso.myImage.sprite = GameData.Instance.inventoryBack[2];
		Boot.myImage.sprite = GameData.Instance.inventoryBack[3];
		Ring.myImage.sprite = GameData.Instance.inventoryBack[4];
		Necklace.myImage.sprite = GameData.Instance.inventoryBack[5];
		MainHand.myImage.sprite = GameData.Instance.inventoryBack[6];
		MainHandUI.sprite = GameData.Instance.inventoryBack[6];
		// The HUD mirrors of the three weapon slots get GameData's nullSprite, and their counters
		// are cleared.
		MainHandItem.sprite = GameData.Instance.nullSprite;
		OffHand.myImage.sprite = GameData.Instance.inventoryBack[7];
		Cloak.myImage.sprite = GameData.Instance.inventoryBack[8];
		Gauntlet.myImage.sprite = GameData.Instance.inventoryBack[9];
		Ranged.myImage.sprite = GameData.Instance.inventoryBack[10];
		RangedUI.sprite = GameData.Instance.inventoryBack[10];
		RangedItem.sprite = GameData.Instance.nullSprite;
		RangedUITXT.text = string.Empty;
		Thrown.myImage.sprite = GameData.Instance.inventoryBack[11];
		ThrownUI.sprite = GameData.Instance.inventoryBack[11];
		ThrownUIXT.text = string.Empty;
		ThrownItem.sprite = GameData.Instance.nullSprite;


		// Detruire tous les gameObjetcs items d'un coup (slots)

		for (int i = 0; i < BaseInventory.Length; i++)
		{
			if (BaseInventory[i].item != null)
			{
				Destroy(BaseInventory[i].item);
			}
			if (Consummables[i].item != null)
			{
				Destroy(Consummables[i].item);
			}
		}
	}

	/// <summary>
	/// Switches a slot's background to the occupied sprite inventoryBack[0]. For the three weapon
	/// slots it also copies the icon's sprite to the HUD and refreshes the ammo or charge counters.
	/// It ends by re-choosing the HUD ranged selector. For MainHand, Ranged and Thrown the slot's
	/// item must already be set, because its Image sprite is read.
	/// </summary>
	public void ActivateEquipIcon(SlotType mySlotype)
	{
		switch(mySlotype)
		{
			case SlotType.Head:
				Head.myImage.sprite = GameData.Instance.inventoryBack[0];
				break;
			case SlotType.Torso:
				Torso.myImage.sprite = GameData.Instance.inventoryBack[0];
				break;
			case SlotType.Ring:
				Ring.myImage.sprite = GameData.Instance.inventoryBack[0];
				break;
			case SlotType.Necklace:
				Necklace.myImage.sprite = GameData.Instance.inventoryBack[0];
				break;
			case SlotType.Boots:
				Boot.myImage.sprite = GameData.Instance.inventoryBack[0];
				break;
			case SlotType.Cloak:
				Cloak.myImage.sprite = GameData.Instance.inventoryBack[0];
				break;
			case SlotType.Gauntlet:
				Gauntlet.myImage.sprite = GameData.Instance.inventoryBack[0];
				break;
			case SlotType.MainHand:
				MainHand.myImage.sprite = GameData.Instance.inventoryBack[0];
				MainHandUI.sprite = GameData.Instance.inventoryBack[0];
				MainHandItem.sprite = MainHand.item.GetComponent<Image>().sprite;
				break;
			case SlotType.OffHand:
				OffHand.myImage.sprite = GameData.Instance.inventoryBack[0];
				break;
			case SlotType.Ranged:
				Ranged.myImage.sprite = GameData.Instance.inventoryBack[0];
				RangedUI.sprite = GameData.Instance.inventoryBack[0];
				RangedItem.sprite = Ranged.item.GetComponent<Image>().sprite;

				if (Ranged.item != null)
				{
					// Both labels are blanked first, so any branch below that writes nothing
					// leaves them empty.
					Ranged.item.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty;
					RangedUITXT.text = string.Empty;

					// Bows and slingshots count ammo found elsewhere through CalcRangedAmmo, so
					// their own icon shows no number.
					if (Ranged.item.GetComponent<DragWHandler>().myItem.rangedType == Item.RangedType.Bow)
					{
						CalcRangedAmmo(Ranged.item.GetComponent<DragWHandler>().myItem);

						Ranged.item.gameObject.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty;
					}
					else if (Ranged.item.GetComponent<DragWHandler>().myItem.rangedType == Item.RangedType.Slingshot)
					{
						CalcRangedAmmo(Ranged.item.GetComponent<DragWHandler>().myItem);

						Ranged.item.gameObject.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty;
					}
					else if (Ranged.item.GetComponent<DragWHandler>().myItem.rangedType == Item.RangedType.Scepter)
					{
						RangedUITXT.text = string.Empty + Ranged.item.GetComponent<DragWHandler>().myItem.usageCount;

						Ranged.item.gameObject.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + Ranged.item.GetComponent<DragWHandler>().myItem.usageCount;
					}
					else
					{
						// Any other ranged weapon shows its usageCount only while it is positive;
						// at zero the HUD label stays blank.
						if (Ranged.item.GetComponent<DragWHandler>().myItem.usageCount > 0)
						{
							RangedUITXT.text = string.Empty + Ranged.item.GetComponent<DragWHandler>().myItem.usageCount;

							Ranged.item.gameObject.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + Ranged.item.GetComponent<DragWHandler>().myItem.usageCount;
						}
						else
						{
							RangedUITXT.text = string.Empty;
						}
					}
				}
				else
				{
					RangedUITXT.text = string.Empty;
				}
				break;
			case SlotType.Thrown:
				Thrown.myImage.sprite = GameData.Instance.inventoryBack[0];
				ThrownUI.sprite = GameData.Instance.inventoryBack[0];
				ThrownItem.sprite = Thrown.item.GetComponent<Image>().sprite;

				if (Thrown.item != null)
				{
					// The thrown counter turns green for PoisonArrows and white for everything
					// else, matching CalcRangedAmmo and SyncItems.
					if (Thrown.item.GetComponent<DragWHandler>().myItem.usageCount > 0)
					{
						ThrownUIXT.text = string.Empty + Thrown.item.GetComponent<DragWHandler>().myItem.usageCount;

						if (Thrown.item.GetComponent<DragWHandler>().myItem.Name == "PoisonArrows")
						{
							ThrownUIXT.color = Color.green;
						}
						else
						{
							ThrownUIXT.color = Color.white;
						}
					}
					else
					{
						ThrownUIXT.text = string.Empty;
					}
				}
				else
				{
					ThrownUIXT.text = string.Empty;
				}
				break;
		}

		// Runs for every slot type, so equipping a ranged or thrown weapon updates the HUD
		// selector at once.
		RefreshRangedSelect();
	}

	/// <summary>
	/// Restores a slot's empty background using the index scheme in ResetInventory. For weapon
	/// slots it also clears the HUD mirror and counter. It does not touch icons, weight or the
	/// hero's inventory; callers handle those.
	/// </summary>
	public void DeActivateEquipIcon(SlotType mySlotype)
	{
		switch (mySlotype)
		{
			case SlotType.Head:
				Head.myImage.sprite = GameData.Instance.inventoryBack[1];
				break;
			case SlotType.Torso:
				Torso.myImage.sprite = GameData.Instance.inventoryBack[2];
				break;
			case SlotType.Boots:
				Boot.myImage.sprite = GameData.Instance.inventoryBack[3];
				break;
			case SlotType.Ring:
				Ring.myImage.sprite = GameData.Instance.inventoryBack[4];
				break;
			case SlotType.Necklace:
				Necklace.myImage.sprite = GameData.Instance.inventoryBack[5];
				break;
			case SlotType.MainHand:
				MainHand.myImage.sprite = GameData.Instance.inventoryBack[6];
				MainHandItem.sprite = GameData.Instance.nullSprite;
				MainHandUI.sprite = GameData.Instance.inventoryBack[6];
                break;
			case SlotType.OffHand:
				OffHand.myImage.sprite = GameData.Instance.inventoryBack[7];
				break;
			case SlotType.Cloak:
				Cloak.myImage.sprite = GameData.Instance.inventoryBack[8];
				break;
			case SlotType.Gauntlet:
				Gauntlet.myImage.sprite = GameData.Instance.inventoryBack[9];
				break;
			case SlotType.Ranged:
				Ranged.myImage.sprite = GameData.Instance.inventoryBack[10];
				RangedItem.sprite = GameData.Instance.nullSprite;
				RangedUI.sprite = GameData.Instance.inventoryBack[10];
				RangedUITXT.text = string.Empty;
				break;
			case SlotType.Thrown:
				Thrown.myImage.sprite = GameData.Instance.inventoryBack[11];
				ThrownItem.sprite = GameData.Instance.nullSprite;
				ThrownUI.sprite = GameData.Instance.inventoryBack[11];
				ThrownUIXT.text = string.Empty;
				break;
		}
	}
	#endregion

	#region ControlInventory
	/// <summary>
	/// Equips onto the screen each entry of the hero's items list that is the same object as one of
	/// the listed equipment fields. Entries that match no such field are not instantiated here.
	/// </summary>
	public void LoadUpInventory()
	{
		for (int i = 0; i < Main.ActiveHero.inventory.items.Count; i++)
		{
			// Reference equality: an item counts as equipped only when the slot field and the list
			// entry are the same object.
			if (Main.ActiveHero.inventory.head == Main.ActiveHero.inventory.items[i])
			{
				AddHead(Main.ActiveHero.inventory.items[i]);
			}
			else if (Main.ActiveHero.inventory.torso == Main.ActiveHero.inventory.items[i])
			{
				AddTorso(Main.ActiveHero.inventory.items[i]);
			}
			else if (Main.ActiveHero.inventory.gauntlet == Main.ActiveHero.inventory.items[i])
			{
				AddGauntlet(Main.ActiveHero.inventory.items[i]);
			}
			else if (Main.ActiveHero.inventory.cloak == Main.ActiveHero.inventory.items[i])
			{
				AddCloak(Main.ActiveHero.inventory.items[i]);
			}
			else if (Main.ActiveHero.inventory.ring == Main.ActiveHero.inventory.items[i])
			{
				AddRing(Main.ActiveHero.inventory.items[i]);
			}
			else if (Main.ActiveHero.inventory.necklace == Main.ActiveHero.inventory.items[i])
			{
				AddNecklace(Main.ActiveHero.inventory.items[i]);
			}
			else if (Main.ActiveHero.inventory.mainHand == Main.ActiveHero.inventory.items[i])
			{
				AddMainHand(Main.ActiveHero.inventory.items[i]);
			}
			else if (Main.ActiveHero.inventory.offHand == Main.ActiveHero.inventory.items[i])
			{
				AddOffHand(Main.ActiveHero.inventory.items[i]);
			}
			else if (Main.ActiveHero.inventory.ranged == Main.ActiveHero.inventory.items[i])
			{
				AddRanged(Main.ActiveHero.inventory.items[i]);
			}
			else if (Main.ActiveHero.inventory.thrown == Main.ActiveHero.inventory.items[i])
			{
				AddThrown(Main.ActiveHero.inventory.items[i]);
			}
		}

		// Shortcuts are rebuilt after the equipment icons exist, so a shortcut pointing at the
		// thrown slot can find its icon.
		InitShortCuts();

		// Invoke looks the method up by name half a second later, so renaming CheckRequirements
		// silently breaks this call.
		Invoke("CheckRequirements", 0.5f);
	}

	/// <summary>
	/// Full rebuild of the screen from the hero's inventory: every non-null equipment field first,
	/// then every entry of items through AddItem. Each Add call adds the item's weight to
	/// TotalWeight and creates a new icon. Calling this again without clearing icons and weight
	/// shows duplicates and counts weight twice.
	/// </summary>
	public void LoadUpInventory2()
	{
		if (Main.ActiveHero.inventory.head != null)
		{
			AddHead(Main.ActiveHero.inventory.head);
		}
		if (Main.ActiveHero.inventory.torso != null)
		{
			AddTorso(Main.ActiveHero.inventory.torso);
		}
		if (Main.ActiveHero.inventory.boots != null)
		{
			AddBoots(Main.ActiveHero.inventory.boots);
		}
		if (Main.ActiveHero.inventory.gauntlet != null)
		{
			AddGauntlet(Main.ActiveHero.inventory.gauntlet);
		}
		if (Main.ActiveHero.inventory.cloak != null)
		{
			AddCloak(Main.ActiveHero.inventory.cloak);
		}
		if (Main.ActiveHero.inventory.ring != null)
		{
			AddRing(Main.ActiveHero.inventory.ring);
		}
		if (Main.ActiveHero.inventory.necklace != null)
		{
			AddNecklace(Main.ActiveHero.inventory.necklace);
		}
		if (Main.ActiveHero.inventory.mainHand != null)
		{
			AddMainHand(Main.ActiveHero.inventory.mainHand);
		}
		if (Main.ActiveHero.inventory.offHand != null)
		{
			AddOffHand(Main.ActiveHero.inventory.offHand);
		}
		if (Main.ActiveHero.inventory.ranged != null)
		{
			AddRanged(Main.ActiveHero.inventory.ranged);
		}
		if (Main.ActiveHero.inventory.thrown != null)
		{
			AddThrown(Main.ActiveHero.inventory.thrown);
		}

		for (int i = 0; i < Main.ActiveHero.inventory.items.Count; i++)
		{
			AddItem(Main.ActiveHero.inventory.items[i]);
		}

		// Forces canvas layout now, so icons parented during this call are positioned before the
		// shortcut bar reads them.
		Canvas.ForceUpdateCanvases();

		InitShortCuts();

		Invoke("CheckRequirements", 0.5f);
	}

	/// <summary>
	/// Places an unequipped item in the bag or consumable grid. The slot is the saved SlotNum if
	/// non-zero, otherwise the first empty slot, otherwise slot 1 when all are full. For example,
	/// with slots 1 and 2 occupied and 3 empty, TestedNum becomes 3; with item.SlotNum 5 it becomes
	/// 5. The icon prefab is loaded from Resources at Prefabs/Inventory/ plus the item's Name, so a
	/// prefab must exist under that exact name.
	/// </summary>
	public void AddItem(Item myItem)
	{
		GameObject MyItemGO;
		string MyItemPath = myItem.Name;
		bool MyBool = false;
		int TestedNum = 1;
		// Weight is added before placement, and RefreshUI then re-evaluates the overload flag with
		// the new total.
		Main.ActiveHeroStats.TotalWeight += myItem.Weight;
		RefreshUI();

		if (myItem.equipmentSlot == Item.EquipmentSlot.Consumable)
		{
			for (int i = 0; i < Consummables.Length; i++)
			{
				// MyBool freezes the first empty slot found; later empty slots do not overwrite
				// it.
				if (Consummables[i].item == null && MyBool == false)
				{
					TestedNum = i + 1;
					MyBool = true;
				}
			}

			// A non-zero SlotNum from a previous placement wins over the first free slot. This is
			// how a reloaded inventory keeps each consumable where the player left it.
			if (myItem.SlotNum != 0)
			{
				TestedNum = myItem.SlotNum;
			}

			MyItemPath = myItem.Name;
			MyItemGO = Resources.Load<GameObject>("Prefabs/Inventory/" + MyItemPath);
			// The icon is created at the slot's position, then parented. Scale is reset to one and
			// local position to zero, so it sits centred in the slot at unit size whatever the
			// canvas scale.
			MyItemGO = (GameObject)Instantiate(MyItemGO, Consummables[TestedNum - 1].gameObject.transform.position, Quaternion.identity);
			MyItemGO.transform.SetParent(Consummables[TestedNum - 1].gameObject.transform);
			MyItemGO.transform.localScale = Vector3.one;
			MyItemGO.transform.localPosition = Vector3.zero;
			// DragWHandler links the icon to its Item, to this panel as BasePanel, and to its
			// current slot as MyParent, which the drag code uses.
			MyItemGO.GetComponent<DragWHandler>().myItem = myItem;
			MyItemGO.GetComponent<DragWHandler>().BasePanel = this.gameObject;
			MyItemGO.GetComponent<DragWHandler>().MyParent = Consummables[TestedNum - 1].gameObject;
			// Records the 1-based slot so SynchroShortCut and later reloads can find this item
			// again.
			myItem.SlotNum = TestedNum;

			// Stack counters are written only for stackable items whose prefab has a text child.
			if (myItem.isStackable && MyItemGO.GetComponentInChildren<TextMeshProUGUI>() != null)
			{
				MyItemGO.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + myItem.usageCount;
			}

			// Potions and scrolls hand their icon to the prefab's own look component, which picks
			// the sprite.
			if (myItem.myType == Item.EquipmentType.Potion)
			{
				MyItemGO.GetComponent<ChangeMyPotionLook>().ChangeSprite();
			}
			else if (myItem.myType == Item.EquipmentType.Scroll)
			{
				MyItemGO.GetComponent<ChangeMyScrollLook>().ChangeSprite();
			}

			// Recomputes Main.ConsummableFull now that a consumable slot has filled.
			testConsFreeSpace();

		}
		else
		{
			for (int i = 0; i < BaseInventory.Length; i++)
			{
				if (BaseInventory[i].item == null && MyBool == false)
				{
					TestedNum = i + 1;
					MyBool = true;
				}
			}

			if (myItem.SlotNum != 0)
			{
				TestedNum = myItem.SlotNum;
			}

			MyItemPath = myItem.Name;
			MyItemGO = Resources.Load<GameObject>("Prefabs/Inventory/" + MyItemPath);
			MyItemGO = (GameObject)Instantiate(MyItemGO, BaseInventory[TestedNum - 1].gameObject.transform.position, Quaternion.identity);
			MyItemGO.transform.SetParent(BaseInventory[TestedNum - 1].gameObject.transform);
			MyItemGO.transform.localScale = Vector3.one;
			MyItemGO.transform.localPosition = Vector3.zero;
			MyItemGO.GetComponent<DragWHandler>().myItem = myItem;
			MyItemGO.GetComponent<DragWHandler>().BasePanel = this.gameObject;
			MyItemGO.GetComponent<DragWHandler>().MyParent = BaseInventory[TestedNum - 1].gameObject;
			myItem.SlotNum = TestedNum;

			testInvFreeSpace();

			// Ranged weapons in the bag show no count except scepters, which show their charges.
			// Thrown stacks show their count. Arrow stacks also trigger CheckNewAmmo so an
			// equipped ranged weapon can link to the new ammo.
			if (myItem.myType == Item.EquipmentType.Weapon)
			{
				if (myItem.equipmentSlot == Item.EquipmentSlot.Ranged)
				{
					MyItemGO.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty;
					if (myItem.rangedType == Item.RangedType.Scepter)
					{
						MyItemGO.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + myItem.usageCount;
					}
				}
				else if (myItem.equipmentSlot == Item.EquipmentSlot.Thrown)
				{
					if (myItem.usageCount > 0 && MyItemGO.GetComponentInChildren<TextMeshProUGUI>() != null)
					{
						MyItemGO.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + myItem.usageCount;
					}
					if (myItem.ammoType == Item.AmmoType.Arrow)
					{
						CheckNewAmmo();
					}
				}
			}
		}

		// Tints the new icon red or white according to stat requirements. ForceUpdateCanvases then
		// applies the layout immediately.
		CheckRequirements();
		Canvas.ForceUpdateCanvases();
	}



	/// <summary>
	/// Equips an item into the head slot on screen. It adds weight, creates and centres the icon,
	/// marks it equipped, and marks the item identified and off-grid (SlotNum 0). Finally it
	/// switches the slot background. The other AddX methods follow the same pattern for their
	/// slots.
	/// </summary>
	public void AddHead(Item myItem)
	{
		GameObject MyItemGO;
		string MyItemPath = myItem.Name;
		Main.ActiveHeroStats.TotalWeight += myItem.Weight;
		RefreshUI();

		MyItemPath = myItem.Name;
		MyItemGO = Resources.Load<GameObject>("Prefabs/Inventory/" + MyItemPath);
		MyItemGO = (GameObject)Instantiate(MyItemGO, Head.gameObject.transform.position, Quaternion.identity);
		MyItemGO.transform.SetParent(Head.gameObject.transform);
		MyItemGO.transform.localScale = Vector3.one;
		MyItemGO.transform.localPosition = Vector3.zero;
		MyItemGO.GetComponent<DragWHandler>().myItem = myItem;
		MyItemGO.GetComponent<DragWHandler>().BasePanel = this.gameObject;
		MyItemGO.GetComponent<DragWHandler>().MyParent = Head.gameObject;
		// The equiped flag is what SellItemYES checks to choose between the equipment path and the
		// bag path.
		MyItemGO.GetComponent<DragWHandler>().equiped = true;
		// Equipping identifies the item, so its tooltip afterwards shows enchantment, stats and
		// rarity.
		myItem.isIdentified = true;
		// SlotNum 0 means "not in a grid slot". A shortcut whose ID resolves to 0 is bound to the
		// thrown slot instead.
		myItem.SlotNum = 0;
		ActivateEquipIcon(SlotType.Head);
	}

	public void AddTorso(Item myItem)
	{
		GameObject MyItemGO;
		string MyItemPath = myItem.Name;
		Main.ActiveHeroStats.TotalWeight += myItem.Weight;
		RefreshUI();

		MyItemPath = myItem.Name;
		MyItemGO = Resources.Load<GameObject>("Prefabs/Inventory/" + MyItemPath);
		MyItemGO = (GameObject)Instantiate(MyItemGO, Torso.gameObject.transform.position, Quaternion.identity);
		// Passing true keeps the world position, the same as the one-argument form used in the
		// other Add methods. The local reset below then centres the icon either way.
		MyItemGO.transform.SetParent(Torso.gameObject.transform, true);
		MyItemGO.transform.localScale = Vector3.one;
		MyItemGO.transform.localPosition = Vector3.zero;
		MyItemGO.GetComponent<DragWHandler>().myItem = myItem;
		MyItemGO.GetComponent<DragWHandler>().BasePanel = this.gameObject;
		MyItemGO.GetComponent<DragWHandler>().MyParent = Torso.gameObject;
		MyItemGO.GetComponent<DragWHandler>().equiped = true;
		myItem.isIdentified = true;
		myItem.SlotNum = 0;
		ActivateEquipIcon(SlotType.Torso);
	}

	public void AddMainHand(Item myItem)
	{
		GameObject MyItemGO;
		string MyItemPath = myItem.Name;
		Main.ActiveHeroStats.TotalWeight += myItem.Weight;
		RefreshUI();

		MyItemPath = myItem.Name;
		MyItemGO = Resources.Load<GameObject>("Prefabs/Inventory/" + MyItemPath);
		MyItemGO = (GameObject)Instantiate(MyItemGO, MainHand.gameObject.transform.position, Quaternion.identity);
		MyItemGO.transform.SetParent(MainHand.gameObject.transform);
		MyItemGO.transform.localScale = Vector3.one;
		MyItemGO.transform.localPosition = Vector3.zero;
		MyItemGO.GetComponent<DragWHandler>().myItem = myItem;
		MyItemGO.GetComponent<DragWHandler>().BasePanel = this.gameObject;
		MyItemGO.GetComponent<DragWHandler>().MyParent = MainHand.gameObject;
		MyItemGO.GetComponent<DragWHandler>().equiped = true;
		myItem.isIdentified = true;
		myItem.SlotNum = 0;
		// ActivateEquipIcon runs after the icon is in place, because for the main hand it copies
		// that icon's sprite to the HUD.
		ActivateEquipIcon(SlotType.MainHand);

        // The wield state records whether the main-hand weapon is one-handed (Melee1) or
        // two-handed (Melee2); ShowActiveWeapon then redraws the HUD from it.
        if (!myItem.is2Handed)
		{
			Main.myActiveWeaponMelee = Wielded.Melee1;
        }
		else
        {
			Main.myActiveWeaponMelee = Wielded.Melee2;
        }

        ELVAVEL_UI.instance.ShowActiveWeapon();
	}

	public void AddOffHand(Item myItem)
	{
		GameObject MyItemGO;
		string MyItemPath = myItem.Name;
		Main.ActiveHeroStats.TotalWeight += myItem.Weight;
		RefreshUI();

		MyItemPath = myItem.Name;
		MyItemGO = Resources.Load<GameObject>("Prefabs/Inventory/" + MyItemPath);
		MyItemGO = (GameObject)Instantiate(MyItemGO, OffHand.gameObject.transform.position, Quaternion.identity);
		MyItemGO.transform.SetParent(OffHand.gameObject.transform);
		MyItemGO.transform.localScale = Vector3.one;
		MyItemGO.transform.localPosition = Vector3.zero;
		MyItemGO.GetComponent<DragWHandler>().myItem = myItem;
		MyItemGO.GetComponent<DragWHandler>().BasePanel = this.gameObject;
		MyItemGO.GetComponent<DragWHandler>().MyParent = OffHand.gameObject;
		MyItemGO.GetComponent<DragWHandler>().equiped = true;
		myItem.isIdentified = true;

		ActivateEquipIcon(SlotType.OffHand);

		myItem.SlotNum = 0;
	}

	public void AddRing(Item myItem)
	{
		GameObject MyItemGO;
		string MyItemPath = myItem.Name;
		Main.ActiveHeroStats.TotalWeight += myItem.Weight;
		RefreshUI();

		MyItemPath = myItem.Name;
		MyItemGO = Resources.Load<GameObject>("Prefabs/Inventory/" + MyItemPath);
		MyItemGO = (GameObject)Instantiate(MyItemGO, Ring.gameObject.transform.position, Quaternion.identity);
		MyItemGO.transform.SetParent(Ring.gameObject.transform);
		MyItemGO.transform.localScale = Vector3.one;
		MyItemGO.transform.localPosition = Vector3.zero;
		MyItemGO.GetComponent<DragWHandler>().myItem = myItem;
		MyItemGO.GetComponent<DragWHandler>().BasePanel = this.gameObject;
		MyItemGO.GetComponent<DragWHandler>().MyParent = Ring.gameObject;
		MyItemGO.GetComponent<DragWHandler>().equiped = true;
		myItem.isIdentified = true;
		ActivateEquipIcon(SlotType.Ring);
		myItem.SlotNum = 0;
	}

	public void AddNecklace(Item myItem)
	{
		GameObject MyItemGO;
		string MyItemPath = myItem.Name;
		Main.ActiveHeroStats.TotalWeight += myItem.Weight;
		RefreshUI();

		MyItemPath = myItem.Name;
		MyItemGO = Resources.Load<GameObject>("Prefabs/Inventory/" + MyItemPath);
		MyItemGO = (GameObject)Instantiate(MyItemGO, Necklace.gameObject.transform.position, Quaternion.identity);
		MyItemGO.transform.SetParent(Necklace.gameObject.transform);
		MyItemGO.transform.localScale = Vector3.one;
		MyItemGO.transform.localPosition = Vector3.zero;
		MyItemGO.GetComponent<DragWHandler>().myItem = myItem;
		MyItemGO.GetComponent<DragWHandler>().BasePanel = this.gameObject;
		MyItemGO.GetComponent<DragWHandler>().MyParent = Necklace.gameObject;
		MyItemGO.GetComponent<DragWHandler>().equiped = true;
		myItem.isIdentified = true;
		ActivateEquipIcon(SlotType.Necklace);
		myItem.SlotNum = 0;
	}

	public void AddBoots(Item myItem)
	{
		GameObject MyItemGO;
		string MyItemPath = myItem.Name;
		Main.ActiveHeroStats.TotalWeight += myItem.Weight;
		RefreshUI();

		MyItemPath = myItem.Name;
		MyItemGO = Resources.Load<GameObject>("Prefabs/Inventory/" + MyItemPath);
		MyItemGO = (GameObject)Instantiate(MyItemGO, Boot.gameObject.transform.position, Quaternion.identity);
		MyItemGO.transform.SetParent(Boot.gameObject.transform);
		MyItemGO.transform.localScale = Vector3.one;
		MyItemGO.transform.localPosition = Vector3.zero;
		MyItemGO.GetComponent<DragWHandler>().myItem = myItem;
		MyItemGO.GetComponent<DragWHandler>().BasePanel = this.gameObject;
		MyItemGO.GetComponent<DragWHandler>().MyParent = Boot.gameObject;
		MyItemGO.GetComponent<DragWHandler>().equiped = true;
		myItem.isIdentified = true;
		ActivateEquipIcon(SlotType.Boots);
		myItem.SlotNum = 0;
	}

	public void AddCloak(Item myItem)
	{
		GameObject MyItemGO;
		string MyItemPath = myItem.Name;
		Main.ActiveHeroStats.TotalWeight += myItem.Weight;
		RefreshUI();

		MyItemPath = myItem.Name;
		MyItemGO = Resources.Load<GameObject>("Prefabs/Inventory/" + MyItemPath);
		MyItemGO = (GameObject)Instantiate(MyItemGO, Cloak.gameObject.transform.position, Quaternion.identity);
		MyItemGO.transform.SetParent(Cloak.gameObject.transform);
		MyItemGO.transform.localScale = Vector3.one;
		MyItemGO.transform.localPosition = Vector3.zero;
		MyItemGO.GetComponent<DragWHandler>().myItem = myItem;
		MyItemGO.GetComponent<DragWHandler>().BasePanel = this.gameObject;
		MyItemGO.GetComponent<DragWHandler>().MyParent = Cloak.gameObject;
		MyItemGO.GetComponent<DragWHandler>().equiped = true;
		myItem.isIdentified = true;
		ActivateEquipIcon(SlotType.Cloak);
		myItem.SlotNum = 0;
	}

	public void AddGauntlet(Item myItem)
	{
		GameObject MyItemGO;
		string MyItemPath = myItem.Name;
		Main.ActiveHeroStats.TotalWeight += myItem.Weight;
		RefreshUI();

		MyItemPath = myItem.Name;
		MyItemGO = Resources.Load<GameObject>("Prefabs/Inventory/" + MyItemPath);
		MyItemGO = (GameObject)Instantiate(MyItemGO, Gauntlet.gameObject.transform.position, Quaternion.identity);
		MyItemGO.transform.SetParent(Gauntlet.gameObject.transform);
		MyItemGO.transform.localScale = Vector3.one;
		MyItemGO.transform.localPosition = Vector3.zero;
		MyItemGO.GetComponent<DragWHandler>().myItem = myItem;
		MyItemGO.GetComponent<DragWHandler>().BasePanel = this.gameObject;
		MyItemGO.GetComponent<DragWHandler>().MyParent = Gauntlet.gameObject;
		MyItemGO.GetComponent<DragWHandler>().equiped = true;
		myItem.isIdentified = true;
		ActivateEquipIcon(SlotType.Gauntlet);
		myItem.SlotNum = 0;
	}

	public void AddRanged(Item myItem)
	{
		GameObject MyItemGO;
		string MyItemPath = myItem.Name;
		Main.ActiveHeroStats.TotalWeight += myItem.Weight;
		RefreshUI();

		MyItemPath = myItem.Name;
		MyItemGO = Resources.Load<GameObject>("Prefabs/Inventory/" + MyItemPath);
		MyItemGO = (GameObject)Instantiate(MyItemGO, Ranged.gameObject.transform.position, Quaternion.identity);
		MyItemGO.transform.SetParent(Ranged.gameObject.transform);
		MyItemGO.transform.localScale = Vector3.one;
		MyItemGO.transform.localPosition = Vector3.zero;
		MyItemGO.GetComponent<DragWHandler>().myItem = myItem;
		MyItemGO.GetComponent<DragWHandler>().BasePanel = this.gameObject;
		MyItemGO.GetComponent<DragWHandler>().MyParent = Ranged.gameObject;
		MyItemGO.GetComponent<DragWHandler>().equiped = true;
		myItem.isIdentified = true;
		ActivateEquipIcon(SlotType.Ranged);

		// Equipping a ranged weapon makes it the active ranged option, replacing a previously
		// active thrown weapon.
		Main.myActiveWeaponRanged = Wielded.Ranged;
		ELVAVEL_UI.instance.ShowActiveWeapon();

		myItem.SlotNum = 0;

		// Bows and slingshots take their counter from separate ammo, so CalcRangedAmmo links the
		// ammo and fills the HUD counter while the weapon's own icon shows no number.
		if (myItem.rangedType == Item.RangedType.Bow)
		{
			CalcRangedAmmo(myItem);

			MyItemGO.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty;
		}
		else if (myItem.rangedType == Item.RangedType.Slingshot)
		{
			CalcRangedAmmo(myItem);

			MyItemGO.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty;
		}
		else if (myItem.rangedType == Item.RangedType.Scepter)
		{
			MyItemGO.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + myItem.usageCount;
			RangedUITXT.text = string.Empty + myItem.usageCount;
		}
		else
		{
			// Other ranged items show their own usageCount when it is positive and a text child
			// exists.
			if (myItem.usageCount > 0 && MyItemGO.GetComponentInChildren<TextMeshProUGUI>() != null)
			{
				MyItemGO.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + myItem.usageCount;
				RangedUITXT.text = string.Empty + myItem.usageCount;
			}
		}
	}

	public void AddThrown(Item myItem)
	{
		GameObject MyItemGO;
		string MyItemPath = myItem.Name;
		Main.ActiveHeroStats.TotalWeight += myItem.Weight;
		RefreshUI();

		MyItemPath = myItem.Name;
		MyItemGO = Resources.Load<GameObject>("Prefabs/Inventory/" + MyItemPath);
		MyItemGO = (GameObject)Instantiate(MyItemGO, Thrown.gameObject.transform.position, Quaternion.identity);
		MyItemGO.transform.SetParent(Thrown.gameObject.transform);
		MyItemGO.transform.localScale = Vector3.one;
		MyItemGO.transform.localPosition = Vector3.zero;
		MyItemGO.GetComponent<DragWHandler>().myItem = myItem;
		MyItemGO.GetComponent<DragWHandler>().BasePanel = this.gameObject;
		MyItemGO.GetComponent<DragWHandler>().MyParent = Thrown.gameObject;
		MyItemGO.GetComponent<DragWHandler>().equiped = true;
		myItem.isIdentified = true;
		ActivateEquipIcon(SlotType.Thrown);

		// Equipping a thrown item makes it the active ranged option, replacing the ranged weapon
		// in that role.
		Main.myActiveWeaponRanged = Wielded.Thrown;
		ELVAVEL_UI.instance.ShowActiveWeapon();

		myItem.SlotNum = 0;

		if (myItem.usageCount > 0 && MyItemGO.GetComponentInChildren<TextMeshProUGUI>() != null)
		{
			MyItemGO.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + myItem.usageCount;
			ThrownUIXT.text = string.Empty + myItem.usageCount;

			// Reads Thrown.item, the icon just placed in the slot, to pick the counter colour.
			if (Thrown.item.GetComponent<DragWHandler>().myItem.Name == "PoisonArrows")
			{
				ThrownUIXT.color = Color.green;
			}
			else
			{
				ThrownUIXT.color = Color.white;
			}
		}

		// A potion equipped in the thrown slot still gets its prefab's potion look.
		if (myItem.myType == Item.EquipmentType.Potion)
		{
			MyItemGO.GetComponent<ChangeMyPotionLook>().ChangeSprite();
		}
	}

	/// <summary>
	/// Recomputes the overload flag and rewrites the weight labels, the specialization summary and,
	/// when a hero exists, the attribute and combat stat grids. The specialization text it builds
	/// is reused by ShowInfoItem for the portrait tooltip.
	/// </summary>
	public void RefreshUI()
	{
		if (Main.ActiveHero != null)
		{
			// The title line is written only when there is an active hero.
			StateUITXT.text = Main.ActiveHeroStats.HeroTitle + "\n" + Main.ActiveHeroStats.HeroClass + "\nLevel " + Main.ActiveHero.experienceSystem.level;
		}

		// Equality counts as overloaded: with MaxWeight 50 and TotalWeight 50, isOverloaded
		// becomes true.
		if (Main.ActiveHeroStats.TotalWeight >= Main.ActiveHeroStats.MaxWeight)
		{
			Main.ActiveHeroStats.isOverloaded = true;
		}
		else
		{
			Main.ActiveHeroStats.isOverloaded = false;
		}

		// Max weight is truncated toward zero and total weight is rounded to the nearest whole
		// kilo, so 49.6 shows as 50 while the flag above still compares the unrounded values.
		myMaxWeight.text = "Max: " + (int)Main.ActiveHeroStats.MaxWeight + " Kg";
		myTotalWeight.text = "Weight: " + (Mathf.RoundToInt(Main.ActiveHeroStats.TotalWeight)) + " Kg";

		string ToAdd90 = string.Empty;
		// The cast binds before the multiplication, so each value is truncated and then scaled by
		// ten. A value of 3 gives "Melee1H+30% 3"; the trailing part is the value's own string
		// form.
		ToAdd90 = ToAdd90 + "Melee1H+" + (int)Main.ActiveHeroStats.Melee1H * 10 + "% " + Main.ActiveHeroStats.Melee1H + "\n";
		ToAdd90 = ToAdd90 + "Melee2H+" + (int)Main.ActiveHeroStats.Melee2H * 10 + "% " + Main.ActiveHeroStats.Melee2H + "\n";
		ToAdd90 = ToAdd90 + "Ranged+" + (int)Main.ActiveHeroStats.Ranged * 10 + "% " + Main.ActiveHeroStats.Ranged + "\n";
		ToAdd90 = ToAdd90 + "Thrown+" + (int)Main.ActiveHeroStats.Thrown * 10 + "% " + Main.ActiveHeroStats.Thrown + "\n";

		// The four rune schools get class-specific names. Every class formats them the same way as
		// the weapon skills above.
		switch (Main.ActiveHeroStats.HeroClass)
		{
			case typeClass.Warrior:
				ToAdd90 = ToAdd90 + "Justice+" + (int)Main.ActiveHeroStats.Rune1 * 10 + "% " + Main.ActiveHeroStats.Rune1 + "\n";
				ToAdd90 = ToAdd90 + "Fury+" + (int)Main.ActiveHeroStats.Rune2 * 10 + "% " + Main.ActiveHeroStats.Rune2 + "\n";
				ToAdd90 = ToAdd90 + "Dark+" + (int)Main.ActiveHeroStats.Rune3 * 10 + "% " + Main.ActiveHeroStats.Rune3 + "\n";
				ToAdd90 = ToAdd90 + "Draconic+" + (int)Main.ActiveHeroStats.Rune4 * 10 + "% " + Main.ActiveHeroStats.Rune4 + "\n";
				break;
			case typeClass.Archer:
				ToAdd90 = ToAdd90 + "Elfic+" + (int)Main.ActiveHeroStats.Rune1 * 10 + "% " + Main.ActiveHeroStats.Rune1 + "\n";
				ToAdd90 = ToAdd90 + "Sylvan+" + (int)Main.ActiveHeroStats.Rune2 * 10 + "% " + Main.ActiveHeroStats.Rune2 + "\n";
				ToAdd90 = ToAdd90 + "Wind+" + (int)Main.ActiveHeroStats.Rune3 * 10 + "% " + Main.ActiveHeroStats.Rune3 + "\n";
				ToAdd90 = ToAdd90 + "Drownic+" + (int)Main.ActiveHeroStats.Rune4 * 10 + "% " + Main.ActiveHeroStats.Rune4 + "\n";
				break;
			case typeClass.Priest:
				ToAdd90 = ToAdd90 + "Life+" + (int)Main.ActiveHeroStats.Rune1 * 10 + "% " + Main.ActiveHeroStats.Rune1 + "\n";
				ToAdd90 = ToAdd90 + "Death+" + (int)Main.ActiveHeroStats.Rune2 * 10 + "% " + Main.ActiveHeroStats.Rune2 + "\n";
				ToAdd90 = ToAdd90 + "Nature+" + (int)Main.ActiveHeroStats.Rune3 * 10 + "% " + Main.ActiveHeroStats.Rune3 + "\n";
				ToAdd90 = ToAdd90 + "Chaos+" + (int)Main.ActiveHeroStats.Rune4 * 10 + "% " + Main.ActiveHeroStats.Rune4 + "\n";
				break;
			case typeClass.Mage:
				ToAdd90 = ToAdd90 + "Fire: +" + (int)Main.ActiveHeroStats.Rune1 * 10 + "% " + Main.ActiveHeroStats.Rune1 + "\n";
				ToAdd90 = ToAdd90 + "Water: +" + (int)Main.ActiveHeroStats.Rune2 * 10 + "% " + Main.ActiveHeroStats.Rune2 + "\n";
				ToAdd90 = ToAdd90 + "Wind: +" + (int)Main.ActiveHeroStats.Rune3 * 10 + "% " + Main.ActiveHeroStats.Rune3 + "\n";
				ToAdd90 = ToAdd90 + "Earth: +" + (int)Main.ActiveHeroStats.Rune4 * 10 + "% " + Main.ActiveHeroStats.Rune4 + "\n";
				break;
			case typeClass.Thief:
				ToAdd90 = ToAdd90 + "Ninjustu: +" + (int)Main.ActiveHeroStats.Rune1 * 10 + "% " + Main.ActiveHeroStats.Rune1 + "\n";
				ToAdd90 = ToAdd90 + "Poison: +" + (int)Main.ActiveHeroStats.Rune2 * 10 + "% " + Main.ActiveHeroStats.Rune2 + "\n";
				ToAdd90 = ToAdd90 + "Shadow: +" + (int)Main.ActiveHeroStats.Rune3 * 10 + "% " + Main.ActiveHeroStats.Rune3 + "\n";
				ToAdd90 = ToAdd90 + "Roberry: +" + (int)Main.ActiveHeroStats.Rune4 * 10 + "% " + Main.ActiveHeroStats.Rune4 + "\n";
				break;
		}

		// Appraise is appended for every class after the school lines.
		ToAdd90 = ToAdd90 + "Appraise+" + (int)Main.ActiveHeroStats.Appraise * 10 + "% " + Main.ActiveHeroStats.Appraise + "\n";



		// Stored in PersoInfoTXT, where the portrait tooltip in ShowInfoItem reads it back.
		PersoInfoTXT.text = ToAdd90;

		if (Main.ActiveHero != null)
		{
			// All displayed attributes and combat stats come from one GetTotalStatistics snapshot
			// taken here.
			Statistics TotalStats = Main.ActiveHero.GetTotalStatistics();

			AttributsTXT[0].text = string.Empty + (int)TotalStats.Strength.Current;
			AttributsTXT[1].text = string.Empty + (int)TotalStats.Dexterity.Current;
			AttributsTXT[2].text = string.Empty + (int)TotalStats.Constitution.Current;
			AttributsTXT[3].text = string.Empty + (int)TotalStats.Intelligence.Current;
			AttributsTXT[4].text = string.Empty + (int)TotalStats.Wisdom.Current;

			// Bonus labels always carry a leading "+", so a negative modifier would display as
			// "+-1".
			AttributsBonusTXT[0].text = "+" + (int)Main.ActiveHeroStats.ModifSTR;
			AttributsBonusTXT[1].text = "+" + (int)Main.ActiveHeroStats.ModifDEX;
			AttributsBonusTXT[2].text = "+" + (int)Main.ActiveHeroStats.ModifCON;
			AttributsBonusTXT[3].text = "+" + (int)Main.ActiveHeroStats.ModifINT;
			AttributsBonusTXT[4].text = "+" + (int)Main.ActiveHeroStats.ModifWIS;


			// Attack is shown as a Current-Max range, for example "4-9".
			CombatStatsTXT[0].text = string.Empty + (int)TotalStats.attack.Current + "-" + (int)TotalStats.attack.Max;
			CombatStatsTXT[1].text = string.Empty + (int)TotalStats.defense.Current;
			CombatStatsTXT[2].text = string.Empty + (int)TotalStats.evasionChance.Current + "%";
			CombatStatsTXT[3].text = string.Empty + (int)TotalStats.criticalChance.Current + "%";
			CombatStatsTXT[4].text = string.Empty + (int)TotalStats.criticalDamage.Current + "%";
			// Regeneration is shown as amount per number of turns, for example "2/5T".
			CombatStatsTXT[5].text = string.Empty + (int)Main.ActiveHeroStats.lifeRegen + "/" + Main.ActiveHeroStats.lifeRegenTurn + "T";
			CombatStatsTXT[6].text = string.Empty + (int)Main.ActiveHeroStats.manaRegen + "/" + Main.ActiveHeroStats.manaRegenTurn + "T";
			CombatStatsTXT[7].text = string.Empty + (int)TotalStats.movementSpeed.Current;
			CombatStatsTXT[8].text = string.Empty + (int)TotalStats.attackSkill.Current;
			CombatStatsTXT[9].text = string.Empty + (int)TotalStats.defenseSkill.Current;
			CombatStatsTXT[10].text = string.Empty + (int)TotalStats.MagicResistance.Current + "%";
			CombatStatsTXT[11].text = string.Empty + (int)TotalStats.FireResistance.Current + "%";
			CombatStatsTXT[12].text = string.Empty + (int)TotalStats.PoisonResistance.Current + "%";
			CombatStatsTXT[13].text = string.Empty + (int)TotalStats.CurseResistance.Current + "%";

		}
	}

	public void EquipItem(SlotType mySlot)
	{
	}

	public void UnEquiItem(SlotType mySlot)
	{
	}

	public void MoveItem(int numi, SlotType mySlot)
	{
	}

	public void DropItem(int numi, SlotType mySlot)
	{
	}

	/// <summary>
	/// Fills the tooltip for fixed interface elements such as the weight label, hunger bar,
	/// experience bar and portrait. Nothing changes while the left mouse button is held down.
	/// </summary>
	public void ShowInfoItem(InfoItem myItem)
	{
		bool BoolClick = Input.GetMouseButton(0);

		if (!BoolClick)
		{
			string ToAdd = string.Empty;

			RemoveRarityTXT();
			// These tooltips use the plain title variant, index 0, after RemoveRarityTXT has
			// hidden the others.
			myNameItemTXT[0].SetActive(true);

			switch (myItem.myType)
			{
				case infoItem.Weight:
					myTitle.text = "WEIGHT";
					myInfo.text = Main.InfoInventory[0];
					break;
				case infoItem.HungerBar:
					myTitle.text = "HUNGER SYSTEM";
					myInfo.text = Main.InfoInventory[1];
					break;

				case infoItem.XPBar:
					myTitle.text = "EXPERIENCE";
					ToAdd = Main.ActiveHeroStats.HeroClass.ToString() + " Level " + Main.ActiveHero.experienceSystem.level + "\n";
					ToAdd = ToAdd + "Current: " + Main.ActiveHero.experienceSystem.experience + "\n";
					// "Next Level" is the total experience at which the level rises: current
					// experience plus ToNext(). With 120 XP and 30 to go it shows 150.
					ToAdd = ToAdd + "Next Level: " + (Main.ActiveHero.experienceSystem.experience + Main.ActiveHero.experienceSystem.ToNext()) + "\n";
					myInfo.text = ToAdd;
					break;
				case infoItem.Portrait:
					myTitle.text = "Specialization Skills";
					// Copies the specialization text RefreshUI built, so it reflects the values at
					// the last refresh.
					ToAdd = PersoInfoTXT.text;
					myInfo.text = ToAdd;
					break;
			}
		}
	}

	/// <summary>
	/// Main tooltip for any slot. The Drop, Examine and Eat slots show fixed help texts. An
	/// occupied slot shows requirement, weight, title and description, chosen by item type and
	/// identification state. The requirement labels are cleared even when the mouse button is held,
	/// but everything else is left untouched then.
	/// </summary>
	public void ShowInfo(InventorySlot mySlot)
	{
		string ToADD0 = string.Empty;
		string ToADD1 = string.Empty;
		reqBAD.text = string.Empty;
		reqOK.text = string.Empty;

		bool BoolClick = Input.GetMouseButton(0);

		if (!BoolClick)
		{
			RemoveRarityTXT();

			myTitle.text = string.Empty;
			myInfo.text = string.Empty;
			itemWeight.text = string.Empty;

			// These three special slots are checked before occupancy, so they show their help text
			// whether or not they hold anything.
			if (mySlot.mySlotType == SlotType.Drop)
			{
				myNameItemTXT[0].SetActive(true);
				myTitle.text = "DROP ITEM";
				myInfo.text = Main.InfoInventory[2];
			}
			else if (mySlot.mySlotType == SlotType.Examine)
			{
				myNameItemTXT[0].SetActive(true);
				myTitle.text = "APPRAISE";
				myInfo.text = Main.InfoInventory[3];
			}
			else if (mySlot.mySlotType == SlotType.Eat)
			{
				myNameItemTXT[0].SetActive(true);
				myTitle.text = "EAT";
				myInfo.text = Main.InfoInventory[4];
			}
			else if (mySlot.item != null)
			{
				// The displayed minimum is Limitation minus the hero's matching skill reduction:
				// Limitation 14 with SkillStrReduce 2 shows "Min. STR 12". Consumables skip this
				// block entirely.
				string TestREQ = string.Empty;

				if (mySlot.mySlotType != SlotType.Consummable)
				{
					switch (mySlot.item.GetComponent<DragWHandler>().myItem.myStatLimited)
					{
						case Item.StatLimited.Strength:
							TestREQ = "Min. STR " + (mySlot.item.GetComponent<DragWHandler>().myItem.Limitation - Main.ActiveHeroStats.SkillStrReduce);

							break;
						case Item.StatLimited.Dexterity:
							TestREQ = "Min. DEX " + (mySlot.item.GetComponent<DragWHandler>().myItem.Limitation - Main.ActiveHeroStats.SkillDexReduce);

							break;
						case Item.StatLimited.Intelligence:
							TestREQ = "Min. INT " + (mySlot.item.GetComponent<DragWHandler>().myItem.Limitation - Main.ActiveHeroStats.SkillIntReduce);

							break;
						case Item.StatLimited.Wisdom:
							TestREQ = "Min. WIS " + (mySlot.item.GetComponent<DragWHandler>().myItem.Limitation - Main.ActiveHeroStats.SkillWisReduce);

							break;
						case Item.StatLimited.Nothing:
							TestREQ = "--";

							break;
						default:
							TestREQ = "--";

							break;
					}

					// The colour comes from RequirementOK, which CheckRequirements maintains. A
					// freshly placed icon reflects the last time that check ran.
					if (mySlot.item.GetComponent<DragWHandler>().RequirementOK)
					{
						reqOK.text = TestREQ;
					}
					else
					{
						reqBAD.text = TestREQ;
					}
				}


				if (mySlot.item.GetComponent<DragWHandler>().myItem != null)
				{
					// Weight is printed with its default number formatting followed by " Kg".
					itemWeight.text = mySlot.item.GetComponent<DragWHandler>().myItem.Weight + " Kg";

					// Consumables use the plain title and branch on type. Potions and scrolls
					// whose name is registered in Main.potionBool or Main.scrollBool show either
					// their real description when identified, or their alias from potionDico or
					// scrollDico with the unidentified badge.
					if (mySlot.mySlotType == SlotType.Consummable)
					{
						myNameItemTXT[0].SetActive(true);

						// Main.potionBool is keyed by potion name and records whether that kind is
						// known. Identifying or drinking one potion reveals every potion with the
						// same name.
						if (mySlot.item.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Potion &&
						(Main.potionBool.ContainsKey(mySlot.item.GetComponent<DragWHandler>().myItem.Name)))
						{
							if (Main.potionBool[mySlot.item.GetComponent<DragWHandler>().myItem.Name])
							{
								myTitle.text = mySlot.item.GetComponent<DragWHandler>().myItem.Name;

								// All eight known potions share the same "Range: 4" line, and an
								// unlisted name leaves myInfo empty before the drinking hint is
								// appended.
								switch (mySlot.item.GetComponent<DragWHandler>().myItem.Name)
								{
									case "Health Potion":
										myInfo.text = Main.InfoPotions[0] + "\n" + Main.TSprite["range"] + "Range: 4\n";
										break;
									case "Mana Potion":
										myInfo.text = Main.InfoPotions[1] + "\n" + Main.TSprite["range"] + "Range: 4\n";
										break;
									case "Weakness Potion":
										myInfo.text = Main.InfoPotions[2] + "\n" + Main.TSprite["range"] + "Range: 4\n";
										break;
									case "Acid Potion":
										myInfo.text = Main.InfoPotions[3] + "\n" + Main.TSprite["range"] + "Range: 4\n";
										break;
									case "Poison Potion":
										myInfo.text = Main.InfoPotions[4] + "\n" + Main.TSprite["range"] + "Range: 4\n";
										break;
									case "Strength Potion":
										myInfo.text = Main.InfoPotions[5] + "\n" + Main.TSprite["range"] + "Range: 4\n";
										break;
									case "Water Potion":
										myInfo.text = Main.InfoPotions[6] + "\n" + Main.TSprite["range"] + "Range: 4\n";
										break;
									case "Cure Potion":
										myInfo.text = Main.InfoPotions[7] + "\n" + Main.TSprite["range"] + "Range: 4\n";
										break;
								}
								myInfo.text += "\nDrag it to the Mouth to drink it.";
							}
							else
							{
								// Unknown potions show the unidentified badge and, when an alias
								// exists, that alias plus " Potion" as title. Without an alias the
								// title stays blank.
								myRarity[5].SetActive(true);

								if (Main.potionDico.ContainsKey(mySlot.item.GetComponent<DragWHandler>().myItem.Name))
								{
									myTitle.text = Main.potionDico[mySlot.item.GetComponent<DragWHandler>().myItem.Name] + " Potion";

									myInfo.text = Main.InfoPotions[8] + "\n" + Main.TSprite["range"] + "Range: 4\n";
								}
								myInfo.text += "\nDrag it to the Mouth to drink it.";
							}
						}
						else if (mySlot.item.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Scroll &&
						(Main.scrollBool.ContainsKey(mySlot.item.GetComponent<DragWHandler>().myItem.Name)))
						{
							// Known scrolls get one of eight fixed descriptions; any other scroll
							// name falls back to "Cast a spell".
							if (Main.scrollBool[mySlot.item.GetComponent<DragWHandler>().myItem.Name])
							{
								myTitle.text = mySlot.item.GetComponent<DragWHandler>().myItem.Name;

								switch (mySlot.item.GetComponent<DragWHandler>().myItem.Name)
								{
									case "Scroll Curse":
										myInfo.text = Main.InfoScrolls[0];
										break;
									case "Scroll Destruction":
										myInfo.text = Main.InfoScrolls[1];
										break;
									case "Scroll Enchantment":
										myInfo.text = Main.InfoScrolls[2];
										break;
									case "Scroll Fireball":
										myInfo.text = Main.InfoScrolls[3];
										break;
									case "Scroll Identification":
										myInfo.text = Main.InfoScrolls[4];
										break;
									case "Scroll Teleport":
										myInfo.text = Main.InfoScrolls[5];
										break;
									case "Scroll Uncurse":
										myInfo.text = Main.InfoScrolls[6];
										break;
									case "Scroll Recharge":
										myInfo.text = Main.InfoScrolls[7];
										break;
									default:
										myInfo.text = "Cast a spell";
										break;
								}
								myInfo.text += "\n\nDrag it to the Mouth to read it.";
							}
							else
							{
								myRarity[5].SetActive(true);

								if (Main.scrollDico.ContainsKey(mySlot.item.GetComponent<DragWHandler>().myItem.Name))
								{
									myTitle.text = Main.scrollDico[mySlot.item.GetComponent<DragWHandler>().myItem.Name] + " Scroll";

									myInfo.text = Main.InfoScrolls[8] + "\n";
								}
								myInfo.text += "\nDrag it to the Mouth to read it.";
							}
						}
						else if (mySlot.item.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Food)
						{
							// Food shows its nutrition and the health it restores, both from the
							// item's statistics.
							myTitle.text = mySlot.item.GetComponent<DragWHandler>().myItem.Name;

							myInfo.text = Main.TSprite["food"] + " Nutrition +" + mySlot.item.GetComponent<DragWHandler>().myItem.statistics.Nutrition.Current + "\n";
							myInfo.text += Main.TSprite["life"] + " Health +" + mySlot.item.GetComponent<DragWHandler>().myItem.statistics.health.Current;

						}
						else if (mySlot.item.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Seed) // Seeds
						{
							myTitle.text = mySlot.item.GetComponent<DragWHandler>().myItem.Name;

							myInfo.text = Main.InfoInventory[5];
						}
						else if (mySlot.item.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Key)
						{
							myTitle.text = mySlot.item.GetComponent<DragWHandler>().myItem.Name;

							myInfo.text = Main.InfoInventory[7];
						}

					}
					else if (mySlot.item.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Weapon)
					{
						// Weapons show the slot-type icon first. Identified weapons then get an
						// enchantment-prefixed title, a damage line with range, extra stats, and
						// rarity or curse badges. Unidentified weapons show only their name with
						// the unidentified badge.
						CheckIconEquip(mySlot);

						if (mySlot.item.GetComponent<DragWHandler>().myItem.isIdentified)
						{
							// Non-negative enchantments get an explicit sign: 0 gives "+0 Sword"
							// and 2 gives "+2 Sword", while -1 prints as "-1 Sword".
							if (mySlot.item.GetComponent<DragWHandler>().myItem.statistics.attack.Enchantment >= 0)
							{
								ToADD0 = "+";
							}

							ToADD0 = ToADD0 + mySlot.item.GetComponent<DragWHandler>().myItem.statistics.attack.Enchantment + " ";
							ToADD0 = ToADD0 + mySlot.item.GetComponent<DragWHandler>().myItem.Name;

							// The single | evaluates all three comparisons, which gives the same
							// result as || here. Bows, slingshots, crossbows and scepters show
							// range 8, thrown weapons 4, and melee weapons no range line.
							if (mySlot.item.GetComponent<DragWHandler>().myItem.rangedType == Item.RangedType.Bow |
								mySlot.item.GetComponent<DragWHandler>().myItem.rangedType == Item.RangedType.Slingshot |
								mySlot.item.GetComponent<DragWHandler>().myItem.rangedType == Item.RangedType.Crossbow)
							{
								ToADD1 = Main.TSprite["attack"] + "Damage: " + (int)mySlot.item.GetComponent<DragWHandler>().myItem.statistics.attack.Current + "-" + (int)mySlot.item.GetComponent<DragWHandler>().myItem.statistics.attack.Max + "\n";
								ToADD1 = ToADD1 + Main.TSprite["range"] + "Range: 8\n";
							}
							else if (mySlot.item.GetComponent<DragWHandler>().myItem.rangedType == Item.RangedType.Scepter)
							{
								ToADD1 = Main.TSprite["attack"] + "Damage: " + (int)mySlot.item.GetComponent<DragWHandler>().myItem.statistics.attack.Current + "-" + (int)mySlot.item.GetComponent<DragWHandler>().myItem.statistics.attack.Max + "\n";
								ToADD1 = ToADD1 + Main.TSprite["range"] + "Range: 8\n";
							}
							else if (mySlot.item.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.Thrown)
							{
								ToADD1 = Main.TSprite["attack"] + "Damage: " + (int)mySlot.item.GetComponent<DragWHandler>().myItem.statistics.attack.Current + "-" + (int)mySlot.item.GetComponent<DragWHandler>().myItem.statistics.attack.Max + "\n";
								ToADD1 = ToADD1 + Main.TSprite["range"] + "Range: 4\n";
							}
							else
							{
								ToADD1 = Main.TSprite["attack"] + "Damage: " + (int)mySlot.item.GetComponent<DragWHandler>().myItem.statistics.attack.Current + "-" + (int)mySlot.item.GetComponent<DragWHandler>().myItem.statistics.attack.Max + "\n";
							}

							// GoCheckStats appends one line per positive extra statistic.
							ToADD1 = ToADD1 + GoCheckStats(mySlot.item.GetComponent<DragWHandler>().myItem);

							myInfo.text = ToADD1;

							// Shows the rarity-coloured title variant, and the particularity label
							// when the item is not cursed.
							CheckNameRarity(mySlot, ToADD0);

							// A cursed item shows the curse badge instead of the rarity badge and
							// level text.
							if (mySlot.item.GetComponent<DragWHandler>().myItem.isCursed)
							{
								myRarity[4].SetActive(true);
							}
							else
							{
								//Level
								ShowRarity(mySlot.item.GetComponent<DragWHandler>().myItem.myRarity);
								myRarity[6].SetActive(true);
								myRarity[6].GetComponent<TextMeshProUGUI>().text = "Lvl " + mySlot.item.GetComponent<DragWHandler>().myItem.Level;
							}

						}
						else
						{
							myNameItemTXT[0].SetActive(true);
							myTitle.text = mySlot.item.GetComponent<DragWHandler>().myItem.Name;
							myInfo.text = Main.InfoInventory[6];
							myRarity[5].SetActive(true);
						}
					}
					else if (mySlot.item.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Armor ||
						mySlot.item.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Jewel)
					{
						// Armor and jewels follow the weapon layout, but use the defense
						// enchantment (cast to int) in the title and show an armor value instead
						// of damage.
						CheckIconEquip(mySlot);

						if (mySlot.item.GetComponent<DragWHandler>().myItem.isIdentified)
						{
							if (mySlot.item.GetComponent<DragWHandler>().myItem.statistics.defense.Enchantment >= 0)
							{
								ToADD0 = "+";
							}

							ToADD0 = ToADD0 + (int)mySlot.item.GetComponent<DragWHandler>().myItem.statistics.defense.Enchantment + " ";
							ToADD0 = ToADD0 + mySlot.item.GetComponent<DragWHandler>().myItem.Name;
							ToADD1 = Main.TSprite["armor"] + "Armor: " + (int)mySlot.item.GetComponent<DragWHandler>().myItem.statistics.defense.Current + "\n";

							ToADD1 = ToADD1 + GoCheckStats(mySlot.item.GetComponent<DragWHandler>().myItem);

							myInfo.text = ToADD1;
							CheckNameRarity(mySlot, ToADD0);

							if (mySlot.item.GetComponent<DragWHandler>().myItem.isCursed)
							{
								myRarity[4].SetActive(true);
							}
							else
							{
								//Level
								ShowRarity(mySlot.item.GetComponent<DragWHandler>().myItem.myRarity);
								myRarity[6].SetActive(true);
								myRarity[6].GetComponent<TextMeshProUGUI>().text = "Lvl " + mySlot.item.GetComponent<DragWHandler>().myItem.Level;

							}
						}
						else
						{
							myNameItemTXT[0].SetActive(true);
							myTitle.text = mySlot.item.GetComponent<DragWHandler>().myItem.Name;
							myInfo.text = Main.InfoInventory[6];
							myRarity[5].SetActive(true);
						}
					}
					else if (mySlot.item.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Potion)
					{
						// A potion outside the consumable grid, such as one in the thrown slot, is
						// looked up in Main.potionBool without a ContainsKey test, so its name has
						// to be registered there.
						myNameItemTXT[0].SetActive(true);

						if (Main.potionBool[mySlot.item.GetComponent<DragWHandler>().myItem.Name])
						{
							ToADD0 = mySlot.item.GetComponent<DragWHandler>().myItem.Name;
							switch (mySlot.item.GetComponent<DragWHandler>().myItem.Name)
							{
								case "Health Potion":
									ToADD1 = Main.InfoPotions[0] + "\n";
									break;
								case "Mana Potion":
									ToADD1 = Main.InfoPotions[1] + "\n";
									break;
								case "Weakness Potion":
									ToADD1 = Main.InfoPotions[2] + "\n";
									break;
								case "Acid Potion":
									ToADD1 = Main.InfoPotions[3] + "\n";
									break;
								case "Poison Potion":
									ToADD1 = Main.InfoPotions[4] + "\n";
									break;
								case "Strength Potion":
									ToADD1 = Main.InfoPotions[5] + "\n";
									break;
								case "Water Potion":
									ToADD1 = Main.InfoPotions[6] + "\n";
									break;
								case "Cure Potion":
									ToADD1 = Main.InfoPotions[7] + "\n";
									break;
							}
						}
						else
						{
							myRarity[5].SetActive(true);

							if (Main.potionDico.ContainsKey(mySlot.item.GetComponent<DragWHandler>().myItem.Name))
							{
								ToADD0 = Main.potionDico[mySlot.item.GetComponent<DragWHandler>().myItem.Name] + " Potion";
							}

							ToADD1 = ToADD1 + Main.InfoPotions[8] + "\n";
						}
						// Every potion in this branch gets "Range: 4", known or not.
						ToADD1 = ToADD1 + Main.TSprite["range"] + "Range: 4\n";
						myInfo.text = ToADD1;
						myTitle.text = ToADD0;
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows the title variant for the item's rarity and writes the prepared title into it: Common
	/// uses index 1 through Legendary at index 4. Cursed items get no particularity label.
	/// </summary>
	void CheckNameRarity(InventorySlot mySlot, string toADD0)
	{
		switch (mySlot.item.GetComponent<DragWHandler>().myItem.myRarity)
		{
			case Item.Rarity.Common:
				myNameItemTXT[1].SetActive(true);
				myNameItemTXT[1].GetComponent<TextMeshProUGUI>().text = toADD0;
				break;
			case Item.Rarity.Rare:
				myNameItemTXT[2].SetActive(true);
				myNameItemTXT[2].GetComponent<TextMeshProUGUI>().text = toADD0;
				break;
			case Item.Rarity.Epic:
				myNameItemTXT[3].SetActive(true);
				myNameItemTXT[3].GetComponent<TextMeshProUGUI>().text = toADD0;
				break;
			case Item.Rarity.Legendary:
				myNameItemTXT[4].SetActive(true);
				myNameItemTXT[4].GetComponent<TextMeshProUGUI>().text = toADD0;
				break;
		}

		if (!mySlot.item.GetComponent<DragWHandler>().myItem.isCursed)
		{
			switch (mySlot.item.GetComponent<DragWHandler>().myItem.myParticularity)
			{
				case Item.Particularity.Basic:
					mySpreadTXT[0].SetActive(true);
					break;
				case Item.Particularity.Special:
					mySpreadTXT[1].SetActive(true);
					break;
				case Item.Particularity.Named:
					mySpreadTXT[2].SetActive(true);
					break;
			}
		}
	}

	/// <summary>
	/// Buy-panel twin of CheckNameRarity. Rarity lights both a badge and a title variant, and the
	/// particularity label is shown whether or not the item is cursed.
	/// </summary>
	void CheckNameRarityBuy(Item myItem, string toADD0)
	{
		switch (myItem.myRarity)
		{
			case Item.Rarity.Common:

				myRarityBuy[0].SetActive(true);
				myBuyTitle[0].SetActive(true);
				myBuyTitle[0].GetComponent<TextMeshProUGUI>().text = toADD0;
				break;
			case Item.Rarity.Rare:
				myRarityBuy[1].SetActive(true);
				myBuyTitle[1].SetActive(true);
				myBuyTitle[1].GetComponent<TextMeshProUGUI>().text = toADD0;
				break;
			case Item.Rarity.Epic:
				myRarityBuy[2].SetActive(true);
				myBuyTitle[2].SetActive(true);
				myBuyTitle[2].GetComponent<TextMeshProUGUI>().text = toADD0;
				break;
			case Item.Rarity.Legendary:
				myRarityBuy[3].SetActive(true);
				myBuyTitle[3].SetActive(true);
				myBuyTitle[3].GetComponent<TextMeshProUGUI>().text = toADD0;
				break;
		}

		switch (myItem.myParticularity)
		{
			case Item.Particularity.Basic:
				mySpreadBuy[0].SetActive(true);
				break;
			case Item.Particularity.Special:
				mySpreadBuy[1].SetActive(true);
				break;
			case Item.Particularity.Named:
				mySpreadBuy[2].SetActive(true);
				break;
		}
	}

	/// <summary>
	/// Opens the pedestal purchase panel for an item not yet owned. Setting GameState.Reading makes
	/// ApplyShortcut ignore shortcuts until BuyItemYes or BuyItemNo sets the state back to Crawler.
	/// </summary>
	public void ShowInfoBuy(Item myItem)
	{
		myBuyPanel.SetActive(true);
		Main.MyState = GameState.Reading;
		string ToADD0 = string.Empty;
		string ToADD1 = string.Empty;

		// Every rarity, title and particularity element is hidden first, so CheckNameRarityBuy at
		// the end shows only the ones for this item.
		myRarityBuy[0].SetActive(false);
		myRarityBuy[1].SetActive(false);
		myRarityBuy[2].SetActive(false);
		myRarityBuy[3].SetActive(false);

		myBuyTitle[0].SetActive(false);
		myBuyTitle[1].SetActive(false);
		myBuyTitle[2].SetActive(false);
		myBuyTitle[3].SetActive(false);

		mySpreadBuy[0].SetActive(false);
		mySpreadBuy[1].SetActive(false);
		mySpreadBuy[2].SetActive(false);

		myBuyDescrition.text = string.Empty;

		myBuyitemWeight.text = string.Empty;
		myBuyitemReqOK.text = string.Empty;
		myBuyitemReqBAD.text = string.Empty;
		myBuyitemLevel.text = string.Empty;

		string TestREQ = string.Empty;

		// Same "Min." rule as ShowInfo, but the colour is decided by TestReqOK against the hero's
		// current totals, because the item has no DragWHandler to carry a stored flag.
		switch (myItem.myStatLimited)
		{
			case Item.StatLimited.Strength:
				TestREQ = "Min. STR " + (myItem.Limitation - Main.ActiveHeroStats.SkillStrReduce);

				break;
			case Item.StatLimited.Dexterity:
				TestREQ = "Min. DEX " + (myItem.Limitation - Main.ActiveHeroStats.SkillDexReduce);

				break;
			case Item.StatLimited.Intelligence:
				TestREQ = "Min. INT " + (myItem.Limitation - Main.ActiveHeroStats.SkillIntReduce);

				break;
			case Item.StatLimited.Wisdom:
				TestREQ = "Min. WIS " + (myItem.Limitation - Main.ActiveHeroStats.SkillWisReduce);

				break;
			case Item.StatLimited.Nothing:
				TestREQ = "--";

				break;
			default:
				TestREQ = "--";

				break;
		}

		if (TestReqOK(myItem))
		{
			myBuyitemReqOK.text = TestREQ;
		}
		else
		{
			myBuyitemReqBAD.text = TestREQ;
		}

		myBuyitemWeight.text = myItem.Weight + " Kg";

		// The title starts from the attack enchantment for every item type: 0 gives "+0 Name".
		if (myItem.statistics.attack.Enchantment >= 0)
		{
			ToADD0 = "+";
		}

		ToADD0 = ToADD0 + myItem.statistics.attack.Enchantment + " ";
		ToADD0 = ToADD0 + myItem.Name;

		if (myItem.myType == Item.EquipmentType.Weapon)
		{
			// Range lines follow the ShowInfo rules: 8 for bow, slingshot, crossbow and scepter, 4
			// for thrown, none for melee.
			if (myItem.rangedType == Item.RangedType.Bow |
				myItem.rangedType == Item.RangedType.Slingshot |
				myItem.rangedType == Item.RangedType.Crossbow)
			{
				ToADD1 = Main.TSprite["attack"] + "Damage: " + (int)myItem.statistics.attack.Current + "-" + (int)myItem.statistics.attack.Max + "\n";
				ToADD1 = ToADD1 + Main.TSprite["range"] + "Range: 8\n";
			}
			else if (myItem.rangedType == Item.RangedType.Scepter)
			{
				ToADD1 = Main.TSprite["attack"] + "Damage: " + (int)myItem.statistics.attack.Current + "-" + (int)myItem.statistics.attack.Max + "\n";
				ToADD1 = ToADD1 + Main.TSprite["range"] + "Range: 8\n";
			}
			else if (myItem.equipmentSlot == Item.EquipmentSlot.Thrown)
			{
				ToADD1 = Main.TSprite["attack"] + "Damage: " + (int)myItem.statistics.attack.Current + "-" + (int)myItem.statistics.attack.Max + "\n";
				ToADD1 = ToADD1 + Main.TSprite["range"] + "Range: 4\n";
			}
			else
			{
				ToADD1 = Main.TSprite["attack"] + "Damage: " + (int)myItem.statistics.attack.Current + "-" + (int)myItem.statistics.attack.Max + "\n";
			}
		}
		else if (myItem.myType == Item.EquipmentType.Armor ||
				myItem.myType == Item.EquipmentType.Jewel)
		{
			// For armor and jewels, a non-negative defense enchantment restarts the title at "+"
			// before the defense value and name are appended. The damage line is replaced by an
			// armor line.
			if (myItem.statistics.defense.Enchantment >= 0)
			{
				ToADD0 = "+";
			}

			ToADD0 = ToADD0 + (int)myItem.statistics.defense.Enchantment + " ";
			ToADD0 = ToADD0 + myItem.Name;
			ToADD1 = Main.TSprite["armor"] + "Armor: " + (int)myItem.statistics.defense.Current + "\n";
		}

		// Extra stats are appended for every item type, including ones that get no damage or armor
		// line.
		ToADD1 = ToADD1 + GoCheckStats(myItem);

		myBuyDescrition.text = ToADD1;

		//Level
		myBuyitemLevel.text = "Lvl " + myItem.Level;
		CheckNameRarityBuy(myItem, ToADD0);
	}

	/// <summary>
	/// Shows the slot-type icon for an equippable item. Index mapping: 0 two-handed main hand, 1
	/// ring, 2 head, 3 necklace, 4 one-handed main hand, 5 torso, 6 off hand, 7 cloak, 8 boots, 9
	/// gauntlet, 10 ranged, 11 thrown. Other slot values leave the previous sprite on the shown
	/// icon.
	/// </summary>
	void CheckIconEquip(InventorySlot mySlot)
	{
		IconSpriteEquip.SetActive(true);

		switch (mySlot.item.GetComponent<DragWHandler>().myItem.equipmentSlot)
		{
			case Item.EquipmentSlot.Head:
				IconSpriteEquip.GetComponent<Image>().sprite = mySpriteEquip[2];
				break;
			case Item.EquipmentSlot.Torso:
				IconSpriteEquip.GetComponent<Image>().sprite = mySpriteEquip[5];
				break;
			case Item.EquipmentSlot.Boots:
				IconSpriteEquip.GetComponent<Image>().sprite = mySpriteEquip[8];
				break;
			case Item.EquipmentSlot.MainHand:
				if (mySlot.item.GetComponent<DragWHandler>().myItem.is2Handed)
				{
					IconSpriteEquip.GetComponent<Image>().sprite = mySpriteEquip[0];
				}
				else
				{
					IconSpriteEquip.GetComponent<Image>().sprite = mySpriteEquip[4];
				}
				break;
			case Item.EquipmentSlot.Offhand:
				IconSpriteEquip.GetComponent<Image>().sprite = mySpriteEquip[6];
				break;
			case Item.EquipmentSlot.Ring:
				IconSpriteEquip.GetComponent<Image>().sprite = mySpriteEquip[1];
				break;
			case Item.EquipmentSlot.Necklace:
				IconSpriteEquip.GetComponent<Image>().sprite = mySpriteEquip[3];
				break;
			case Item.EquipmentSlot.Cloak:
				IconSpriteEquip.GetComponent<Image>().sprite = mySpriteEquip[7];
				break;
			case Item.EquipmentSlot.Gauntlet:
				IconSpriteEquip.GetComponent<Image>().sprite = mySpriteEquip[9];
				break;
			case Item.EquipmentSlot.Ranged:
				IconSpriteEquip.GetComponent<Image>().sprite = mySpriteEquip[10];
				break;
			case Item.EquipmentSlot.Thrown:
				IconSpriteEquip.GetComponent<Image>().sprite = mySpriteEquip[11];
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Converts a UI object's world position into a local point of this panel's RectTransform,
	/// treating that position as a screen point and using the parent canvas's camera. With a
	/// screen-space overlay canvas the camera is null and UI world positions are already in screen
	/// pixels.
	/// </summary>
	Vector2 GetCurrentRectPos(GameObject thisRect)
	{
		Vector2 pos;

		RectTransformUtility.ScreenPointToLocalPointInRectangle(this.rectTransform, thisRect.transform.position, GetComponentInParent<Canvas>().worldCamera, out pos);

		return pos;
	}

	/// <summary>
	/// Returns null if this object's transform is not a RectTransform.
	/// </summary>
	RectTransform rectTransform
	{
		get
		{
			return this.transform as RectTransform;
		}
	}

	/// <summary>
	/// Shows the details and casting diagram of rune numi (1-based) for the hero's class. The text
	/// lists class, school level, mana cost, duration and power scaled by level, range and effect.
	/// The diagram lights each node in the cast string and stretches a line from each node to the
	/// next.
	/// </summary>
	public void ShowInfoRune(int numi)
	{
		string ToADD0 = string.Empty;
		string ToADD1 = string.Empty;
		string ToADD2 = string.Empty;

		RuneDescTXT.text = string.Empty;
		RuneTitleTXT.text = string.Empty;

		string[] RuneName;
		string[] RuneString;
		int NumiDico;
		int level;
		int TestedNum = 0;
		int OldTestedNum = 0;

		// Hides all eight connector lines and every node, so nothing from a previously shown rune
		// remains.
		for (int i = 0; i < 8; i++)
		{
			MyLines[i].SetActive(false);
		}

		for (int i = 0; i < RunesSequence.Length; i++)
		{
			RunesSequence[i].SetActive(false);
		}

		// Runes 1 to 4 use the first school level and 5 to 8 the second; 9 to 12 use the third,
		// and 13 and above the fourth.
		if (numi <= 4)
		{
			NumiDico = 1;
			level = (int)Main.ActiveHeroStats.Rune1;
		}
		else if (numi <= 8)
		{
			NumiDico = 2;
			level = (int)Main.ActiveHeroStats.Rune2;
		}
		else if (numi <= 12)
		{
			NumiDico = 3;
			level = (int)Main.ActiveHeroStats.Rune3;
		}
		else
		{
			NumiDico = 4;
			level = (int)Main.ActiveHeroStats.Rune4;

		}

		// The five class branches share one layout and differ only in which GameData rune list and
		// Main.ExplainRunes array they read.
		switch (Main.ActiveHeroStats.HeroClass)
		{
			case typeClass.Warrior:
				// Underscores in the rune's enum name become spaces for the title, and the
				// trailing space is trimmed on this branch.
				RuneName = GameData.Instance.WarriorRunes[numi - 1].Name.ToString().Split('_');

				for (int i = 0; i <= RuneName.Length - 1; i++)
				{
					ToADD0 += RuneName[i] + " ";
				}

				ToADD0 = ToADD0.Substring(0, ToADD0.Length - 1);
				RuneTitleTXT.text = ToADD0;

				// levelrune repeats the school level chosen above; this branch uses it where the
				// others use level.
				int levelrune = 0;



				ToADD1 += "Class: " + GameData.Instance.WarriorRunes[numi - 1].ClassRune + "\n";

				switch (NumiDico)
				{
					case 1:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune1 + " " + Main.ActiveHeroStats.Rune1 + "\n";
						levelrune = (int)Main.ActiveHeroStats.Rune1;
						break;
					case 2:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune2 + " " + Main.ActiveHeroStats.Rune2 + "\n";
						levelrune = (int)Main.ActiveHeroStats.Rune2;
						break;
					case 3:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune3 + " " + Main.ActiveHeroStats.Rune3 + "\n";
						levelrune = (int)Main.ActiveHeroStats.Rune3;
						break;
					case 4:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune4 + " " + Main.ActiveHeroStats.Rune4 + "\n";
						levelrune = (int)Main.ActiveHeroStats.Rune4;
						break;
				}

				ToADD1 += Main.TSprite["mana"] + "Mana Cost: " + (GameData.Instance.WarriorRunes[numi - 1].ManaCost) + "\n";

				// Duration and power are shown only when their base is positive, as base + level ×
				// multiplier. Base duration 3, multDuration 1 and level 2 show 5.
				if (GameData.Instance.WarriorRunes[numi - 1].Duration > 0)
				{
					ToADD1 += Main.TSprite["duration"] + "Duration: " + (GameData.Instance.WarriorRunes[numi - 1].Duration +
						(levelrune * GameData.Instance.WarriorRunes[numi - 1].multDuration)) + "\n";
				}

				ToADD1 += Main.TSprite["range"] + "Range: " + GameData.Instance.WarriorRunes[numi - 1].myRange + "\n";

				if (GameData.Instance.WarriorRunes[numi - 1].Power > 0)
				{
					ToADD1 += Main.TSprite["attack"] + "Power: " + (GameData.Instance.WarriorRunes[numi - 1].Power +
						(levelrune * GameData.Instance.WarriorRunes[numi - 1].multPower)) + "\n";
				}

				ToADD1 += Main.TSprite["effect"] + "Effect: " + Main.ExplainRunesWarrior[numi - 1] + "\n";

				RuneDescTXT.text = ToADD1;

				// Cast strings are digit runs separated by '-' and ending with '-'. Splitting
				// "1-3-5-" gives "1", "3", "5" and a final empty piece, which the Length-2 bound
				// skips.
				RuneString = GameData.Instance.WarriorRunes[numi - 1].CastString.ToString().Split('-');

				for (int i = 0; i <= RuneString.Length - 2; i++)
				{
					// Each digit is mapped to its letter through RuneConvert and also parsed as a
					// 1-based node index. In "1-3-5-", nodes 1, 3 and 5 light up and CastString
					// reads "A L O ".
					ToADD2 = ToADD2 + RuneConvert[RuneString[i]] + " ";
					TestedNum = int.Parse(RuneString[i]);
					RunesSequence[TestedNum - 1].SetActive(true);

					// From the second digit on, a line is drawn from the previous node to the
					// current one and stored at the previous node's index. For "1-3-5-",
					// MyLines[0] joins nodes 1 and 3 and MyLines[2] joins nodes 3 and 5. A node
					// that starts two segments keeps only the last one.
					if (i > 0)
					{
						MyLines[OldTestedNum - 1].SetActive(true);

						Vector3 difference = (Vector3)(GetCurrentRectPos(MyLines[TestedNum - 1]) -
								GetCurrentRectPos(MyLines[OldTestedNum - 1]));

						// Line length is the distance between the nodes and the angle comes from
						// Atan2 in degrees. Because of the left-centre pivot set in Start, the
						// line starts at its node and points at the next.
						MyRecTransforms[OldTestedNum - 1].sizeDelta = new Vector2(difference.magnitude, lineWidth);
						float angle = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
						MyRecTransforms[OldTestedNum - 1].rotation = Quaternion.Euler(0f, 0f, angle);
					}

					OldTestedNum = TestedNum;
				}

				CastString.text = ToADD2;
				break;
			case typeClass.Archer:
				// Same layout as the Warrior branch, reading ArcherRunes and ExplainRunesArcher.
				// Duration and power scale with level, the title keeps its trailing space, and no
				// separate levelrune is used.
				RuneName = GameData.Instance.ArcherRunes[numi - 1].Name.ToString().Split('_');

				for (int i = 0; i <= RuneName.Length - 1; i++)
				{
					ToADD0 += RuneName[i] + " ";
				}

				RuneTitleTXT.text = ToADD0;

				ToADD1 += "Class: " + GameData.Instance.ArcherRunes[numi - 1].ClassRune + "\n";

				switch (NumiDico)
				{
					case 1:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune1 + " " + Main.ActiveHeroStats.Rune1 + "\n";
						break;
					case 2:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune2 + " " + Main.ActiveHeroStats.Rune2 + "\n";
						break;
					case 3:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune3 + " " + Main.ActiveHeroStats.Rune3 + "\n";
						break;
					case 4:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune4 + " " + Main.ActiveHeroStats.Rune4 + "\n";
						break;
				}

				ToADD1 += Main.TSprite["mana"] + "Mana Cost: " + (GameData.Instance.ArcherRunes[numi - 1].ManaCost) + "\n";

				if (GameData.Instance.ArcherRunes[numi - 1].Duration > 0)
				{
					ToADD1 += Main.TSprite["duration"] + "Duration: " + (GameData.Instance.ArcherRunes[numi - 1].Duration +
						(level * GameData.Instance.ArcherRunes[numi - 1].multDuration)) + "\n";
				}

				ToADD1 += Main.TSprite["range"] + "Range: " + GameData.Instance.ArcherRunes[numi - 1].myRange + "\n";

				if (GameData.Instance.ArcherRunes[numi - 1].Power > 0)
				{
					ToADD1 += Main.TSprite["attack"] + "Power: " + (GameData.Instance.ArcherRunes[numi - 1].Power +
						(level * GameData.Instance.ArcherRunes[numi - 1].multPower)) + "\n";
				}

				ToADD1 += Main.TSprite["effect"] + "Effect: " + Main.ExplainRunesArcher[numi - 1] + "\n";

				RuneDescTXT.text = ToADD1;



				RuneString = GameData.Instance.ArcherRunes[numi - 1].CastString.ToString().Split('-');

				for (int i = 0; i <= RuneString.Length - 2; i++)
				{
					ToADD2 = ToADD2 + RuneConvert[RuneString[i]] + " ";
					TestedNum = int.Parse(RuneString[i]);
					RunesSequence[TestedNum - 1].SetActive(true);

					if (i > 0)
					{
						MyLines[OldTestedNum - 1].SetActive(true);

						Vector3 difference = (Vector3)(GetCurrentRectPos(MyLines[TestedNum - 1]) -
								GetCurrentRectPos(MyLines[OldTestedNum - 1]));

						MyRecTransforms[OldTestedNum - 1].sizeDelta = new Vector2(difference.magnitude, lineWidth);
						float angle = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
						MyRecTransforms[OldTestedNum - 1].rotation = Quaternion.Euler(0f, 0f, angle);
					}

					OldTestedNum = TestedNum;
				}

				CastString.text = ToADD2;



				break;
			case typeClass.Priest:
				// Priest runes, following the Archer branch with PriestRunes and
				// ExplainRunesPriest.
				RuneName = GameData.Instance.PriestRunes[numi - 1].Name.ToString().Split('_');

				for (int i = 0; i <= RuneName.Length - 1; i++)
				{
					ToADD0 += RuneName[i] + " ";
				}

				RuneTitleTXT.text = ToADD0;



				ToADD1 += "Class: " + GameData.Instance.PriestRunes[numi - 1].ClassRune + "\n";

				switch (NumiDico)
				{
					case 1:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune1 + " " + Main.ActiveHeroStats.Rune1 + "\n";
						break;
					case 2:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune2 + " " + Main.ActiveHeroStats.Rune2 + "\n";
						break;
					case 3:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune3 + " " + Main.ActiveHeroStats.Rune3 + "\n";
						break;
					case 4:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune4 + " " + Main.ActiveHeroStats.Rune4 + "\n";
						break;
				}

				ToADD1 += Main.TSprite["mana"] + "Mana Cost: " + (GameData.Instance.PriestRunes[numi - 1].ManaCost) + "\n";

				if (GameData.Instance.PriestRunes[numi - 1].Duration > 0)
				{
					ToADD1 += Main.TSprite["duration"] + "Duration: " + (GameData.Instance.PriestRunes[numi - 1].Duration +
						(level * GameData.Instance.PriestRunes[numi - 1].multDuration)) + "\n";
				}

				ToADD1 += Main.TSprite["range"] + "Range: " + GameData.Instance.PriestRunes[numi - 1].myRange + "\n";

				if (GameData.Instance.PriestRunes[numi - 1].Power > 0)
				{
					ToADD1 += Main.TSprite["attack"] + "Power: " + (GameData.Instance.PriestRunes[numi - 1].Power +
						(level * GameData.Instance.PriestRunes[numi - 1].multPower)) + "\n";
				}

				ToADD1 += Main.TSprite["effect"] + "Effect: " + Main.ExplainRunesPriest[numi - 1] + "\n";

				RuneDescTXT.text = ToADD1;



				RuneString = GameData.Instance.PriestRunes[numi - 1].CastString.ToString().Split('-');

				for (int i = 0; i <= RuneString.Length - 2; i++)
				{
					ToADD2 = ToADD2 + RuneConvert[RuneString[i]] + " ";
					TestedNum = int.Parse(RuneString[i]);
					RunesSequence[TestedNum - 1].SetActive(true);

					if (i > 0)
					{
						MyLines[OldTestedNum - 1].SetActive(true);

						Vector3 difference = (Vector3)(GetCurrentRectPos(MyLines[TestedNum - 1]) -
								GetCurrentRectPos(MyLines[OldTestedNum - 1]));

						MyRecTransforms[OldTestedNum - 1].sizeDelta = new Vector2(difference.magnitude, lineWidth);
						float angle = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
						MyRecTransforms[OldTestedNum - 1].rotation = Quaternion.Euler(0f, 0f, angle);
					}

					OldTestedNum = TestedNum;
				}

				CastString.text = ToADD2;
				break;
			case typeClass.Mage:
				// Mage runes, following the Archer branch with MageRunes and ExplainRunesMage.
				RuneName = GameData.Instance.MageRunes[numi - 1].Name.ToString().Split('_');

				for (int i = 0; i <= RuneName.Length - 1; i++)
				{
					ToADD0 += RuneName[i] + " ";
				}

				RuneTitleTXT.text = ToADD0;



				ToADD1 += "Class: " + GameData.Instance.MageRunes[numi - 1].ClassRune + "\n";

				switch (NumiDico)
				{
					case 1:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune1 + " " + Main.ActiveHeroStats.Rune1 + "\n";
						break;
					case 2:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune2 + " " + Main.ActiveHeroStats.Rune2 + "\n";
						break;
					case 3:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune3 + " " + Main.ActiveHeroStats.Rune3 + "\n";
						break;
					case 4:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune4 + " " + Main.ActiveHeroStats.Rune4 + "\n";
						break;
				}

				ToADD1 += Main.TSprite["mana"] + "Mana Cost: " + (GameData.Instance.MageRunes[numi - 1].ManaCost) + "\n";

				if (GameData.Instance.MageRunes[numi - 1].Duration > 0)
				{
					ToADD1 += Main.TSprite["duration"] + "Duration: " + (GameData.Instance.MageRunes[numi - 1].Duration +
						(level * GameData.Instance.MageRunes[numi - 1].multDuration)) + "\n";
				}

				ToADD1 += Main.TSprite["range"] + "Range: " + GameData.Instance.MageRunes[numi - 1].myRange + "\n";

				if (GameData.Instance.MageRunes[numi - 1].Power > 0)
				{
					ToADD1 += Main.TSprite["attack"] + "Power: " + (GameData.Instance.MageRunes[numi - 1].Power +
						(level * GameData.Instance.MageRunes[numi - 1].multPower)) + "\n";
				}

				ToADD1 += Main.TSprite["effect"] + "Effect: " + Main.ExplainRunesMage[numi - 1] + "\n";

				RuneDescTXT.text = ToADD1;



				RuneString = GameData.Instance.MageRunes[numi - 1].CastString.ToString().Split('-');

				for (int i = 0; i <= RuneString.Length - 2; i++)
				{
					ToADD2 = ToADD2 + RuneConvert[RuneString[i]] + " ";
					TestedNum = int.Parse(RuneString[i]);
					RunesSequence[TestedNum - 1].SetActive(true);

					if (i > 0)
					{
						MyLines[OldTestedNum - 1].SetActive(true);

						Vector3 difference = (Vector3)(GetCurrentRectPos(MyLines[TestedNum - 1]) -
								GetCurrentRectPos(MyLines[OldTestedNum - 1]));

						MyRecTransforms[OldTestedNum - 1].sizeDelta = new Vector2(difference.magnitude, lineWidth);
						float angle = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
						MyRecTransforms[OldTestedNum - 1].rotation = Quaternion.Euler(0f, 0f, angle);
					}

					OldTestedNum = TestedNum;
				}

				CastString.text = ToADD2;
				break;
			case typeClass.Thief:
				// Thief runes, following the Archer branch with ThiefRunes and ExplainRunesThief.
				RuneName = GameData.Instance.ThiefRunes[numi - 1].Name.ToString().Split('_');

				for (int i = 0; i <= RuneName.Length - 1; i++)
				{
					ToADD0 += RuneName[i] + " ";
				}

				RuneTitleTXT.text = ToADD0;

				ToADD1 += "Class: " + GameData.Instance.ThiefRunes[numi - 1].ClassRune + "\n";

				switch (NumiDico)
				{
					case 1:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune1 + " " + Main.ActiveHeroStats.Rune1 + "\n";
						break;
					case 2:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune2 + " " + Main.ActiveHeroStats.Rune2 + "\n";
						break;
					case 3:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune3 + " " + Main.ActiveHeroStats.Rune3 + "\n";
						break;
					case 4:
						ToADD1 += "Level: " + (int)Main.ActiveHeroStats.Rune4 + " " + Main.ActiveHeroStats.Rune4 + "\n";
						break;
				}

				ToADD1 += Main.TSprite["mana"] + "Mana Cost: " + (GameData.Instance.ThiefRunes[numi - 1].ManaCost) + "\n";

				if (GameData.Instance.ThiefRunes[numi - 1].Duration > 0)
				{
					ToADD1 += Main.TSprite["duration"] + "Duration: " + (GameData.Instance.ThiefRunes[numi - 1].Duration +
						(level * GameData.Instance.ThiefRunes[numi - 1].multDuration)) + "\n";
				}

				ToADD1 += Main.TSprite["range"] + "Range: " + GameData.Instance.ThiefRunes[numi - 1].myRange + "\n";

				if (GameData.Instance.ThiefRunes[numi - 1].Power > 0)
				{
					ToADD1 += Main.TSprite["attack"] + "Power: " + (GameData.Instance.ThiefRunes[numi - 1].Power +
						(level * GameData.Instance.ThiefRunes[numi - 1].multPower)) + "\n";
				}

				ToADD1 += Main.TSprite["effect"] + "Effect: " + Main.ExplainRunesThief[numi - 1] + "\n";

				RuneDescTXT.text = ToADD1;

				RuneString = GameData.Instance.ThiefRunes[numi - 1].CastString.ToString().Split('-');

				for (int i = 0; i <= RuneString.Length - 2; i++)
				{
					ToADD2 = ToADD2 + RuneConvert[RuneString[i]] + " ";
					TestedNum = int.Parse(RuneString[i]);
					RunesSequence[TestedNum - 1].SetActive(true);

					if (i > 0)
					{
						MyLines[OldTestedNum - 1].SetActive(true);

						Vector3 difference = (Vector3)(GetCurrentRectPos(MyLines[TestedNum - 1]) -
								GetCurrentRectPos(MyLines[OldTestedNum - 1]));

						MyRecTransforms[OldTestedNum - 1].sizeDelta = new Vector2(difference.magnitude, lineWidth);
						float angle = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
						MyRecTransforms[OldTestedNum - 1].rotation = Quaternion.Euler(0f, 0f, angle);
					}

					OldTestedNum = TestedNum;
				}

				CastString.text = ToADD2;
				break;
		}
	}

	/// <summary>
	/// Casting is delegated to ELVAVEL_UI with the rune number.
	/// </summary>
	public void CastRune(int numi)
	{
		ELVAVEL_UI.instance.InventoryCast(numi);
	}

	/// <summary>
	/// Lights the tooltip badge for a rarity: Common 0, Rare 1, Epic 2, Legendary 3. Other values
	/// light nothing.
	/// </summary>
	private void ShowRarity(Item.Rarity ItemRarity)
	{
		switch (ItemRarity)
		{
			case Item.Rarity.Common:
				myRarity[0].SetActive(true);
				break;
			case Item.Rarity.Rare:
				myRarity[1].SetActive(true);
				break;
			case Item.Rarity.Epic:
				myRarity[2].SetActive(true);
				break;
			case Item.Rarity.Legendary:
				myRarity[3].SetActive(true);
				break;
		}
	}

	/// <summary>
	/// Builds one line per extra statistic whose Current value is positive, in a fixed order from
	/// health down to fire resistance. Zero and negative values are skipped, so an item with only
	/// health 5 and fire resistance 10 yields two lines, and an item with none yields an empty
	/// string. Percentage stats end in "%".
	/// </summary>
	public string GoCheckStats(Item myItem)
	{
		string ToADD1 = string.Empty;

		if (myItem.statistics.health.Current > 0)
		{
			ToADD1 += Main.TSprite["life"] + "Health +" + myItem.statistics.health.Current + "\n";
		}

		if (myItem.statistics.mana.Current > 0)
		{
			ToADD1 += Main.TSprite["mana"] + "Mana +" + myItem.statistics.mana.Current + "\n";
		}

		if (myItem.statistics.evasionChance.Current > 0)
		{
			ToADD1 += Main.TSprite["evade"] + "Evasion +" + myItem.statistics.evasionChance.Current + "%\n";
		}

		if (myItem.statistics.criticalChance.Current > 0)
		{
			ToADD1 += Main.TSprite["critical"] + "Critical +" + myItem.statistics.criticalChance.Current + "%\n";
		}

		if (myItem.statistics.criticalDamage.Current > 0)
		{
			ToADD1 += Main.TSprite["attack"] + "Crit. Damage +" + myItem.statistics.criticalDamage.Current + "%\n";
		}

		if (myItem.statistics.movementSpeed.Current > 0)
		{
			ToADD1 += Main.TSprite["speed"] + "Mvt. Speed +" + myItem.statistics.movementSpeed.Current + "\n";
		}

		if (myItem.statistics.poisonChance.Current > 0)
		{
			ToADD1 += Main.TSprite["poison"] + "Poison +" + myItem.statistics.poisonChance.Current + "%\n";
		}

		if (myItem.statistics.poisonDamage.Current > 0)
		{
			ToADD1 += Main.TSprite["blob"] + "Poison Dam. +" + myItem.statistics.poisonDamage.Current + "\n";
		}

		if (myItem.statistics.curseChance.Current > 0)
		{
			ToADD1 += Main.TSprite["curse"] + "Curse +" + myItem.statistics.curseChance.Current + "%\n";
		}

		if (myItem.statistics.cursePower.Current > 0)
		{
			ToADD1 += Main.TSprite["purcent"] + "Curse Power +" + myItem.statistics.cursePower.Current + "\n";
		}

		if (myItem.statistics.magicChance.Current > 0)
		{
			ToADD1 += Main.TSprite["magic"] + "Magic Proc +" + myItem.statistics.magicChance.Current + "%\n";
		}

		// Magic damage is shown as a Current-Max range, prefixed by the sprite of the item's
		// attack element. An element missing from the switch gets no sprite.
		if (myItem.statistics.magicDamage.Current > 0)
		{
			switch (myItem.AttackElement)
			{
				case attackElement.Basic:
					ToADD1 += Main.TSprite["magical"];
					break;
				case attackElement.Chaos:
					ToADD1 += Main.TSprite["chaos"];
					break;
				case attackElement.Death:
					ToADD1 += Main.TSprite["curse"];
					break;
				case attackElement.Divine:
					ToADD1 += Main.TSprite["divine"];
					break;
				case attackElement.Earth:
					ToADD1 += Main.TSprite["earth"];
					break;
				case attackElement.Electricity:
					ToADD1 += Main.TSprite["electricity"];
					break;
				case attackElement.Fire:
					ToADD1 += Main.TSprite["fire"];
					break;
				case attackElement.Magic:
					ToADD1 += Main.TSprite["magic"];
					break;
				case attackElement.Nature:
					ToADD1 += Main.TSprite["nature"];
					break;
				case attackElement.Poison:
					ToADD1 += Main.TSprite["poison"];
					break;
				case attackElement.Void:
					ToADD1 += Main.TSprite["void"];
					break;
				case attackElement.Water:
					ToADD1 += Main.TSprite["water"];
					break;
				case attackElement.Wind:
					ToADD1 += Main.TSprite["wind"];
					break;
			}

			ToADD1 += "Magic Dam. " + myItem.statistics.magicDamage.Current + "-" + myItem.statistics.magicDamage.Max + "\n";
		}


		if (myItem.statistics.drainDamage.Current > 0)
		{
			ToADD1 += Main.TSprite["life"] + "Drain Dam. +" + myItem.statistics.drainDamage.Current + "\n";
		}

		if (myItem.statistics.bleedChance.Current > 0)
		{
			ToADD1 += Main.TSprite["bleed"] + "Bleeding. +" + myItem.statistics.bleedChance.Current + "%\n";
		}

		if (myItem.statistics.bleedDamage.Current > 0)
		{
			ToADD1 += Main.TSprite["bleed"] + "Bleed Dam. +" + myItem.statistics.bleedDamage.Current + "\n";
		}

		if (myItem.statistics.Strength.Current > 0)
		{
			ToADD1 += Main.TSprite["strength"] + "Strength +" + myItem.statistics.Strength.Current + "\n";
		}

		if (myItem.statistics.Dexterity.Current > 0)
		{
			ToADD1 += Main.TSprite["dexterity"] + "Dexterity +" + myItem.statistics.Dexterity.Current + "\n";
		}

		if (myItem.statistics.Constitution.Current > 0)
		{
			ToADD1 += Main.TSprite["constitution"] + "Constitution +" + myItem.statistics.Constitution.Current + "\n";
		}

		if (myItem.statistics.Intelligence.Current > 0)
		{
			ToADD1 += Main.TSprite["intelligence"] + "Intelligence +" + myItem.statistics.Intelligence.Current + "\n";
		}

		if (myItem.statistics.Wisdom.Current > 0)
		{
			ToADD1 += Main.TSprite["wisdom"] + "Wisdom +" + myItem.statistics.Wisdom.Current + "\n";
		}

		if (myItem.statistics.CurseResistance.Current > 0)
		{
			ToADD1 += Main.TSprite["curse"] + "Curse Resist +" + myItem.statistics.CurseResistance.Current + "%\n";
		}

		if (myItem.statistics.PoisonResistance.Current > 0)
		{
			ToADD1 += Main.TSprite["poison"] + "Poison Resist +" + myItem.statistics.PoisonResistance.Current + "%\n";
		}

		if (myItem.statistics.MagicResistance.Current > 0)
		{
			ToADD1 += Main.TSprite["magic"] + "Magic Resist +" + myItem.statistics.MagicResistance.Current + "%\n";
		}

		if (myItem.statistics.FireResistance.Current > 0)
		{
			ToADD1 += Main.TSprite["fire"] + "Fire Resist +" + myItem.statistics.FireResistance.Current + "%\n";
		}

		return ToADD1;
    }

	/// <summary>
	/// Finds ammo for a ranged weapon and links it through myAmmoItem, which SyncItems later reads
	/// for the HUD counter. Scepters skip the search and show their own charges. Ammo in the thrown
	/// slot is preferred; otherwise the first matching stack in the bag is used. When nothing
	/// matches, the counter reads "0" and any previous myAmmoItem link is left unchanged.
	/// </summary>
	public void CalcRangedAmmo(Item myItem)
	{
		if (myItem.rangedType == Item.RangedType.Scepter)
		{
			RangedUITXT.text = string.Empty + Ranged.item.GetComponent<DragWHandler>().myItem.usageCount;
			// This scepter path reads the Ranged slot's item rather than the argument, so it
			// expects the scepter to be the one equipped.
			Ranged.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + Ranged.item.GetComponent<DragWHandler>().myItem.usageCount;

			return;
		}

		Item.AmmoType TestedAmmoType;
		bool MyBool = false;

		// Crossbows use bolts and slingshots use stones. Bows and any other type fall back to
		// arrows.
		if (myItem.rangedType == Item.RangedType.Crossbow)
		{
			TestedAmmoType = Item.AmmoType.Bolt;
		}
		else if (myItem.rangedType == Item.RangedType.Slingshot)
		{
			TestedAmmoType = Item.AmmoType.Stone;
		}
		else
		{
			TestedAmmoType = Item.AmmoType.Arrow;
		}

		// Default counter, overwritten below when ammo is found.
		RangedUITXT.text = "0";

		if (Thrown.item != null && Thrown.item.GetComponent<DragWHandler>().myItem.ammoType == TestedAmmoType)
		{
			myItem.myAmmoItem = Thrown.item.GetComponent<DragWHandler>().myItem;
			RangedUITXT.text = string.Empty + Thrown.item.GetComponent<DragWHandler>().myItem.usageCount;
			Thrown.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + Thrown.item.GetComponent<DragWHandler>().myItem.usageCount;
			ThrownUIXT.text = string.Empty + Thrown.item.GetComponent<DragWHandler>().myItem.usageCount;

			// The PoisonArrows colour rule is applied to both counters, so they always agree.
			if (myItem.myAmmoItem.Name == "PoisonArrows")
			{
				ThrownUIXT.color = Color.green;
				RangedUITXT.color = Color.green;
			}
			else
			{
				ThrownUIXT.color = Color.white;
				RangedUITXT.color = Color.white;
			}

			MyBool = true;
		}

		if (!MyBool)
		{
			for (int i = 0; i < BaseInventory.Length; i++)
			{
				if (BaseInventory[i].item != null && BaseInventory[i].item.GetComponent<DragWHandler>().myItem.ammoType == TestedAmmoType
					&& !(BaseInventory[i].item.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.Ranged))
				{
					myItem.myAmmoItem = BaseInventory[i].item.GetComponent<DragWHandler>().myItem;
					RangedUITXT.text = string.Empty + BaseInventory[i].item.GetComponent<DragWHandler>().myItem.usageCount;

					if (BaseInventory[i].item.GetComponentInChildren<TextMeshProUGUI>() != null)
					{
						BaseInventory[i].item.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + BaseInventory[i].item.GetComponent<DragWHandler>().myItem.usageCount;
					}

					if (myItem.myAmmoItem.Name == "PoisonArrows")
					{
						RangedUITXT.color = Color.green;
					}
					else
					{
						RangedUITXT.color = Color.white;
					}

					break;
				}
			}
		}
	}

	/// <summary>
	/// Rewrites the thrown slot's counters from its item's usageCount. The HUD counter reads "0"
	/// when the slot is empty.
	/// </summary>
	public void CalcRangedThrown()
	{
		ThrownUIXT.text = "0";

		if (Thrown.item != null)
		{
			Thrown.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + Thrown.item.GetComponent<DragWHandler>().myItem.usageCount;
			ThrownUIXT.text = string.Empty + Thrown.item.GetComponent<DragWHandler>().myItem.usageCount;

			if (Thrown.item.GetComponent<DragWHandler>().myItem.Name == "PoisonArrows")
			{
				ThrownUIXT.color = Color.green;
			}
			else
			{
				ThrownUIXT.color = Color.white;
			}
		}
	}

	/// <summary>
	/// Removes exhausted ammo of the kind a weapon uses. Stones count as ammo for slingshots and
	/// arrows for everything else. Bag stacks are removed only if they are thrown-slot items with
	/// usageCount at or below zero, and the thrown slot is cleared when its item matches and is
	/// exhausted. Ammo is then relinked 0.1 s later.
	/// </summary>
	public void CheckExpiredAmmo(Item myItem)
	{
		if (myItem != null)
		{
			Item.AmmoType BadAmmo = Item.AmmoType.Arrow;

			if (myItem.rangedType == Item.RangedType.Slingshot)
			{
				BadAmmo = Item.AmmoType.Stone;
			}

			for (int i = 0; i < BaseInventory.Length; i++)
			{
				if (BaseInventory[i].item != null && BaseInventory[i].item.GetComponent<DragWHandler>().myItem.ammoType == BadAmmo
				&& BaseInventory[i].item.GetComponent<DragWHandler>().myItem.usageCount <= 0 &&
				BaseInventory[i].item.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.Thrown)
				{
					Destroy(BaseInventory[i].item);
					RangedUITXT.text = string.Empty + "0";

					if (Ranged.GetComponentInChildren<TextMeshProUGUI>() != null)
					{
						Ranged.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty;
					}
				}
			}

			if (Thrown.item != null && Thrown.item.GetComponent<DragWHandler>().myItem.ammoType == BadAmmo
				&& Thrown.item.GetComponent<DragWHandler>().myItem.usageCount <= 0)
			{
				Destroy(Thrown.item);
				ThrownUIXT.text = string.Empty;
				Thrown.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty;
				ThrownUI.sprite = GameData.Instance.inventoryBack[11];
				ThrownItem.sprite = GameData.Instance.nullSprite;
				Thrown.myImage.sprite = GameData.Instance.inventoryBack[11];
			}
			// The delay pushes the search to a later frame, after Destroy has removed the icons,
			// so CalcRangedAmmo does not link an exhausted stack.
			Invoke("CheckNewAmmo", 0.1f);
        }
	}

	/// <summary>
	/// Relinks ammo for whatever ranged weapon is equipped. It does nothing when the ranged slot is
	/// empty.
	/// </summary>
	void CheckNewAmmo()
	{
		if (Ranged.item != null)
		{
			CalcRangedAmmo(Ranged.item.GetComponent<DragWHandler>().myItem);
		}
	}

    /// <summary>
    /// Clears the thrown slot once its item's usageCount reaches zero or below, whatever the item
    /// is, and resets the slot and HUD sprites.
    /// </summary>
    public void CheckExpiredThrown()
    {
        if (Thrown.item != null && Thrown.item.GetComponent<DragWHandler>().myItem.usageCount <= 0)
        {
            Destroy(Thrown.item);
            ThrownUIXT.text = string.Empty;
            ThrownUI.sprite = GameData.Instance.inventoryBack[11];
            Thrown.myImage.sprite = GameData.Instance.inventoryBack[11];
            ThrownItem.sprite = GameData.Instance.nullSprite;
        }

    }

    /// <summary>
    /// Re-evaluates stat requirements for every bag icon and every equipment icon: RequirementOK is
    /// set and the icon is tinted white when the requirement is met, red when it is not. Consumable
    /// slots are not checked.
    /// </summary>
    public void CheckRequirements()
	{
		for (int i = 0; i < BaseInventory.Length; i++)
		{

			if (BaseInventory[i].item != null)
			{
				if (isThisOK(BaseInventory[i].item.GetComponent<DragWHandler>()))
				{
					BaseInventory[i].item.GetComponent<DragWHandler>().RequirementOK = true;
					BaseInventory[i].item.GetComponent<Image>().color = Color.white;
				}
				else
				{
					BaseInventory[i].item.GetComponent<Image>().color = Color.red;
					BaseInventory[i].item.GetComponent<DragWHandler>().RequirementOK = false;

				}
			}
		}

		if (Head.item != null)
		{
			if (isThisOK(Head.item.GetComponent<DragWHandler>()))
			{
				Head.item.GetComponent<DragWHandler>().RequirementOK = true;
				Head.item.GetComponent<Image>().color = Color.white;
			}
			else
			{
				Head.item.GetComponent<DragWHandler>().RequirementOK = false;
				Head.item.GetComponent<Image>().color = Color.red;
			}
		}

		if (Torso.item != null)
		{
			if (isThisOK(Torso.item.GetComponent<DragWHandler>()))
			{
				Torso.item.GetComponent<DragWHandler>().RequirementOK = true;
				Torso.item.GetComponent<Image>().color = Color.white;
			}
			else
			{
				Torso.item.GetComponent<DragWHandler>().RequirementOK = false;
				Torso.item.GetComponent<Image>().color = Color.red;
			}
		}

		if (Boot.item != null)
		{
			if (isThisOK(Boot.item.GetComponent<DragWHandler>()))
			{
				Boot.item.GetComponent<DragWHandler>().RequirementOK = true;
				Boot.item.GetComponent<Image>().color = Color.white;
			}
			else
			{
				Boot.item.GetComponent<DragWHandler>().RequirementOK = false;
				Boot.item.GetComponent<Image>().color = Color.red;
			}
		}

		if (Ring.item != null)
		{
			if (isThisOK(Ring.item.GetComponent<DragWHandler>()))
			{
				Ring.item.GetComponent<DragWHandler>().RequirementOK = true;
				Ring.item.GetComponent<Image>().color = Color.white;
			}
			else
			{
				Ring.item.GetComponent<DragWHandler>().RequirementOK = false;
				Ring.item.GetComponent<Image>().color = Color.red;
			}
		}

		if (MainHand.item != null)
		{
			if (isThisOK(MainHand.item.GetComponent<DragWHandler>()))
			{
				MainHand.item.GetComponent<DragWHandler>().RequirementOK = true;
				MainHand.item.GetComponent<Image>().color = Color.white;
			}
			else
			{
				MainHand.item.GetComponent<DragWHandler>().RequirementOK = false;
				MainHand.item.GetComponent<Image>().color = Color.red;
			}
		}

		if (Cloak.item != null)
		{
			if (isThisOK(Cloak.item.GetComponent<DragWHandler>()))
			{
				Cloak.item.GetComponent<DragWHandler>().RequirementOK = true;
				Cloak.item.GetComponent<Image>().color = Color.white;
			}
			else
			{
				Cloak.item.GetComponent<DragWHandler>().RequirementOK = false;
				Cloak.item.GetComponent<Image>().color = Color.red;
			}
		}

		if (Necklace.item != null)
		{
			if (isThisOK(Necklace.item.GetComponent<DragWHandler>()))
			{
				Necklace.item.GetComponent<DragWHandler>().RequirementOK = true;
				Necklace.item.GetComponent<Image>().color = Color.white;
			}
			else
			{
				Necklace.item.GetComponent<DragWHandler>().RequirementOK = false;
				Necklace.item.GetComponent<Image>().color = Color.red;
			}
		}

		if (OffHand.item != null)
		{
			if (isThisOK(OffHand.item.GetComponent<DragWHandler>()))
			{
				OffHand.item.GetComponent<DragWHandler>().RequirementOK = true;
				OffHand.item.GetComponent<Image>().color = Color.white;
			}
			else
			{
				OffHand.item.GetComponent<DragWHandler>().RequirementOK = false;
				OffHand.item.GetComponent<Image>().color = Color.red;
			}
		}

		if (Gauntlet.item != null)
		{
			if (isThisOK(Gauntlet.item.GetComponent<DragWHandler>()))
			{
				Gauntlet.item.GetComponent<DragWHandler>().RequirementOK = true;
				Gauntlet.item.GetComponent<Image>().color = Color.white;
			}
			else
			{
				Gauntlet.item.GetComponent<DragWHandler>().RequirementOK = false;
				Gauntlet.item.GetComponent<Image>().color = Color.red;
			}
		}

		if (Ranged.item != null)
		{
			if (isThisOK(Ranged.item.GetComponent<DragWHandler>()))
			{
				Ranged.item.GetComponent<DragWHandler>().RequirementOK = true;
				Ranged.item.GetComponent<Image>().color = Color.white;
			}
			else
			{
				Ranged.item.GetComponent<DragWHandler>().RequirementOK = false;
				Ranged.item.GetComponent<Image>().color = Color.red;
			}
		}

		if (Thrown.item != null)
		{
			if (isThisOK(Thrown.item.GetComponent<DragWHandler>()))
			{
				Thrown.item.GetComponent<DragWHandler>().RequirementOK = true;
				Thrown.item.GetComponent<Image>().color = Color.white;
			}
			else
			{
				Thrown.item.GetComponent<DragWHandler>().RequirementOK = false;
				Thrown.item.GetComponent<Image>().color = Color.red;
			}
		}
	}

	/// <summary>
	/// True unless the item is limited by a stat and the hero's total value of that stat is below
	/// Limitation minus the matching skill reduction. With STR 12, Limitation 14 and SkillStrReduce
	/// 2, 12 &lt; 12 is false, so the item passes. Equality passes.
	/// </summary>
	bool TestReqOK(Item myItem)
	{
		bool testis = true;
		switch (myItem.myStatLimited)
		{
			case Item.StatLimited.Nothing:
				testis = true;
				break;
			case Item.StatLimited.Strength:
				if (Main.ActiveHero.GetTotalStatistics().Strength.Current < (myItem.Limitation - Main.ActiveHeroStats.SkillStrReduce))
				{
					testis = false;
				}
				break;
			case Item.StatLimited.Dexterity:
				if (Main.ActiveHero.GetTotalStatistics().Dexterity.Current < (myItem.Limitation - Main.ActiveHeroStats.SkillDexReduce))
				{
					testis = false;
				}
				break;
			case Item.StatLimited.Intelligence:
				if (Main.ActiveHero.GetTotalStatistics().Intelligence.Current < (myItem.Limitation - Main.ActiveHeroStats.SkillIntReduce))
				{
					testis = false;
				}
				break;
			case Item.StatLimited.Wisdom:
				if (Main.ActiveHero.GetTotalStatistics().Wisdom.Current < (myItem.Limitation - Main.ActiveHeroStats.SkillWisReduce))
				{
					testis = false;
				}
				break;
			default:
				testis = true;
				break;
		}

		return testis;
	}

	/// <summary>
	/// Same test as TestReqOK, taking the item from a DragWHandler. Each limited case calls
	/// GetTotalStatistics again.
	/// </summary>
	bool isThisOK(DragWHandler drag)
	{
		bool isOK = true;

		switch (drag.myItem.myStatLimited)
		{
			case Item.StatLimited.Nothing:
				break;
			case Item.StatLimited.Strength:
				if (Main.ActiveHero.GetTotalStatistics().Strength.Current < (drag.myItem.Limitation - Main.ActiveHeroStats.SkillStrReduce))
				{
					isOK = false;
				}
				break;
			case Item.StatLimited.Dexterity:
				if (Main.ActiveHero.GetTotalStatistics().Dexterity.Current < (drag.myItem.Limitation - Main.ActiveHeroStats.SkillDexReduce))
				{
					isOK = false;
				}
				break;
			case Item.StatLimited.Intelligence:
				if (Main.ActiveHero.GetTotalStatistics().Intelligence.Current < (drag.myItem.Limitation - Main.ActiveHeroStats.SkillIntReduce))
				{
					isOK = false;
				}
				break;
			case Item.StatLimited.Wisdom:
				if (Main.ActiveHero.GetTotalStatistics().Wisdom.Current < (drag.myItem.Limitation - Main.ActiveHeroStats.SkillWisReduce))
				{
					isOK = false;
				}
				break;
			default:
				break;
		}

		return isOK;
	}

	/// <summary>
	/// Rewrites each consumable icon's counter from its item's usageCount, skipping icons without a
	/// text child.
	/// </summary>
	public void SyncConso()
	{
		for (int i = 0; i < Consummables.Length; i++)
		{
			if (Consummables[i].item != null)
			{
				if (Consummables[i].item.GetComponentInChildren<TextMeshProUGUI>() != null)
				{
					Consummables[i].item.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + Consummables[i].item.GetComponent<DragWHandler>().myItem.usageCount;
				}
			}
		}
	}

	/// <summary>
	/// Refreshes counters after ammo or charges are spent. The thrown slot shows its count and is
	/// checked for exhaustion. The ranged HUD counter follows the linked myAmmoItem, and the ranged
	/// weapon also triggers the exhaustion check. Bag icons of thrown items and scepters show their
	/// current usageCount.
	/// </summary>
	public void SyncItems()
	{
		Item Test = null;

		if (Thrown.item != null)
		{
			Thrown.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + Thrown.item.GetComponent<DragWHandler>().myItem.usageCount;
			ThrownUIXT.text = string.Empty + Thrown.item.GetComponent<DragWHandler>().myItem.usageCount;

			if (Thrown.item.GetComponent<DragWHandler>().myItem.Name == "PoisonArrows")
			{
				ThrownUIXT.color = Color.green;
			}
			else
			{
				ThrownUIXT.color = Color.white;
			}

			Test = Thrown.item.GetComponent<DragWHandler>().myItem;
			// Passes the thrown item as the weapon to CheckExpiredAmmo. Its rangedType decides
			// whether stones or arrows count as the exhausted ammo to remove.
			CheckExpiredAmmo(Test);
		}

		if (Ranged.item != null)
		{


			// Without a linked ammo item the ranged HUD counter keeps its current text.
			if (Ranged.item.GetComponent<DragWHandler>().myItem.myAmmoItem != null)
			{
				RangedUITXT.text = string.Empty + Ranged.item.GetComponent<DragWHandler>().myItem.myAmmoItem.usageCount;

				if (Ranged.item.GetComponent<DragWHandler>().myItem.myAmmoItem.Name == "PoisonArrows")
				{
					RangedUITXT.color = Color.green;
				}
				else
				{
					RangedUITXT.color = Color.white;
				}
			}

			Test = Ranged.item.GetComponent<DragWHandler>().myItem;
			CheckExpiredAmmo(Test);
		}

		for (int i = 0; i < BaseInventory.Length; i++)
		{
			if (BaseInventory[i].item != null)
			{
				if (BaseInventory[i].item.GetComponentInChildren<TextMeshProUGUI>() != null &&
					BaseInventory[i].item.GetComponent<DragWHandler>().myItem.equipmentSlot == Item.EquipmentSlot.Thrown)
				{
					BaseInventory[i].item.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + BaseInventory[i].item.GetComponent<DragWHandler>().myItem.usageCount;
				}
				else if (BaseInventory[i].item.GetComponentInChildren<TextMeshProUGUI>() != null &&
					BaseInventory[i].item.GetComponent<DragWHandler>().myItem.rangedType == Item.RangedType.Scepter)
				{
					BaseInventory[i].item.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + BaseInventory[i].item.GetComponent<DragWHandler>().myItem.usageCount;
				}

				Test = BaseInventory[i].item.GetComponent<DragWHandler>().myItem;
			}
		}
	}

	/// <summary>
	/// Completes a sale proposed by ProposePrice. An equipped item is found through the hero's slot
	/// field for ItemToSell's equipment slot. It is unequipped, dropped and removed from the map,
	/// and its icon destroyed with the slot background reset. A bag item is dropped and its icon
	/// InventoryToSell destroyed directly. Both paths subtract the item's weight, then credit
	/// PriceToSell and refresh the free-space flags and the interface.
	/// </summary>
	public void SellItemYES()
	{
		AudioController.Play("TakeGold");
		VendorQuestion.SetActive(false);
		if (InventoryToSell.GetComponent<DragWHandler>().equiped == true)
		{

			// Each case sells whatever the hero has in that slot, which is expected to be
			// ItemToSell since its icon was marked equipped.
			switch (ItemToSell.equipmentSlot)
			{
				case Item.EquipmentSlot.Head:
					Item MyItemToDestroy = Main.ActiveHero.inventory.head;
					Main.ActiveHeroStats.TotalWeight -= MyItemToDestroy.Weight;
				
					Main.ActiveHero.inventory.UnEquip(MyItemToDestroy.equipmentSlot);
					Main.ActiveHero.inventory.DropItem(MyItemToDestroy);
					
					ELVAVEL_UI.instance.messageBox.AddEntry(MyItemToDestroy.Name + " sold.");
					

					// The item also has a map presence through its MapObject component, which is
					// removed from the framework map so it cannot be picked up again.
					Elvavel.Framework.DestroyMapObject(MyItemToDestroy.gameObject.GetComponent<MapObject>(), Elvavel.Framework.map);

					// The icon reference is taken before DeActivateEquipIcon and destroyed
					// afterwards; DeActivateEquipIcon only swaps sprites, so the order does not
					// affect which object is destroyed.
					GameObject DestroyGO = instance.Head.item;
					instance.DeActivateEquipIcon(SlotType.Head);
					Destroy(DestroyGO);
					break;

				case Item.EquipmentSlot.Boots:
					MyItemToDestroy = Main.ActiveHero.inventory.boots;
					Main.ActiveHeroStats.TotalWeight -= MyItemToDestroy.Weight;

					Main.ActiveHero.inventory.UnEquip(MyItemToDestroy.equipmentSlot);
					Main.ActiveHero.inventory.DropItem(MyItemToDestroy);

					ELVAVEL_UI.instance.messageBox.AddEntry(MyItemToDestroy.Name + " sold.");
				
					Elvavel.Framework.DestroyMapObject(MyItemToDestroy.gameObject.GetComponent<MapObject>(), Elvavel.Framework.map);

					DestroyGO = instance.Boot.item;
					instance.DeActivateEquipIcon(SlotType.Boots);
					Destroy(DestroyGO);
					break;

				case Item.EquipmentSlot.Cloak:
					MyItemToDestroy = Main.ActiveHero.inventory.cloak;
					Main.ActiveHeroStats.TotalWeight -= MyItemToDestroy.Weight;

					Main.ActiveHero.inventory.UnEquip(MyItemToDestroy.equipmentSlot);
					Main.ActiveHero.inventory.DropItem(MyItemToDestroy);

					ELVAVEL_UI.instance.messageBox.AddEntry(MyItemToDestroy.Name + " sold.");
					
					Elvavel.Framework.DestroyMapObject(MyItemToDestroy.gameObject.GetComponent<MapObject>(), Elvavel.Framework.map);

					DestroyGO = instance.Cloak.item;
					instance.DeActivateEquipIcon(SlotType.Cloak);
					Destroy(DestroyGO);
					break;

				case Item.EquipmentSlot.Gauntlet:
					MyItemToDestroy = Main.ActiveHero.inventory.gauntlet;
					Main.ActiveHeroStats.TotalWeight -= MyItemToDestroy.Weight;

					Main.ActiveHero.inventory.UnEquip(MyItemToDestroy.equipmentSlot);
					Main.ActiveHero.inventory.DropItem(MyItemToDestroy);

					ELVAVEL_UI.instance.messageBox.AddEntry(MyItemToDestroy.Name + " sold.");
					
					Elvavel.Framework.DestroyMapObject(MyItemToDestroy.gameObject.GetComponent<MapObject>(), Elvavel.Framework.map);

					DestroyGO = instance.Gauntlet.item;
					instance.DeActivateEquipIcon(SlotType.Gauntlet);
					Destroy(DestroyGO);
					break;

				case Item.EquipmentSlot.MainHand:
					MyItemToDestroy = Main.ActiveHero.inventory.mainHand;
					Main.ActiveHeroStats.TotalWeight -= MyItemToDestroy.Weight;

					Main.ActiveHero.inventory.UnEquip(MyItemToDestroy.equipmentSlot);
					Main.ActiveHero.inventory.DropItem(MyItemToDestroy);

					ELVAVEL_UI.instance.messageBox.AddEntry(MyItemToDestroy.Name + " sold.");
					
					Elvavel.Framework.DestroyMapObject(MyItemToDestroy.gameObject.GetComponent<MapObject>(), Elvavel.Framework.map);

					DestroyGO = instance.MainHand.item;
					// Selling the main-hand weapon also clears the melee wield state.
					Main.myActiveWeaponMelee = Wielded.Nothing;
					instance.DeActivateEquipIcon(SlotType.MainHand);
					Destroy(DestroyGO);
					break;

				case Item.EquipmentSlot.Necklace:
					MyItemToDestroy = Main.ActiveHero.inventory.necklace;
					Main.ActiveHeroStats.TotalWeight -= MyItemToDestroy.Weight;

					Main.ActiveHero.inventory.UnEquip(MyItemToDestroy.equipmentSlot);
					Main.ActiveHero.inventory.DropItem(MyItemToDestroy);

					ELVAVEL_UI.instance.messageBox.AddEntry(MyItemToDestroy.Name + " sold.");
					
					Elvavel.Framework.DestroyMapObject(MyItemToDestroy.gameObject.GetComponent<MapObject>(), Elvavel.Framework.map);

					DestroyGO = instance.Necklace.item;
					instance.DeActivateEquipIcon(SlotType.Necklace);
					Destroy(DestroyGO);
					break;

				case Item.EquipmentSlot.Offhand:
					MyItemToDestroy = Main.ActiveHero.inventory.offHand;
					Main.ActiveHeroStats.TotalWeight -= MyItemToDestroy.Weight;

					Main.ActiveHero.inventory.UnEquip(MyItemToDestroy.equipmentSlot);
					Main.ActiveHero.inventory.DropItem(MyItemToDestroy);
					
					ELVAVEL_UI.instance.messageBox.AddEntry(MyItemToDestroy.Name + " sold.");
					
					Elvavel.Framework.DestroyMapObject(MyItemToDestroy.gameObject.GetComponent<MapObject>(), Elvavel.Framework.map);

					DestroyGO = instance.OffHand.item;
					instance.DeActivateEquipIcon(SlotType.OffHand);
					Destroy(DestroyGO);
					break;

				case Item.EquipmentSlot.Ranged:
					MyItemToDestroy = Main.ActiveHero.inventory.ranged;
					Main.ActiveHeroStats.TotalWeight -= MyItemToDestroy.Weight;

					Main.ActiveHero.inventory.UnEquip(MyItemToDestroy.equipmentSlot);
					Main.ActiveHero.inventory.DropItem(MyItemToDestroy);
					
					ELVAVEL_UI.instance.messageBox.AddEntry(MyItemToDestroy.Name + " sold.");
					
					Elvavel.Framework.DestroyMapObject(MyItemToDestroy.gameObject.GetComponent<MapObject>(), Elvavel.Framework.map);

					DestroyGO = instance.Ranged.item;
					instance.DeActivateEquipIcon(SlotType.Ranged);
					Destroy(DestroyGO);
					break;

				case Item.EquipmentSlot.Ring:
					MyItemToDestroy = Main.ActiveHero.inventory.ring;
					Main.ActiveHeroStats.TotalWeight -= MyItemToDestroy.Weight;

					Main.ActiveHero.inventory.UnEquip(MyItemToDestroy.equipmentSlot);
					Main.ActiveHero.inventory.DropItem(MyItemToDestroy);
					
					ELVAVEL_UI.instance.messageBox.AddEntry(MyItemToDestroy.Name + " sold.");
					
					Elvavel.Framework.DestroyMapObject(MyItemToDestroy.gameObject.GetComponent<MapObject>(), Elvavel.Framework.map);

					DestroyGO = instance.Ring.item;
					instance.DeActivateEquipIcon(SlotType.Ring);
					Destroy(DestroyGO);
					break;

				case Item.EquipmentSlot.Thrown:
					MyItemToDestroy = Main.ActiveHero.inventory.thrown;
					Main.ActiveHeroStats.TotalWeight -= MyItemToDestroy.Weight;

					Main.ActiveHero.inventory.UnEquip(MyItemToDestroy.equipmentSlot);
					Main.ActiveHero.inventory.DropItem(MyItemToDestroy);
					
					ELVAVEL_UI.instance.messageBox.AddEntry(MyItemToDestroy.Name + " sold.");
				
					Elvavel.Framework.DestroyMapObject(MyItemToDestroy.gameObject.GetComponent<MapObject>(), Elvavel.Framework.map);

					DestroyGO = instance.Thrown.item;
					instance.DeActivateEquipIcon(SlotType.Thrown);
					Destroy(DestroyGO);
					break;

				case Item.EquipmentSlot.Torso:
					MyItemToDestroy = Main.ActiveHero.inventory.torso;
					Main.ActiveHeroStats.TotalWeight -= MyItemToDestroy.Weight;

					Main.ActiveHero.inventory.UnEquip(MyItemToDestroy.equipmentSlot);
					Main.ActiveHero.inventory.DropItem(MyItemToDestroy);
					
					ELVAVEL_UI.instance.messageBox.AddEntry(MyItemToDestroy.Name + " sold.");					

					Elvavel.Framework.DestroyMapObject(MyItemToDestroy.gameObject.GetComponent<MapObject>(), Elvavel.Framework.map);

					DestroyGO = instance.Torso.item;
					instance.DeActivateEquipIcon(SlotType.Torso);
					Destroy(DestroyGO);
					break;
			}
		}
		else
		{
			Main.ActiveHeroStats.TotalWeight -= ItemToSell.Weight;
			Main.ActiveHero.inventory.DropItem(ItemToSell);
			
			ELVAVEL_UI.instance.messageBox.AddEntry(ItemToSell.Name + " sold.");

			Elvavel.Framework.DestroyMapObject(ItemToSell.gameObject.GetComponent<MapObject>(), Elvavel.Framework.map);
			Destroy(InventoryToSell);
		}

		// Credits the offered price to the hero's gold.
		Main.ActiveHero.statistics.Gold.Modify(PriceToSell, PriceToSell);
		MessageVendor(Main.InfoVendor[4]);

		testInvFreeSpace();
		testConsFreeSpace();
		RefreshUI();
		ELVAVEL_UI.instance.UpdateUI();
	}

	/// <summary>
	/// Declines a sale: closes the prompt and writes entry 4 of Main.InfoVendor. Nothing else
	/// changes, and the stored price and item stay until the next proposal.
	/// </summary>
	public void SellItemNO()
	{
		VendorQuestion.SetActive(false);
		MessageVendor(Main.InfoVendor[4]);
		AudioController.Play("Click");
	}

	/// <summary>
	/// Completes an identification proposed by ProposePriceID. With too little gold, for example 40
	/// against a price of 50, the prompt closes with a refusal and nothing is charged. Otherwise
	/// the item is marked identified, and for potions and scrolls the whole kind becomes known by
	/// name; then the price is deducted.
	/// </summary>
	public void IDItemYES()
	{
		if ((int)Main.ActiveHero.statistics.Gold.Current < PriceToID)
		{
			IDQuestion.SetActive(false);
			MessageID(Main.InfoWerewolf[5]);
			AudioController.Play("NotGood");
		}
		else
		{
			AudioController.Play("TakeGold");
			IDQuestion.SetActive(false);

			InventoryToID.GetComponent<DragWHandler>().myItem.isIdentified = true;

			if (InventoryToID.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Potion)
			{
				// Marking the name in potionBool reveals every potion sharing that name, not just
				// this one. Names absent from the dictionary are not added.
				if (Main.potionBool.ContainsKey(InventoryToID.GetComponent<DragWHandler>().myItem.Name))
				{
					Main.potionBool[InventoryToID.GetComponent<DragWHandler>().myItem.Name] = true;
				}
			}
			else if (InventoryToID.GetComponent<DragWHandler>().myItem.myType == Item.EquipmentType.Scroll)
			{
				if (Main.scrollBool.ContainsKey(InventoryToID.GetComponent<DragWHandler>().myItem.Name))
				{
					Main.scrollBool[InventoryToID.GetComponent<DragWHandler>().myItem.Name] = true;
				}
			}

			Main.ActiveHero.statistics.Gold.Modify(-PriceToID, PriceToID);

			MessageID(Main.InfoVendor[4]);
			ELVAVEL_UI.instance.UpdateUI();
		}
	}

	public void IDItemNO()
	{
		IDQuestion.SetActive(false);
		MessageID(Main.InfoVendor[4]);
		AudioController.Play("Click");
	}

	/// <summary>
	/// Opens a skill-point session. Available points are level - 1 minus all twelve allocated skill
	/// counters: a level 6 hero with 3 points already spent has 2 left. Pending spends reset to
	/// zero, minus buttons hide, plus buttons show only when points remain, and each score label
	/// shows the committed value.
	/// </summary>
	public void PrepareSkillChoice()
	{
		Main.skillPointsRemain = (Main.ActiveHero.experienceSystem.level - 1) - Main.ActiveHeroStats.SkillStrReduce - Main.ActiveHeroStats.SkillDexReduce -
			Main.ActiveHeroStats.SkillIntReduce - Main.ActiveHeroStats.SkillWisReduce - Main.ActiveHeroStats.SkillAccImprove -
			Main.ActiveHeroStats.SkillDefImprove - Main.ActiveHeroStats.SkillCritImprove - Main.ActiveHeroStats.SkillEsqImprove -
			Main.ActiveHeroStats.SkillPoisonResist - Main.ActiveHeroStats.SkillSickResist - Main.ActiveHeroStats.SkillMagicResist
			- Main.ActiveHeroStats.SkillFireResist;

		pointSkillToSpend = Main.skillPointsRemain;

		// Twelve entries, one per skill button. ValidateSkillChoice fixes the order: four stat
		// requirement reductions, four resistances, then accuracy, defense, critical and evasion.
		skillPointSpend = new int[12];

		skillTitle.text = string.Empty;
		skillExplain.text = string.Empty;

		if (Main.skillPointsRemain > 0)
		{
			skillAlert.SetActive(true);
			skillQuestion.SetActive(true);

			for (int i = 0; i < skillMinus.Length; i++)
			{
				skillMinus[i].SetActive(false);
				skillPlus[i].SetActive(true);
			}

			skillRemainTXT.text = string.Empty + pointSkillToSpend;
		}
		else
		{
			skillAlert.SetActive(false);
			skillQuestion.SetActive(false);

			for (int i = 0; i < skillMinus.Length; i++)
			{
				skillMinus[i].SetActive(false);
				skillPlus[i].SetActive(false);
			}

			skillRemainTXT.text = "0";
		}

		// Score labels hold the committed values. PlusSkillChoice and MinusSkillChoice then edit
		// these labels as the working copy.
		skillScore[0].text = string.Empty + Main.ActiveHeroStats.SkillStrReduce;
		skillScore[1].text = string.Empty + Main.ActiveHeroStats.SkillDexReduce;
		skillScore[2].text = string.Empty + Main.ActiveHeroStats.SkillIntReduce;
		skillScore[3].text = string.Empty + Main.ActiveHeroStats.SkillWisReduce;
		skillScore[4].text = string.Empty + Main.ActiveHeroStats.SkillPoisonResist;
		skillScore[5].text = string.Empty + Main.ActiveHeroStats.SkillMagicResist;
		skillScore[6].text = string.Empty + Main.ActiveHeroStats.SkillFireResist;
		skillScore[7].text = string.Empty + Main.ActiveHeroStats.SkillSickResist;
		skillScore[8].text = string.Empty + Main.ActiveHeroStats.SkillAccImprove;
		skillScore[9].text = string.Empty + Main.ActiveHeroStats.SkillDefImprove;
		skillScore[10].text = string.Empty + Main.ActiveHeroStats.SkillCritImprove;
		skillScore[11].text = string.Empty + Main.ActiveHeroStats.SkillEsqImprove;
	}

	/// <summary>
	/// Commits the pending spends to the hero's skill counters, then reopens the session, which
	/// recomputes remaining points and clears pending spends. Requirements are rechecked because
	/// the four reductions lower item stat minimums, and modified stats and both interfaces are
	/// refreshed.
	/// </summary>
	public void ValidateSkillChoice()
	{
		AudioController.Play("Good");

		Main.ActiveHeroStats.SkillStrReduce += skillPointSpend[0];
		Main.ActiveHeroStats.SkillDexReduce += skillPointSpend[1];
		Main.ActiveHeroStats.SkillIntReduce += skillPointSpend[2];
		Main.ActiveHeroStats.SkillWisReduce += skillPointSpend[3];

		Main.ActiveHeroStats.SkillPoisonResist += skillPointSpend[4];
		Main.ActiveHeroStats.SkillMagicResist += skillPointSpend[5];
		Main.ActiveHeroStats.SkillFireResist += skillPointSpend[6];
		Main.ActiveHeroStats.SkillSickResist += skillPointSpend[7];

		Main.ActiveHeroStats.SkillAccImprove += skillPointSpend[8];
		Main.ActiveHeroStats.SkillDefImprove += skillPointSpend[9];
		Main.ActiveHeroStats.SkillCritImprove += skillPointSpend[10];
		Main.ActiveHeroStats.SkillEsqImprove += skillPointSpend[11];

		PrepareSkillChoice();
		CheckRequirements();
		ELVAVEL_UI.instance.CalcModifiedStats();
		ELVAVEL_UI.instance.UpdateUI();
		RefreshUI();
	}

	/// <summary>
	/// Moves one point into skill numi (1-based). At zero remaining every plus button hides, which
	/// is what keeps the count from going below zero. The score label is parsed back from its text,
	/// incremented and rewritten.
	/// </summary>
	public void PlusSkillChoice(int numi)
	{
		AudioController.Play("Click");
		skillPointSpend[numi - 1] += 1;
		pointSkillToSpend += -1;

		if (pointSkillToSpend == 0)
		{
			for (int i = 0; i < 12; i++)
			{
				skillPlus[i].SetActive(false);
			}
		}

		skillMinus[numi - 1].SetActive(true);

		int MyToAdd = Main.IntParseFast(skillScore[numi - 1].text);
		MyToAdd++;
		skillScore[numi - 1].text = string.Empty + MyToAdd;
		skillRemainTXT.text = string.Empty + pointSkillToSpend;
	}

	/// <summary>
	/// Takes one pending point back from skill numi (1-based). The minus button hides once that
	/// skill's pending spend is back to zero. All plus buttons reappear because at least one point
	/// is free again.
	/// </summary>
	public void MinusSkillChoice(int numi)
	{
		AudioController.Play("Click");
		skillPointSpend[numi - 1] += -1;
		pointSkillToSpend += 1;

		if (skillPointSpend[numi - 1] == 0)
		{
			skillMinus[numi - 1].SetActive(false);
		}

		for (int i = 0; i < 12; i++)
		{
			skillPlus[i].SetActive(true);
        }


		int MyToAdd = Main.IntParseFast(skillScore[numi - 1].text);
		MyToAdd += -1;
		skillScore[numi - 1].text = string.Empty + MyToAdd;
		skillRemainTXT.text = string.Empty + pointSkillToSpend;
	}

	/// <summary>
	/// Shows the name of skill numi, taken from the SkillsToLevel enum at numi - 1, with its
	/// explanation from Main.InfoSkills.
	/// </summary>
	public void ShowSkillChoice(int numi)
	{
		SkillsToLevel myEnum = (SkillsToLevel)(numi - 1);
		skillTitle.text = string.Empty + myEnum;
		skillExplain.text = Main.InfoSkills[numi - 1];
	}

	/// <summary>
	/// Fills the bestiary detail view for card numi (1-based). It writes image and name, a
	/// statistics block, then an abilities block, a resistances block and an ecology block. Each of
	/// the last three appears only when it has content.
	/// </summary>
	public void ShowBestiary(int numi)
	{
		myMobImage.sprite = BestiaryCards[numi - 1].GetComponent<Bestiary>().refSprite;

		myMobName.text = BestiaryCards[numi - 1].GetComponent<Bestiary>().refActor.Name;

		// Stays silent until Awake has set the flag.
		if (awake)
		{
			AudioController.Play("Click");
		}

		typeMob testMob = BestiaryCards[numi - 1].GetComponent<Bestiary>().refActor.MobType;
		Statistics myStats = BestiaryCards[numi - 1].GetComponent<Bestiary>().refActor.statistics;

		// Recuperer le type

		string ToADD90 = string.Empty;								// Description statistiques
		string ToADD91 = string.Empty;                              // Description ability

		switch (testMob)
		{
			case typeMob.Feral:
				ToADD90 = ToADD90 + "TYPE: " + Main.TSprite["t-feral"] + "FERAL\n";
				break;
			case typeMob.Elemental:
				ToADD90 = ToADD90 + "TYPE: " + Main.TSprite["t-elemental"] + "ELEMENTAL\n";
				break;
			case typeMob.Magical:
				ToADD90 = ToADD90 + "TYPE: " + Main.TSprite["t-magical"] + "MAGICAL\n";
				break;
			case typeMob.Poisonous:
				ToADD90 = ToADD90 + "TYPE: " + Main.TSprite["t-poisonous"] + "POISONOUS\n";
				break;
			case typeMob.Undead:
				ToADD90 = ToADD90 + "TYPE: " + Main.TSprite["t-undead"] + "UNDEAD\n";
				break;
			case typeMob.Vampiric:
				ToADD90 = ToADD90 + "TYPE: " + Main.TSprite["t-vampiric"] + "VAMPIRIC\n";
				break;
			case typeMob.Cube:
				ToADD90 = ToADD90 + "TYPE: " + Main.TSprite["t-cube"] + "CUBE\n";
				break;
			case typeMob.Mimic:
				ToADD90 = ToADD90 + "TYPE: " + Main.TSprite["t-mimic"] + "MIMIC\n";
				break;
			case typeMob.Dragon:
				ToADD90 = ToADD90 + "TYPE: " + Main.TSprite["t-dragon"] + "DRAGON\n";
				break;
		}



		ToADD90 += "\n";
		ToADD90 += "[STATISTICS]\n";

		// HP and attack are shown as Current-Max ranges; the other statistics show only their
		// Current value.
		ToADD90 = ToADD90 + Main.TSprite["life"] + " HP: " + BestiaryCards[numi - 1].GetComponent<Bestiary>().refActor.statistics.health.Current + "-" +
				BestiaryCards[numi - 1].GetComponent<Bestiary>().refActor.statistics.health.Max + "\n";			// HP
		ToADD90 = ToADD90 + Main.TSprite["attack"] + " Attack: " + BestiaryCards[numi - 1].GetComponent<Bestiary>().refActor.statistics.attack.Current + "-" +
				BestiaryCards[numi - 1].GetComponent<Bestiary>().refActor.statistics.attack.Max + "\n";         // Power
		ToADD90 = ToADD90 + Main.TSprite["armor"] + " Armor: " + BestiaryCards[numi - 1].GetComponent<Bestiary>().refActor.statistics.defense.Current + "\n";           // Armor
		ToADD90 = ToADD90 + Main.TSprite["accuracy"] + " Accuracy: " + BestiaryCards[numi - 1].GetComponent<Bestiary>().refActor.statistics.attackSkill.Current + "\n"; // Accuracy
		ToADD90 = ToADD90 + Main.TSprite["defense"] + " Defense: " + BestiaryCards[numi - 1].GetComponent<Bestiary>().refActor.statistics.defenseSkill.Current + "\n";  // Defense
		ToADD90 = ToADD90 + Main.TSprite["evade"] + " Evasion: " + BestiaryCards[numi - 1].GetComponent<Bestiary>().refActor.statistics.evasionChance.Current + "%\n";        // Evasion
		ToADD90 = ToADD90 + Main.TSprite["critical"] + " Critical: " + BestiaryCards[numi - 1].GetComponent<Bestiary>().refActor.statistics.criticalChance.Current + "%" +
				   Main.TSprite["attack"] + "+" + BestiaryCards[numi - 1].GetComponent<Bestiary>().refActor.statistics.criticalDamage.Current + "%\n";	// Critical

		myMobDescription.text = ToADD90;

		// Each ability found sets isModified, and the "[ABILITIES]" heading is added only if at
		// least one was found.
		bool isModified = false;

		string ToADD92 = string.Empty;
		

		// Si Cube ou mimic
		if (testMob == typeMob.Cube || testMob == typeMob.Mimic)
		{
			ToADD92 += "CAMOUFLAGE\n";
			isModified = true;
		}

		// Drain Life
		if (myStats.drainDamage.Current > 0)
		{
			ToADD92 += "DRAIN LIFE:\n";
			ToADD92 = ToADD92 + Main.TSprite["life"] + "Damages: " + (int)myStats.drainDamage.Current + "\n";
			isModified = true;
		}

		// Bleeding
		if (myStats.bleedChance.Current > 0)
		{
			ToADD92 += "BLEEDING:\n";
			ToADD92 = ToADD92 + Main.TSprite["bleed"] + "Chance: " + (int)myStats.bleedChance.Current + "%\n";
			ToADD92 = ToADD92 + Main.TSprite["bleed"] + "Damages: " + (int)myStats.bleedDamage.Current + "/T" + "\n";
			isModified = true;
		}

		// Magic
		if (myStats.magicChance.Current > 0)
		{
			ToADD92 += "MAGIC BLAST:\n";
			ToADD92 = ToADD92 + Main.TSprite["magic"] + "Chance: " + (int)myStats.magicChance.Current + "%\n";
			// Magic blast damage shows only the maximum, unlike item tooltips, which show a range.
			ToADD92 = ToADD92 + Main.TSprite["magic"] + "Damage: " + (int)myStats.magicDamage.Max + "\n";
			isModified = true;

			switch (BestiaryCards[numi - 1].GetComponent<Bestiary>().refActor.AttackElement)
			{
				case attackElement.Fire:
					ToADD92 = ToADD92 + "Element: " + Main.TSprite["fire"] + "\n";
					isModified = true;
					break;
				case attackElement.Water:
					ToADD92 = ToADD92 + "Element: " + Main.TSprite["water"] + "\n";
					isModified = true;
					break;
				case attackElement.Void:
					ToADD92 = ToADD92 + "Element: " + Main.TSprite["void"] + "\n";
					isModified = true;
					break;
				case attackElement.Magic:
					ToADD92 = ToADD92 + "Element: " + Main.TSprite["magical"] + "\n";
					isModified = true;
					break;
				case attackElement.Electricity:
					ToADD92 = ToADD92 + "Element: " + Main.TSprite["electricity"] + "\n";
					isModified = true;
					break;
				case attackElement.Earth:
					ToADD92 = ToADD92 + "Element: " + Main.TSprite["earth"] + "\n";
					isModified = true;
					break;
				case attackElement.Nature:
					ToADD92 = ToADD92 + "Element: " + Main.TSprite["nature"] + "\n";
					isModified = true;
					break;
				case attackElement.Death:
					ToADD92 = ToADD92 + "Element: " + Main.TSprite["r-death"] + "\n";
					isModified = true;
					break;
				case attackElement.Divine:
					ToADD92 = ToADD92 + "Element: " + Main.TSprite["divine"] + "\n";
					isModified = true;
					break;
				case attackElement.Chaos:
					ToADD92 = ToADD92 + "Element: " + Main.TSprite["chaos"] + "\n";
					isModified = true;
					break;
				case attackElement.Poison:
					ToADD92 = ToADD92 + "Element: " + Main.TSprite["poison"] + "\n";
					isModified = true;
					break;
				case attackElement.Wind:
					ToADD92 = ToADD92 + "Element: " + Main.TSprite["wind"] + "\n";
					isModified = true;
					break;
			}
		}

		// Poison
		if (myStats.poisonChance.Current > 0)
		{
			ToADD92 += "POISONING:\n";
			ToADD92 = ToADD92 + Main.TSprite["poison"] + "Chance: " + (int)myStats.poisonChance.Current + "%\n";
			ToADD92 = ToADD92 + Main.TSprite["poison"] + "Damages: " + (int)myStats.poisonDamage.Current + "/T" + "\n";
			isModified = true;
		}

		// Curse
		if (myStats.curseChance.Current > 0)
		{
			ToADD92 += "CURSE:\n";
			ToADD92 = ToADD92 + Main.TSprite["r-death"] + "Weak: " + (int)myStats.curseChance.Current + "%" + Main.TSprite["attack"] + "-" + (int)myStats.cursePower.Current + "%\n";
			isModified = true;
		}

		// Undead Weakness vs Crit/Fire Out

		if (testMob == typeMob.Undead)
		{
			ToADD92 += "\n";
			ToADD92 += "[WEAKNESS]\n";
			ToADD92 = ToADD92 + "Receives " + Main.TSprite["critical"] + " vs " + Main.TSprite["fire"]  + "\n";
			isModified = true;
		}

		// This blank line is added even when no ability was found, but it reaches the text only
		// together with the heading.
		ToADD92 += "\n";

		// Title

		if (isModified)
		{
			ToADD91 += "[ABILITIES]\n";
			ToADD91 += ToADD92;
		}



		bool isModif2 = false;	
		string ToADD93 = string.Empty;

		

		// Elemental, Undead, Cube and Dragon mobs list the "-50% vs" line; the other types add
		// nothing here.
		switch (testMob)
		{
			case typeMob.Feral:
				break;
			case typeMob.Elemental:
				ToADD93 = ToADD93 + Main.TSprite["attack"] + "-50% vs " + Main.TSprite["hunter"] + Main.TSprite["ninja"] +"\n";
				isModif2 = true;
				break;
			case typeMob.Magical:
				break;
			case typeMob.Poisonous:
				break;
			case typeMob.Undead:
				ToADD93 = ToADD93 + Main.TSprite["attack"] + "-50% vs " + Main.TSprite["hunter"] + Main.TSprite["ninja"] + "\n";
				isModif2 = true;
				break;
			case typeMob.Vampiric:
				break;
			case typeMob.Cube:
				ToADD93 = ToADD93 + Main.TSprite["attack"] + "-50% vs " + Main.TSprite["hunter"] + Main.TSprite["ninja"] + "\n";
				isModif2 = true;
				break;
			case typeMob.Mimic:
				break;
			case typeMob.Dragon:
				ToADD93 = ToADD93 + Main.TSprite["attack"] + "-50% vs " + Main.TSprite["hunter"] + Main.TSprite["ninja"] + "\n";
				isModif2 = true;
				break;
		}

		if (myStats.PoisonResistance.Current > 0)
		{
			// A resistance of 100 or more reads as immunity; a lower positive value is shown as a
			// percentage, for example 40 gives "vs Poison: 40%".
			if (myStats.PoisonResistance.Current >= 100)
			{
				ToADD93 = ToADD93 + Main.TSprite["poison"] + " Immune to Poison\n";
				isModif2 = true;
			}
			else
			{
				ToADD93 = ToADD93 + Main.TSprite["poison"] + " vs Poison: " + (int)myStats.PoisonResistance.Current + "%\n";
				isModif2 = true;
			}
		}
        if (myStats.MagicResistance.Current > 0)
        {
			if (myStats.MagicResistance.Current >= 100)
			{
				ToADD93 = ToADD93 + Main.TSprite["magic"] + " Immune to Magic\n";
				isModif2 = true;
			}
			else
			{
				ToADD93 = ToADD93 + Main.TSprite["magic"] + " vs Magic: " + (int)myStats.MagicResistance.Current + "%\n";
				isModif2 = true;
			}
        }
        if (myStats.CurseResistance.Current > 0)
        {
			if (myStats.CurseResistance.Current >= 100)
			{
				ToADD93 = ToADD93 + Main.TSprite["r-death"] + " Immune to Curse\n";
				isModif2 = true;
			}
			else
			{
				ToADD93 = ToADD93 + Main.TSprite["r-death"] + " vs Curse: " + (int)myStats.CurseResistance.Current + "%\n";
				isModif2 = true;
			}
		}
        if (myStats.FireResistance.Current > 0)
        {
			if (myStats.FireResistance.Current >= 100)
			{
				ToADD93 = ToADD93 + Main.TSprite["fire"] + " Immune to Fire\n";
				isModif2 = true;
			}
			else
			{
				ToADD93 = ToADD93 + Main.TSprite["fire"] + " vs Fire: " + (int)myStats.FireResistance.Current + "%\n";
				isModif2 = true;
			}
		}

		ToADD93 += "\n";

		// As with abilities, the "[RESISTANCES]" heading appears only when something was listed.
		if (isModif2)
		{
			ToADD91 += "[RESISTANCES]\n";
			ToADD91 += ToADD93;
        }

		// ECOLOGY
		if (Main.InfoBeast[numi - 1] != string.Empty)
		{
			ToADD91 += "[ECOLOGY]\n";
			ToADD91 += Main.InfoBeast[numi - 1];
		}



		myMobDescription2.text = ToADD91;
	}

	/// <summary>
	/// Pays for the pedestal item, drops it at the pedestal's position and replaces the pedestal with
	/// its destroyed form.
	/// </summary>
	public void BuyItemYes()
	{
		myBuyPanel.SetActive(false);
		// Returns to GameState.Crawler, ending the Reading state that ShowInfoBuy set.
		Main.MyState = GameState.Crawler;
		AudioController.Play("PedOpen");

		// With hunger enabled, buying also costs nutrition equal to fatigueFactor × 20, so a
		// factor of 1 costs 20.
		if (Main.ActiveHeroStats.UseHunger)
		{
			Main.ActiveHero.statistics.Nutrition.Modify(-(Main.fatigueFactor*20));
		}

		// The pedestal's GoldToGet value is deducted here; this method does no affordability check
		// of its own.
		Main.ActiveHero.statistics.Gold.Modify(-myPedestal.GetComponent<MapObject>().GoldToGet);
		ELVAVEL_UI.instance.UpdateUI();
		// Drop coordinates come from the pedestal's transform.
		myPedestal.gameObject.GetComponent<LootTable>().DropItems((int)myPedestal.transform.position.x, (int)myPedestal.transform.position.y);
		// The pedestal is replaced by a miscellaneous map object named by its DestroyedName, at
		// the same whole-number coordinates used for the drop.
		Elvavel.Framework.CreateMapObject(MapObject.ObjectType.Miscellaneous, myPedestal.GetComponent<MapObject>().DestroyedName, (int)myPedestal.transform.position.x, (int)myPedestal.transform.position.y, Elvavel.Framework.map);
	}

	/// <summary>
	/// Declines the purchase: closes the panel and returns to GameState.Crawler without charging
	/// anything.
	/// </summary>
	public void BuyItemNo()
	{
		AudioController.Play("NotGood");
		myBuyPanel.SetActive(false);
		Main.MyState = GameState.Crawler;
	}

	/// <summary>
	/// Uses a consumable whose name equals keyname and reports whether one was found. The loop does
	/// not stop at the first match, so every consumable slot holding a key of that name is used
	/// once. An icon is destroyed when its uses reach zero; otherwise its counter is updated.
	/// </summary>
	public bool TryUseKey(string keyname)
	{
		bool myReturn = false;

		for (int i = 0; i < Consummables.Length; i++)
		{
			if (Consummables[i].item != null && Consummables[i].item.GetComponent<DragWHandler>().myItem.Name == keyname)
			{
				ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["key"] + " <color=orange>" + keyname + " used!<color=white>");
				AudioController.Play("UseKey");
				Main.ActiveHero.inventory.Use(Consummables[i].item.GetComponent<DragWHandler>().myItem);

				if (Consummables[i].item.GetComponent<DragWHandler>().myItem.usageCount <= 0)
				{
					// The free-space flag is recomputed right after the icon is destroyed, to
					// track the slot just vacated.
					Destroy(Consummables[i].item);
					instance.testConsFreeSpace();
				}
				else if (Consummables[i].item.GetComponentInChildren<TextMeshProUGUI>() != null)
				{
					Consummables[i].item.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + Consummables[i].item.GetComponent<DragWHandler>().myItem.usageCount;
				}

				myReturn = true;
			}
		}

		return myReturn;
	}

	/// <summary>
	/// Rebuilds all five shortcut buttons from Main.myShortcutType and Main.myShortcutID. Rune
	/// shortcuts store a 1-based rune index into the class's rune list. Item shortcuts store 0 for
	/// the thrown slot or a 1-based consumable slot; if that slot no longer holds an icon, the
	/// shortcut is reset to empty with ID 0.
	/// </summary>
	public void InitShortCuts()
	{
		for (int i = 0; i < 5; i++)
		{
			if (Main.myShortcutType[i] == ShortcutType.empty)
			{
				ShortcutsImg[i].sprite = ShortCutSprite[0];
				ShortcutsItemImg[i].sprite = invisibleSprite;
				ShortcutsTXT[i].text = string.Empty;
			}
			else if (Main.myShortcutType[i] == ShortcutType.rune)
			{
				ShortcutsImg[i].sprite = ShortCutSprite[1];
				ShortcutsTXT[i].text = string.Empty;

				switch (Main.ActiveHeroStats.HeroClass)
				{
					case typeClass.Warrior:
						// Rune ID 4 shows the spell sprite of the class's fourth rune, at index 3.
						ShortcutsItemImg[i].sprite = GameData.Instance.WarriorRunes[Main.myShortcutID[i] - 1].SpellSprite;
						break;
					case typeClass.Archer:
						ShortcutsItemImg[i].sprite = GameData.Instance.ArcherRunes[Main.myShortcutID[i] - 1].SpellSprite;
						break;
					case typeClass.Priest:
						ShortcutsItemImg[i].sprite = GameData.Instance.PriestRunes[Main.myShortcutID[i] - 1].SpellSprite;
						break;
					case typeClass.Mage:
						ShortcutsItemImg[i].sprite = GameData.Instance.MageRunes[Main.myShortcutID[i] - 1].SpellSprite;
						break;
					case typeClass.Thief:
						ShortcutsItemImg[i].sprite = GameData.Instance.ThiefRunes[Main.myShortcutID[i] - 1].SpellSprite;
						break;
				}
			}
			else // an item
			{
				ShortcutsImg[i].sprite = ShortCutSprite[0];

				// ID 0 binds the shortcut to the thrown slot's item. If that slot is empty, the
				// button keeps its current picture and text.
				if (Main.myShortcutID[i] == 0)
				{
					if (Thrown.item != null)
					{
						Shortcuts[i].GetComponent<InventorySlot>().itemRef = Main.ActiveHero.inventory.thrown;
						ShortcutsItemImg[i].sprite = Thrown.item.GetComponent<Image>().sprite;
						ShortcutsTXT[i].text = string.Empty + Shortcuts[i].GetComponent<InventorySlot>().itemRef.usageCount;
					}
				}
				else if (Consummables[Main.myShortcutID[i] - 1].item != null)
				{
					// ID 3 binds to Consummables[2]. The button shows that icon's sprite and the
					// item's usageCount, and itemRef keeps the Item for ApplyShortcut.
					Shortcuts[i].GetComponent<InventorySlot>().itemRef = Consummables[Main.myShortcutID[i] - 1].item.GetComponent<DragWHandler>().myItem;
					ShortcutsItemImg[i].sprite = Consummables[Main.myShortcutID[i] - 1].item.GetComponent<Image>().sprite;
					ShortcutsTXT[i].text = string.Empty + Shortcuts[i].GetComponent<InventorySlot>().itemRef.usageCount;
				}
				else
				{
					ShortcutsImg[i].sprite = ShortCutSprite[0];
					ShortcutsItemImg[i].sprite = invisibleSprite;
					Shortcuts[i].GetComponent<InventorySlot>().itemRef = null;
					ShortcutsTXT[i].text = string.Empty;
					Main.myShortcutType[i] = ShortcutType.empty;
					Main.myShortcutID[i] = 0;
				}


			}
		}
	}

	/// <summary>
	/// Redraws one shortcut button (0-based numi) after an assignment. An item shortcut takes its
	/// picture from the icon currently being dragged; if no drag is in progress or itemRef is null,
	/// the shortcut is cleared to empty.
	/// </summary>
	public void SetShortCut(int numi)
	{
		if (Main.myShortcutType[numi] == ShortcutType.empty)
		{
			ShortcutsImg[numi].sprite = ShortCutSprite[0];
			ShortcutsItemImg[numi].sprite = invisibleSprite;
			ShortcutsTXT[numi].text = string.Empty;
		}
		else if (Main.myShortcutType[numi] == ShortcutType.rune)
		{
			ShortcutsImg[numi].sprite = ShortCutSprite[1];
			ShortcutsTXT[numi].text = string.Empty;

			switch (Main.ActiveHeroStats.HeroClass)
			{
				case typeClass.Warrior:
					ShortcutsItemImg[numi].sprite = GameData.Instance.WarriorRunes[Main.myShortcutID[numi] - 1].SpellSprite;
					break;
				case typeClass.Archer:
					ShortcutsItemImg[numi].sprite = GameData.Instance.ArcherRunes[Main.myShortcutID[numi] - 1].SpellSprite;
					break;
				case typeClass.Priest:
					ShortcutsItemImg[numi].sprite = GameData.Instance.PriestRunes[Main.myShortcutID[numi] - 1].SpellSprite;
					break;
				case typeClass.Mage:
					ShortcutsItemImg[numi].sprite = GameData.Instance.MageRunes[Main.myShortcutID[numi] - 1].SpellSprite;
					break;
				case typeClass.Thief:
					ShortcutsItemImg[numi].sprite = GameData.Instance.ThiefRunes[Main.myShortcutID[numi] - 1].SpellSprite;
					break;
			}
		}
		else // an item
		{
			ShortcutsImg[numi].sprite = ShortCutSprite[0];
			ShortcutsTXT[numi].text = string.Empty + Shortcuts[numi].GetComponent<InventorySlot>().itemRef.usageCount;

			if (Shortcuts[numi].GetComponent<InventorySlot>().itemRef != null && DragWHandler.itemBeingDragged != null)
			{
				ShortcutsItemImg[numi].sprite = DragWHandler.itemBeingDragged.GetComponent<Image>().sprite;
			}
			else // vide
			{
				ShortcutsImg[numi].sprite = ShortCutSprite[0];
				ShortcutsItemImg[numi].sprite = invisibleSprite;
				Shortcuts[numi].GetComponent<InventorySlot>().itemRef = null;
				Main.myShortcutType[numi] = ShortcutType.empty;
				Main.myShortcutID[numi] = 0;
			}
		}
	}

	/// <summary>
	/// Clears a shortcut that references an item being dropped. The loop keeps the last match, so
	/// if several buttons hold the same item only the highest-numbered one is cleared.
	/// </summary>
	public void TestDropShortcut(Item testItem)
	{
		bool testC = false;
		int numc = 0;

		for (int i = 0; i < 5; i++)
		{           
            if (Shortcuts[i].GetComponent<InventorySlot>().itemRef == testItem)
			{
				testC = true;			// important, stocker le numero de shortcut item en cause
				numc = i;
			}
		}

		if (testC)
		{
			ShortcutsImg[numc].sprite = ShortCutSprite[0];
			ShortcutsItemImg[numc].sprite = invisibleSprite;
			ShortcutsTXT[numc].text = string.Empty;
			Shortcuts[numc].GetComponent<InventorySlot>().itemRef = null;
			Main.myShortcutType[numc] = ShortcutType.empty;
			Main.myShortcutID[numc] = 0;
        }
	}

	/// <summary>
	/// Brings all five shortcuts back in line with the slots after items move or are used. For item
	/// shortcuts the ID is re-read from itemRef.SlotNum, so a potion moved from consumable slot 2
	/// to slot 4 gets ID 4 and follows it. If the slot no longer holds an icon, the shortcut
	/// becomes empty.
	/// </summary>
	public void SynchroShortCut()
	{
		for (int i = 0; i < 5; i++)
		{
			if (Main.myShortcutType[i] == ShortcutType.empty) // vide
			{
				ShortcutsImg[i].sprite = ShortCutSprite[0];
				ShortcutsItemImg[i].sprite = invisibleSprite;
				ShortcutsTXT[i].text = string.Empty;
				Shortcuts[i].GetComponent<InventorySlot>().itemRef = null;
			} 
			else if (Main.myShortcutType[i] == ShortcutType.rune) // rune
			{
				ShortcutsImg[i].sprite = ShortCutSprite[1];
				ShortcutsTXT[i].text = string.Empty;

				switch (Main.ActiveHeroStats.HeroClass)
				{
					case typeClass.Warrior:
						ShortcutsItemImg[i].sprite = GameData.Instance.WarriorRunes[Main.myShortcutID[i] - 1].SpellSprite;
						break;
					case typeClass.Archer:
						ShortcutsItemImg[i].sprite = GameData.Instance.ArcherRunes[Main.myShortcutID[i] - 1].SpellSprite;
						break;
					case typeClass.Priest:
						ShortcutsItemImg[i].sprite = GameData.Instance.PriestRunes[Main.myShortcutID[i] - 1].SpellSprite;
						break;
					case typeClass.Mage:
						ShortcutsItemImg[i].sprite = GameData.Instance.MageRunes[Main.myShortcutID[i] - 1].SpellSprite;
						break;
					case typeClass.Thief:
						ShortcutsItemImg[i].sprite = GameData.Instance.ThiefRunes[Main.myShortcutID[i] - 1].SpellSprite;
						break;
				}
			}
			else if (Shortcuts[i].GetComponent<InventorySlot>().itemRef != null) // Si il y a un objet dans le inventory slot
			{
				// SlotNum 0, an equipped item, maps the shortcut to the thrown slot below.
				Main.myShortcutID[i] = Shortcuts[i].GetComponent<InventorySlot>().itemRef.SlotNum;
				ShortcutsTXT[i].text = string.Empty + Shortcuts[i].GetComponent<InventorySlot>().itemRef.usageCount;
				ShortcutsImg[i].sprite = ShortCutSprite[0];

				if (Main.myShortcutID[i] == 0)
				{
					if (Thrown.item != null)
					{
						Shortcuts[i].GetComponent<InventorySlot>().itemRef = Main.ActiveHero.inventory.thrown;
						ShortcutsItemImg[i].sprite = Thrown.item.GetComponent<Image>().sprite;
					}
				}
				else if (Consummables[Main.myShortcutID[i] - 1].item != null)
				{
					// itemRef is replaced with the Item from the icon now in that slot, which may
					// differ from the one previously held.
					Shortcuts[i].GetComponent<InventorySlot>().itemRef = Consummables[Main.myShortcutID[i] - 1].item.GetComponent<DragWHandler>().myItem;
					ShortcutsItemImg[i].sprite = Consummables[Main.myShortcutID[i] - 1].item.GetComponent<Image>().sprite;
				}
				else
				{
					ShortcutsImg[i].sprite = ShortCutSprite[0];
					ShortcutsItemImg[i].sprite = invisibleSprite;
					ShortcutsTXT[i].text = string.Empty;
					Shortcuts[i].GetComponent<InventorySlot>().itemRef = null;
					Main.myShortcutType[i] = ShortcutType.empty;
					Main.myShortcutID[i] = 0;
				}
			}
			else //avant inventory slot vide
			{
				// An item-type shortcut with no itemRef is reset to empty with ID 0.
				ShortcutsImg[i].sprite = ShortCutSprite[0];
				ShortcutsItemImg[i].sprite = invisibleSprite;
				ShortcutsTXT[i].text = string.Empty;
				Shortcuts[i].GetComponent<InventorySlot>().itemRef = null;
				Main.myShortcutType[i] = ShortcutType.empty;
				Main.myShortcutID[i] = 0;
			}
		}
	}

	/// <summary>
	/// Triggers shortcut numi (1-based) unless a menu or a reading panel is open. Runes go to
	/// ELVAVEL_UI for precasting. Potions, scrolls and food are used through the hero's inventory,
	/// and the icon and shortcut are removed first when this is the last use. An empty shortcut
	/// only plays the refusal sound.
	/// </summary>
	public void ApplyShortcut(int numi)
	{
		if (Main.MyState != GameState.Menu && Main.MyState != GameState.Reading)
		{
			switch(Main.myShortcutType[numi-1])
			{
				case ShortcutType.empty:
					AudioController.Play("NotGood");
					break;

				case ShortcutType.rune:

					// Only one spell can be precast at a time; a second rune shortcut is refused
					// with a message.
					if (Main.SpellPrecasted)
					{
						AudioController.Play("NotGood");
						ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["magic"] + " <color=orange>An another is being casted.<color=white>");
					}
					else
					{
						string ToAdd = string.Empty;

						switch (Main.ActiveHeroStats.HeroClass)
						{
							case typeClass.Warrior:
								ToAdd = GameData.Instance.WarriorRunes[Main.myShortcutID[numi-1] - 1].CastString;
								break;
							case typeClass.Archer:
								ToAdd = GameData.Instance.ArcherRunes[Main.myShortcutID[numi - 1] - 1].CastString;
								break;
							case typeClass.Priest:
								ToAdd = GameData.Instance.PriestRunes[Main.myShortcutID[numi - 1] - 1].CastString;
								break;
							case typeClass.Mage:
								ToAdd = GameData.Instance.MageRunes[Main.myShortcutID[numi - 1] - 1].CastString;
								break;
							case typeClass.Thief:
								ToAdd = GameData.Instance.ThiefRunes[Main.myShortcutID[numi - 1] - 1].CastString;
								break;
						}

						// Precasting starts from the rune's cast string, the same digit string
						// ShowInfoRune draws.
						ELVAVEL_UI.instance.ActivatedRunes = ToAdd;
						ELVAVEL_UI.instance.PrecastSpell();
					}
					
					break;

				case ShortcutType.potion:

					if (Shortcuts[numi-1].GetComponent<InventorySlot>().itemRef != null)
					{
						AudioController.Play("Drink");

						// Drinking a potion reveals its kind, the same way paid identification
						// does.
						if (Main.potionBool.ContainsKey(Shortcuts[numi - 1].GetComponent<InventorySlot>().itemRef.Name))
						{
							Main.potionBool[Shortcuts[numi - 1].GetComponent<InventorySlot>().itemRef.Name] = true;
						}

						// When exactly one use is left, the icon is destroyed and the shortcut
						// marked empty before Use consumes the item. ID 0 looks in the thrown
						// slot; any other ID looks at that consumable slot.
						if (Shortcuts[numi - 1].GetComponent<InventorySlot>().itemRef.usageCount == 1)
						{
							// Detruire item et retirer les stocks Icons

							if (Main.myShortcutID[numi - 1] == 0)
							{
								if (Thrown.item != null)
								{
									Destroy(Thrown.item);
									Main.myShortcutType[numi - 1] = ShortcutType.empty;
								}
							}
							else
							{                                
								if (Consummables[Main.myShortcutID[numi - 1] - 1].item != null)
								{
									Destroy(Consummables[Main.myShortcutID[numi - 1] - 1].item);
									Main.myShortcutType[numi - 1] = ShortcutType.empty;
								}
							}
						}

						// Use runs on the stored Item even when its icon was just destroyed.
						// SynchroShortCut then clears or rebinds the button from the slots'
						// current state.
						Main.ActiveHero.inventory.Use(Shortcuts[numi - 1].GetComponent<InventorySlot>().itemRef);
						UIInventory.instance.testConsFreeSpace();
						SynchroShortCut();
					}
					
					break;

				case ShortcutType.scroll:

					if (Shortcuts[numi - 1].GetComponent<InventorySlot>().itemRef != null)
					{
						AudioController.Play("Read");

						if (Main.scrollBool.ContainsKey(Shortcuts[numi - 1].GetComponent<InventorySlot>().itemRef.Name))
						{
							Main.scrollBool[Shortcuts[numi - 1].GetComponent<InventorySlot>().itemRef.Name] = true;
						}

						// Scrolls and food use the same last-use rule, but only through consumable
						// slots, so their IDs are expected to be 1 or more.
						if (Shortcuts[numi - 1].GetComponent<InventorySlot>().itemRef.usageCount == 1)
						{
							// Detruire item et retirer les stocks Icons

							if (Consummables[Main.myShortcutID[numi - 1] - 1].item != null)
							{
								Destroy(Consummables[Main.myShortcutID[numi - 1] - 1].item);
								Main.myShortcutType[numi - 1] = ShortcutType.empty;
							}
						}

						Main.ActiveHero.inventory.Use(Shortcuts[numi - 1].GetComponent<InventorySlot>().itemRef);
						UIInventory.instance.testConsFreeSpace();
						SynchroShortCut();
					}

					break;

				case ShortcutType.food:

					if (Shortcuts[numi - 1].GetComponent<InventorySlot>().itemRef != null)
					{
						AudioController.Play("Eat");

						if (Shortcuts[numi - 1].GetComponent<InventorySlot>().itemRef.usageCount == 1)
						{
							// Detruire item et retirer les stocks Icons

							if (Consummables[Main.myShortcutID[numi - 1] - 1].item != null)
							{
								Destroy(Consummables[Main.myShortcutID[numi - 1] - 1].item);
								Main.myShortcutType[numi - 1] = ShortcutType.empty;
							}
						}

						Main.ActiveHero.inventory.Use(Shortcuts[numi - 1].GetComponent<InventorySlot>().itemRef);
						UIInventory.instance.testConsFreeSpace();
						SynchroShortCut();
					}

					break;
			}

			// Both interfaces refresh after any handled shortcut, including an empty one, as long
			// as the game state allows shortcuts.
			RefreshUI();
			ELVAVEL_UI.instance.UpdateUI();
		}
	}
    #endregion
}
