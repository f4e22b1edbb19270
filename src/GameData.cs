/*
 * Boots the game's shared state when the first scene starts and keeps one object alive for the
 * rest of the run. Awake fills the static Main fields with the settings for a new game: counters,
 * potion and scroll looks paired to their names at random for this run, a keyword-to-sprite-tag
 * table, and every fixed UI, bestiary, tutorial and tooltip string. It then loads prefabs and
 * sprites from Resources into arrays that other code reads by slot number. The order of these
 * steps matters: InitDICO must create Main.TSprite and Main.PotionLook before the info-panel text
 * and the sprite arrays that use them, and LoadGame.PlayerPref runs only after Main.ListDeathStats
 * has been replaced by an empty list. Unless Edit is set, the MainMenu scene loads two seconds
 * later, and this object survives that scene change and stays reachable through the lazily cached
 * Instance property.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Elvavel;
using TELNODOR;
using DG.Tweening;
/// <summary>
/// Scene component that holds the rune sets and the room and hazard prefab lists assigned in the
/// inspector, plus the arrays built at start-up. Each copy that wakes rebuilds every static table
/// in Main from scratch, so the boot scene is where it belongs.
/// </summary>
public class GameData : MonoBehaviour 
{
	/// <summary>
	/// Backing cache for Instance; stays null until the first read of Instance finds an object.
	/// </summary>
	private static GameData _instance;
	[SerializeField]
	private HeroStats myHero;
	/// <summary>
	/// Head portraits indexed [profession, gender, variant]: profession 0 to 4 in Warrior, Archer,
	/// Priest, Mage, Thief order, gender 0 male and 1 female, variant 0 to 5. Unity does not
	/// serialize multidimensional arrays, so this is filled only in code by LoadResources and is
	/// null before that runs.
	/// </summary>
	public Sprite[,,] myHeads;
	/// <summary>
	/// Assigned in LoadResources from Sprites/Null.
	/// </summary>
	public Sprite nullSprite;
	/// <summary>
	/// Twelve slot backgrounds built by LoadResources. Index 0 uses a different asset number from
	/// the one its own index would give.
	/// </summary>
	public Sprite[] inventoryBack;
	/// <summary>
	/// One sprite per potion look and one per scroll look. Their sizes come from Main.PotionLook
	/// and Main.ScrollLook, so these stay null until InitDICO has created those arrays and
	/// LoadResources has run.
	/// </summary>
	public Sprite[] potionsSprite;
	public Sprite[] scrollsSprite;
	/// <summary>
	/// Four frames loaded from MagicCompas1 to MagicCompas4 by LoadResources.
	/// </summary>
	public Sprite[] compasSprite;
	/// <summary>
	/// Rune sets for each profession, assigned in the inspector. InitRunes clears isKnown on every
	/// element at start-up, so no rune begins a run marked as known.
	/// </summary>
	public Rune[] WarriorRunes;
	public Rune[] ArcherRunes;
	public Rune[] PriestRunes;
	public Rune[] MageRunes;
	public Rune[] ThiefRunes;
	/// <summary>
	/// Floating combat-text prefabs. LoadResources replaces the whole array with 19 freshly loaded
	/// entries, so anything set in the inspector is discarded, and callers depend on the slot
	/// numbers fixed there.
	/// </summary>
	public GameObject[] ShowInfo;
	/// <summary>
	/// Effect prefabs. LoadResources replaces the array with 30 slots loaded by path, discarding
	/// inspector values in the same way.
	/// </summary>
	public GameObject[] MyEffect;
	/// <summary>
	/// Loaded from Prefabs/ShadowHold by LoadResources.
	/// </summary>
	public GameObject MyShadow;
	[SerializeField]
	private HeroStats myHeroStats;
	/// <summary>
	/// When true, Awake still builds every table but does not schedule the jump to the MainMenu
	/// scene, so the boot scene stays open.
	/// </summary>
	public bool Edit;
	/// <summary>
	/// Room prefab lists filled in the inspector. The field initializers give a new instance empty
	/// lists instead of null before any serialized data is applied.
	/// </summary>
	public List<GameObject> roomHall1 = new List<GameObject>();
	public List<GameObject> roomHall1Deco = new List<GameObject>();
	public List<GameObject> roomHall2 = new List<GameObject>();
	public List<GameObject> roomHall2Deco = new List<GameObject>();
	public List<GameObject> roomHall3 = new List<GameObject>();
	public List<GameObject> roomHall3Deco = new List<GameObject>();
	public List<GameObject> roomHall4 = new List<GameObject>();
	public List<GameObject> roomHall4Deco = new List<GameObject>();
	public List<GameObject> roomDining = new List<GameObject>();
	public List<GameObject> roomColumns = new List<GameObject>();
	public List<GameObject> roomChasm = new List<GameObject>();
	public List<GameObject> roomThrone1 = new List<GameObject>();
	public List<GameObject> roomThrone2 = new List<GameObject>();
	public List<GameObject> roomThrone3 = new List<GameObject>();
	public List<GameObject> roomThrone4 = new List<GameObject>();
	public List<GameObject> roomGuard = new List<GameObject>();
	public List<GameObject> roomPrison = new List<GameObject>();
	public List<GameObject> roomPrisonDeco = new List<GameObject>();
	public List<GameObject> roomTraining = new List<GameObject>();
	public List<GameObject> roomKitchen = new List<GameObject>();
	public List<GameObject> roomKitchenDeco = new List<GameObject>();
	public List<GameObject> roomWizardry = new List<GameObject>();
	public List<GameObject> roomAlchemy = new List<GameObject>();
	public List<GameObject> roomStorage = new List<GameObject>();
	public List<GameObject> roomCatacomb = new List<GameObject>();
	public List<GameObject> roomCatacombDeco = new List<GameObject>();
	public List<GameObject> roomForge = new List<GameObject>();
	public List<GameObject> roomChurch = new List<GameObject>();
	public List<GameObject> roomSpidernest = new List<GameObject>();
	public List<GameObject> roomMonsterlair = new List<GameObject>();
	public List<GameObject> roomVodun = new List<GameObject>();
	public List<GameObject> roomVodunDeco = new List<GameObject>();
	public List<GameObject> roomEmbalm = new List<GameObject>();
	public List<GameObject> roomTorture = new List<GameObject>();
	public List<GameObject> roomTortureDeco = new List<GameObject>();
	public List<GameObject> roomBath = new List<GameObject>();
	public List<GameObject> hazardFlood = new List<GameObject>();
	public List<GameObject> hazardSewer = new List<GameObject>();
	public List<GameObject> hazardHidden = new List<GameObject>();
	public List<GameObject> hazardClosed = new List<GameObject>();
	public List<GameObject> hazardOvegrown = new List<GameObject>();
	public List<GameObject> hazardTrap = new List<GameObject>();

	/// <summary>
	/// Finds the component lazily. The first read searches the loaded scenes with FindObjectOfType
	/// and caches the result, and later reads return the cache. Unity's overloaded == treats a
	/// destroyed object as null, so after the cached object is destroyed the next read searches
	/// again. If no active GameData exists, the result is null and every read repeats the search.
	/// </summary>
	public static GameData Instance
	{
		get
		{
			if (_instance == null)
			{
			_instance = FindObjectOfType<GameData>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Runs once when the component wakes, before any Start. Each step below relies on the tables
	/// built by the steps before it.
	/// </summary>
	void Awake()
    {
		// Waits for one vertical blank per frame, which caps the frame rate at the display's
		// refresh rate.
		QualitySettings.vSyncCount  =1;
		// Every boot starts from a new, empty death list. The record read below can therefore only
		// come from what LoadGame.PlayerPref adds in this same Awake.
		Main.ListDeathStats = new List<DeadStat>();
		// Keeps this GameObject, along with its inspector-assigned rune and prefab data, when
		// MainMenu replaces the current scene.
		DontDestroyOnLoad (gameObject);
		// InitData must run before LoadResources. The potion and scroll sprite arrays take their
		// sizes from Main.PotionLook and Main.ScrollLook, and those exist only after InitData has
		// called InitDICO. With the two calls swapped, reading their Length would throw
		// NullReferenceException.
		InitData();
		LoadResources();

		// Runs after all defaults are in place, so any value it sets is not reset by InitData
		// afterwards.
		LoadGame.PlayerPref();

		// The total score comes only from the first death record, not from a sum of all records,
		// and it is zero when there are none. If Score is a fractional type, the cast keeps only
		// the whole part, so 1520.75 becomes 1520.
		if(Main.ListDeathStats.Count > 0){
			Main.scoreTotal = (int)Main.ListDeathStats[0].Score;
		}else{
			Main.scoreTotal=0;
		}

		// In edit mode the scene is left as it is. Otherwise the menu load is scheduled for later
		// instead of done at once.
		if(!Edit){
			// Invoke finds the method by this name string after two seconds of scaled game time.
			// Renaming loadAppli without changing the string quietly stops the menu from loading,
			// and a Time.timeScale of zero holds it back for as long as time stays stopped.
			Invoke("loadAppli",2);
		}
	}

	/// <summary>
	/// Called by the delayed Invoke in Awake. It loads the scene named MainMenu, which has to be
	/// listed in the build settings for the load to succeed.
	/// </summary>
	void loadAppli(){ 	
		Application.LoadLevel("MainMenu");
	}

	/// <summary>
	/// Builds the consumable name tables, the random pairing for this run between potion or scroll
	/// names and their looks, and the keyword-to-sprite-tag table. It creates TSprite anew, but it
	/// adds into potionLookID, scrollLookID, potionDico, potionBool, scrollDico and scrollBool
	/// without creating them. Those six dictionaries must therefore already exist, and a second
	/// call would add the same keys again, making Dictionary.Add throw ArgumentException.
	/// </summary>
	public void InitDICO(){
		//Creation des nom des Items comsommables	
		Main.PotionName = new string[]{"Health Potion","Mana Potion","Water Potion","Poison Potion","Acid Potion",
		"Strength Potion","Weakness Potion","Cure Potion"};
		// PotionName with PotionLook, and ScrollName with ScrollLook, are pairs of parallel arrays
		// with eight entries each. The loops below index each name array using its look array's
		// length, so the two arrays of a pair must keep the same count.
		Main.PotionLook = new string[]{"Pink", "Blue", "Green", "Yellow", "Red", "Orange", "Bubbly", "Grey"};
		Main.ScrollName = new string[]{"Scroll Fireball", "Scroll Destruction", "Scroll Teleport", "Scroll Enchantment", "Scroll Curse",
		"Scroll Identification", "Scroll Uncurse", "Scroll Recharge"};
		Main.ScrollLook = new string[]{"XAR","ZAP","IKI","HAL","KAH","GOR","XUL","CHA"};
		
		//Shortcut
		Main.myShortcutType = new ShortcutType[5];
		// Five shortcut slots stored as two parallel arrays, a type and an id, that share the same
		// index.
		Main.myShortcutID = new int[5];
		
		//Init Dictionnaries
		for(int i=0; i<Main.PotionLook.Length;i++){
			// Gives each look a 1-based ID fixed by its place before the shuffle below, so Pink
			// gets 1 and Grey gets 8. Because this runs first, a look keeps the same ID on every
			// run while the potion it stands for changes.
			Main.potionLookID.Add(Main.PotionLook[i],i+1);
		}
		for(int i=0; i<Main.ScrollLook.Length;i++){
			// Same 1-based scheme for scroll labels: the first label in the literal list gets 1
			// and the eighth gets 8, whatever the shuffle does afterwards.
			Main.scrollLookID.Add(Main.ScrollLook[i],i+1);
		}
		//InitTSprite
		Main.TSprite = new Dictionary<string, string>();
		Main.TSprite.Add("attack","<sprite=0>");
		Main.TSprite.Add("armor","<sprite=1>");
		Main.TSprite.Add("defense","<sprite=2>");
		Main.TSprite.Add("accuracy","<sprite=3>");
		Main.TSprite.Add("mana","<sprite=4>");
		Main.TSprite.Add("life","<sprite=5>");
		Main.TSprite.Add("gold","<sprite=6>");
		Main.TSprite.Add("curse","<sprite=7>");
		Main.TSprite.Add("blob","<sprite=8>");
		Main.TSprite.Add("bleed","<sprite=9>");
		Main.TSprite.Add("retribution","<sprite=10>");
		Main.TSprite.Add("flame","<sprite=11>");
		Main.TSprite.Add("purcent","<sprite=12>");
		Main.TSprite.Add("magic","<sprite=13>");
		Main.TSprite.Add("fire","<sprite=14>");
		Main.TSprite.Add("water","<sprite=15>");
		Main.TSprite.Add("earth","<sprite=16>");
		Main.TSprite.Add("electricity","<sprite=17>");
		Main.TSprite.Add("void","<sprite=18>");
		Main.TSprite.Add("poison","<sprite=19>");
		Main.TSprite.Add("divine","<sprite=20>");
		Main.TSprite.Add("chaos","<sprite=21>");
		Main.TSprite.Add("wind","<sprite=22>");
		Main.TSprite.Add("nature","<sprite=23>");
		Main.TSprite.Add("magical","<sprite=24>");
		Main.TSprite.Add("strength","<sprite=25>");
		Main.TSprite.Add("dexterity","<sprite=26>");
		Main.TSprite.Add("intelligence","<sprite=27>");
		Main.TSprite.Add("wisdom","<sprite=28>");
		Main.TSprite.Add("constitution","<sprite=29>");
		Main.TSprite.Add("speed","<sprite=30>");
		Main.TSprite.Add("evade","<sprite=31>");
		Main.TSprite.Add("critical","<sprite=32>");
		Main.TSprite.Add("acid","<sprite=33>");
		Main.TSprite.Add("waterdrop","<sprite=34>");
		Main.TSprite.Add("range","<sprite=35>");
		Main.TSprite.Add("duration","<sprite=36>");
		Main.TSprite.Add("food","<sprite=37>");
		Main.TSprite.Add("effect","<sprite=38>");
		Main.TSprite.Add("slash","<sprite=39>");
		Main.TSprite.Add("bag","<sprite=40>");
		Main.TSprite.Add("levelup","<sprite=41>");
		Main.TSprite.Add("target","<sprite=42>");
		Main.TSprite.Add("weight","<sprite=43>");
		Main.TSprite.Add("pickup","<sprite=44>");
		Main.TSprite.Add("sleep","<sprite=45>");
		Main.TSprite.Add("male","<sprite=46>");
		Main.TSprite.Add("female","<sprite=47>");
		// The five profession keywords, at 48 to 52, follow the same Warrior, Archer, Priest,
		// Mage, Thief order used by myHeads and the profession text in Creation1TXT.
		Main.TSprite.Add("warrior","<sprite=48>");
		Main.TSprite.Add("archer","<sprite=49>");
		Main.TSprite.Add("priest","<sprite=50>");
		Main.TSprite.Add("mage","<sprite=51>");
		Main.TSprite.Add("thief","<sprite=52>");
		Main.TSprite.Add("wimpy","<sprite=53>");
		Main.TSprite.Add("standard","<sprite=54>");
		Main.TSprite.Add("tough","<sprite=55>");
		Main.TSprite.Add("permanent","<sprite=56>");
		Main.TSprite.Add("autosave","<sprite=57>");
		Main.TSprite.Add("nofood","<sprite=58>");
		Main.TSprite.Add("potion","<sprite=59>");
		Main.TSprite.Add("scroll","<sprite=60>");
		Main.TSprite.Add("ration","<sprite=61>");
		Main.TSprite.Add("champion","<sprite=62>");
		Main.TSprite.Add("heavy","<sprite=63>");
		Main.TSprite.Add("runic","<sprite=64>");
		Main.TSprite.Add("ninja","<sprite=65>");
		Main.TSprite.Add("hunter","<sprite=66>");
		Main.TSprite.Add("merchant","<sprite=67>");
		// Twenty rune keywords at sprite indexes 68 to 87, in the same order as the rune name and
		// description pairs in Creation3TXT. Lookups must use these exact key spellings, including
		// r-forest and r-ninjustsu.
		Main.TSprite.Add("r-justice","<sprite=68>");
		Main.TSprite.Add("r-fury","<sprite=69>");
		Main.TSprite.Add("r-dark","<sprite=70>");
		Main.TSprite.Add("r-draconic","<sprite=71>");
		Main.TSprite.Add("r-elfic","<sprite=72>");
		Main.TSprite.Add("r-forest","<sprite=73>");
		Main.TSprite.Add("r-wind","<sprite=74>");
		Main.TSprite.Add("r-drownic","<sprite=75>");
		Main.TSprite.Add("r-life","<sprite=76>");
		Main.TSprite.Add("r-death","<sprite=77>");
		Main.TSprite.Add("r-nature","<sprite=78>");
		Main.TSprite.Add("r-chaos","<sprite=79>");
		Main.TSprite.Add("r-fire","<sprite=80>");
		Main.TSprite.Add("r-water","<sprite=81>");
		Main.TSprite.Add("r-air","<sprite=82>");
		Main.TSprite.Add("r-earth","<sprite=83>");
		Main.TSprite.Add("r-ninjustsu","<sprite=84>");
		Main.TSprite.Add("r-poison","<sprite=85>");
		Main.TSprite.Add("r-shadow","<sprite=86>");
		Main.TSprite.Add("r-robbery","<sprite=87>");
		// Ten deity keywords at 88 to 97, in the same order as the deity pairs in Creation3TXT.
		Main.TSprite.Add("ishtar","<sprite=88>");
		Main.TSprite.Add("marduk","<sprite=89>");
		Main.TSprite.Add("silvanus","<sprite=90>");
		Main.TSprite.Add("dunatis","<sprite=91>");
		Main.TSprite.Add("hel","<sprite=92>");
		Main.TSprite.Add("idun","<sprite=93>");
		Main.TSprite.Add("hecate","<sprite=94>");
		Main.TSprite.Add("tyche","<sprite=95>");
		Main.TSprite.Add("kali","<sprite=96>");
		Main.TSprite.Add("ratri","<sprite=97>");
		Main.TSprite.Add("poisonweapon","<sprite=98>");
		Main.TSprite.Add("crown","<sprite=99>");
		Main.TSprite.Add("alert","<sprite=100>");
		// Twelve skill keywords at 101 to 112, the same count as the InfoSkills descriptions.
		Main.TSprite.Add("athletics","<sprite=101>");
		Main.TSprite.Add("archery","<sprite=102>");
		Main.TSprite.Add("logic","<sprite=103>");
		Main.TSprite.Add("piety","<sprite=104>");
		Main.TSprite.Add("herbalism","<sprite=105>");
		Main.TSprite.Add("arcanism","<sprite=106>");
		Main.TSprite.Add("alchemy","<sprite=107>");
		Main.TSprite.Add("vitality","<sprite=108>");
		Main.TSprite.Add("marksmanship","<sprite=109>");
		Main.TSprite.Add("soldiering","<sprite=110>");
		Main.TSprite.Add("luck","<sprite=111>");
		Main.TSprite.Add("acrobatics","<sprite=112>");
		// Nine keys with a t- prefix at 113 to 121. The prefix is part of the key, so lookups must
		// include it.
		Main.TSprite.Add("t-dragon","<sprite=113>");
		Main.TSprite.Add("t-cube","<sprite=114>");
		Main.TSprite.Add("t-mimic","<sprite=115>");
		Main.TSprite.Add("t-feral","<sprite=116>");
		Main.TSprite.Add("t-poisonous","<sprite=117>");
		Main.TSprite.Add("t-magical","<sprite=118>");
		Main.TSprite.Add("t-undead","<sprite=119>");
		Main.TSprite.Add("t-vampiric","<sprite=120>");
		Main.TSprite.Add("t-elemental","<sprite=121>");
		Main.TSprite.Add("key","<sprite=122>");
		Main.TSprite.Add("lock","<sprite=123>");
		// rune1 to rune9 sit at 124 to 132, and InfoPanels[6] builds its text from six of them.
		Main.TSprite.Add("rune1","<sprite=124>");
		Main.TSprite.Add("rune2","<sprite=125>");
		Main.TSprite.Add("rune3","<sprite=126>");
		Main.TSprite.Add("rune4","<sprite=127>");
		Main.TSprite.Add("rune5","<sprite=128>");
		Main.TSprite.Add("rune6","<sprite=129>");
		Main.TSprite.Add("rune7","<sprite=130>");
		Main.TSprite.Add("rune8","<sprite=131>");
		Main.TSprite.Add("rune9","<sprite=132>");
		// Highest index in use; the next new keyword would take index 134.
		Main.TSprite.Add("nightmare","<sprite=133>");

		//Melange Alea
		for (int t=0; t<Main.PotionLook.Length;t++){
			string temp = Main.PotionLook[t];
			int randomIndex = UnityEngine.Random.Range(t, Main.PotionLook.Length);
			Main.PotionLook[t] = Main.PotionLook[randomIndex];
			Main.PotionLook[randomIndex] = temp;
		}
		// Same shuffle for the scroll labels. Both use UnityEngine.Random, so the outcome follows
		// that generator's current state.
		for (int t=0; t<Main.ScrollLook.Length;t++){
			string temp = Main.ScrollLook[t];
			int randomIndex = UnityEngine.Random.Range(t, Main.ScrollLook.Length);
			Main.ScrollLook[t] = Main.ScrollLook[randomIndex];
			Main.ScrollLook[randomIndex] = temp;
		}
		//Init Dictionnaries
		for(int i=0; i<Main.PotionLook.Length;i++){
			Main.potionDico.Add(Main.PotionName[i],Main.PotionLook[i]);
			// Every name gets a flag that starts false for the run, keyed by the real name rather
			// than by the look.
			Main.potionBool.Add(Main.PotionName[i],false);
		}
		for(int i=0; i<Main.ScrollLook.Length;i++){
			Main.scrollDico.Add(Main.ScrollName[i],Main.ScrollLook[i]);
			Main.scrollBool.Add(Main.ScrollName[i],false);
		}

	}


	/// <summary>
	/// Puts every run-wide counter and flag in Main into its new-game state, clears rune knowledge,
	/// sets up the hero stats object found in the scene, builds the dictionaries through InitDICO
	/// and then fills the fixed text tables. Arrays are created at fixed sizes and filled by
	/// literal index. Slots no assignment reaches stay null, so code reading the partly filled
	/// tables must stay inside the filled range or check for null.
	/// </summary>
	void InitData(){
		Main.numversionf = 1.06f;
		// Defaults for a fresh boot: no reload requested, and a new game assumed.
		Main.ReloadSave = false;
		Main.NewGame = true;
		// Each creation-screen table is one larger than the highest index assigned below (42, 16
		// and 87), so all three are filled completely.
		Main.Creation1TXT = new string[42];
		Main.Creation2TXT = new string[16];
		Main.Creation3TXT = new string[87];
		// Dungeon zones are numbered from 1.
		Main.DungeonZone = 1;
		Main.EstimatedLevel = 0;
		Main.FallenHeroes = new List<string>();
		Main.lifeCounter=0;
		Main.manaCounter=0;
		// Two hundred flags, all false after a boot. Valid indexes run from 0 to 199, and a higher
		// index throws IndexOutOfRangeException.
		Main.MobsID = new bool[200];
		// Running totals, one per skill level, with 12 entries for levels 0 to 11. For indexes 1
		// to 10 each value is 20·n·(n+1); for level 3 that is 20·3·4 = 240, so the step between
		// levels grows by 40 each time (40, 80, 120, …). Index 11 holds 2600.
		Main.SkillLevelXPBoard = new int[]{0,40,120,240,400,600,840,1120,1440,1800,2200,2600};
		//Bonus Par Niveau:
		Main.SkillLevelBonus = new int[]{0,2,4,6,8,10,12,14,16,18,20,22};
		// Clears rune knowledge before anything else reads it; InitRunes also replaces
		// MyknownSpells with an array that is all false.
		InitRunes();
		Main.SpellPrecasted = false;

		//Init Hero Base Stats
		Main.ActiveHeroStats = GameObject.Find("HeroStats").GetComponent<HeroStats>();
		// Init runs on the scene object here, before any later step reads Main.ActiveHeroStats.
		Main.ActiveHeroStats.Init();
		// Starting weapon choice: the ranged slot is active and melee is set to Nothing.
		Main.myActiveWeaponRanged = Wielded.Ranged;
		Main.myActiveWeaponMelee = Wielded.Nothing;

		Main.SpellPrecasted = false;
		// Has to come before the text tables below, because InfoPanels[6] reads Main.TSprite
		// entries that InitDICO creates.
		InitDICO();

		// Five rune explanation tables with 16 entries each, the same count as the MyknownSpells
		// flags that InitRunes creates.
		Main.ExplainRunesWarrior = new string[16];
		Main.ExplainRunesArcher = new string[16];
		Main.ExplainRunesPriest = new string[16];
		Main.ExplainRunesMage = new string[16];
		Main.ExplainRunesThief = new string[16];
		Main.InfoTXT = new string[10];
		Main.UITXT = new string[20];
		// Ten slots each, but only 0–8 are filled. Index 8 holds a general fallback line and index
		// 9 stays null.
		Main.InfoPotions =new string[10];
		Main.InfoScrolls =new string[10];
		// Twelve slots, of which 0–7 are filled below.
		Main.InfoInventory =new string[12];
		Main.InfoSkills =new string[12];
		// Ninety-two slots, all filled below.
		Main.InfoBeast =new string[92];

		// Ten story texts, all filled. Indexes 0–4 are the general story and ending texts, and 5–9
		// are character backgrounds.
		Main.InfoTXT[0] = "Cyndaria was once a peaceful kingdom, thanks to four sacred trees that brought prosperity across the realm. They are now dying without anybody knowing why.\n\nIt is said they're a link to Yggdrasil on Earth, channeling the divine tree's protective power to men.\nWithout their protection, war rages at the frontiers, crops are dying and plague is spreading amongst the people.\nFortunately, the sage council reveals that there's still hope to restore their ancient protective power: four sacred seeds have been kept deep inside the most dangerous dungeons of the realm.\nThey have the power to grow into four new sacred trees and link back the land of men to the divine plan of Yggdrasil.\n\n\n";
		Main.InfoTXT[1] = "Congratulations! You made it out alive from our demo and retrieved the first sacred seed. We hope you enjoyed this glimpse of Cyndaria.\n\nDiscover exciting new zones and monsters in the full version. And many more features to come.\n\nYou can already add the game to your Steam wishlist :)";
		Main.InfoTXT[2] = "Beat the dungeons with permadeath on to unlock this mode.\n\nEach win allows you to start the game with extra runes and better skills levels.";
		Main.InfoTXT[3] = "Congratulations! You made it alive from this epic quest, retrieved the last sacred seed and destroyed Belial's evil plan.\n\nCyndaria can now thrive and prosper under Yggdrasil's sacred protection. \n\nThe realm is now celebrating its new Hero!";
		Main.InfoTXT[4] = "The best warriors have volunteered to bring them back, but until now, nobody has succeeded.\nWho will be the next hero of Cyndaria? You decide to take on this challenge and venture towards the ancient Royal Crypt, where the entrance of the first dungeon lays.\n\nGood luck adventurer!";

		Main.InfoTXT[5] = "As a highborn and first protector of this land, you witnessed first hand what threat the demonic plane poses and it is your duty to protect your kingdom.";
		Main.InfoTXT[6] = "As an Elf, you are well acquainted with the tales of Yggdrasil: you know how crucial the sacred trees are. If no one's managed to bring back the seeds yet, there's no doubt you will.";
		Main.InfoTXT[7] = "Your masters always told you about the unseen but powerful blessings of Yggdrasil, and now you feel it is your divine duty to bring back the sacred seeds.";
		Main.InfoTXT[8] = "Just like everyone else, you knew about the trees and were grateful for their protection. Now that tragedy befalls upon Cyndaria, you feel that, with your powers, you're the best suited to bring back the sacred seeds.";
		Main.InfoTXT[9] = "You had heard about the sacred trees before, but it never meant much. The treasures you could find, however, and the glory you would gain, that does interest you.";

		// Bestiary text for each monster number from 0 to 91. The index is the only link between a
		// monster and its text, so inserting an entry in the middle would move every later one.
		Main.InfoBeast[0] = "Wrongly named by commoners, they are in fact Marsupials. Any cheese they can steal will be stored in their ventral pouch.";
		Main.InfoBeast[1] = "Small evil humanoids that hate sunlight, living in caves and underground dwellings. They only venture by night or on cloudy days to harass Dartmoor Plains' peasants.";
		Main.InfoBeast[2] = "These savage hyena-headed humanoids are social creatures who speak their own language and live in small hidden underground villages, capturing humans from time to time to eat them.";
		Main.InfoBeast[3] = "Ancients inhabitant of CrastRock Hamlet, near the Royal castle. They were infected by a Mythical Lycanthrope named WagenFrun.";
		Main.InfoBeast[4] = "They may look like simple rocks but are in fact small earth elementals. They're slow and you'll need a heavy weapon to break their natural armor.";
		Main.InfoBeast[5] = "Often found near Dartmoor Marshes, they have trouble moving outside muddy places but they love fights, wandering in the dungeons before coming back to their pond to regenerate their mud.";
		Main.InfoBeast[6] = "Ancient protectors created by the Church of Light priests, it seems they've became independant now that their old religion has been forgotten, and they now wander near the old temples.";
		Main.InfoBeast[7] = "This big lizard has the ability to create powerful waves of electricity from its body to paralyze its prey and eat it alive.";
		Main.InfoBeast[8] = "Often used as companions by high levels wizards, they naturally harness magical forces to create magical bolts from their hands.";
		Main.InfoBeast[9] = "This creature is in fact a low level demon projecting energy from the demonic planes. Its big eye struggles to stay hydrated, so it constantly secretes big tears.";
		Main.InfoBeast[10] = "This big, fast moving bat is a huge threat to cattle, but rarely attacks humans unless provoked.";
		Main.InfoBeast[11] = "Scourge of Dartmoor Marshes, this female mosquito bat is always thirsty for more blood to nourish her offsprings.";
		Main.InfoBeast[12] = "This strange bat is fire immune and can stock the marshes' gas to burn it at will, adding damages to its attacks.";
		Main.InfoBeast[13] = "Only the female fat spider steps out of her web to kill a big prey and lay millions of eggs into the carcass.";
		Main.InfoBeast[14] = "These strange arachnids stay hidden in small burrows till their prey comes near. They secure it between their giants mandibles before injecting a deadly venom.";
		Main.InfoBeast[15] = "These spider are one of the deadliest creature in Dartmoor. They hunt all day long, easily outrunning any humanoid with their long legs. Their poison is really potent.";
		Main.InfoBeast[16] = "Remnants of the old undead army raised by the feared late Necromant King Goram, they still roam the land at night and have kept their old weapons.";
		Main.InfoBeast[17] = "Slower than skeletons, their bite is really dangerous as they can infect humans with nefarious diseases.";
		Main.InfoBeast[18] = "Only found in the deepest parts of the Royal Crypt, these undeads emerge from ancient lords' angry souls, who suffered violent deaths and seek revenge, attacking any living they sense.";
		Main.InfoBeast[19] = "These cunning creatures hide their true form by mutating their body. It can wait days like this without moving or eating: it's famished most of the time and will devour any living creature coming too close.";
		Main.InfoBeast[20] = "This big but slow creature kills by ingesting its prey and dissolves it with a powerful gastric acid. It projects an imperfect illusion spell that can be detected with a watchful eye.";
		Main.InfoBeast[21] = "Ancient mythical creature that breathes fire at will, highly intelligent, the Green Dragon is one of the most treacherous true Dragons, often using trick to kill, like shooting while being protected behind walls of force.";
		Main.InfoBeast[22] = "Intelligent social humanoid living in small hut villages along Danh-Ga Swamps. They're highly protective of their living place and will kill any intruder at sight.";
		Main.InfoBeast[23] = "Ophidian are intelligent creatures living in society, with chameleonic abilities to blend into their environment. They have no inferior limbs and their bite can cause extreme bleeding.";
		Main.InfoBeast[24] = "Fierce warriors of advanced culture, they live in clans and are fanatical believers in their Serpent God, Danh-Balla the sky father, primordial creator of all life.";
		Main.InfoBeast[25] = "These creatures have been created by magically combining earth and water, to protect the temples of Danh-Balla.";
		Main.InfoBeast[26] = "Magically formed and guardians of Danh-Balla, primordial creator of life and water.";
		Main.InfoBeast[27] = "The pure waters flowing through the Danh-Ga caves resurgences have created these powerful natural water elementals.";
		Main.InfoBeast[28] = "This strange creature looks like a sad giant floating eye with a duck beak. Don’t try and sneak behind, it has 4 others eyes to see around and casts nasty magical bolts.";
		Main.InfoBeast[29] = "This minor devil is an intelligent talking creature able to cast any sort of magic spells.";
		Main.InfoBeast[30] = "A strange bovine-like creature usually found in muddy marshes, this beast is in fact very dangerous: it is said that its gaze is lethal.";
		Main.InfoBeast[31] = "Once they bite, they won’t release their hold and can suck out all blood from a human being in less than a minute.";
		Main.InfoBeast[32] = "Hidden on the ceiling of dark places, they drop on their prey to crack open their skull and suck it dry.";
		Main.InfoBeast[33] = "These evil low intelligence creatures are terrifying combatants, with long and sharp claws. They also feed on the blood of their victims.";
		Main.InfoBeast[34] = "These plants can move and sense their prey, detecting all movements on the ground, then releasing a deadly poisonous gas cloud.";
		Main.InfoBeast[35] = "Intelligent humanoid who built a complex society underground, communicating only with chemicals signals. They use poison as a weapon.";
		Main.InfoBeast[36] = "This giant serpent has the most potent poison of all Danh-Ga and can strike faster than any other predators.";
		Main.InfoBeast[37] = "These undeads were created by Ophidian Vodun priests. Like the mythological reaper, they're a symbol of death and carry a flail as weapon.";
		Main.InfoBeast[38] = "Vodun resurrected bodies always hungry for flesh. They haunt cemeteries, looking for fresh corpses or any living creature.";
		Main.InfoBeast[39] = "Spirit of a very evil being, killing just for its sheer hatred of life. Any human killed by a Wraith will become a wraith himself.";
		Main.InfoBeast[40] = "Ability to hide their true form by mutating their body to looks like a chest. This type of mimic can jump very far to catch their victim before they realize that have duped by a false chest.";
		Main.InfoBeast[41] = "This big but slow creature kills by ingesting its prey and dissolves it with a powerful chloridric acid. It projects an imperfect illusion spell that can be detected with a watchful eye.";
		Main.InfoBeast[42] = "One of the most evil true Dragons who dwells in swamps. Its lair is a dismal cave or partially flooded ruins, providing pools where the dragon rests, and where its victims ferment.";
		Main.InfoBeast[43] = "These small humanoids are fierce warriors of the KalDor tribe, mostly nomads, the only humanoid race able to survive in the terrible Kal-Tu desert.";
		Main.InfoBeast[44] = "Those scarab are flesh eaters, usually foraging dead carcasses. They can also hunt when they're hungry.";
		Main.InfoBeast[45] = "This big amazing creatures can forage huge tunnels in record time. It stays hidden in the ground then suddenly digs up a pit under its victims and kills them during their escape.";
		Main.InfoBeast[46] = "Formed with hot air produced by local sandstorms, they come alive and stay active many weeks before vanishing.";
		Main.InfoBeast[47] = "Formed with solidified hot sand, they grow harder as they receive hits that compact their structure.";
		Main.InfoBeast[48] = "One of the most powerful elemental, their fire never extinguishes and they seem to grow bigger with time.";
		Main.InfoBeast[49] = "Magicians of the KalDor tribe, they are versed into the black arts, only casting dark spells.";
		Main.InfoBeast[50] = "Mythic intelligent creatures, they aren't always aggressive. They often guard ancient tombs and temples, devouring whoever they dislike or doesn’t answer their riddles.";
		Main.InfoBeast[51] = "Very powerful wind magic users, it is said that they grant wishes to whoever controls their vessel. But they'll destroy any other being they encounter.";
		Main.InfoBeast[52] = "Nasty insect, always looking for more blood. Not always killing its victims, its dart stays rooted until their body's filled up with warm blood.";
		Main.InfoBeast[53] = "These beasts are always hungry and hunt to kill. Fortunately, their weight and their two big short legs make them quite slow.";
		Main.InfoBeast[54] = "Terror of caves, these low intelligent humanoids live in pack. They're fast, good fighters and drink the blood of their victims to regenerate.";
		Main.InfoBeast[55] = "Most common predator in Kal-Tu, living in underground burrows or dungeons. They pierce any armor with their powerful pincers, and inject venom from their tail's dart.";
		Main.InfoBeast[56] = "Only found underground, they are carnivorous predators armed with poison.";
		Main.InfoBeast[57] = "Ancient ancestor of the giant centipede, with a reinforced armor and a carapace adorned with chitinous blades.";
		Main.InfoBeast[58] = "Ancient mummified bodies who had their tombs disturbed and were animated into a weird unlife state.";
		Main.InfoBeast[59] = "Evil female spirit who floats above ground and frequently cries out in pain. They kill without distinction, their only pleasure is to bring misery.";
		Main.InfoBeast[60] = "Formerly powerful fighters, they are special undead forced into this state by High level Necromancers.";
		Main.InfoBeast[61] = "This mimic is all muscles and will knock out any creature with a single punch. It stays in mimic state until its victim is close enough to deliver its deadly uppercut.";
		Main.InfoBeast[62] = "This big but slow creature kills by ingesting its prey and dissolves it with powerful sulfuric acid. It projects an imperfect illusion spell that can be detected with a watchful eye.";
		Main.InfoBeast[63] = "Also known as great desert dragons, they are ferocious intelligent beast. They love digging huge trenches into the sand to ambush their prey or hide behind obstacles to get the element of surprise.";
		Main.InfoBeast[64] = "Intelligent humanoid tribe living in the mountains, they are particularly strong and always carry heavy 2-handed weapons.";
		Main.InfoBeast[65] = "Giant with a single eye, often living alone in a cave. Gifted with formidable strength, they can hurl rocks or use trees as giant mace.";
		Main.InfoBeast[66] = "Most commoners think they're extinct, but they can be found deep into certain zones of the Fire Mountain. They're the ultimate predator, top of the food chain, their ability to hunt and kill is legendary.";
		Main.InfoBeast[67] = "Forged by the dwarfs and animated by the ancient tribe of Forlun, they are still guarding the entrances of the old mines.";
		Main.InfoBeast[68] = "Ancient armor magically animated to guard places and treasures.";
		Main.InfoBeast[69] = "They are the most powerful creatures, magically created with volcanic magma to guard Forlun dwarf tribe's treasures.";
		Main.InfoBeast[70] = "Deadly magic creatures who can cast multiple spells on different targets, their big eye is most dangerous. Their smaller eyes can see 360 degrees and cast minor spells.";
		Main.InfoBeast[71] = "They were here before the Chtonian and are the offspring of ancient powerful Gods. They can cast spells and simultaneously cause bleeding with their powerful bite.";
		Main.InfoBeast[72] = "The most evil and intelligent humanoids of the realm, from the Old Ancients' race. They are powerful fanatic mages devoted to wipe out others species and restore their power.";
		Main.InfoBeast[73] = "Powerful fiend, can use charm spell and draining kisses in a middle of a fight to recover life.";
		Main.InfoBeast[74] = "Evil female humanoids with the lower body of a snake, they can use their tail as melee weapon and drain life from their victims with their bite.";
		Main.InfoBeast[75] = "The most dreadful evil undead, they're fast and move silently. They do not cause disease like other undeads, but their ability to drain life is unmatched in all the realm. They also gain more strength and powers as they get old.";
		Main.InfoBeast[76] = "Strain of a monstrous plant life, this blob can move by throwing its soft jellified body forward and grows tentacles at will, projecting a deadly poison.";
		Main.InfoBeast[77] = "This pseudo dragon is closer to a snake than a dragon with its fangs and poison, while its big reinforced body can tackle any blade.";
		Main.InfoBeast[78] = "Legendary terror of the Nordic tribes, this worm hides underground to suddenly appear and bite its prey with the most dangerous poison of all the realm.";
		Main.InfoBeast[79] = "Only the most evil and skilled warriors are brought back as a Dulahan. They are axe wielding warriors who carry their pumpkin head in their offhand, their abilities in melee combat is unmatched.";
		Main.InfoBeast[80] = "This particular undead, while weak against fire like other undeads, is lighted by an internal fire and also projects fire attacks on its victims.";
		Main.InfoBeast[81] = "Animated from the body of an evil high level magician, this wizard has voluntary turned himself into a lich to gain immortality.";
		Main.InfoBeast[82] = "This mimic is the most dangerous one, able to alter its body to look like any ordinary chest. It also turns frantic at close distance and jumps to tear its prey into pieces, with very long and sharp claws.";
		Main.InfoBeast[83] = "This big but slow creature kills by ingesting its prey and dissolves it with powerful fluoric acid. They project an imperfect illusion spell that can be detected with a watchful eye.";
		Main.InfoBeast[84] = "They are the most evil and greedy dragons, always trying to hoard more gold and treasures. Highly intelligent, they consider themselves superior to any other form of life. Beware of their devastating breath.";
		Main.InfoBeast[85] = "Evil incarnate, this superior demon has fangs and claws harder than metal and will carve into any armor like butter.";
		Main.InfoBeast[86] = "This superior demon exhales a deadly poison at will.An aberration of nature, it was an ancient faery supposed to protect Yggdrasil but was corrupted by the demonic plane";
		Main.InfoBeast[87] = "This big but slow creature kills by ingesting its prey and dissolves it with powerful carborane acid. They project an imperfect illusion spell that can be detected with a watchful eye.";
		Main.InfoBeast[88] = "Superior devil also called Son of Darkness, this creature is an ancient angelic creature corrupted by the Archlord Belial.";
		// Indexes 89, 90 and 91 all hold the same text.
		Main.InfoBeast[89] = "Only hunt in group and often found in a big Spider Nest";
		Main.InfoBeast[90] = "Only hunt in group and often found in a big Spider Nest";
		Main.InfoBeast[91] = "Only hunt in group and often found in a big Spider Nest";

		// Twelve skill descriptions: 0–3 lower equipment requirements, 4–7 raise resistances and
		// 8–11 raise combat values.
		Main.InfoSkills[0] = "Reduce Strength equipment requirements, -1 per point.";
		Main.InfoSkills[1] = "Reduce Dexterity equipment requirements, -1 per point.";
		Main.InfoSkills[2] = "Reduce Intelligence equipment requirements, -1 per point.";
		Main.InfoSkills[3] = "Reduce Wisdom equipment requirements, -1 per point.";
		Main.InfoSkills[4] = "Raise your Poison resistance, +2% per point.";
		Main.InfoSkills[5] = "Raise your Magic resistance, +2% per point.";
		Main.InfoSkills[6] = "Raise your Fire resistance, +2% per point.";
		Main.InfoSkills[7] = "Raise your Sickness resistance, +2% per point.";
		Main.InfoSkills[8] = "Raise your Accuracy, +1 per point.";
		Main.InfoSkills[9] = "Raise your Defense, +1 per point.";
		Main.InfoSkills[10] = "Raise your Critical chance, +1% per point.";
		Main.InfoSkills[11] = "Raise your Evasion, +1% per point.";



		// Laid out as a section heading and its description, followed by pairs of option name and
		// description: gender at 2–7, profession at 8–19 with the five professions in Warrior,
		// Archer, Priest, Mage, Thief order, monster difficulty at 20–27, death mode at 28–33 and
		// hunger at 34–39. The Nightmare pair sits at 40–41, after hunger, not beside the other
		// difficulty options.
		Main.Creation1TXT[0] = "A new Adventure";
		Main.Creation1TXT[1] = "Welcome!\n\nStart your journey by choosing your game options wisely.";
		Main.Creation1TXT[2] = "Gender";
		Main.Creation1TXT[3] = "Males have a bit more Strength and less dexterity";
		Main.Creation1TXT[4] = "Male";
		Main.Creation1TXT[5] = "Bonus Base Strength +1";
		Main.Creation1TXT[6] = "Female";
		Main.Creation1TXT[7] = "Bonus Base Dexterity +1";
		Main.Creation1TXT[8] = "Profession";
		Main.Creation1TXT[9] = "Determine starting skills and powers availables";
		Main.Creation1TXT[10] = "Warrior";
		Main.Creation1TXT[11] = "Strong on melee with many defensive abilities\n\nFire resistance 20%";
		Main.Creation1TXT[12] = "Archer";
		Main.Creation1TXT[13] = "Strong with ranged weapons, attack spells and buffs\n\nPoison & Fire resistance 10%\nLess chance to break arrows.\nDetect\nHidden Doors\n+20%"; 
		Main.Creation1TXT[14] = "Priest";
		Main.Creation1TXT[15] = "Holds his ground on melee and fast mana regeneration\n\nCurse resistance 20%";
		Main.Creation1TXT[16] = "Mage";
		Main.Creation1TXT[17] = "Weak on melee, but casts powerful spells\n\nMagic resistance 20%";
		Main.Creation1TXT[18] = "Thief";
		Main.Creation1TXT[19] = "Strong with thrown weapons, evasion and poison abilities\n\nPoison resistance 20%\nLess chance to lose stones.\nOpen Locks\n+20%";
		Main.Creation1TXT[20] = "Monsters";
		Main.Creation1TXT[21] = "Determines the thoughness of the monsters encountered";
		Main.Creation1TXT[22] = "Standard";
		Main.Creation1TXT[23] = "Normal difficulty level";
		Main.Creation1TXT[24] = "Tough";
		Main.Creation1TXT[25] = "Monsters' statistics are raised by 20%.\nMore monsters on each floor.";
		Main.Creation1TXT[26] = "Wimpy";
		Main.Creation1TXT[27] = "Monsters' statistics are lowered by 20%.\nLess monsters on each floor.";
		Main.Creation1TXT[28] = "Death";
		Main.Creation1TXT[29] = "Permanent death means that your save will be deleted if your character dies.";
		Main.Creation1TXT[30] = "Permanent";
		Main.Creation1TXT[31] = "Challenge yourself and see how deep you can go with a single life.";
		Main.Creation1TXT[32] = "AutoSave";
		Main.Creation1TXT[33] = "Enjoy the game like a classic RPG with saves available. Doesn't unlock the Veteran mode.";		
		Main.Creation1TXT[34] = "Hunger";
		Main.Creation1TXT[35] = "Toggles your character's need to nourish himself.";
		Main.Creation1TXT[36] = "Hunger On";
		Main.Creation1TXT[37] = "Adds a survival component to your gameplay.";
		Main.Creation1TXT[38] = "Hunger Off";
		Main.Creation1TXT[39] = "Only Sleep and Run cost food points. No Weak attack malus";
		Main.Creation1TXT[40] = "Nightmare";
		Main.Creation1TXT[41] = "Monsters' statistics are raised by 40%.\nMuch more monsters on each floor.";


		// Index 0 ends with a space and index 1 starts with one, so a number fits between them, as
		// in "You have " + 3 + " points left to distribute.".
		Main.Creation2TXT[0] = "You have ";
		Main.Creation2TXT[1] = " points left to distribute.";
		Main.Creation2TXT[2] = "Statistics";
		Main.Creation2TXT[3] = "Distribute your stat points.\n\nDepending on your profession, they have an extra cost when you add above your base points."; 
		// Five stat names with descriptions at 4–13. Each description ends in "Extra Cost: " with
		// a trailing space, leaving room for a value added after it.
		Main.Creation2TXT[4] = "Strength";
		Main.Creation2TXT[5] = "Determines physical damages and lifting capacity.\n\nExtra Cost: ";
		Main.Creation2TXT[6] = "Dexterity";
		Main.Creation2TXT[7] = "Determines your chances to hit opponents and raises your dodge ratio.\n\nExtra Cost: ";
		Main.Creation2TXT[8] = "Constitution";
		Main.Creation2TXT[9] = "Determines your life pool and health regeneration speed.\n\nExtra Cost: ";
		Main.Creation2TXT[10] = "Intelligence";
		Main.Creation2TXT[11] = "Determines your mana pool and magic damages. Influences your magical resistance\n\nExtra Cost: ";
		Main.Creation2TXT[12] = "Wisdom";
		Main.Creation2TXT[13] = "Determines your mana regeneration speed and quantity.\n\nExtra Cost: ";
			
		Main.Creation2TXT[14] = "Statistics";
		// Opens a rich-text color tag without closing it, so the color runs to the end of whatever
		// string this text is placed in.
		Main.Creation2TXT[15] = "<color=red>You have too many stats points left to distribute.";

		// Indexes 0–8 are headings and descriptions. After them come name and description pairs:
		// ten deities at 9–28, six talents at 29–40, twenty runes at 41–80 and three starting
		// items at 81–86. Deities and runes follow the same order as their keywords in
		// Main.TSprite.
		Main.Creation3TXT[0] = "Name your Hero";
		Main.Creation3TXT[1] = "Divinity";
		Main.Creation3TXT[2] = "Each divinity grants a different bonus to your character.";  
		Main.Creation3TXT[3] = "First Rune";
		Main.Creation3TXT[4] = "Allows you to unleash special spells for your class.\n\nChoose your favorite rune and level it faster.";
		Main.Creation3TXT[5] = "Talent";
		Main.Creation3TXT[6] = "Allows you to level up faster a certain skill."; 
		Main.Creation3TXT[7] = "Extra Item";
		Main.Creation3TXT[8] = "Start the game with an extra item in your inventory."; 
		Main.Creation3TXT[9] = "Ishtar";
		Main.Creation3TXT[10] = "Goddess of Love & War.\n\nConstitution +1";
		Main.Creation3TXT[11] = "Marduk";
		Main.Creation3TXT[12] = "God of the City & Thunder.\n\nStrength +1";
		Main.Creation3TXT[13] = "Silvanus";
		Main.Creation3TXT[14] = "God of Forest & Nature.\n\nDexterity +1";
		Main.Creation3TXT[15] = "Dunatis";
		Main.Creation3TXT[16] = "God of Peaks and Mountains\n\nStrength +1";
		Main.Creation3TXT[17] = "Hel";
		Main.Creation3TXT[18] = "Goddess of Death.\n\nWisdom +1";
		Main.Creation3TXT[19] = "Idun";
		Main.Creation3TXT[20] = "Goddess of Spring and Eternal Youth.\n\nConstitution +1";
		Main.Creation3TXT[21] = "Hecate";
		Main.Creation3TXT[22] = "Goddess of Magic.\n\nIntelligence +1";
		Main.Creation3TXT[23] = "Tyche";
		Main.Creation3TXT[24] = "Goddess of Good fortune\n\nWisdom +1";
		Main.Creation3TXT[25] = "Kali";
		Main.Creation3TXT[26] = "Black Earth Mother.\n\nIntelligence +1";
		Main.Creation3TXT[27] = "Ratri";
		Main.Creation3TXT[28] = "Goddess of the Night\n\nDexterity +1";
		Main.Creation3TXT[29] = "Champion talent";
		Main.Creation3TXT[30] = "Master any One Handed weapon faster.";
		Main.Creation3TXT[31] = "Heavy talent";
		Main.Creation3TXT[32] = "Master any Two Handed weapon faster.";
		Main.Creation3TXT[33] = "Runic talent";
		Main.Creation3TXT[34] = "Master any Rune faster.";
		Main.Creation3TXT[35] = "Ninja talent";
		Main.Creation3TXT[36] = "Master any Thrown weapon faster.";
		Main.Creation3TXT[37] = "Hunter talent";
		Main.Creation3TXT[38] = "Master any Ranged weapon faster.";
		Main.Creation3TXT[39] = "Merchant talent";
		Main.Creation3TXT[40] = "Master any item identification faster.";
		Main.Creation3TXT[41] = "Justice Rune";
		Main.Creation3TXT[42] = "Channel the Divine Justice through your body and weapons.";
		Main.Creation3TXT[43] = "Fury Rune";
		Main.Creation3TXT[44] = "Get Berserk and deliver frenzy attacks.";
		Main.Creation3TXT[45] = "Dark Rune";
		Main.Creation3TXT[46] = "Use Dark magic to project your evil side.";
		Main.Creation3TXT[47] = "Draconic Rune";
		Main.Creation3TXT[48] = "Use Dragon powers against your foes.";
		Main.Creation3TXT[49] = "Elfic Rune";
		Main.Creation3TXT[50] = "Use High Elf magic to empower your attacks";
		Main.Creation3TXT[51] = "Sylvan Rune";
		Main.Creation3TXT[52] = "Use your knowledge of the forces of nature.";
		Main.Creation3TXT[53] = "Wind Rune";
		Main.Creation3TXT[54] = "Shape the wind to protect yourself or guide your arrows.";
		Main.Creation3TXT[55] = "Drownic Rune";
		Main.Creation3TXT[56] = "Use Dark Elf magic to invoke poisons and darkness.";
		Main.Creation3TXT[57] = "Life Rune";
		Main.Creation3TXT[58] = "Gain healing and buffs spells.";
		Main.Creation3TXT[59] = "Death Rune";
		Main.Creation3TXT[60] = "Gain control over undeads and use of their abilities.";
		Main.Creation3TXT[61] = "Nature Rune";
		Main.Creation3TXT[62] = "Invoke the Forces of Nature for Wrath or Creation.";
		Main.Creation3TXT[63] = "Chaos Rune";
		Main.Creation3TXT[64] = "Get control over every cell of your body and channel them.";
		Main.Creation3TXT[65] = "Fire Rune";
		Main.Creation3TXT[66] = "Control the Fire magic for full offensive spells.";
		Main.Creation3TXT[67] = "Water Rune";
		Main.Creation3TXT[68] = "Control the Water magic for offensive and protection spells.";
		Main.Creation3TXT[69] = "Air Rune";
		Main.Creation3TXT[70] = "Control the Air magic for offensive and illusion spells.";
		Main.Creation3TXT[71] = "Earth Rune";
		Main.Creation3TXT[72] = "Control the Earth magic for offensive and creation spells.";
		Main.Creation3TXT[73] = "Ninjutsu Rune";
		Main.Creation3TXT[74] = "Gain special ranged attacks.";
		Main.Creation3TXT[75] = "Poison Rune";
		Main.Creation3TXT[76] = "Create deadly poison spell attacks.";
		Main.Creation3TXT[77] = "Shadow Rune";
		Main.Creation3TXT[78] = "Invoke the shadows for protection or powered up attacks.";
		Main.Creation3TXT[79] = "Robbery Rune";
		Main.Creation3TXT[80] = "Trick your enemies and improve your combat skills.";
		Main.Creation3TXT[81] = "Potion";
		Main.Creation3TXT[82] = "Start the game with one identified Health potion in your inventory";
		Main.Creation3TXT[83] = "Scroll";
		Main.Creation3TXT[84] = "Start the game with one identified Bless Weapon scroll in your inventory";
		Main.Creation3TXT[85] = "Food";
		Main.Creation3TXT[86] = "Start the game with one food ration in your inventory";


		// Sets every slot of all five tables to empty first, so no slot is null; all sixteen are
		// then replaced below.
		for(int i=0; i<16;i++){
			Main.ExplainRunesWarrior[i] = string.Empty;
			Main.ExplainRunesArcher[i] = string.Empty;
			Main.ExplainRunesPriest[i] = string.Empty;
			Main.ExplainRunesMage[i] = string.Empty;
			Main.ExplainRunesThief[i] = string.Empty;
		}
		
		// Warrior explanations for indexes 0–15, the same range as MyknownSpells.
		Main.ExplainRunesWarrior[0]="Raise your armor.";
		Main.ExplainRunesWarrior[1]="Reflect parts of the damages received.";
		Main.ExplainRunesWarrior[2]="Add divine damages to your attacks";
		Main.ExplainRunesWarrior[3]="Raise your Strength.";
		Main.ExplainRunesWarrior[4]="Lower the your target's Armor.";
		Main.ExplainRunesWarrior[5]="Double damage on your next attack.";
		Main.ExplainRunesWarrior[6]="Chance to inflict bleeding on hit.";
		Main.ExplainRunesWarrior[7]="Inflict damages all around you.";
		Main.ExplainRunesWarrior[8]="Reduce foes' accuracy.";
		Main.ExplainRunesWarrior[9]="Add drainlife to your attacks.";
		Main.ExplainRunesWarrior[10]="Expell your dark energy on a target.";
		Main.ExplainRunesWarrior[11]="Cause fear.";
		Main.ExplainRunesWarrior[12]="Raise your damages up.";
		Main.ExplainRunesWarrior[13]="Add fire damages to your attacks.";
		Main.ExplainRunesWarrior[14]="Breath fire on your foes";
		Main.ExplainRunesWarrior[15]="Create a burning zone";

		// Archer explanations for indexes 0–15.
		Main.ExplainRunesArcher[0]="Raise your accuracy.";
		Main.ExplainRunesArcher[1]="Add nature damages and get infinite projectiles.";
		Main.ExplainRunesArcher[2]="Cast multiple magic arrows.";
		Main.ExplainRunesArcher[3]="Ranged & Run Speed X2.";
		Main.ExplainRunesArcher[4]="Raise your critical chances.";
		Main.ExplainRunesArcher[5]="Raise your strength.";
		Main.ExplainRunesArcher[6]="Damage every foes around you.";
		Main.ExplainRunesArcher[7]="Apply poison to your attacks.";
		Main.ExplainRunesArcher[8]="Raise your defense skill.";
		Main.ExplainRunesArcher[9]="Damage, repulse and root 3 turns.";
		Main.ExplainRunesArcher[10]="Lower foes' accuracy.";
		Main.ExplainRunesArcher[11]="Arrows freeze & damage enemies.";
		Main.ExplainRunesArcher[12]="Cast and project a dark magical arrow.";
		Main.ExplainRunesArcher[13]="Stun and propel enemies back.";
		Main.ExplainRunesArcher[14]="Invoke poisoned arrows in your inventory.";
		Main.ExplainRunesArcher[15]="Create a poisonous zone.";

		// Priest explanations for indexes 0–15.
		Main.ExplainRunesPriest[0]="Raise your defense skill.";
		Main.ExplainRunesPriest[1]="Heal yourself.";
		Main.ExplainRunesPriest[2]="Lower foes' armor.";
		Main.ExplainRunesPriest[3]="Invoke a Skeleton Warrior.";
		Main.ExplainRunesPriest[4]="Remove curse.";
		Main.ExplainRunesPriest[5]="Raise your armor.";
		Main.ExplainRunesPriest[6]="Repulse undead or cause curse.";
		Main.ExplainRunesPriest[7]="-50% Curse and damage foes in area.";
		Main.ExplainRunesPriest[8]="Create food in your inventory";
		Main.ExplainRunesPriest[9]="Enemies ignore you";
		Main.ExplainRunesPriest[10]="Transform an enemy into a rat";
		Main.ExplainRunesPriest[11]="Invoke lightning in an area";
		Main.ExplainRunesPriest[12]="Accelerate your metabolism to heal faster";
		Main.ExplainRunesPriest[13]="Grant extra strength";
		Main.ExplainRunesPriest[14]="Cure all conditions and raise your resistances.";
		Main.ExplainRunesPriest[15]="Expulse your chi in a devasting ball of energy";

		// Mage explanations for indexes 0–15.
		Main.ExplainRunesMage[0]="Expulse flames from your palm";
		Main.ExplainRunesMage[1]="Cast a ball of fire";
		Main.ExplainRunesMage[2]="Cast a pillar of fire";
		Main.ExplainRunesMage[3]="Invoke a meteor storm into an area";
		Main.ExplainRunesMage[4]="Stop the first attack of any combat";
		Main.ExplainRunesMage[5]="Expulse water from the earth";
		Main.ExplainRunesMage[6]="Cast a huge devastating water wave";
		Main.ExplainRunesMage[7]="Cast a freezing ice storm in a area";
		Main.ExplainRunesMage[8]="Double your walking speed";
		Main.ExplainRunesMage[9]="Hurtful gust of wind";
		Main.ExplainRunesMage[10]="Create permanent doubles of yourself";
		Main.ExplainRunesMage[11]="Invoke a huge tornado";
		Main.ExplainRunesMage[12]="Launch a rock to a target";
		Main.ExplainRunesMage[13]="Destroy any wall";
		Main.ExplainRunesMage[14]="Root enemies";
		Main.ExplainRunesMage[15]="Launch a powerful double rock attack";

		// Thief explanations for indexes 0–15.
		Main.ExplainRunesThief[0]="Hurl a magical kunai ";
		Main.ExplainRunesThief[1]="Multiple air slicing attack";
		Main.ExplainRunesThief[2]="Air missile pushing back an enemy";
		Main.ExplainRunesThief[3]="Powerfull blow with a 50% curse";
		Main.ExplainRunesThief[4]="Coat your weapons with poison";
		Main.ExplainRunesThief[5]="Launch a ball of poison";
		Main.ExplainRunesThief[6]="Poison an area";
		Main.ExplainRunesThief[7]="Place a field of poison traps";
		Main.ExplainRunesThief[8]="Raise your critical chances";
		Main.ExplainRunesThief[9]="Stay invisible to your enemies";
		Main.ExplainRunesThief[10]="Add shadow damages to your weapons";
		Main.ExplainRunesThief[11]="Powerful shadow missile";
		Main.ExplainRunesThief[12]="Lay an invisible trap";
		Main.ExplainRunesThief[13]="Steal gold from your enemies";
		Main.ExplainRunesThief[14]="Raise your defense skill";
		Main.ExplainRunesThief[15]="Increase mouvement & attack speed";

		// Sizes of the remaining text tables. Several have more slots than get filled below:
		// InfoPanels uses 0–6 of 17, InfoFaery 0–6 of 16, InfoCaptain 0–18 of 30 and InfoBuffs
		// 0–48 of 70. The unused slots stay null.
		Main.TIPS = new string[20];
		Main.InfoPanels = new string[17];
		Main.Tombs = new string[32];
		Main.Scriptures = new string[16];
		Main.InfoFaery = new string[16];
		Main.InfoCaptain = new string[30];
		Main.InfoVendor = new string[9];
		Main.InfoBuffs = new string[70];
		Main.InfoWerewolf = new string[6];
		// Buff and condition tooltips for indexes 0–48. Some indexes hold the same text, such as
		// 18 and 37 or 20 and 36, but each index is still its own entry.
		Main.InfoBuffs[0] = "Your character's poisoned and loses health points every turn.";
		Main.InfoBuffs[1] = "Your character's sick and your damages are reduced by the sickness percentage.";
		Main.InfoBuffs[2] = "Your character's on fire and loses health points every turn.";
		Main.InfoBuffs[3] = "Your character's starving and lose 1 health point every turn.";
		Main.InfoBuffs[4] = "Your armor is raised. Armor contributes to lower received damages, up to 90% vs Physical and 50% vs Magic.";		
		Main.InfoBuffs[5] = "Some part of damages inflicted by enemies is reflected on them.";
		Main.InfoBuffs[6] = "Add Divine magic damages to your weapons.";
		Main.InfoBuffs[7] = "Your strength and physical damages are raised.\n Strength is used to calculate your damage output and the Weight you can carry.";
		Main.InfoBuffs[8] = "If you land a hit on your enemies, they will suffer an Armor debuff. Armor contributes to lower received damages, up to 90% vs Physical and 50% vs Magic.";		
		Main.InfoBuffs[9] = "You now have a certain chance to inflict Bleeding on your enemies. Bleeding causes some health loss every turn. Some monsters are immune to Bleeding.";
		Main.InfoBuffs[10] = "Causes an Accuracy debuff on your enemies.\nA roll attacker's Accuracy vs defender's Defense determines if an attack is missed or not.";
		Main.InfoBuffs[11] = "Add Dark magic damages to your weapons.";
		Main.InfoBuffs[12] = "Every hit that you land has a chance to cause Fear on your attackers.";
		Main.InfoBuffs[13] = "Add physical damages of your weapon.";		
		Main.InfoBuffs[14] = "Add Fire magic damages to your weapons.";
		Main.InfoBuffs[15] = "Accuracy raised.\nA roll attacker Accuracy vs defender Defense determines if an attack is missed or not.";
		Main.InfoBuffs[16] = "Give infinite arrows and Nature magic damages to your weapons.";
		Main.InfoBuffs[17] = "Your movement speed is raised";
		Main.InfoBuffs[18] = "Your chances to land a Critical attack are raised.";
		Main.InfoBuffs[19] = "Your Strength is raised. Strength is used to calculate your damage output and the Weight you can carry.";		
		Main.InfoBuffs[20] = "Poison ability is added to your weapons.";
		Main.InfoBuffs[21] = "Your Armor is raised. Armor contributes to lower received damages, up to 90% vs Physical and 50% vs Magic.";		
		Main.InfoBuffs[22] = "Your arrows root your opponents. Add Water magic damages to your weapons.";
		Main.InfoBuffs[23] = "Enemies attacking you are repelled.";
		Main.InfoBuffs[24] = "Your Defense is raised. \nA roll attacker's Accuracy vs defender's Defense determines if an attack is missed or not.";
		Main.InfoBuffs[25] = "Enemies damaging you receive an Armor debuff.\n Armor contributes to lower received damages, up to 90% vs Physical and 50% vs Magic.";		
		Main.InfoBuffs[26] = "Your Sickness resistance is raised.";
		Main.InfoBuffs[27] = "Your Armor is raised. \n Armor contributes to lower received damages, up to 90% vs Physical and 50% vs Magic.";		
		Main.InfoBuffs[28] = "You have a chance to invoke Sickness on your foes and provoke Fear on Undeads. ";
		Main.InfoBuffs[29] = "Your enemies won't attack you if you don't attack them.";
		Main.InfoBuffs[30] = "Speed up your life regeneration.";
		Main.InfoBuffs[31] = "Your Strength is raised.\n Strength is used to calculate your damage output and the Weight you can carry.";		
		Main.InfoBuffs[32] = "All your Resistances (Sickness / Poison / Magic / Fire ) are raised.";
		Main.InfoBuffs[33] = "Stop the first attack on every fights.";
		Main.InfoBuffs[34] = "Your movement speed is raised.";
		Main.InfoBuffs[35] = "Stop a certain number of attacks.";
		Main.InfoBuffs[36] = "Poison ability is added to your weapons.";		
		Main.InfoBuffs[37] = "Your chances to land a Critical attack are raised.";
		Main.InfoBuffs[38] = "Your enemies are not able to see you unless you attack them.";
		Main.InfoBuffs[39] = "Shadow magic damages are added to your weapons.";
		Main.InfoBuffs[40] = "You have additional chances to get gold from you opponents.";
		Main.InfoBuffs[41] = "Your Defense is raised. \nA roll attacker's Accuracy vs defender's Defense determines if an attack is missed or not.";		
		Main.InfoBuffs[42] = "You can now land a second attack every turn.";
		Main.InfoBuffs[43] = "You are Bleeding and lose health every turn.";
		Main.InfoBuffs[44] = "Your Strength is lowered. Strength is used to calculate your damage output and the Weight you can carry.";
		Main.InfoBuffs[45] = "Your Strength is raised. Strength is used to calculate your damage output and the Weight you can carry.";		
		Main.InfoBuffs[46] = "Health Regeneration, Mana Regeneration & Poison Resistance raised.\nYou'll lose nutrition points unless you sleep in a bed.";
		Main.InfoBuffs[47] = "Movement speed raised.\nYou'll lose Nutrition points faster. Press [R] again to stop running.";			
		Main.InfoBuffs[48] = "You are Farmished and do 20% less damages due to your fatigue.";


		// Twenty tips at indexes 0–19, all filled.
		Main.TIPS[0] = "Be sure to explore all your surroundings before going deeper.";
		Main.TIPS[1] = "If you're close enough to an unencumbered door, you can open or close it with [right click].";
		Main.TIPS[2] = "If you're in danger, hit [R] to start running.";
		Main.TIPS[3] = "If you're low in health, find a secure place and hit [N] to take a nap.";
		Main.TIPS[4] = "Functions keys [F1] to [F4] can be used to open the different inventory pages.";
		Main.TIPS[5] = "Be sure to eat from time to time, otherwise you'll get a [Weak Malus] of -20% attack.";
		Main.TIPS[6] = "Under a nutrition score of 250 you can't sleep nor run.";
		Main.TIPS[7] = "Poisonous monsters are immune to poison & bleeding.";
		Main.TIPS[8] = "Magical monsters have 50% Magic resistance.";
		Main.TIPS[9] = "Dragons are immune to Fire and have 50% Magic resistance.";
		Main.TIPS[10] = "Elementals have 50% Fire resistance.";
		Main.TIPS[11] = "Fire always deals critical damages on Undeads.";
		Main.TIPS[12] = "Fire isn't considered a Magical damage.";
		Main.TIPS[13] = "Switch between ranged or thrown weapon with [TAB] or click their buttons.";
		Main.TIPS[14] = "Armors are less effective vs Fire & Magic.";
		Main.TIPS[15] = "Undeads, Elementals, Dragons & Cube receives only half damages vs arrows & thrown weapons.";
		Main.TIPS[16] = "Poison Resistance also protects you from bleeding damages.";
		Main.TIPS[17] = "If you sleep in a bed you won't lose nutrition points." ;
		Main.TIPS[18] = "If you are poisoned, sleep to reduce the poison strength by 80%.";
		Main.TIPS[19] = "Undeads are immune to Bleeding.";
		
		// Faery dialogue at indexes 0–6.
		Main.InfoFaery[0] = "Let me heal your wounds adventurer.\n\nIf you kill a Named Dragon you will be able to grab its runic Crystal and learn a new rune spell.\nGood luck.";
		Main.InfoFaery[1] = "The first sacred seed lays here, in Firnen nest. This is your first real challenge. Time to prove if you're a hero worthy of the legend.";
		Main.InfoFaery[2] = "Icefyre is not an easy target, but you need to slay him if you want more power.";
		Main.InfoFaery[3] = "Ancalagon is the strongest Black Dragon. Try to surprise him and get the second Seed.";
		Main.InfoFaery[4] = "Faranth guards the third Seed... Be brave! He is really terryfing.";
		Main.InfoFaery[5] = "Finally the last seed is close! Stay strong and focused to defeat the greedy Slathborg!";
		Main.InfoFaery[6] = "Bad news, the source of our problem originated from the Astral plane, where Belial and his minions are blocking the pathway towards the sacred tree\n Kill Belial and grab his heart to return home.";
		
		// Tutorial lines at indexes 0–18. The index is the only key to each line, so new lines
		// should take 19 onward instead of moving existing ones.
		Main.InfoCaptain[0] = "Hello, I'm Captain Faranor, your tutor today.\n\nYou're looking quite green for an Adventurer! Let me show you the ropes.\nYou'll see racks in the next room. Touch them to drop their items, then step on them and pick them up with [SPACE]";
		Main.InfoCaptain[1] = "The potions or scrolls from this bookcase are unidentified. Be smart! Never quaff or read something un-identified if you're planning to come back alive from these dungeons.\n\n[U] opens the Usable items tab\nTo start identifying an item, drag it on the Eye in your inventory.";		
		Main.InfoCaptain[2] = "There are 3 oversized rodents behind me. Time to fight!\nBe brave and run into them.\nAfter the fight, it'll be safe to open the chest.\n\nWhen you encounter a new monster, there is a good chance that it'll drop a monster card, unlocking a new entry in your Bestiary.";		
		Main.InfoCaptain[3] = "Erm... Looks like the helm you got is cursed! It gives no bonus at all and once equiped, you can't un-equip it unless you uncurse it.\n\nFortunately, there is an uncurse altar behind me. Go and drag the helm into the uncurse slot.";		
		Main.InfoCaptain[4] = "Brace yourself! Your next fight is against 3 vicious goblins. Better use your protective rune now.\nInspect your runes with [P] and learn how to draw them on your magic compass, Vegvisir.\nI don't like these Nords, but at least they use some good magic, even for the fighters.";		
		Main.InfoCaptain[5] = "Oh my... You don't look too well. Better take a nap to recover your health and mana.\nHit [N] or the sleep button.\n\nSleep in the bed if you don't want to loose precious nutrition points.";		
		Main.InfoCaptain[6] = "If you're lucky you'll find a lot of gold in these dungeons!\n\nSpend it well on the paid chest or at the Vendors' pedestals to get some juicy identified equipment.";		
		Main.InfoCaptain[7] = "You can't always rely on your sword. There are two types of ranged attack: long ranged weapons like bows or short range ones that are thrown. Select the desired attack by clicking their icons or hit [TAB] to switch between them.\nNow get some training and use [Right Click] to shoot those vases at distance!";		
		Main.InfoCaptain[8] = "You will now learn a useful fighting technique.\nBetter avoid contact with monsters like these Giant Bats behind me, because they'll drain your life and recover health points.\nHit run [R] to distance them and shoot them down with your bow while moving backwards when they get too close.";		
		Main.InfoCaptain[9] = "Great! Now that you've leveled up, you look stronger! You earned 1 skill point to spend on any skill you want.\n\nHit [K] to open the skill tab.\nMany items have a statistic limitation.";		
		Main.InfoCaptain[10] = "This will start the Appraising process... which can take up to 400 turns if you're not intelligent enough... but you'll get better at it.\nOnce identified, you can quaff a potion by dragging it to your mouth in the inventory; same thing to read a scroll or eat food.";		
		Main.InfoCaptain[11] = "Hit [B] to study them, and see what's the best tactic to adopt.\nYou can also hit [space] to wait a turn and let'em come to you.\n\nBut if you are a native of Cyndaria you already know the infamous R.O.U.S!";		
		Main.InfoCaptain[12] = "Come on! You need more equipment, grab this Helm in the chest and equip it!\n\n[I] to open the Inventory then drag it to your head slot.";		
		Main.InfoCaptain[13] = "Try to use every specialization at your disposal, they will level up ONLY if you use them!\n\nFor example a Novice on ranged weapons will only do half the damages that a Master does with the same bow!";		
		Main.InfoCaptain[14] = "To give you an example: if you spend 1 point in Logic you will lower the intelligence requirement for the Wand of Fire you just found.\n\nEquip it and be ready to roast your foes, this is a must against the Undeads!";		
		Main.InfoCaptain[15] = "Do you want to be killed, rookie? Come back to me when you bow is equiped and selected, ready to shoot arrows!!\n\nWho do you think will have to notify your mother if you die in training?";		
		Main.InfoCaptain[16] = "Congratulation, now you know all the basics!\n\nIf you find a heart or a mana crystal laying around, wait till you're in real need before grabbing them, because they're automaticaly used as soon as you pick them up.";		
		Main.InfoCaptain[17] = "Some last advices: If you are 1 tile away from a door you can open or close it with [Right Click].\n\nYou can also see more or less of the map using the mouse [Scroll Wheel].";		
		Main.InfoCaptain[18] = "Hey, do you have a death wish?\n\nGrab this sword & shield, and show me what a real warrior you are!";		

		Main.InfoVendor[0] = "Welcome into my humble shop Adventurer. Sell me your junk or go to the pedestals to buy some identified items.";
		Main.InfoVendor[1] = "Let's do some business!";
		Main.InfoVendor[2] = "I give you ";
		Main.InfoVendor[3] = " gold for that.";
		Main.InfoVendor[4] = "Anything else?";
		Main.InfoVendor[5] = "I don't buy cursed items.";
		Main.InfoVendor[6] = "I am not a Florist...";
		Main.InfoVendor[7] = "I don't buy Food.";
		Main.InfoVendor[8] = "I don't buy Keys.";

		// Indexes 2 and 4 go around a price in the same way; 3 and 5 are refusal lines.
		Main.InfoWerewolf[0] = "Hi! I am an honest thie... Er, simple explorer like you, always ready to make some money... We can help each other as fellow adventurers. Hand me over your unindenfied items and I will appraise them faster than you can imagine, for a good price of course!" ;
		Main.InfoWerewolf[1] = "Let's do some appraisal!";
		Main.InfoWerewolf[2] = "I can identify this for ";
		Main.InfoWerewolf[3] = "This item is already identified...";
		Main.InfoWerewolf[4] = " Gold!";
		Main.InfoWerewolf[5] = "You don't have enough gold!";
	
		// Info panel texts at indexes 0–6.
		Main.InfoPanels[0] = "Welcome Adventurer!\n\n";
		Main.InfoPanels[1] = "If you wish to uncurse one of your item, head towards the altar.";
		Main.InfoPanels[2] = "Move: [W][A][S][D] / [Q][E][Z][C] or [LClick]\nRanged Attack: [RClick]\nZoom: [Mouse Scroll]\nInventory: [I]\nAction or Pass Turn: [Space]\nMap: [M]   Menu: [ESC]\n[enter] Re-Cast spell";
		Main.InfoPanels[3] = "Warning: entrance protected with walls of Force!\n";
		Main.InfoPanels[4] = "Nestor, protector of the sacred rune.\n";
		Main.InfoPanels[5] = "Danh-Ga Dungeon.\n";
		// Built by joining six TSprite tags, so it needs InitDICO to have run. The keys must match
		// exactly (rune1, rune4 to rune8), or the indexer throws KeyNotFoundException and Awake
		// stops at this point.
		Main.InfoPanels[6] = "Secret Spell:\nDetect Monsters.\n\n"+Main.TSprite["rune1"]+Main.TSprite["rune4"]+Main.TSprite["rune5"]+Main.TSprite["rune6"]+Main.TSprite["rune7"]+Main.TSprite["rune8"];
		
		// Index 8 is the fallback line. Slots 0–7 do not follow the PotionName order, so each is
		// matched by its own index.
		Main.InfoPotions[0] = "Restores Health points.";
		Main.InfoPotions[1] = "Restores Mana points.";
		Main.InfoPotions[2] = "Removes Strength points.";
		Main.InfoPotions[3] = "Damages you.";
		Main.InfoPotions[4] = "Causes poisoning.";
		Main.InfoPotions[5] = "Adds Strength points.";
		Main.InfoPotions[6] = "Extinguish Fire.";
		Main.InfoPotions[7] = "Cures Sickness and Poison.";
		Main.InfoPotions[8] = "This potion looks strange...";
		
		// Index 8 is the fallback line, and slot 9 stays null.
		Main.InfoScrolls[0] = "Curses your weapon";
		Main.InfoScrolls[1] = "Destroys your weapon.";
		Main.InfoScrolls[2] = "Enchants your weapon.";
		Main.InfoScrolls[3] = "Casts a Fireball spell";
		Main.InfoScrolls[4] = "Free item identification";
		Main.InfoScrolls[5] = "Teleports you somewhere in the map";
		Main.InfoScrolls[6] = "Uncurses a piece of your equipment.";
		Main.InfoScrolls[7] = "Recharges your Scepter or Wand.";
		Main.InfoScrolls[8] = "You don't understand this spell.";
		
		// Inventory help texts at indexes 0–7.
		Main.InfoInventory[0] = "There's a limit to the weight you can carry. If you reach your maximum, you can't move." ;
		Main.InfoInventory[1] = "Keep your character fed otherwise you'll suffer a damage penalty. Weakness -20%.\n When your nutrition bar reaches 0 you'll start losing life points!" ;
		Main.InfoInventory[2] = "Drag any item here to drop it on the floor." ;
		Main.InfoInventory[3] = "Try to identify an item.";
		Main.InfoInventory[4] = "Drag your food here to eat. Or Drag a scroll to read it.";
		Main.InfoInventory[5] = "Sacred Seed linked to Yggdrasil.";
		Main.InfoInventory[6] = "Not Identified";
		Main.InfoInventory[7] = "Open a closed door.";

		// Gravestone texts, all 32 slots filled. Each holds a name, years and an epitaph separated
		// by blank lines.
		Main.Tombs[0] = "Sir Arthur Montballion\n\n610-636\n\nHe never killed a man that did not deserve it.";
		Main.Tombs[1] = "Unknow Soldier\n\n???-???\n\nMay he be remembered.";
		Main.Tombs[2] = "Joke's over\n\nLet me out now!!";
		Main.Tombs[3] = "DIED\n\nFor not forwarding this text message to 10 people.";
		Main.Tombs[4] = "Princess Roselle\n\n620-640\n\nShe was so pretty";
		Main.Tombs[5] = "Prince Grumpy\n\n524-562\n\nGO AWAY! - I'M ASLEEP";
		Main.Tombs[6] = "Sir Gauvin Montballion\n\n612-638\n\nThe Goblin Slayer.";
		Main.Tombs[7] = "Lady Gwanaelle Montballion\n\n616-636\n\nOur beloved Lady of Avalon.";
		Main.Tombs[8] = "Sir Lancelot Delatour\n\n700-725\n\nThe mightiest knight of Cyndaria.";
		Main.Tombs[9] = "Sir Guillaume Garnout\n\n535-560\n\nFearless warrior of the Hasting wars.";
		Main.Tombs[10] = "Sir Francis Sharnault\n\n620-652\n\nRuler of Vandalis.";
		Main.Tombs[11] = "Lady Rosa Amabello\n\n610-676\n\nQueen of Arbaroth.";
		Main.Tombs[12] = "Lord Arthur Montdragon\n\n520-550\n\nKing of the Seven lands.";
		Main.Tombs[13] = "Lady Giselle Ambrosia\n\n630-678\n\nPrincess of Arbaroth";
		Main.Tombs[14] = "Sir Leon Armond\n\n410-452\n\nThe Lion knight.";
		Main.Tombs[15] = "Sir Gauvin Arthomo\n\n610-676\n\nThe Dragon Slayer.";
		Main.Tombs[16] = "Sir Francis Gallieno\n\n610-676\n\nKnight of the Fire sword.";
		Main.Tombs[17] = "Sir Marco DaVincio\n\n680-712\n\nPainter of kings.";
		Main.Tombs[18] = "Sir Sylvain Montjois\n\n536-578\n\nMontjois Saint Denis protector";
		Main.Tombs[19] = "Lady Maria Delatour\n\n720-762\n\nSister of Queen Seris.";
		Main.Tombs[20] = "Lady Seris SaintJames\n\n719-755\n\nQueen of the Seven lands.";
		Main.Tombs[21] = "Lord Ardo Montdragon\n\n435-480\n\nKing of Cyndaria.";
		Main.Tombs[22] = "Sir Patrick Artemisio\n\n712-756\n\nKnight of the Mountain.";
		Main.Tombs[23] = "Sir Sylvain VerteVallee\n\n730-782\n\nKnight of the Vale";
		Main.Tombs[24] = "Lady Gersinde Sylvester\n\n756-792\n\nKilled for witchcraft";
		Main.Tombs[25] = "Sir Childebert Longbeard\n\n620-690\n\nOur beloved ruler of Darkmoor";
		Main.Tombs[26] = "Gaubert Chevrelet\n\n631-682\n\nKind man and husband";
		Main.Tombs[27] = "Sir Dacien Swiftdorm\n\n730-782\n\nValourous warrior of the Vale";
		Main.Tombs[28] = "Sir Maxwell Caliafiltre\n\n730-782\n\nKnight of the Vale";
		Main.Tombs[29] = "Lady Ode Valencreux\n\n520-583\n\nPrincess of Darkmoor";
		Main.Tombs[30] = "Lady Floberte Longbeard\n\n630-680\n\nProtector of the innocents";
		Main.Tombs[31] = "Lady Sylve Armond\n\n422-451\n\nThe Gnoll Slayer.";
		
		// Only slot 0 of Scriptures is set here; slots 1–15 stay null.
		Main.Scriptures[0] = "Royal Crypt";
	}


	/// <summary>
	/// Marks every rune in the five inspector-assigned arrays as unknown, then gives
	/// Main.MyknownSpells a new array of 16 false flags. If Rune is a reference type, an empty
	/// element slot in any array throws NullReferenceException here, and because InitData calls
	/// this early, that would stop Awake.
	/// </summary>
	public void InitRunes(){
		//Erease
		for(int i=0;i<WarriorRunes.Length;i++){
				WarriorRunes[i].isKnown = false;
		}
		for(int i=0;i<ArcherRunes.Length;i++){
				ArcherRunes[i].isKnown = false;
		}
		for(int i=0;i<PriestRunes.Length;i++){
				PriestRunes[i].isKnown = false;
		}
		for(int i=0;i<MageRunes.Length;i++){
				MageRunes[i].isKnown = false;
		}
		for(int i=0;i<ThiefRunes.Length;i++){
				ThiefRunes[i].isKnown = false;
		}
		// Sixteen flags, the same count as each ExplainRunes table. The array is replaced, not
		// cleared, so a reference kept to the old array will not see later changes.
		Main.MyknownSpells=new bool[16];
	}

	/// <summary>
	/// Loads prefabs and sprites from Resources folders by path into the public arrays.
	/// Resources.Load returns null instead of throwing when a path is missing or the asset is of
	/// another type, so a renamed asset shows up only later as a null slot. Every array is created
	/// anew, discarding inspector values, and other code finds each asset by the slot number set
	/// here.
	/// </summary>
	public void LoadResources(){
		// Nineteen combat-text prefabs. Damage numbers come in Left and Right versions with
		// separate normal and critical prefabs: the plain set at 4–7 and the M-named set at 15–18.
		ShowInfo = new GameObject[19];
		ShowInfo[0] = Resources.Load<GameObject>("Prefabs/LevelUP");
		ShowInfo[1] = Resources.Load<GameObject>("Prefabs/Crit");
		ShowInfo[2] = Resources.Load<GameObject>("Prefabs/Evade");
		ShowInfo[3] = Resources.Load<GameObject>("Prefabs/Miss");
		ShowInfo[4] = Resources.Load<GameObject>("Prefabs/DamageLeft");
		ShowInfo[5] = Resources.Load<GameObject>("Prefabs/DamageRight");
		ShowInfo[6] = Resources.Load<GameObject>("Prefabs/DamageCritLeft");
		ShowInfo[7] = Resources.Load<GameObject>("Prefabs/DamageCritRight");
		ShowInfo[8] = Resources.Load<GameObject>("Prefabs/DamagePoison");
		ShowInfo[9] = Resources.Load<GameObject>("Prefabs/DamageFire");
		ShowInfo[10] = Resources.Load<GameObject>("Prefabs/SkillUp");
		ShowInfo[11] = Resources.Load<GameObject>("Prefabs/DamageRetri");
		ShowInfo[12] = Resources.Load<GameObject>("Prefabs/DamageBleed");
		ShowInfo[13] = Resources.Load<GameObject>("Prefabs/DamageArmor");
		ShowInfo[14] = Resources.Load<GameObject>("Prefabs/Scared");
		ShowInfo[15] = Resources.Load<GameObject>("Prefabs/DamageMLeft");
		ShowInfo[16] = Resources.Load<GameObject>("Prefabs/DamageMRight");
		ShowInfo[17] = Resources.Load<GameObject>("Prefabs/DamageMCritLeft");
		ShowInfo[18] = Resources.Load<GameObject>("Prefabs/DamageMCritRight");
	

		// Thirty effect prefabs at 0–29; the HIT_ impact effects for each kind of damage fill
		// 12–23.
		MyEffect = new GameObject[30];
		MyEffect[0] = Resources.Load<GameObject>("Prefabs/Effects/XPTEXT");
		MyEffect[1] = Resources.Load<GameObject>("Prefabs/Effects/HURT");
		MyEffect[2] = Resources.Load<GameObject>("Prefabs/Effects/POISON");
		MyEffect[3] = Resources.Load<GameObject>("Prefabs/Effects/CURSE");
		MyEffect[4] = Resources.Load<GameObject>("Prefabs/Effects/FIRE");
		MyEffect[5] = Resources.Load<GameObject>("Prefabs/Effects/FootStep");
		MyEffect[6] = Resources.Load<GameObject>("Prefabs/Effects/FootStep2");
		MyEffect[7] = Resources.Load<GameObject>("Prefabs/Effects/FootWater");
		MyEffect[8] = Resources.Load<GameObject>("Prefabs/Effects/GOLDTEXT");
		MyEffect[9] = Resources.Load<GameObject>("Prefabs/Effects/LIFETEXT");
		MyEffect[10] = Resources.Load<GameObject>("Prefabs/Effects/MANATEXT");
		MyEffect[11] = Resources.Load<GameObject>("Prefabs/Effects/BLEED");
		MyEffect[12] = Resources.Load<GameObject>("Prefabs/Effects/HIT_MAGIC");
		MyEffect[13] = Resources.Load<GameObject>("Prefabs/Effects/HIT_FIRE");
		MyEffect[14] = Resources.Load<GameObject>("Prefabs/Effects/HIT_WATER");
		MyEffect[15] = Resources.Load<GameObject>("Prefabs/Effects/HIT_EARTH");
		MyEffect[16] = Resources.Load<GameObject>("Prefabs/Effects/HIT_ELEC");
		MyEffect[17] = Resources.Load<GameObject>("Prefabs/Effects/HIT_DARK");
		MyEffect[18] = Resources.Load<GameObject>("Prefabs/Effects/HIT_POISON");
		MyEffect[19] = Resources.Load<GameObject>("Prefabs/Effects/HIT_DIVINE");
		MyEffect[20] = Resources.Load<GameObject>("Prefabs/Effects/HIT_CHAOS");
		MyEffect[21] = Resources.Load<GameObject>("Prefabs/Effects/HIT_WIND");
		MyEffect[22] = Resources.Load<GameObject>("Prefabs/Effects/HIT_NATURE");
		MyEffect[23] = Resources.Load<GameObject>("Prefabs/Effects/HIT_DEATH");
		MyEffect[24] = Resources.Load<GameObject>("Prefabs/Effects/BREAK_BUBBLE");
		MyEffect[25] = Resources.Load<GameObject>("Prefabs/Effects/ACIDTEXT");
		MyEffect[26] = Resources.Load<GameObject>("Prefabs/Effects/WATERTEXT");
		MyEffect[27] = Resources.Load<GameObject>("Prefabs/Effects/ATTACKSKILLTEXT");
		MyEffect[28] = Resources.Load<GameObject>("Prefabs/Effects/Ice_Root");
		MyEffect[29] = Resources.Load<GameObject>("Prefabs/Effects/MIRROR_IMAGE");
		MyShadow = Resources.Load<GameObject>("Prefabs/ShadowHold");
	
		// The 5 × 2 × 6 size must match the loop below: five professions, two genders, six
		// variants. Asset names count from 1, so t = 0 loads WarriorM1 into [0,0,0] and t = 5
		// loads ThiefF6 into [4,1,5].
		myHeads = new Sprite[5,2,6];
		for (int t=0;t < 6 ;t++){
			myHeads[0,0,t] = Resources.Load<Sprite>("Sprites/WarriorM"+(t+1));
			myHeads[0,1,t] = Resources.Load<Sprite>("Sprites/WarriorF"+(t+1));
			myHeads[1,0,t] = Resources.Load<Sprite>("Sprites/ArcherM"+(t+1));
			myHeads[1,1,t] = Resources.Load<Sprite>("Sprites/ArcherF"+(t+1));
			myHeads[2,0,t] = Resources.Load<Sprite>("Sprites/PriestM"+(t+1));
			myHeads[2,1,t] = Resources.Load<Sprite>("Sprites/PriestF"+(t+1));
			myHeads[3,0,t] = Resources.Load<Sprite>("Sprites/MageM"+(t+1));
			myHeads[3,1,t] = Resources.Load<Sprite>("Sprites/MageF"+(t+1));
			myHeads[4,0,t] = Resources.Load<Sprite>("Sprites/ThiefM"+(t+1));
			myHeads[4,1,t] = Resources.Load<Sprite>("Sprites/ThiefF"+(t+1));
		}
		
		// Sized from the look arrays that InitDICO created, eight entries each. File numbers count
		// from 1 and follow the array position, not the shuffled looks: potionsSprite[0] is
		// Potion1 whatever look ended up at PotionLook[0].
		potionsSprite = new Sprite[Main.PotionLook.Length];
		scrollsSprite = new Sprite[Main.ScrollLook.Length];
		for (int t=0;t < Main.PotionLook.Length ;t++){
			potionsSprite[t] =  Resources.Load<Sprite>("Sprites/ITEMS/Potion"+(t+1));
		}
		for (int t=0;t < Main.ScrollLook.Length ;t++){
			scrollsSprite[t] =  Resources.Load<Sprite>("Sprites/ITEMS/Scroll"+(t+1));
		}
		// Four compass frames; the loop turns index t into file number t + 1, so index 3 loads
		// MagicCompas4.
		compasSprite = new Sprite[4];

		for (int t=0;t < compasSprite.Length ;t++){
			compasSprite[t] =  Resources.Load<Sprite>("Sprites/UI/MagicCompas"+(t+1));
		} 

        // Loaded by path like the rest; a missing asset leaves this null.
        nullSprite =  Resources.Load<Sprite>("Sprites/Null");
		// Twelve slots. Index 0 takes equipment_14, then the loop loads equipment_t into the slot
		// with the same number for t = 1 to 11, so slot 7 gets equipment_7.
		inventoryBack = new Sprite[12];
		inventoryBack[0] = Resources.Load<Sprite>("Sprites/UI/equipment_14");
		for (int t=1;t < 12 ;t++){
			inventoryBack[t] =  Resources.Load<Sprite>("Sprites/UI/equipment_"+t);
		}
	}
}
