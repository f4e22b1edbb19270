/*
 * Runs the start menu. menus are panels chosen by index: 0 is the main page, 4 the new-game slots,
 * 5 loading, 6 scores, 7 settings, and 1 follows a fresh slot choice. BackUI is shown only with
 * panel 0. Awake and Start clear rune knowledge and build a default hero. Each New* button sets
 * Main's mode flags and opens the slot choice. A full slot needs confirmation before it is
 * overwritten. Loading calls LoadGame.Slot and then loads the level scene asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class UIStart : MonoBehaviour {


	#pragma warning disable 0649
	[SerializeField] private TextMeshProUGUI numVersion;
	[SerializeField] private GameObject[] menus;
	[SerializeField] private GameObject[] BackUI;
	[SerializeField] private GameObject[] myConfirmations;
	[SerializeField] private TextMeshProUGUI veteran;

	[SerializeField] private TextMeshProUGUI introTXT;
	[SerializeField] private TextMeshProUGUI introTXT2;

	//Verteran Mode
	[SerializeField] private GameObject[] VeteranButtons;

	/// <summary>
	/// Set when a load or the tutorial starts and never cleared in this class, so repeated clicks
	/// cannot start a second scene load.
	/// </summary>
	private bool isLoading;
	[SerializeField] private GameObject Loader;

	public Sprite[] PersoFace;
	#pragma warning restore 0649

	/// <summary>
	/// The 1-based slot remembered while the overwrite confirmation is open. YesQuestionNew and
	/// YesQuestionLoad read it.
	/// </summary>
	private int numiSlot = 1;

	void Awake()
	{
		AudioController.PlayMusic("MainPage");
		Main.ReloadEquip = false;
		ResetLearn();
		// The texts come from fixed indices 0, 2 and 4 of Main.InfoTXT, so that array must be
		// filled before this menu wakes.
		veteran.text = Main.InfoTXT[2];

		introTXT.text = Main.InfoTXT[0];
		introTXT2.text = Main.InfoTXT[4];

		// Exactly one of the first two veteran buttons is shown. Index 2 is the info popup toggled
		// by ShowVetInfo and HideVetinfo.
		if(Main.isVeteran)
		{
			VeteranButtons[0].SetActive(true);
			VeteranButtons[1].SetActive(false);
		}
		else
		{
			VeteranButtons[1].SetActive(true);
			VeteranButtons[0].SetActive(false);
		}

	}

	void Start () 
	{
		// The best score is assigned only while bestScoreTotal still holds -1.
		if(Main.bestScoreTotal == -1)
		SteamStatsAndAchievements.Instance.AssignBestScore();

		// Every time the menu starts, the active hero is replaced, so no stats from an earlier run
		// carry over.
		Main.ActiveHeroStats = new Elvavel.HeroStats();

		Main.isTutorial = false;
		Main.ActiveHeroStats.HeroGender		= TELNODOR.typeGender.Male;
		Main.ActiveHeroStats.HeroClass 	= TELNODOR.typeClass.Warrior;
		Main.ActiveHeroStats.Name = "Anonymous";
		Main.ActiveHeroStats.MonsterDiff    = TELNODOR.MonsterDiff.Standard;
		Main.ActiveHeroStats.DeathType      = TELNODOR.typeDeath.Permanent;
		Main.ActiveHeroStats.UseHunger      = true;
		Main.ActiveHeroStats.HighScoreMod      = 100;
		// set all runes unknown
		for (int i = 0; i < GameData.Instance.MageRunes.Length; i++) 
		{
			//knowledge
			GameData.Instance.WarriorRunes[i].isKnown     = false;
			GameData.Instance.ArcherRunes[i].isKnown      = false;
			GameData.Instance.PriestRunes[i].isKnown      = false;
			GameData.Instance.MageRunes[i].isKnown        = false;
			GameData.Instance.ThiefRunes[i].isKnown       = false;
		}

		CheckAchiev();
	}

	void CheckAchiev()
	{
		// Achievement 6 unlocks once its counter passes 10, that is, at 11 or more.
		if(Main.achievNumi[6] > 10)
			Main.achievUnlock[6] = true;

		int numMyMonsters = 0;

		// Counts the true entries in MobsID and stores the count in counter 12. A count of 89 or
		// more unlocks achievement 21.
		for (int i = 0; i < Main.MobsID.Length; i++) 
		{
			if(Main.MobsID[i])
			numMyMonsters ++;
		}

		Main.achievNumi[12] = numMyMonsters;

		if(Main.achievNumi[12] >= 89)
		Main.achievUnlock[21] = true;
	}

	/// <summary>
	/// Each New* entry sets all four test-zone flags, the veteran and infinite flags and the run
	/// counter. This stops a flag from an earlier choice leaking in. It then opens panel 4 to pick
	/// a slot.
	/// </summary>
	public void NewGame()
	{
        Main.testZ2 = false;
		Main.testZ3 = false;
		Main.testZ4 = false;
		Main.testZ5 = false;

		Main.VeteranGame = false;
		Main.InfiniteGame = false;
		Main.runNumber = 0;
		AudioController.Play("Click");
		GoPanel(4);
	}

	public void NewGameVeteran()
	{
		Main.testZ2 = false;
		Main.testZ3 = false;
		Main.testZ4 = false;
		Main.testZ5 = false;
		Main.VeteranGame = true;
        Main.InfiniteGame = false;
        Main.runNumber = 0;
		AudioController.Play("Click");
		GoPanel(4);
	}

    public void NewGameInfinite()
    {
		Main.testZ2 = false;
		Main.testZ3 = false;
		Main.testZ4 = false;
		Main.testZ5 = false;
		Main.VeteranGame = false;
		Main.InfiniteGame = true;
		Main.runNumber = 0;
		AudioController.Play("Click");
		GoPanel(4);
    }

	/// <summary>
	/// Unlike the other entries, this also marks every MobsID entry true. That raises the count
	/// CheckAchiev finds the next time it runs.
	/// </summary>
	public void NewGameZ2()
	{
		Main.testZ2 = true;	
		Main.testZ3 = false;
		Main.testZ4 = false;	
		Main.testZ5 = false;
		Main.VeteranGame = true;
        Main.InfiniteGame = false;
        Main.runNumber = 0;

		for (int i = 0; i < Main.MobsID.Length; i++) 
		{
			Main.MobsID[i] = true;
		}


		AudioController.Play("Click");
		GoPanel(4);
	}

	public void NewGameZ3()
	{
		Main.testZ2 = false;	
		Main.testZ3 = true;
		Main.testZ4 = false;
		Main.testZ5 = false;
		Main.VeteranGame = false;
        Main.InfiniteGame = false;
        Main.runNumber = 0;
		AudioController.Play("Click");
		GoPanel(4);
	}

	public void NewGameZ4()
	{
		Main.testZ2 = false;
		Main.testZ3 = false;
		Main.testZ4 = true;	
		Main.testZ5 = false;
		Main.VeteranGame = false;
        Main.InfiniteGame = false;
        Main.runNumber = 0;
		AudioController.Play("Click");
		GoPanel(4);
	}

    public void NewGameZ5()
    {
        Main.testZ2 = false;
        Main.testZ3 = false;
        Main.testZ4 = false;
        Main.testZ5 = true;
        Main.VeteranGame = false;
        Main.InfiniteGame = false;
        Main.runNumber = 0;
        AudioController.Play("Click");
        GoPanel(4);
    }

	/// <summary>
	/// Loading clears the infinite flag and the run counter but leaves the test-zone and veteran
	/// flags as they were.
	/// </summary>
	public void LoadGameMenu()
	{
		AudioController.Play("Click");
        Main.InfiniteGame = false;
        Main.runNumber = 0;
        GoPanel(5);
	}

	public void ShowVetInfo()
	{
		VeteranButtons[2].SetActive(true);
	}

	public void	HideVetinfo()
	{
		VeteranButtons[2].SetActive(false);
	}

	public void Settings()
	{
		AudioController.Play("Click");
		GoPanel(7);
	}

	public void HighScores()
	{
		AudioController.Play("Click");
		GoPanel(6);
	}

	public void Quit()
	{
		Application.Quit();
	}

	/// <summary>
	/// Unlike GoPanel(0), this hides only panel 6 and leaves the confirmations untouched.
	/// </summary>
	public void CloseScore()
	{
		menus[6].SetActive(false);
		menus[0].SetActive(true);

		for (int i = 0; i < BackUI.Length; i++) {
			BackUI[i].SetActive(true);
		}

        AudioController.Play("Back");
	}

	public void CloseSettings()
	{
		menus[7].SetActive(false);
		menus[0].SetActive(true);

		for (int i = 0; i < BackUI.Length; i++) {
			BackUI[i].SetActive(true);
		}
        AudioController.Play("Back");
	}

	/// <summary>
	/// Hides every confirmation and panel, then shows panel numi. BackUI is visible only when numi
	/// is 0. numi must be a valid index into menus.
	/// </summary>
	public void GoPanel( int numi)
	{

		for (int i = 0; i < myConfirmations.Length; i++)
        {
            myConfirmations[i].SetActive(false);
		}
		
		for (int i = 0; i < menus.Length; i++) 
		{
			menus[i].SetActive (false); //turn off all;
		}

        menus[numi].SetActive(true);

		if(numi == 0)
		{	
			for (int i = 0; i < BackUI.Length; i++) {
				BackUI[i].SetActive(true);
			}
		}
		else 
		{
			for (int i = 0; i < BackUI.Length; i++) {
				BackUI[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// numi is 1-based. An empty slot starts a fresh run at once and opens panel 1. A full slot is
	/// stored in numiSlot, and the overwrite confirmation replaces panel 4 until YesQuestionNew or
	/// BackQuestionNew is chosen.
	/// </summary>
	public void ChoiceStartSlot(int numi)
	{
		if( !Main.SlotFull[numi-1] )
		{
			Main.SlotChoice = numi;
			Main.ReloadSave = false;
			Main.NewGame = true;
			GameData.Instance.InitRunes();

			Main.EstimatedLevel = 0;

			GoPanel(1);
		}
		else
		{
			numiSlot = numi;
			menus[4].SetActive(false);
			myConfirmations[0].SetActive(true); //turn on overwriting
		}
	}

	/// <summary>
	/// Only a full slot can be loaded; an empty one plays a refusal sound. LoadGame.Slot runs
	/// before the async scene load begins.
	/// </summary>
	public void ChoiceLoadSlot(int numi)
	{

			
		if(Main.SlotFull[numi-1] )
		{
			if(!isLoading)
			{
				isLoading = true;
				Main.SlotChoice = numi;
				Main.ReloadSave = true;
				Main.NewGame = false;
				Loader.SetActive(true);
				Main.isTutorial = false;
				LoadGame.Slot(numi);
                SceneManager.LoadSceneAsync("CrawlerLevel0");
			}
		}
		else
		{
			AudioController.Play("NotGood");	
		}
	}

	/// <summary>
	/// Builds a fixed tutorial hero in slot 7: a warrior with set base stats, auto-save deaths, and
	/// only the first warrior rune and spell known. It then loads the training scene instead of the
	/// level scene.
	/// </summary>
	public void ChoiceTutorial()
	{
		if(!isLoading)
		{
			isLoading = true;
			Main.ReloadSave = false;
			Main.NewGame = true;
			Main.SlotChoice = 7;
			Main.isTutorial = true;
			Main.ActiveHeroStats = new Elvavel.HeroStats();
			AudioController.Play("Click");		

			Main.ActiveHeroStats.HeroGender		= TELNODOR.typeGender.Male;
			Main.ActiveHeroStats.HeroClass 	= TELNODOR.typeClass.Warrior;
			Main.ActiveHeroStats.Name = "Rookie Knight";
			Main.ActiveHeroStats.MonsterDiff    = TELNODOR.MonsterDiff.Standard;
			Main.ActiveHeroStats.DeathType      = TELNODOR.typeDeath.AutoSave;
			Main.ActiveHeroStats.UseHunger      = true;
			Main.ActiveHeroStats.HighScoreMod      = 100;
			// set all runes unknown
			for (int i = 0; i < GameData.Instance.MageRunes.Length; i++) 
			{
				//knowledge
				GameData.Instance.WarriorRunes[i].isKnown     = false;
				GameData.Instance.ArcherRunes[i].isKnown      = false;
				GameData.Instance.PriestRunes[i].isKnown      = false;
				GameData.Instance.MageRunes[i].isKnown        = false;
				GameData.Instance.ThiefRunes[i].isKnown       = false;
			}
			// This must follow the clearing loop, or the rune would be reset to unknown.
			GameData.Instance.WarriorRunes[0].isKnown = true;
			Main.MyknownSpells[0] = true;
			Main.ActiveHeroStats.BaseStrength = 17;
			Main.ActiveHeroStats.BaseDexterity = 14;
			Main.ActiveHeroStats.BaseConstitution = 16;
			Main.ActiveHeroStats.BaseIntelligence = 11;
			Main.ActiveHeroStats.BaseWisdom = 6;

			Main.ActiveHeroStats.HeroDivinity	= TELNODOR.Divinity.Ishtar;
			Main.ActiveHeroStats.HeroFirstRune	= TELNODOR.Runes.Justice;
			Main.ActiveHeroStats.HeroAffinity	= TELNODOR.Affinity.OneHanded;

            Main.ActiveHeroStats.HeroExtraItem = TELNODOR.ExtraItem.Potion;

			//load tuto
			SceneManager.LoadSceneAsync("CrawlerTraining");
		}
	}

	/// <summary>
	/// Does what GoPanel(0) does plus the back sound. Panel 0 is turned on first, and the loop
	/// starts at 1 so it stays on.
	/// </summary>
	public void Back()
	{
		for (int i = 0; i < BackUI.Length; i++) {
			BackUI[i].SetActive(true);
		}
		
		menus[0].SetActive(true);	
		//turn off confirmation
		for (int i = 0; i < myConfirmations.Length; i++)
        {
            myConfirmations[i].SetActive(false);
		}

		for (int i = 1; i < menus.Length; i++) 
		{
			menus[i].SetActive (false); 
		}
		AudioController.Play("Back");
	}

	/// <summary>
	/// Closes the second confirmation and returns to the load panel.
	/// </summary>
	public void BackQuestionLoad()
	{
		AudioController.Play("NotGood");
		myConfirmations[1].SetActive(false);
		menus[5].SetActive (true); 
	}

	public void BackQuestionNew()
	{
		AudioController.Play("NotGood");
		myConfirmations[0].SetActive(false);
		menus[4].SetActive (true); 
	}

	/// <summary>
	/// Loads the slot held in numiSlot with the same steps as ChoiceLoadSlot, but skips the
	/// SlotFull check.
	/// </summary>
	public void YesQuestionLoad()
	{
		if(!isLoading)
		{
			isLoading = true;
			myConfirmations[0].SetActive(false);
			Main.SlotChoice = numiSlot;
			Main.ReloadSave = true;
			Main.NewGame = false;
			Loader.SetActive(true);
			Main.isTutorial = false;
			LoadGame.Slot(numiSlot);

			SceneManager.LoadSceneAsync("CrawlerLevel0");
		}
	}

	/// <summary>
	/// Confirms the overwrite. The remembered slot then starts fresh, just as an empty slot does in
	/// ChoiceStartSlot.
	/// </summary>
	public void YesQuestionNew()
	{
		myConfirmations[0].SetActive(false);
		Main.SlotChoice = numiSlot;
		Main.ReloadSave = false;
		Main.NewGame = true;
		GameData.Instance.InitRunes();

		Main.EstimatedLevel = 0;
		GoPanel(1);
		AudioController.Play("Click");
	}

	/// <summary>
	/// Assumes all five rune arrays are at least as long as WarriorRunes.
	/// </summary>
	private void ResetLearn()
	{
		//init runes knowledge
		for (int i = 0; i < GameData.Instance.WarriorRunes.Length; i++) 
		{
			GameData.Instance.WarriorRunes[i].isKnown     = false;
			GameData.Instance.ArcherRunes[i].isKnown      = false;
			GameData.Instance.PriestRunes[i].isKnown      = false;
			GameData.Instance.ThiefRunes[i].isKnown       = false;
			GameData.Instance.MageRunes[i].isKnown        = false;
		}
	}


	/// <summary>
	/// Both this method and the next open an external page in the default browser.
	/// </summary>
	public void GoSteam()
	{
		Application.OpenURL("https://store.example/app/paper-dungeons-crawler/");
	}

	public void GoKickstarter()
	{
		Application.OpenURL("https://crowdfunding.example/projects/paper-dungeons-crawler/");
	}
	
}
