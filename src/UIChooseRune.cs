/*
 * Fills a four-slot rune choice panel for the active hero's class and applies the player's pick.
 * InitChoice sets Main.isChoosingRune, hides every slot, then scans four groups of rune indices
 * (0-3, 4-7, 8-11, 12-15). For each group it shows the first rune not yet known and stores that
 * rune's index in choices. ShowRune and ChooseRuneNum take a slot number from 1 to 4 and read
 * choices, so InitChoice must run before either of them. ChooseRuneNum marks the rune as known,
 * clears the choosing flag and hides the panel.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class UIChooseRune : MonoBehaviour
{
	/// <summary>
	/// Slot objects, one per rune group, in the same order as the groups scanned in InitChoice;
	/// slot number minus one from ChooseRuneNum and ShowRune indexes the same order.
	/// </summary>
	[SerializeField] private GameObject[] Buttons;
	/// <summary>
	/// Icon shown in each slot, indexed like Buttons.
	/// </summary>
	[SerializeField] private Image[] RunesSprite;
	[SerializeField] private EventTrigger[] MyEvents;
	/// <summary>
	/// Rune index offered in each slot. InitChoice fills it and ChooseRuneNum and ShowRune read it;
	/// it keeps its values between calls.
	/// </summary>
	int[] choices = new int[4];
	
	/// <summary>
	/// Needs at least four entries in Buttons, RunesSprite and MyEvents, and at least sixteen runes
	/// in the active class's rune array in GameData.
	/// </summary>
	public void InitChoice()
	{
		Main.isChoosingRune = true;
		// Each slot starts at the first index of its group. It keeps that value when every rune in
		// the group is already known, and in that case the slot stays inactive.
		choices[0] = 0;
		choices[1] = 4;
		choices[2] = 8;
		choices[3] = 12;
		// One-based position of the offered rune inside its group, used only to build the sprite
		// path.
		int[] uiChoices = {1, 1, 1, 1};
		
		// Every slot is blanked and deactivated first, so a group with no unknown rune leaves its
		// slot empty and unclickable.
		RunesSprite[0].sprite = Resources.Load("Sprites/Null") as Sprite;
		RunesSprite[1].sprite = Resources.Load("Sprites/Null") as Sprite;
		RunesSprite[2].sprite = Resources.Load("Sprites/Null") as Sprite;
		RunesSprite[3].sprite = Resources.Load("Sprites/Null") as Sprite;

		Buttons[0].SetActive(false);
		Buttons[1].SetActive(false);
		Buttons[2].SetActive(false);
		Buttons[3].SetActive(false);
		
		// Only the five classes below are handled; any other class value leaves all four slots
		// hidden with the blank sprite.
		switch (Main.ActiveHeroStats.HeroClass)
		{
			case TELNODOR.typeClass.Warrior:
				// The continue skips known runes; the first unknown one fills the slot and the
				// break ends the group's scan.
				for (int i = 0; i < 4; i++)
				{
					if (GameData.Instance.WarriorRunes[i].isKnown) continue;
					{
						uiChoices[0] = i+1;
						Buttons[0].SetActive(true);
						RunesSprite[0].sprite = Resources.Load<Sprite>("Sprites/RUNES/WarriorJustice" + uiChoices[0]);
						choices[0] = i;
						MyEvents[0].triggers[0].Equals(i);
						break;
					}
				}
				
				// Positions are rebased to the group. For example, rune index 6 gives 6+1-4 = 3,
				// so slot 1 loads WarriorFury3 and choices[1] becomes 6.
				for (int i = 4; i < 8; i++)
				{
					if (GameData.Instance.WarriorRunes[i].isKnown) continue;
					{
						uiChoices[1] = i+1-4;
						Buttons[1].SetActive(true);
						RunesSprite[1].sprite = Resources.Load<Sprite>("Sprites/RUNES/WarriorFury" + uiChoices[1]);
						choices[1] = i;
						MyEvents[1].triggers[0].Equals(i);
						break;
					}
				}
				
				for (int i = 8; i < 12; i++)
				{
					if (GameData.Instance.WarriorRunes[i].isKnown) continue;
					{
						uiChoices[2] = i+1-8;
						Buttons[2].SetActive(true);
						RunesSprite[2].sprite = Resources.Load<Sprite>("Sprites/RUNES/WarriorDark" + uiChoices[2]);
						choices[2] = i;
						MyEvents[2].triggers[0].Equals(i);
						break;
					}
				}
				
				for (int i = 12; i < 16; i++)
				{
					if (GameData.Instance.WarriorRunes[i].isKnown) continue;
					{
						uiChoices[3] = i+1-12;
						Buttons[3].SetActive(true);
						RunesSprite[3].sprite = Resources.Load<Sprite>("Sprites/RUNES/WarriorDraconic" + uiChoices[3]);
						choices[3] = i;
						MyEvents[3].triggers[0].Equals(i);
						break;
					}
				}
				break;
			// Same four-group scan as the warrior case, reading ArcherRunes and the archer sprite
			// names.
			case TELNODOR.typeClass.Archer:
				for (int i = 0; i < 4; i++)
				{
					if (GameData.Instance.ArcherRunes[i].isKnown) continue;
					{
						uiChoices[0] = i+1;
						Buttons[0].SetActive(true);
						RunesSprite[0].sprite = Resources.Load<Sprite>("Sprites/RUNES/ArcherElfic" + uiChoices[0]);
						choices[0] = i;
						MyEvents[0].triggers[0].Equals(i);
						break;
					}
				}
				
				for (int i = 4; i < 8; i++)
				{
					if (GameData.Instance.ArcherRunes[i].isKnown) continue;
					{
						uiChoices[1] = i+1-4;
						Buttons[1].SetActive(true);
						RunesSprite[1].sprite = Resources.Load<Sprite>("Sprites/RUNES/ArcherSylvan" + uiChoices[1]);
						choices[1] = i;
						MyEvents[1].triggers[0].Equals(i);
						break;
					}
				}
				
				for (int i = 8; i < 12; i++)
				{
					if (GameData.Instance.ArcherRunes[i].isKnown) continue;
					{
						uiChoices[2] = i+1-8;
						Buttons[2].SetActive(true);
						RunesSprite[2].sprite = Resources.Load<Sprite>("Sprites/RUNES/ArcherWind" + uiChoices[2]);
						choices[2] = i;
						MyEvents[2].triggers[0].Equals(i);
						break;
					}
				}
				
				for (int i = 12; i < 16; i++)
				{
					if (GameData.Instance.ArcherRunes[i].isKnown) continue;
					{
						uiChoices[3] = i+1-12;
						Buttons[3].SetActive(true);
						RunesSprite[3].sprite = Resources.Load<Sprite>("Sprites/RUNES/ArcherDrownic" + uiChoices[3]);
						choices[3] = i;
						MyEvents[3].triggers[0].Equals(i);
						break;
					}
				}
				break;
			case TELNODOR.typeClass.Priest:
				for (int i = 0; i < 4; i++)
				{
					if (GameData.Instance.PriestRunes[i].isKnown) continue;
					{
						uiChoices[0] = i+1;
						Buttons[0].SetActive(true);
						RunesSprite[0].sprite = Resources.Load<Sprite>("Sprites/RUNES/PriestLife" + uiChoices[0]);
						choices[0] = i;
						MyEvents[0].triggers[0].Equals(i);
						break;
					}
				}
				
				for (int i = 4; i < 8; i++)
				{
					if (GameData.Instance.PriestRunes[i].isKnown) continue;
					{
						uiChoices[1] = i+1-4;
						Buttons[1].SetActive(true);
						RunesSprite[1].sprite = Resources.Load<Sprite>("Sprites/RUNES/PriestDeath" + uiChoices[1]);
						choices[1] = i;
						MyEvents[1].triggers[0].Equals(i);
						break;
					}
				}
				
				for (int i = 8; i < 12; i++)
				{
					if (GameData.Instance.PriestRunes[i].isKnown) continue;
					{
						uiChoices[2] = i+1-8;
						Buttons[2].SetActive(true);
						RunesSprite[2].sprite = Resources.Load<Sprite>("Sprites/RUNES/PriestNature" + uiChoices[2]);
						choices[2] = i;
						MyEvents[2].triggers[0].Equals(i);
						break;
					}
				}
				
				for (int i = 12; i < 16; i++)
				{
					if (GameData.Instance.PriestRunes[i].isKnown) continue;
					{
						uiChoices[3] = i+1-12;
						Buttons[3].SetActive(true);
						RunesSprite[3].sprite = Resources.Load<Sprite>("Sprites/RUNES/PriestChaos" + uiChoices[3]);
						choices[3] = i;
						MyEvents[3].triggers[0].Equals(i);
						break;
					}
				}
				break;
			case TELNODOR.typeClass.Mage:
				for (int i = 0; i < 4; i++)
				{
					if (GameData.Instance.MageRunes[i].isKnown) continue;
					{
						uiChoices[0] = i+1;
						Buttons[0].SetActive(true);
						RunesSprite[0].sprite = Resources.Load<Sprite>("Sprites/RUNES/MageFire" + uiChoices[0]);
						choices[0] = i;
						MyEvents[0].triggers[0].Equals(i);
						break;
					}
				}
				
				for (int i = 4; i < 8; i++)
				{
					if (GameData.Instance.MageRunes[i].isKnown) continue;
					{
						uiChoices[1] = i+1-4;
						Buttons[1].SetActive(true);
						RunesSprite[1].sprite = Resources.Load<Sprite>("Sprites/RUNES/MageWater" + uiChoices[1]);
						choices[1] = i;
						MyEvents[1].triggers[0].Equals(i);
						break;
					}
				}
				
				for (int i = 8; i < 12; i++)
				{
					if (GameData.Instance.MageRunes[i].isKnown) continue;
					{
						uiChoices[2] = i+1-8;
						Buttons[2].SetActive(true);
						RunesSprite[2].sprite = Resources.Load<Sprite>("Sprites/RUNES/MageAir" + uiChoices[2]);
						choices[2] = i;
						MyEvents[2].triggers[0].Equals(i);
						break;
					}
				}
				
				for (int i = 12; i < 16; i++)
				{
					if (GameData.Instance.MageRunes[i].isKnown) continue;
					{
						uiChoices[3] = i+1-12;
						Buttons[3].SetActive(true);
						RunesSprite[3].sprite = Resources.Load<Sprite>("Sprites/RUNES/MageEarth" + uiChoices[3]);
						choices[3] = i;
						MyEvents[3].triggers[0].Equals(i);
						break;
					}
				}
				break;
			case TELNODOR.typeClass.Thief:
				for (int i = 0; i < 4; i++)
				{
					if (GameData.Instance.ThiefRunes[i].isKnown) continue;
					{
						uiChoices[0] = i+1;
						Buttons[0].SetActive(true);
						RunesSprite[0].sprite = Resources.Load<Sprite>("Sprites/RUNES/ThiefNinjutsu" + uiChoices[0]);
						choices[0] = i;
						MyEvents[0].triggers[0].Equals(i);
						break;
					}
				}
				
				for (int i = 4; i < 8; i++)
				{
					if (GameData.Instance.ThiefRunes[i].isKnown) continue;
					{
						uiChoices[1] = i+1-4;
						Buttons[1].SetActive(true);
						RunesSprite[1].sprite = Resources.Load<Sprite>("Sprites/RUNES/ThiefPoison" + uiChoices[1]);
						choices[1] = i;
						MyEvents[1].triggers[0].Equals(i);
						break;
					}
				}
				
				for (int i = 8; i < 12; i++)
				{
					if (GameData.Instance.ThiefRunes[i].isKnown) continue;
					{
						uiChoices[2] = i+1-8;
						Buttons[2].SetActive(true);
						RunesSprite[2].sprite = Resources.Load<Sprite>("Sprites/RUNES/ThiefShadow" + uiChoices[2]);
						choices[2] = i;
						MyEvents[2].triggers[0].Equals(i);
						break;
					}
				}
				
				for (int i = 12; i < 16; i++)
				{
					if (GameData.Instance.ThiefRunes[i].isKnown) continue;
					{
						uiChoices[3] = i+1-12;
						Buttons[3].SetActive(true);
						RunesSprite[3].sprite = Resources.Load<Sprite>("Sprites/RUNES/ThiefRobbery" + uiChoices[3]);
						choices[3] = i;
						MyEvents[3].triggers[0].Equals(i);
						break;
					}
				}
				break;
		}
	}

	/// <summary>
	/// numi is the one-based slot number from 1 to 4; slot 3 applies the rune index stored in
	/// choices[2]. That same index is written both to the class's rune array and to
	/// Main.MyknownSpells.
	/// </summary>
	public void ChooseRuneNum(int numi)
	{
		// A class outside these five changes no rune, but the flag reset, refresh and closing
		// below still run.
		switch (Main.ActiveHeroStats.HeroClass)
		{
			case TELNODOR.typeClass.Warrior:
				GameData.Instance.WarriorRunes[choices[numi-1]].isKnown = true;
				Main.MyknownSpells[choices[numi-1]] = true;
				break;
			case TELNODOR.typeClass.Archer:
				GameData.Instance.ArcherRunes[choices[numi-1]].isKnown = true;
				Main.MyknownSpells[choices[numi-1]] = true;
				break;
			case TELNODOR.typeClass.Priest:
				GameData.Instance.PriestRunes[choices[numi-1]].isKnown = true;
				Main.MyknownSpells[choices[numi-1]] = true;
				break;
			case TELNODOR.typeClass.Mage:
				GameData.Instance.MageRunes[choices[numi-1]].isKnown = true;
				Main.MyknownSpells[choices[numi-1]] = true;
				break;
			case TELNODOR.typeClass.Thief:
				GameData.Instance.ThiefRunes[choices[numi-1]].isKnown = true;
				Main.MyknownSpells[choices[numi-1]] = true;
				break;
		}

		// Clearing the flag, refreshing the inventory's runes and then deactivating this object
		// ends the choice. The panel must go through InitChoice again before it is reused.
		Main.isChoosingRune = false;
		UIInventory.instance.RefreshRunes();
		AudioController.Play("Deity");
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Passes the slot's stored zero-based rune index plus one; a stored index of 6 is sent as 7.
	/// </summary>
	public void ShowRune(int numi)
	{
		UIInventory.instance.ShowInfoRune(choices[numi-1]+1);
	}
}
