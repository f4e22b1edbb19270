/*
 * Saves a game in two parts. Slot writes one run's state to a per-slot file. PlayerPref writes
 * data shared by every slot to a single store. Slot first builds the slot's menu label from sprite
 * tags, then calls PlayerPref so that the updated label and flag are stored, then writes the
 * slot's fields one ES2 tag at a time. Everything is read from Main's static fields, so it must
 * already hold the current state.
 */
using UnityEngine;
using System;

public class SaveGame : MonoBehaviour {


	//#########################################
	//#########################################
	//#########################################
	public static void Slot (int numi){

		// The slot number picks the file, so 2 gives "slot2.txt"; each value goes under its own
		// tag in that file.
		string tag = "slot"+ numi;

		string savelocation = "file";

		string NameAdd = string.Empty;



		// Joining with string.Empty turns the value into its text, which is lowercased to form the
		// Main.TSprite key; a missing key gives an empty piece instead of a lookup error.
		string MonsterString = string.Empty + Main.ActiveHeroStats.MonsterDiff;
		if (Main.TSprite.ContainsKey(MonsterString.ToLower())){
			MonsterString = Main.TSprite[MonsterString.ToLower()];
		} else {
			MonsterString = string.Empty;
		}



		string DeathString = string.Empty + Main.ActiveHeroStats.DeathType;
		if (Main.TSprite.ContainsKey(DeathString.ToLower())){
			DeathString = Main.TSprite[DeathString.ToLower()];
		} else {
			DeathString = string.Empty;
		}

		string FoodString = string.Empty;
		if (Main.ActiveHeroStats.UseHunger){
			// These two keys are read without a ContainsKey check, so Main.TSprite must hold both
			// "food" and "nofood".
			FoodString = Main.TSprite["food"];
		} else {
			FoodString = Main.TSprite["nofood"];
		}




		string HeroClassString = string.Empty + Main.ActiveHeroStats.HeroClass;
		if (Main.TSprite.ContainsKey(HeroClassString.ToLower())){
			HeroClassString = Main.TSprite[HeroClassString.ToLower()];
		} else {
			HeroClassString = string.Empty;
		}


		// Rune keys carry an "r-" prefix before the lookup.
		string firstRuneString = "r-"+Main.ActiveHeroStats.HeroFirstRune;
		if (Main.TSprite.ContainsKey(firstRuneString.ToLower())){
			firstRuneString = Main.TSprite[firstRuneString.ToLower()];
		} else {
			firstRuneString = string.Empty;
		}


		string HeroTitleString = string.Empty + Main.ActiveHeroStats.HeroTitle;
		if (Main.TSprite.ContainsKey(HeroTitleString.ToLower())){
			HeroTitleString = Main.TSprite[HeroTitleString.ToLower()];
		} else {
			HeroTitleString = string.Empty;
		}



		string HeroDivinityString = string.Empty + Main.ActiveHeroStats.HeroDivinity;
		if (Main.TSprite.ContainsKey(HeroDivinityString.ToLower())){
			HeroDivinityString = Main.TSprite[HeroDivinityString.ToLower()];
		} else {
			HeroDivinityString = string.Empty;
		}

		// The label holds the class, the level, then the title, rune and divinity pieces, then the
		// monster, death and food pieces.
		NameAdd = NameAdd + HeroClassString +"Lvl "+ Main.ActiveHero.experienceSystem.level + " "+ HeroTitleString + firstRuneString + HeroDivinityString +" "+MonsterString+DeathString+FoodString+" ";

		if (!Main.isTutorial){
			// numi counts from 1 but the arrays from 0, so slot 1 fills index 0. In the tutorial
			// the label and flag stay as they were, but the slot data below is still written.
			Main.SlotName[numi - 1] =  Main.ActiveHeroStats.Name + "\n"+NameAdd;
			Main.SlotFull[numi - 1] = true;
		}


		// This runs after the label update so that the new SlotName and SlotFull values reach the
		// shared store.
		SaveGame.PlayerPref ();




		//save dico
		string MainSTR = Main.Serialized();


		//heromanage
		string ActiveHeroStatsSTR = Main.ActiveHeroStats.Serialize ();

		//PLAYER RUNE
		string myruneSTR = string.Empty;
		// With no active rune, nothing is written under the ActiveRuneSTR tag.
		if (Main.myActiveRune  != null){
			myruneSTR = Main.myActiveRune.Serialize ();
			ES2.Save(myruneSTR,  tag +".txt?savelocation="+savelocation+"&tag=ActiveRuneSTR");
		}

		ES2.Save(MainSTR,  tag +".txt?savelocation="+savelocation+"&tag=MainSTR"); 
		ES2.Save(ActiveHeroStatsSTR,  tag +".txt?savelocation="+savelocation+"&tag=ActiveHeroSTATSSTR"); 



		ES2.Save(Main.potionDico,  tag +".txt?savelocation="+savelocation+"&tag=potionDico");
		ES2.Save(Main.potionBool,  tag +".txt?savelocation="+savelocation+"&tag=potionBool");
		ES2.Save(Main.scrollDico,  tag +".txt?savelocation="+savelocation+"&tag=scrollDico");
		ES2.Save(Main.scrollBool,  tag +".txt?savelocation="+savelocation+"&tag=scrollBool");
		ES2.Save(Main.MyknownSpells,  tag +".txt?savelocation="+savelocation+"&tag=MyknownSpells");



		ES2.Save(Main.ActiveLevel,  tag +".txt?savelocation="+savelocation+"&tag=ActiveLevel");
		ES2.Save(Main.ActiveLevelID,  tag +".txt?savelocation="+savelocation+"&tag=ActiveLevelID");

		ES2.Save(Main.EstimatedLevel,  tag +".txt?savelocation="+savelocation+"&tag=EstimatedLevel");
		ES2.Save(Main.InfiniteGame,  tag +".txt?savelocation="+savelocation+"&tag=InfiniteGame");
		ES2.Save(Main.runNumber,  tag +".txt?savelocation="+savelocation+"&tag=runNumber");




		// CalcBuffs runs before the three buff collections are written, so they are saved in the
		// state it leaves them.
		Elvavel.ELVAVEL_UI.instance.CalcBuffs();
		ES2.Save(Main.myBuffsList,  tag +".txt?savelocation="+savelocation+"&tag=myBuffsList");
		ES2.Save(Main.myBuffsDuration,  tag +".txt?savelocation="+savelocation+"&tag=myBuffsDuration");
		ES2.Save(Main.myBuffsPower,  tag +".txt?savelocation="+savelocation+"&tag=myBuffsPower");

		// The weapon values are cast to int before they are saved.
		ES2.Save((int)Main.myActiveWeaponMelee,  tag +".txt?savelocation="+savelocation+"&tag=myActiveWeaponMelee");
		ES2.Save((int)Main.myActiveWeaponRanged,  tag +".txt?savelocation="+savelocation+"&tag=myActiveWeaponRanged");
		ES2.Save(Main.ScoreDetect,  tag +".txt?savelocation="+savelocation+"&tag=ScoreDetect");
		ES2.Save(Main.LastCast,  tag +".txt?savelocation="+savelocation+"&tag=LastCast");

		ES2.Save(Main.myShortcutID,  tag +".txt?savelocation="+savelocation+"&tag=myShortcutID");

        // Five shortcut types are copied into a plain int array, so myShortcutType must have at
        // least five entries.
        int[] tButtonType = new int[5];
        for (int i = 0; i < 5; i++)
        {
            tButtonType[i] = (int)Main.myShortcutType[i];
        }
		ES2.Save(tButtonType,  tag +".txt?savelocation="+savelocation+"&tag=myShortcutType");
	}

	/// <summary>
	/// Writes data shared by all slots to "game.txt", using the playerprefs storage location
	/// instead of a file. Slot also calls it.
	/// </summary>
	public static void PlayerPref() 
	{		
		string tag = "game";
		string savelocation = "playerprefs";

		// The version number is written along with the rest of the shared data.
		ES2.Save(Main.numversionf,  tag +".txt?savelocation="+savelocation+"&tag=numversionf");


		//STATUS
		ES2.Save(Main.SlotFull,  tag +".txt?savelocation="+savelocation+"&tag=SlotFull");
		ES2.Save(Main.SlotName,  tag +".txt?savelocation="+savelocation+"&tag=SlotName");
		ES2.Save(Main.FallenHeroes,  tag +".txt?savelocation="+savelocation+"&tag=FallenHeroes");


		//PREF
		ES2.Save(Main.MusicVolume,  tag +".txt?savelocation="+savelocation+"&tag=MusicVolume");
		ES2.Save(Main.SoundVolume,  tag +".txt?savelocation="+savelocation+"&tag=SoundVolume");

		ES2.Save(Main.AutoBar,  tag +".txt?savelocation="+savelocation+"&tag=AutoBar");


		ES2.Save(Main.isVeteran,  tag +".txt?savelocation="+savelocation+"&tag=isVeteran");
		ES2.Save(Main.VeteranBonus,  tag +".txt?savelocation="+savelocation+"&tag=VeteranBonus");
		ES2.Save(Main.VeteranRuneBonus,  tag +".txt?savelocation="+savelocation+"&tag=VeteranRuneBonus");



		//ACHIEVEMENT//
		ES2.Save(Main.achievUnlock,  tag +".txt?savelocation="+savelocation+"&tag=achievUnlock");
		ES2.Save(Main.achievNumi,  tag +".txt?savelocation="+savelocation+"&tag=achievNumi");
		// The counters just saved are handed on to the stats service too.
		SteamStatsAndAchievements.Instance.OnGameStateChange();
		ES2.Save(Main.MobsID,  tag +".txt?savelocation="+savelocation+"&tag=MobsID");

		ES2.Save(Main.scoreTotal,  tag +".txt?savelocation="+savelocation+"&tag=scoreTotal");
		ES2.Save(Main.bestScoreTotal,  tag +".txt?savelocation="+savelocation+"&tag=bestScoreTotal");
		ES2.Save(Main.bestPlayerTotal,  tag +".txt?savelocation="+savelocation+"&tag=bestPlayerTotal");
	}
	//########################################################################
}
