/*
 * Drives the new-hero creation panel. Each time it is enabled, it builds a fresh
 * Main.ActiveHeroStats with default choices, resets the dropdowns, icons and every class's known
 * runes, and shows or hides option groups for veteran, infinite and demo modes. Each Update
 * handler maps a dropdown index onto the matching hero field, swaps that option's icon, shows the
 * option's description through ShowDropDown and recomputes the high-score percentage with
 * CalcHighScoreMod. back and next hand control to other panels through UIStart.GoPanel. All the
 * choices live on Main.ActiveHeroStats, which the rest of the game reads.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Random = UnityEngine.Random;

public class UICreation1 : MonoBehaviour
{
	
	public TextMeshProUGUI MyTitleTXT;
	public TextMeshProUGUI MyInfoTXT;
	
	/// <summary>
	/// Indexed by option: 0 gender, 1 class, 2 monster difficulty, 3 death type, 4 hunger, 5
	/// veteran difficulty.
	/// </summary>
	public TMP_Dropdown[] MyDropDown;
	
	public TextMeshProUGUI MyHighScoreMod;

	[SerializeField] private UIStart myUIStart;
	[SerializeField] private Image MySpriteFace;
	/// <summary>
	/// Icons for options 0 to 4. Each is set from its choice array using the dropdown value as the
	/// index, so every choice array needs one sprite per dropdown entry.
	/// </summary>
	[SerializeField] private Image[] imgChoices;
	
	[SerializeField] private Sprite[] choiceSex;
	[SerializeField] private Sprite[] choiceClass;
	[SerializeField] private Sprite[] choiceDifficulty;
	[SerializeField] private Sprite[] choiceDeath;
	[SerializeField] private Sprite[] choiceHunger;

	[SerializeField] private GameObject buttonDeath;
	[SerializeField] private GameObject buttonNutrition;
	[SerializeField] private GameObject normalDiffChoice;
	[SerializeField] private GameObject veteranDiffChoice;
	
	[SerializeField] private GameObject classchoice;
	
	[SerializeField] private GameObject infiniteExplain;

	
	/// <summary>
	/// Runs on every activation, so reopening the panel discards any choices made earlier.
	/// </summary>
	void OnEnable()
	{
		infiniteExplain.SetActive(false);

		MyTitleTXT.text = Main.Creation1TXT[0];
		MyInfoTXT.text = Main.Creation1TXT[1];
		
		// Defaults are applied before the mode branches, which may then override MonsterDiff and
		// recompute the score.
		InitHero();
		Main.isTutorial = false;
		if (Main.VeteranGame)
		{
			buttonDeath.SetActive(false);
			buttonNutrition.SetActive(false);
			normalDiffChoice.SetActive(false);
			veteranDiffChoice.SetActive(true);
			// Veteran mode offers two difficulties: dropdown 5 value 1 gives Nightmare and any
			// other value Tough. InitHero does not reset dropdown 5, so its previous selection
			// carries over.
			Main.ActiveHeroStats.MonsterDiff = MyDropDown[5].value == 1 ? TELNODOR.MonsterDiff.Nightmare : TELNODOR.MonsterDiff.Tough;
			CalcHighScoreMod();
		}
		else if (Main.InfiniteGame)
		{
			buttonDeath.SetActive(false);
			buttonNutrition.SetActive(false);
			normalDiffChoice.SetActive(false);
			veteranDiffChoice.SetActive(false);
			// Infinite mode keeps the Standard default from InitHero and hides the death, hunger
			// and difficulty controls.
			infiniteExplain.SetActive(true);
		}
		else
		{
			buttonDeath.SetActive(true);
			buttonNutrition.SetActive(true);
			normalDiffChoice.SetActive(true);
			veteranDiffChoice.SetActive(false);
		}
	
		if (Main.isDEMO)
		{
			classchoice.SetActive(false);
		}
		else
		{
			classchoice.SetActive(true);
		}
	}
	/// <summary>
	/// Creates a new HeroStats object instead of editing the old one, so nothing from an earlier
	/// hero survives.
	/// </summary>
	void InitHero()
	{
		Main.ActiveHeroStats = new Elvavel.HeroStats();

		Main.ActiveHeroStats.HeroGender = TELNODOR.typeGender.Male;
		Main.ActiveHeroStats.HeroClass = TELNODOR.typeClass.Warrior;
		Main.ActiveHeroStats.Name = "Anonymous";
		Main.ActiveHeroStats.MonsterDiff = TELNODOR.MonsterDiff.Standard;
		Main.ActiveHeroStats.DeathType = TELNODOR.typeDeath.Permanent;
		Main.ActiveHeroStats.UseHunger = true;
		
		// CalcHighScoreMod overwrites this later in this method.
		Main.ActiveHeroStats.HighScoreMod = (100);
		
		//RESET UI DROPDOWNS
		MyDropDown[0].value = 0;
		MyDropDown[1].value = 0;
		MyDropDown[2].value = 0;
		MyDropDown[3].value = 0;
		MyDropDown[4].value = 0;

		imgChoices[0].sprite = choiceSex[MyDropDown[0].value];
		imgChoices[1].sprite = choiceClass[MyDropDown[1].value];
		imgChoices[2].sprite = choiceDifficulty[MyDropDown[2].value];
		imgChoices[3].sprite = choiceDeath[MyDropDown[3].value];
		imgChoices[4].sprite = choiceHunger[MyDropDown[4].value];
		
		// Face 0 matches the default Male Warrior; UpdateGender and UpdateProfession compute the
		// index for other picks.
		MySpriteFace.sprite = myUIStart.PersoFace[0];
		
		CalcHighScoreMod();
		
		// Five empty shortcut slots replace any left from a previous hero.
		Main.myShortcutType = new TELNODOR.ShortcutType[5];
		Main.myShortcutID = new int[5];
		
		//RESET ALL RUNES MEMORIZED
		for (var i = 0; i < GameData.Instance.MageRunes.Length; i++)
		{
			// The loop length comes from MageRunes, so the other four rune arrays must be at least
			// that long.
			GameData.Instance.WarriorRunes[i].isKnown = false;
			GameData.Instance.ArcherRunes[i].isKnown = false;
			GameData.Instance.PriestRunes[i].isKnown = false;
			GameData.Instance.MageRunes[i].isKnown = false;
			GameData.Instance.ThiefRunes[i].isKnown = false;
		}
		
	}
	
	/// <summary>
	/// Texts are stored as title/body pairs: numi selects the title and numi+1 the body, so
	/// ShowInfo(4) shows entries 4 and 5.
	/// </summary>
	public void ShowInfo(int numi)
	{
		MyTitleTXT.text = Main.Creation1TXT[numi];
		MyInfoTXT.text = Main.Creation1TXT[numi+1];
	}

	/// <summary>
	/// numi names the option (1 gender through 5 hunger). The text pair follows the hero's current
	/// value for that option, not the dropdown, and an unlisted value leaves the texts unchanged.
	/// </summary>
	public void ShowDropDown(int numi)
	{
		bool checkBool = true;
		switch (numi)
		{
			case 1:
				switch (Main.ActiveHeroStats.HeroGender)
				{
					case TELNODOR.typeGender.Male:
						MyTitleTXT.text = Main.Creation1TXT[4];
						MyInfoTXT.text = Main.Creation1TXT[5];
						break;
					case TELNODOR.typeGender.Female:
						MyTitleTXT.text = Main.Creation1TXT[6];
						MyInfoTXT.text = Main.Creation1TXT[7];
						break;
				}
				break;
			case 2:
				switch (Main.ActiveHeroStats.HeroClass)
				{
					case TELNODOR.typeClass.Warrior:
						MyTitleTXT.text = Main.Creation1TXT[10];
						MyInfoTXT.text = Main.Creation1TXT[11];
						break;
					case TELNODOR.typeClass.Archer:
						MyTitleTXT.text = Main.Creation1TXT[12];
						MyInfoTXT.text = Main.Creation1TXT[13];
						break;
					case TELNODOR.typeClass.Priest:
						MyTitleTXT.text = Main.Creation1TXT[14];
						MyInfoTXT.text = Main.Creation1TXT[15];
						break;
					case TELNODOR.typeClass.Mage:
						MyTitleTXT.text = Main.Creation1TXT[16];
						MyInfoTXT.text = Main.Creation1TXT[17];
						break;
					case TELNODOR.typeClass.Thief:
						MyTitleTXT.text = Main.Creation1TXT[18];
						MyInfoTXT.text = Main.Creation1TXT[19];
						break;
				}
				break;
			case 3:
				switch (Main.ActiveHeroStats.MonsterDiff)
				{
					case TELNODOR.MonsterDiff.Standard:
						MyTitleTXT.text = Main.Creation1TXT[22];
						MyInfoTXT.text = Main.Creation1TXT[23];
						break;
					case TELNODOR.MonsterDiff.Tough:
						MyTitleTXT.text = Main.Creation1TXT[24];
						MyInfoTXT.text = Main.Creation1TXT[25];
						break;
					case TELNODOR.MonsterDiff.Wimpy:
						MyTitleTXT.text = Main.Creation1TXT[26];
						MyInfoTXT.text = Main.Creation1TXT[27];
						break;
					case TELNODOR.MonsterDiff.Nightmare:
						MyTitleTXT.text = Main.Creation1TXT[40];
						MyInfoTXT.text = Main.Creation1TXT[41];
						break;
				}
				break;
			case 4:
				switch (Main.ActiveHeroStats.DeathType)
				{
					case TELNODOR.typeDeath.Permanent:
						MyTitleTXT.text = Main.Creation1TXT[30];
						MyInfoTXT.text = Main.Creation1TXT[31];
						break;
					case TELNODOR.typeDeath.AutoSave:
						MyTitleTXT.text = Main.Creation1TXT[32];
						MyInfoTXT.text = Main.Creation1TXT[33];
						break;
				}
				break;
			case 5:
				bool checkHunger = Main.ActiveHeroStats.UseHunger;
				if (!checkHunger)
				{
					MyTitleTXT.text = Main.Creation1TXT[38];
					MyInfoTXT.text = Main.Creation1TXT[39];
				}
				else if (checkHunger == checkBool)
				{
					MyTitleTXT.text = Main.Creation1TXT[36];
					MyInfoTXT.text = Main.Creation1TXT[37];
				}
				break;
		}

	}

	public void UpdateGender()
	{
		AudioController.Play("DropDown");
		// Value 0 maps to Male and 1 to Female; any other value keeps the previous gender but
		// still indexes choiceSex below.
		switch (MyDropDown[0].value)
		{
			case 0:
				Main.ActiveHeroStats.HeroGender = TELNODOR.typeGender.Male;
				break;
			case 1:
				Main.ActiveHeroStats.HeroGender = TELNODOR.typeGender.Female;
				break;
		}
		imgChoices[0].sprite = choiceSex[MyDropDown[0].value];
		
		ShowDropDown(1);
		CalcHighScoreMod();
		
		// Faces are stored two per class: index = class value * 2 + gender value, so a class value
		// of 2 with a gender value of 1 picks face 5.
		int num = (int)Main.ActiveHeroStats.HeroClass;
		num = (num * 2) + (int)Main.ActiveHeroStats.HeroGender;
		MySpriteFace.sprite = myUIStart.PersoFace[num];
	}
	/// <summary>
	/// Dropdown order is Warrior, Archer, Priest, Mage, Thief; the face index is recomputed because
	/// it depends on both class and gender.
	/// </summary>
	public void UpdateProfession()
	{
		AudioController.Play("DropDown");
		switch (MyDropDown[1].value)
		{
			case 0:
				Main.ActiveHeroStats.HeroClass = TELNODOR.typeClass.Warrior;
				break;
			case 1:
				Main.ActiveHeroStats.HeroClass = TELNODOR.typeClass.Archer;
				break;
			case 2:
				Main.ActiveHeroStats.HeroClass = TELNODOR.typeClass.Priest;
				break;
			case 3:
				Main.ActiveHeroStats.HeroClass = TELNODOR.typeClass.Mage;
				break;
			case 4:
				Main.ActiveHeroStats.HeroClass = TELNODOR.typeClass.Thief;
				break;
		}
		imgChoices[1].sprite = choiceClass[MyDropDown[1].value];
		
		ShowDropDown(2);
		CalcHighScoreMod();

		int num = (int)Main.ActiveHeroStats.HeroClass;
		num = (num * 2) + (int)Main.ActiveHeroStats.HeroGender;
		MySpriteFace.sprite = myUIStart.PersoFace[num];
	}
	public void UpdateMonsters()
	{
		AudioController.Play("DropDown");
		switch (MyDropDown[2].value)
		{
			case 0:
				Main.ActiveHeroStats.MonsterDiff = TELNODOR.MonsterDiff.Standard;
				break;
			case 1:
				Main.ActiveHeroStats.MonsterDiff = TELNODOR.MonsterDiff.Tough;
				break;
			case 2:
				Main.ActiveHeroStats.MonsterDiff = TELNODOR.MonsterDiff.Wimpy;
				break;
			case 3:
				Main.ActiveHeroStats.MonsterDiff = TELNODOR.MonsterDiff.Nightmare;
				break;
		}

		// Mode overrides run after the plain mapping. Veteran takes its difficulty from dropdown 5
		// and infinite forces Standard, while the icon below still follows dropdown 2.
		if (Main.VeteranGame)
		{
			switch (MyDropDown[5].value)
			{
				case 0:
					Main.ActiveHeroStats.MonsterDiff = TELNODOR.MonsterDiff.Tough;
					break;
				case 1:
					Main.ActiveHeroStats.MonsterDiff = TELNODOR.MonsterDiff.Nightmare;
					break;
			}
		}else if (Main.InfiniteGame)
		{
			Main.ActiveHeroStats.MonsterDiff = TELNODOR.MonsterDiff.Standard;
		}
		
		imgChoices[2].sprite = choiceDifficulty[MyDropDown[2].value];
		ShowDropDown(3);
		CalcHighScoreMod();
	}
	public void UpdateDeath()
	{
		AudioController.Play("DropDown");
		switch (MyDropDown[3].value)
		{
			case 0:
				Main.ActiveHeroStats.DeathType = TELNODOR.typeDeath.Permanent;
				break;
			case 1:
				Main.ActiveHeroStats.DeathType = TELNODOR.typeDeath.AutoSave;
				break;
		}
		imgChoices[3].sprite = choiceDeath[MyDropDown[3].value];
		ShowDropDown(4);
		CalcHighScoreMod();		
	}

	public void UpdateHunger()
	{
		AudioController.Play("DropDown");
		switch (MyDropDown[4].value)
		{
			case 0:
				Main.ActiveHeroStats.UseHunger = true;
				break;
			case 1:
				Main.ActiveHeroStats.UseHunger = false;
				break;
		}
		imgChoices[4].sprite = choiceHunger[MyDropDown[4].value];
		ShowDropDown(5);
		CalcHighScoreMod();
	}

	/// <summary>
	/// Starts from 100 percent and applies each adjustment to the running value. Tough adds 50,
	/// Wimpy removes 50 and Nightmare adds 100; then AutoSave removes 88 percent and disabling
	/// hunger halves what is left.
	/// </summary>
	private void CalcHighScoreMod()
	{
		float savedHighScoreMod = 100;
		float mod;

		if (Main.ActiveHeroStats.MonsterDiff == TELNODOR.MonsterDiff.Tough)
		{
			mod = savedHighScoreMod * 50 / 100;
			savedHighScoreMod += mod;
		}
		else if (Main.ActiveHeroStats.MonsterDiff == TELNODOR.MonsterDiff.Wimpy)
		{
			mod = savedHighScoreMod * 50 / 100;
			savedHighScoreMod -= mod;
		}
		else if (Main.ActiveHeroStats.MonsterDiff == TELNODOR.MonsterDiff.Nightmare)
		{
			mod = savedHighScoreMod * 50 / 100;
			savedHighScoreMod += mod*2;
		}

		if (Main.ActiveHeroStats.DeathType == TELNODOR.typeDeath.AutoSave)
		{
			// For example, Nightmare gives 200, AutoSave leaves 200 - 176 = 24, and no hunger then
			// leaves 12.
			mod = savedHighScoreMod * 88 / 100;
			savedHighScoreMod -= mod;
		}
		
		if (!Main.ActiveHeroStats.UseHunger)
		{
			mod = savedHighScoreMod * 50 / 100;
			savedHighScoreMod -= mod;
		}
		
		// Stored as a whole percentage; the Standard defaults give 100, and Tough with AutoSave
		// gives 150 - 132 = 18.
		Main.ActiveHeroStats.HighScoreMod = Mathf.RoundToInt(savedHighScoreMod);
		
		MyHighScoreMod.text = "HighScore: " + Main.ActiveHeroStats.HighScoreMod + " %";
	}

	/// <summary>
	/// Returns to UIStart panel 0 without clearing ActiveHeroStats; the next OnEnable rebuilds it
	/// anyway.
	/// </summary>
	public void back()
	{
		AudioController.Play("Back");
		myUIStart.GoPanel(0);
		
	}
	/// <summary>
	/// Moves on to UIStart panel 2 with Main.ActiveHeroStats as set by this panel.
	/// </summary>
	public void next()
	{
		AudioController.Play("Click");
		myUIStart.GoPanel(2);
		
	}
}
