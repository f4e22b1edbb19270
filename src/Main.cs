/*
 * Holds the game's shared state as static fields that any script reads and writes without an
 * instance, and fills the name tables in a static constructor before first use. Serialized turns
 * fifteen of those fields into one pipe-separated string, and Deserialize reads that string back
 * by position, so the two must keep the same order. LoadGame passes the saved MainSTR string to
 * Deserialize and fills many other fields directly. IntParseFast does the number parsing for
 * Deserialize. FadeImage and FadeText are coroutines that blend a UI image or a TextMeshPro text
 * toward a target color over a given time.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using DG.Tweening;
using System.Collections.Generic;
using TELNODOR;
using Elvavel;
using System;
using UnityEngine.UI;

public class Main : MonoBehaviour {

	/// <summary>
	/// Read from the shared prefs by LoadGame.PlayerPref; when that tag is absent, PlayerPref
	/// resets the achievement arrays and the death list instead of keeping the loaded data.
	/// </summary>
	public static float numversionf;

	public static bool isDEMO;

	public static bool testZ2;
	public static bool testZ3;
	public static bool testZ4;
	public static bool testZ5;
	public static bool isTutorial;
	
	public static bool MapOn;
	public static bool AutoBar;

	/// <summary>
	/// Both arrays are rebuilt with five entries by LoadGame.Slot, which then fills them from the
	/// save when their tags exist.
	/// </summary>
	public static TELNODOR.ShortcutType[] myShortcutType;
	public static int[] myShortcutID;
	
	public static HeroStats ActiveHeroStats;
	public static Actor ActiveHero;
	/// <summary>
	/// Set by LoadGame.Slot to the first warrior rune from GameData, then restored from the save if
	/// a rune string is stored.
	/// </summary>
	public static Rune myActiveRune;
	
	
	public static int myZoom;
	public static MobStats ActiveMobStats;
	public static GameState MyState = GameState.Menu;
	
	public static bool ReloadSave;
	public static bool NewMap;
	public static bool NewGame;
	
	public static string KillingMob;
	public static string KillingEffect;
	public static bool KillingMobNamed = false;
	
	public static bool miniMapClicked;
	public static int mapclickedX;
	public static int mapclickedY;	

	
	public static Dictionary<string, string> TSprite;

	/// <summary>
	/// Written as an int at position 0 by Serialized and also saved under its own tag; the melee
	/// weapon sits at position 9.
	/// </summary>
	public static TELNODOR.Wielded myActiveWeaponRanged;

	public static TELNODOR.Wielded myActiveWeaponMelee;
	
	public static bool SpellPrecasted = false;
	public static bool SpellDown;
	
	public static bool InventoryFull;
	public static bool ConsummableFull;


	public static bool isChoosingRune = false;
	
	public static int manaCounter;
	public static int lifeCounter;
	
	
	
	/// <summary>
	/// Known spells are saved per slot, while MobsID comes from the shared prefs file, so it
	/// carries across slots.
	/// </summary>
	public static bool[] MyknownSpells;
	public static bool[] MobsID;

	/// <summary>
	/// LoadGame.Slot empties all three before loading each from its own tag, so a slot missing a
	/// tag gets an empty list rather than the previous slot's data.
	/// </summary>
	public static List<int> myBuffsList;
	public static List<int> myBuffsDuration;
	public static List<int> myBuffsPower;

	public static string LastCast = string.Empty;

	public static bool isTraveling;


	public static Color red = new Color (1.0f, 0.337f, 0.337f, 1.0f);
	public static Color green = new Color (0.337f, 1.0f, 0.478f, 1.0f);


	public static float PoisonDuration = 10f;
	public static float CurseDuration = 40f;
	
	public static int activeCounter = 0;



	
	public static string [] Creation1TXT;
	public static string [] Creation2TXT;
	public static string [] Creation3TXT;
	public static string [] UITXT;
	public static AnimState actorAnimState;
	
	public static string [] ExplainRunesWarrior;
	public static string [] ExplainRunesArcher;
	public static string [] ExplainRunesPriest;
	public static string [] ExplainRunesMage;
	public static string [] ExplainRunesThief;
	
	public static int scoreTotal;
	public static int bestScoreTotal;
	public static string bestPlayerTotal = string.Empty;
	public static string personaName;
	public static Sprite personaImage;
	public static Sprite bestPlayerImage;
	/// <summary>
	/// Fixed at ten entries each.
	/// </summary>
	public static int[] topPlayersScore = new int[10];
	public static string[] topPlayersName = new string[10];
	public static Sprite[] topPlayersImage = new Sprite[10];

	public static string [] TIPS;	
	public static int TipNumi;

	public static string [] InfoPanels;
	public static string [] InfoFaery;

	public static string [] InfoCaptain;
	public static int InfoCaptainNumi;

	public static string [] InfoVendor;
	public static string [] InfoWerewolf;
	public static string [] InfoBuffs;
	public static string [] InfoSkills;
	public static string [] InfoBeast;
	public static string TutoReminder;
	public static string [] InfoPotions;
	public static string [] InfoScrolls;
	public static string [] InfoInventory;
	
	public static string [] Scriptures;
	public static string [] Tombs;
	public static bool isUncursing = false;
	public static bool AltarUncursing = false;
	public static bool isSelling = false;
	public static bool isIdentifying = false;
	public static Vector2 AltarPos;
	public static float fatigueFactor = 0.2f;
	public static bool EndOfGame = false;
	public static int DungeonZone = 0;

	public static float SoundVolume = 1f;
	public static float MusicVolume = 0.5f;
	
	public static string lastThrown = "Stone";
	public static string lastRanged = "Arrow";

	/// <summary>
	/// These start empty; LoadGame.Slot replaces a whole dictionary with the saved one when its tag
	/// exists, and otherwise the current one stays.
	/// </summary>
	public static Dictionary<string,string> potionDico = new Dictionary<string, string>();
	public static Dictionary<string,string> scrollDico = new Dictionary<string,string> ();
	public static Dictionary<string,bool> potionBool = new Dictionary<string,bool>();
	public static Dictionary<string,bool> scrollBool = new Dictionary<string,bool> ();

	public static Dictionary<string,int> potionLookID = new Dictionary<string,int>();
	public static Dictionary<string,int> scrollLookID = new Dictionary<string,int> ();
	
	public static string [] PotionName;
	public static string [] PotionLook;
	public static string [] ScrollName;
	public static string [] ScrollLook;
	public static string [] InfoTXT;

	
	//chest
	public static int ScoreDetect = 10;
	public static DeadStat LastDeathStat = new DeadStat();
	/// <summary>
	/// Rebuilt by PlayerPref from the FallenHeroes strings, one DeadStat per string.
	/// </summary>
	public static List<DeadStat> ListDeathStats = new List<DeadStat>();
	   
	//Warping  
	public static bool falling;
	public static Vector2 FallingTo;
	public static Vector2 MapExit;

	//Level  
	public static int[] SkillLevelXPBoard;
	public static int[] SkillLevelBonus;
	public static int EstimatedLevel;
	
	
	//Game-Saving
	public static bool isExamining = false;
	public static int ExaminingID = 0;
	public static int ExaminingType = 0;
	public static int ExamineTurnLeft = 0;
	public static int ExamineTurnTotal = 0;
	public static int SlotChoice = 1;
	/// <summary>
	/// Six save slots; SlotName starts each at Empty, and both arrays are replaced whole from the
	/// prefs file when stored.
	/// </summary>
	public static bool[] SlotFull = new bool[6];
	public static string[] SlotName = {"Empty","Empty","Empty","Empty","Empty","Empty"};
	/// <summary>
	/// Has no initializer here; PlayerPref assigns it only when the FallenHeroes tag exists and
	/// then reads its Count.
	/// </summary>
	public static List<string> FallenHeroes;
	public static string ActiveLevel;
	public static int ActiveLevelID;


	//Hunger
	public static float hungryPenalty;
	
	//Auto-identification
	public static bool AutoID;
	
	public static bool ReloadEquip;
	public static bool ReloadMap;
	
	
	//Veteran claim
	public static bool VeteranGame;
	public static bool InfiniteGame;
	public static bool isVeteran;
	public static bool isInfinite;
	public static int runNumber;
	/// <summary>
	/// Default sizes only; a loaded array replaces these whole and takes the saved length.
	/// </summary>
	public static int[] VeteranBonus = new int[9];
	public static int[] VeteranRuneBonus = new int[4];
	
	public static bool isOnSteam;
	
	
	/// <summary>
	/// Sizes 22 and 13 match the fresh arrays PlayerPref builds when no numversionf tag exists.
	/// </summary>
	public static bool[] achievUnlock = new bool[22];
	public static int[] achievNumi = new int[13];
	
	public static int skillPointsRemain;

	public static Dictionary<string,string> nameNPC;
	
	public static string[,,] nameMobs;


	/// <summary>
	/// Runs once, before Main's statics are first used. Dictionary.Add throws on a repeated key, so
	/// every code added here must be unique or type initialization fails. Keys map an NPC, player
	/// or mob code to a display name; each player class has four codes that share one name.
	/// </summary>
	static Main(){
		
		nameNPC = new Dictionary<string, string>();
		nameNPC.Add("NPC1","Faerie");
		nameNPC.Add("NPC2","Reaper");
		nameNPC.Add("NPC3","Old Man");
		nameNPC.Add("NPC4","Idol");
		nameNPC.Add("NPC5","WereWolf");
		nameNPC.Add("NPC6","Captain");
		nameNPC.Add("PLAY1M","Warrior");
		nameNPC.Add("PLAY1Mb","Warrior");
		nameNPC.Add("PLAY1F","Warrior");
		nameNPC.Add("PLAY1Fb","Warrior");
		nameNPC.Add("PLAY2M","Archer");
		nameNPC.Add("PLAY2Mb","Archer");
		nameNPC.Add("PLAY2F","Archer");
		nameNPC.Add("PLAY2Fb","Archer");
		nameNPC.Add("PLAY3M","Priest");
		nameNPC.Add("PLAY3Mb","Priest");
		nameNPC.Add("PLAY3F","Priest");
		nameNPC.Add("PLAY3Fb","Priest");
		nameNPC.Add("PLAY4M","Mage");
		nameNPC.Add("PLAY4Mb","Mage");
		nameNPC.Add("PLAY4F","Mage");
		nameNPC.Add("PLAY4Fb","Mage");
		nameNPC.Add("PLAY5M","Thief");
		nameNPC.Add("PLAY5Mb","Thief");
		nameNPC.Add("PLAY5F","Thief");
		nameNPC.Add("PLAY5Fb","Thief");
		nameNPC.Add("DEMON","Demon");
		nameNPC.Add("MOB1B1","Goblin");
		nameNPC.Add("MOB1B2","Gnoll");
		nameNPC.Add("MOB1B3","WereBear");
		nameNPC.Add("MOB1D1","Green Dragon");
		nameNPC.Add("MOB1E1","Animated Rock");
		nameNPC.Add("MOB1E2","Mudman");
		nameNPC.Add("MOB1E3","Earth Gargoyle");
		nameNPC.Add("MOB1H1","Mimic");
		nameNPC.Add("MOB1H2","Acido Cube");
		nameNPC.Add("MOB1M1","Shocker Gecko");
		nameNPC.Add("MOB1M2","Homonculous");
		nameNPC.Add("MOB1M3","Flying Eyeball");
		nameNPC.Add("MOB1P1","Fat Spider");
		nameNPC.Add("MOB1P2","Solifuge");
		nameNPC.Add("MOB1P3","Giant Spider");
		nameNPC.Add("MOB1U1","Skeleton");
		nameNPC.Add("MOB1U2","Zombi");
		nameNPC.Add("MOB1U3","Phantom");
		nameNPC.Add("MOB1V1","Giant Bat");
		nameNPC.Add("MOB1V2","Mosquito Bat");
		nameNPC.Add("MOB1V3","Fire Bat");
		
		nameNPC.Add("MOB2B1","Swamp Dweller");
		nameNPC.Add("MOB2B2","Ophidian");
		nameNPC.Add("MOB2B3","Snake Warrior");
		nameNPC.Add("MOB2D1","Black Dragon");
		nameNPC.Add("MOB2E1","Mud Golem");
		nameNPC.Add("MOB2E2","Water Gargoyle");
		nameNPC.Add("MOB2E3","Water Elemental");
		nameNPC.Add("MOB2H1","Mimic");
		nameNPC.Add("MOB2H2","Acido Cube");
		nameNPC.Add("MOB2M1","Beholduck");
		nameNPC.Add("MOB2M2","Flying Devil");
		nameNPC.Add("MOB2M3","Hypnotic Beast");
		nameNPC.Add("MOB2P1","Green Fungus");
		nameNPC.Add("MOB2P2","Fungus Man");
		nameNPC.Add("MOB2P3","Mambalisk");
		nameNPC.Add("MOB2U1","Pumpkin Spirit");
		nameNPC.Add("MOB2U2","Ghoul");
		nameNPC.Add("MOB2U3","Wraith");
		nameNPC.Add("MOB2V1","Cave Leech");
		nameNPC.Add("MOB2V2","Brain Eater");
		nameNPC.Add("MOB2V3","Blood Scrag");
		
		nameNPC.Add("MOB3B1","Sand Warrior");
		nameNPC.Add("MOB3B2","Giant Scarab");
		nameNPC.Add("MOB3B3","Pangosaur");
		nameNPC.Add("MOB3D1","Sand Dragon");
		nameNPC.Add("MOB3E1","Wind Elemental");
		nameNPC.Add("MOB3E2","Sand Elemental");
		nameNPC.Add("MOB3E3","Fire Elemental");
		nameNPC.Add("MOB3H1","Mimic");
		nameNPC.Add("MOB3H2","Acido Cube");
		nameNPC.Add("MOB3M1","Dark Wizard");
		nameNPC.Add("MOB3M2","Sphinx");
		nameNPC.Add("MOB3M3","Djinn");
		nameNPC.Add("MOB3P1","Giant Scorpion");
		nameNPC.Add("MOB3P2","Giant Centipede");
		nameNPC.Add("MOB3P3","Archo Centipede");
		nameNPC.Add("MOB3U1","Mummy");
		nameNPC.Add("MOB3U2","Banshee");
		nameNPC.Add("MOB3U3","Skeleton Warrior");
		nameNPC.Add("MOB3V1","Desert Tick");
		nameNPC.Add("MOB3V2","Sucking Beast");
		nameNPC.Add("MOB3V3","Blood Troll");
		
		nameNPC.Add("MOB4B1","Salamander Man");
		nameNPC.Add("MOB4B2","Cyclop");
		nameNPC.Add("MOB4B3","Dinosaur");
		nameNPC.Add("MOB4D1","Red Dragon");
		nameNPC.Add("MOB4E1","Iron Golem");
		nameNPC.Add("MOB4E2","Living Armor");
		nameNPC.Add("MOB4E3","Magma Golem");
		nameNPC.Add("MOB4H1","Mimic");
		nameNPC.Add("MOB4H2","Acido Cube");
		nameNPC.Add("MOB4M1","Beholder");
		nameNPC.Add("MOB4M2","Monstruous Ball");
		nameNPC.Add("MOB4M3","Chtonian Mage");
		nameNPC.Add("MOB4P1","Putrib Blob");
		nameNPC.Add("MOB4P2","Basilisk");
		nameNPC.Add("MOB4P3","Olgoi Khorkhoi");
		nameNPC.Add("MOB4U1","Dullahan");
		nameNPC.Add("MOB4U2","Crimson Death");
		nameNPC.Add("MOB4U3","Lich");
		nameNPC.Add("MOB4V1","Succubus");
		nameNPC.Add("MOB4V2","Lamia");
		nameNPC.Add("MOB4V3","Vampire");
		
		// Indexed [set, row, tier]: 4 sets of 10 rows of 3 names. The set index is the digit in
		// the MOB codes above minus one, so [0,0,0] is GOBLIN, like MOB1B1. Rows run in a
		// different order from the code letters; row 2 holds the bats that the V codes name. The
		// \n breaks a name onto two lines, and the dragon and demon rows repeat one name across
		// all three tiers.
		nameMobs = new string[4,10,3]
				
		{{{"GOBLIN","GNOLL","WEREBEAR"},
		{"ANIMATED\nROCK","MUDMAN","EARTH\nGARGOYLE"},
		{"GIANT\nBAT","MOSQUITO\nBAT","FIRE\nBAT"},
		{"SHOCKER\nGECKO","HOMONCULOUS","FLYING\nEYEBALL"},
		{"FAT\nSPIDER","SOLIFUGE","GIANT\nSPIDER"},
		{"SKELETON","ZOMBI","PHANTOM"},
		{"MIMIC","MIMIC II","MIMIC III"},
		{"CITRO\nCUBE","CITRO\nCUBE II","CITRO\nCUBE III"},
		{"GREEN\nDRAGON","GREEN\nDRAGON","GREEN\nDRAGON"},
		{"PAPER\nDEMON","PAPER\nDEMON","PAPER\nDEMON"}	},
		
		{{"SWAMP\nDWELLER","OPHIDIAN","SNAKE\nWARRIOR"},
		{"MUD\nGOLEM","WATER\nGARGOYLE","WATER\nELEMENTAL"},
		{"CAVE\nLEECH","BRAIN\nEATER","BLOOD\nSCRAG"},
		{"BEHOLDUCK","FLYING\nDEVIL","HYPNOTIC\nBEAST"},
		{"GREEN\nFUNGUS","FUNGUS\nMAN","MAMBALISK"},
		{"PUMPKIN\nSPIRIT","GHOUL","WRAITH"},
		{"MIMIC IV","MIMIC V","MIMIC VI"},
		{"CHLORO\nCUBE","CHLORO\nCUBE II","CHLORO\nCUBE III"},
		{"BLACK\nDRAGON","BLACK\nDRAGON","BLACK\nDRAGON"},
		{"PAPER\nDEMON","PAPER\nDEMON","PAPER\nDEMON"}},{
		
		{"SAND\nWARRIOR","GIANT\nSCARAB","PANGOSAUR"},
		{"WIND\nELEMENTAL","SAND\nELEMENTAL","FIRE\nELEMENTAL"},
		{"DESERT\nTICK","SUCKING\nBEAST","BLOOD\nTROLL"},
		{"DARK\nWIZARD","SPHINX","DJINN"},
		{"GIANT\nSCORPION","GIANT\nCENTIPEDE","ARCHO\nCENTIPEDE"},
		{"MUMMY","BANSHEE","SKELETON\nWARRIOR"},
		{"MIMIC VII","MIMIC VIII","MIMIC IX"},
		{"SULFURO\nCUBE","SULFURO\nCUBE II","SULFURO\nCUBE III"},
		{"SAND\nDRAGON","SAND\nDRAGON","SAND\nDRAGON"},
		{"PAPER\nDEMON","PAPER\nDEMON","PAPER\nDEMON"}},
		
		{{"SALAMANDER\nMAN","CYCLOP","DINOSAUR"},
		{"IRON\nGOLEM","LIVING\nARMOR","MAGMA\nGOLEM"},
		{"SUCCUBUS","LAMIA","VAMPIRE"},
		{"BEHOLDER","MONSTRUOUS\nBALL","CHTONIAN\nMAGE"},
		{"PUTRID\nBLOB","BASILISK","OLGOI\nKHORKHOI"},
		{"DULLAHAN","CRIMSON\nDEATH","LICH"},
		{"MIMIC X","MIMIC XI","MIMIC XII"},
		{"FLUORO\nCUBE","FLUORO\nCUBE II","FLUORO\nCUBE III"},
		{"RED\nDRAGON","RED\nDRAGON","RED\nDRAGON"},
		{"PAPER\nDEMON","PAPER\nDEMON","PAPER\nDEMON"}}};

	}

	/// <summary>
	/// Folds each character into the total as its code minus 48, the code of '0', so "305" gives 3,
	/// then 30, then 305. It handles only plain digits, with no sign, whitespace or validation, and
	/// an empty string returns 0.
	/// </summary>
	public static int IntParseFast(string value)
	{    
		int result = 0;
		for (int i = 0; i < value.Length; i++)
		{
			result = 10 * result + (value[i] - 48);
		}			
		return result;
	}
	
	/// <summary>
	/// Writes each value followed by '|', so the result ends in '|' and splitting it yields 16
	/// pieces, the last one empty. Bools become True or False and enums become their int value, as
	/// in 3|False|False|False|0|0|1|5|False|2|True|0|0|0|0|. The positions must stay in step with
	/// Deserialize.
	/// </summary>
	public static string Serialized(){
		string MainSTR = string.Empty;


		MainSTR = MainSTR + (int)myActiveWeaponRanged + "|";	

		MainSTR = MainSTR + SpellPrecasted + "|";	
		MainSTR = MainSTR + InventoryFull + "|";
		MainSTR = MainSTR + ConsummableFull + "|";
		MainSTR = MainSTR + manaCounter + "|";
		MainSTR = MainSTR + lifeCounter + "|"; 
		MainSTR = MainSTR + DungeonZone + "|";
		MainSTR = MainSTR + EstimatedLevel + "|";
		MainSTR = MainSTR + isExamining + "|";
		MainSTR = MainSTR + (int)myActiveWeaponMelee + "|";
		MainSTR = MainSTR + AutoID + "|";
		MainSTR = MainSTR + ExaminingID + "|";
		MainSTR = MainSTR + ExaminingType + "|";
		MainSTR = MainSTR + ExamineTurnLeft + "|";
		MainSTR = MainSTR + ExamineTurnTotal + "|";
		return MainSTR;
	}
	
	/// <summary>
	/// Reads pieces by fixed index 0 to 14 and ignores any beyond, so the input needs at least 15
	/// pieces. A bool is true only for the exact text True after trimming; numbers go through
	/// IntParseFast.
	/// </summary>
	public static void Deserialize(string fileLine){
		string[] data = fileLine.Split ('|'); //spliting line of data into words			
		for(int i=0; i<data.Length; ++i)
		{
			//Remove whitespace
			data[i] = data[i].Trim();
		}		
		// Index 0 is the ranged weapon and index 9 the melee weapon, matching the order Serialized
		// writes.
		myActiveWeaponRanged = (TELNODOR.Wielded)IntParseFast(data[0]);		
		if (data[1] == "True") SpellPrecasted = true; else SpellPrecasted = false;
		if (data[2] == "True") InventoryFull = true; else InventoryFull = false;
		if (data[3] == "True") ConsummableFull = true; else ConsummableFull = false;
		manaCounter = IntParseFast(data[4]);
		lifeCounter = IntParseFast(data[5]);		
		DungeonZone = IntParseFast(data[6]);
		EstimatedLevel = IntParseFast(data[7]);
		if (data[8] == "True") isExamining = true; else isExamining = false;							
		myActiveWeaponMelee = (TELNODOR.Wielded)IntParseFast(data[9]);
		if (data[10] == "True") AutoID = true; else AutoID = false;
		ExaminingID = IntParseFast(data[11]);
		ExaminingType = IntParseFast(data[12]);
		ExamineTurnLeft = IntParseFast(data[13]);
		ExamineTurnTotal = IntParseFast(data[14]);
	}
	
	
	
	
	/// <summary>
	/// Sets RGB to the target at once and moves alpha from its current value to color.a with
	/// SmoothStep, one step per frame. t gains deltaTime/duration each frame, so a duration of 2 at
	/// 60 frames per second takes about 120 frames. The null checks end the coroutine if the image
	/// is destroyed mid-fade, and the last line snaps to the exact color because t stops short of
	/// 1.
	/// </summary>
	public static IEnumerator FadeImage(Image target, float duration, Color color){		
		if (target == null) yield break;
		float alpha = target.color.a;
		// With duration 0 the step is infinite, so the loop runs one frame at the starting alpha
		// and the final snap is skipped, leaving alpha unchanged.
		for (float t = 0f; t < 1; t += Time.deltaTime / duration) {
			if (target == null) yield break;
			Color newColor = new Color(color.r, color.g, color.b, Mathf.SmoothStep(alpha, color.a, t));
			target.color = newColor;
			yield return null;
		}
		if (target != null && duration > 0) target.color = color;
	}
	
	/// <summary>
	/// Runs the same fade as FadeImage on a TextMeshPro text, with the same timing, null checks and
	/// zero-duration behavior.
	/// </summary>
	public static IEnumerator FadeText(TextMeshPro target, float duration, Color color){		
		if (target == null) yield break;		
		float alpha = target.color.a;
		for (float t = 0f; t < 1; t += Time.deltaTime / duration) {
			if (target == null) yield break;			
			Color newColor = new Color(color.r, color.g, color.b, Mathf.SmoothStep(alpha, color.a, t));
			target.color = newColor;
			yield return null;
		}
		if (target != null && duration > 0) target.color = color;
	}
}
