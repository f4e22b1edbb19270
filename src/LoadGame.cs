/*
 * Restores saved game data through the ES2 save system into Main's static fields. Slot reads one
 * save slot from the file location, keyed by slot number. PlayerPref reads the shared prefs file
 * that holds slot names, scores, achievements, volumes and fallen heroes. Every value sits under
 * its own tag and is read only after ES2.Exists confirms it, so a missing tag keeps the field's
 * earlier or default value. Some values come as packed strings that Main.Deserialize and the
 * HeroStats and Rune objects unpack, and PlayerPref also applies the volumes to AudioController.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using TELNODOR;

public class LoadGame : MonoBehaviour {
	
	
	/// <summary>
	/// Builds each key as slotN.txt with savelocation=file and a tag, so numi 2 gives
	/// slot2.txt?savelocation=file&amp;tag=ActiveLevel. Fields are reset or defaulted before
	/// loading where a missing tag must not leave the previous slot's data behind; the other fields
	/// keep whatever they held.
	/// </summary>
	public static void Slot(int numi){
		
		string fileName = "slot"+numi;
		string subDir = "file";
		
		// Fresh five-entry arrays, so a missing shortcut tag leaves zeroed entries and the copy
		// loop below has five places to write.
		Main.myShortcutType = new TELNODOR.ShortcutType[5];
		Main.myShortcutID = new int[5];
		
		string x = string.Empty;
		// The Main string is read first; x stays empty if its tag is absent and is passed to
		// Main.Deserialize either way.
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=MainSTR")) x = ES2.Load<string>(fileName+".txt?savelocation="+subDir+"&tag=MainSTR");   
		Main.Deserialize(x);
		
		string m = string.Empty;
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=ActiveHeroSTATSSTR"))
		m = ES2.Load<string>(fileName+".txt?savelocation="+subDir+"&tag=ActiveHeroSTATSSTR");   
		Main.ActiveHeroStats.Deserialize(m);
		
		string w = string.Empty;
		// The first warrior rune is the default; when a saved rune string exists it is
		// deserialized into Main.myActiveRune.
		Main.myActiveRune = GameData.Instance.WarriorRunes[0];
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=ActiveRuneSTR"))
		{
			w = ES2.Load<string>(fileName+".txt?savelocation="+subDir+"&tag=ActiveRuneSTR");   
			Main.myActiveRune.Deserialize(w);
		}
		
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=potionDico")) Main.potionDico = ES2.LoadDictionary<string,string>( fileName+".txt?savelocation="+subDir+"&tag=potionDico" );
		
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=potionBool")) Main.potionBool = ES2.LoadDictionary<string,bool>( fileName+".txt?savelocation="+subDir+"&tag=potionBool" );
		
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=scrollDico")) Main.scrollDico = ES2.LoadDictionary<string,string>( fileName+".txt?savelocation="+subDir+"&tag=scrollDico" );
		
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=scrollBool")) Main.scrollBool = ES2.LoadDictionary<string,bool>( fileName+".txt?savelocation="+subDir+"&tag=scrollBool" );	
		
		
		// Called only after the rune and the potion and scroll dictionaries have been restored.
		GameData.Instance.InitRunes();
		
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=MyknownSpells")) Main.MyknownSpells = ES2.LoadArray<bool>(fileName+".txt?savelocation="+subDir+"&tag=MyknownSpells");		
		
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=ActiveLevel")) Main.ActiveLevel = ES2.Load<string>(fileName+".txt?savelocation="+subDir+"&tag=ActiveLevel");   
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=ActiveLevelID")) Main.ActiveLevelID = ES2.Load<int>(fileName+".txt?savelocation="+subDir+"&tag=ActiveLevelID");  
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=EstimatedLevel")) Main.EstimatedLevel = ES2.Load<int>(fileName+".txt?savelocation="+subDir+"&tag=EstimatedLevel");   
		// Unlike most fields, InfiniteGame and runNumber are set to false and 0 when their tags
		// are absent, so a slot without them cannot inherit them from the game loaded before it.
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=InfiniteGame"))
		{
			Main.InfiniteGame = ES2.Load<bool>(fileName+".txt?savelocation="+subDir+"&tag=InfiniteGame");  
		}
		else
		{
			Main.InfiniteGame = false;
		}		
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=runNumber"))
		{
			Main.runNumber = ES2.Load<int>(fileName+".txt?savelocation="+subDir+"&tag=runNumber");  
		}
		else
		{
			Main.runNumber = 0;
		}

		
		// Emptied before loading so a slot missing any buff tag ends with an empty list rather
		// than the previous slot's list.
		Main.myBuffsList = new List<int>();
		Main.myBuffsDuration = new List<int>();
		Main.myBuffsPower = new List<int>();
		
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=myBuffsList")) Main.myBuffsList = ES2.LoadList<int>(fileName+".txt?savelocation="+subDir+"&tag=myBuffsList");    
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=myBuffsDuration")) Main.myBuffsDuration = ES2.LoadList<int>(fileName+".txt?savelocation="+subDir+"&tag=myBuffsDuration");
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=myBuffsPower")) Main.myBuffsPower = ES2.LoadList<int>(fileName+".txt?savelocation="+subDir+"&tag=myBuffsPower");
		
		
		// Weapons are stored as ints and cast back to TELNODOR.Wielded. No range check is made on the
		// value.
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=myActiveWeaponMelee"))
		{
			Main.myActiveWeaponMelee = (TELNODOR.Wielded)ES2.Load<int>(fileName+".txt?savelocation="+subDir+"&tag=myActiveWeaponMelee");    
		}
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=myActiveWeaponRanged"))
		{
			Main.myActiveWeaponRanged = (TELNODOR.Wielded)ES2.Load<int>(fileName+".txt?savelocation="+subDir+"&tag=myActiveWeaponRanged");  
		}		
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=ScoreDetect")) Main.ScoreDetect = ES2.Load<int>(fileName+".txt?savelocation="+subDir+"&tag=ScoreDetect");          
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=LastCast")) Main.LastCast = ES2.Load<string>(fileName+".txt?savelocation="+subDir+"&tag=LastCast");  
		
		// The ID array replaces the five-entry one whole and takes whatever length was saved.
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=myShortcutID")) Main.myShortcutID = ES2.LoadArray<int>(fileName+".txt?savelocation="+subDir+"&tag=myShortcutID");  
		// Types are saved as ints; the loop copies exactly five of them into the existing array
		// with a cast, so the saved array must hold at least five entries.
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=myShortcutType"))
		{
			int[] k = new int[5];
			k = ES2.LoadArray<int>(fileName+".txt?savelocation="+subDir+"&tag=myShortcutType");  
			for (int i =0;i<5;i++)
			{
				Main.myShortcutType[i] = (TELNODOR.ShortcutType)k[i];
			}
		}
	}
	

	
	
	
	/// <summary>
	/// Reads the shared prefs file game.txt at savelocation=playerprefs, which is not tied to any
	/// slot. The volume values are applied to the Music and SFX audio categories right after
	/// loading, and the death list is rebuilt from FallenHeroes before the scores are read.
	/// </summary>
	public static void PlayerPref(){
		string fileName = "game";
		string subDir = "playerprefs";
		
		
		
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=SlotFull")) Main.SlotFull = ES2.LoadArray<bool>(fileName+".txt?savelocation="+subDir+"&tag=SlotFull");
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=SlotName")) Main.SlotName = ES2.LoadArray<string>(fileName+".txt?savelocation="+subDir+"&tag=SlotName");
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=FallenHeroes")) Main.FallenHeroes = ES2.LoadList<string>(fileName+".txt?savelocation="+subDir+"&tag=FallenHeroes");
		
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=SoundVolume")) Main.SoundVolume = ES2.Load<float>(fileName+".txt?savelocation="+subDir+"&tag=SoundVolume");
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=MusicVolume")) Main.MusicVolume = ES2.Load<float>(fileName+".txt?savelocation="+subDir+"&tag=MusicVolume");			
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=isVeteran")) Main.isVeteran = ES2.Load<bool>(fileName+".txt?savelocation="+subDir+"&tag=isVeteran");
		
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=VeteranBonus")) Main.VeteranBonus = ES2.LoadArray<int>(fileName+".txt?savelocation="+subDir+"&tag=VeteranBonus");
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=VeteranRuneBonus")) Main.VeteranRuneBonus = ES2.LoadArray<int>(fileName+".txt?savelocation="+subDir+"&tag=VeteranRuneBonus");
		
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=achievUnlock")) Main.achievUnlock = ES2.LoadArray<bool>(fileName+".txt?savelocation="+subDir+"&tag=achievUnlock"); 
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=achievNumi")) Main.achievNumi = ES2.LoadArray<int>(fileName+".txt?savelocation="+subDir+"&tag=achievNumi");
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=MobsID")) Main.MobsID = ES2.LoadArray<bool>(fileName+".txt?savelocation="+subDir+"&tag=MobsID");
		
		// numversionf works as a marker: when it is absent, the achievement arrays and the death
		// list are replaced with fresh empty ones, discarding anything just loaded for
		// achievUnlock and achievNumi.
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=numversionf"))
		{
			Main.numversionf = ES2.Load<float>(fileName+".txt?savelocation="+subDir+"&tag=numversionf");
		}
		else
		{
			Main.achievUnlock = new bool[22];
			Main.achievNumi = new int[13];
			Main.ListDeathStats = new List<DeadStat>();
		}
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=AutoBar")) Main.AutoBar = ES2.Load<bool>(fileName+".txt?savelocation="+subDir+"&tag=AutoBar");

		// Applies whatever volumes Main now holds, loaded or left at their initial values of 1 for
		// sound and 0.5 for music.
		AudioController.SetCategoryVolume( "Music", Main.MusicVolume );
		AudioController.SetCategoryVolume( "SFX",  Main.SoundVolume );
		
		// Cleared before rebuilding so repeated calls do not duplicate entries; each FallenHeroes
		// string becomes one DeadStat in the same order, so three strings give three entries at
		// indices 0 to 2.
		Main.ListDeathStats.Clear();
		DeadStat[] De = new DeadStat[Main.FallenHeroes.Count];
		for (int i=0;i<Main.FallenHeroes.Count;i++){
			De[i] = new DeadStat();
			De[i].Deserialize(Main.FallenHeroes[i]);
			Main.ListDeathStats.Add( De[i] );
		}		

		// Scores are read last and are not touched by the numversionf reset above.
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=scoreTotal")) Main.scoreTotal = ES2.Load<int>(fileName+".txt?savelocation="+subDir+"&tag=scoreTotal");
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=bestScoreTotal")) Main.bestScoreTotal = ES2.Load<int>(fileName+".txt?savelocation="+subDir+"&tag=bestScoreTotal");  
		if (ES2.Exists(fileName+".txt?savelocation="+subDir+"&tag=bestPlayerTotal")) Main.bestPlayerTotal = ES2.Load<string>(fileName+".txt?savelocation="+subDir+"&tag=bestPlayerTotal");  
	}
}
