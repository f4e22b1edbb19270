/*
 * Runs once when the end screen loads. It fills the score, name and info text, plays music and a
 * sound, and sets achievement flags in Main for finishing the game, for a Permanent death and for
 * Tough monsters. For a Permanent death it also calls ModifyVeteran, which raises the counters
 * tied to the hero's first rune and affinity, each guarded by a cap of 5, and writes three summary
 * texts. Both paths end in SaveGame.PlayerPref so the changed flags and counters are stored.
 * GoSteam and GoMenu only open a web page or load the main menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Elvavel;
using TELNODOR;

/// <summary>
/// End screen: shows score and name, unlocks achievements and grants Permanent (veteran) bonuses.
/// </summary>
public class EndMenu : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI myScore;
    [SerializeField] private TextMeshProUGUI myName;
    [SerializeField] private TextMeshProUGUI INFOtext;

    /// <summary>
    /// Start only ever activates this panel, and only when the last death was Permanent; nothing in
    /// this class deactivates it.
    /// </summary>
    [SerializeField] private GameObject VeteranPanel;
    /// <summary>
    /// Needs at least three entries: ModifyVeteran writes this run's changes to index 0, the four
    /// rune-slot totals to index 1 and the affinity totals to index 2.
    /// </summary>
    [SerializeField] private TextMeshProUGUI[] myVeteranTXT;
 


    /// <summary>
    /// Everything here reads Main.LastDeathStat, so that record must already hold the finished run
    /// before this scene starts. All achievement flags and veteran counters are set before the
    /// final save at the end.
    /// </summary>
    private void Start()
    {
        AudioController.PlayMusic("EndGame");
        // The score is cast to int before concatenation, so only an integer is shown; the name
        // line is prefixed with an empty string so the value is turned into text.
        myScore.text = "YOUR SCORE: " + (int)Main.LastDeathStat.Score +"!";
        myName.text = "" + Main.LastDeathStat.Name;

		// Main.InfoTXT needs at least four entries, since the full game reads index 3 and the demo
		// reads index 1.
		if (Main.isDEMO) {
			INFOtext.text = Main.InfoTXT[1];
		} else {
			INFOtext.text = Main.InfoTXT[3];
		}

		AudioController.Play("LevelUp");



        //** Unlock For beating the Game.
        Main.achievUnlock[13] = true;

        // Only a Permanent-death game grants veteran bonuses.
        if (Main.LastDeathStat.DeathType == typeDeath.Permanent)
        {
            // The panel is switched on before ModifyVeteran fills its three texts.
            VeteranPanel.SetActive(true);
            //** Unlock For Legend Status.
            Main.achievUnlock[15] = true;

            // ModifyVeteran saves on its own, so a Permanent run is written twice: once inside it
            // with flags 13 and 15 already set, and again at the end after the Tough check.
            ModifyVeteran();
        }

        // Checked independently of the death type, so a non-Permanent run on Tough still earns
        // flag 14.
        if (Main.LastDeathStat.MonsterDiff == MonsterDiff.Tough)
        {
            //** Unlock for Tough Monsters.
            Main.achievUnlock[14] = true;
        }



        // For non-Permanent runs this is the only save, and for every run it is the one that
        // records flag 14.
        SaveGame.PlayerPref();
    }

    /// <summary>
    /// Grants the Permanent-death reward. The hero's first rune picks one of four counters in
    /// Main.VeteranRuneBonus and the hero's affinity picks a counter in Main.VeteranBonus; each is
    /// raised by one only while below 5, otherwise the text says Maxed. A rune or affinity that
    /// matches no case changes nothing and adds no line.
    /// </summary>
    private void ModifyVeteran()
    {
        Main.isVeteran = true;

        string displayText = string.Empty;
        string displayText2 = string.Empty;
        string displayText3 = string.Empty;

        // The twenty runes share four slots in a repeating order: Justice, Elfic, Life, Fire and
        // Ninjutsu use slot 0; Fury, Sylvan, Death, Water and Poison slot 1; Dark, Wind, Nature,
        // Air and Shadow slot 2; Draconic, Drownic, Chaos, Earth and Robbery slot 3. The text
        // shows the slot number plus one, so slot 0 reads Rune1.
        switch (Main.LastDeathStat.HeroFirstRune)
        {
            case Runes.Justice:
                // A slot at 4 becomes 5 and shows +1; a slot already at 5 stays at 5 and shows
                // Maxed, so this method never pushes it past 5.
                if (Main.VeteranRuneBonus[0] < 5)
                {
                    Main.VeteranRuneBonus[0] += 1;
                    displayText = displayText + "Rune1 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune1 - Maxed\n";
                }
                break;
            case Runes.Fury:
                if (Main.VeteranRuneBonus[1] < 5)
                {
                    Main.VeteranRuneBonus[1] += 1;
                    displayText = displayText + "Rune2 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune2 - Maxed\n";
                }
                break;
            case Runes.Dark:
                if (Main.VeteranRuneBonus[2] < 5)
                {
                    Main.VeteranRuneBonus[2] += 1;
                    displayText = displayText + "Rune3 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune3 - Maxed\n";
                }
                break;
            case Runes.Draconic:
                if (Main.VeteranRuneBonus[3] < 5)
                {
                    Main.VeteranRuneBonus[3] += 1;
                    displayText = displayText + "Rune4 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune4 - Maxed\n";
                }
                break;
            // Same slot as Justice; every rune case follows this pattern, differing only in the
            // index and its label.
            case Runes.Elfic:
                if (Main.VeteranRuneBonus[0] < 5)
                {
                    Main.VeteranRuneBonus[0] += 1;
                    displayText = displayText + "Rune1 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune1 - Maxed\n";
                }
                break;
            case Runes.Sylvan:
                if (Main.VeteranRuneBonus[1] < 5)
                {
                    Main.VeteranRuneBonus[1] += 1;
                    displayText = displayText + "Rune2 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune2 - Maxed\n";
                }
                break;
            case Runes.Wind:
                if (Main.VeteranRuneBonus[2] < 5)
                {
                    Main.VeteranRuneBonus[2] += 1;
                    displayText = displayText + "Rune3 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune3 - Maxed\n";
                }
                break;
            case Runes.Drownic:
                if (Main.VeteranRuneBonus[3] < 5)
                {
                    Main.VeteranRuneBonus[3] += 1;
                    displayText = displayText + "Rune4 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune4 - Maxed\n";
                }
                break;
            case Runes.Life:
                if (Main.VeteranRuneBonus[0] < 5)
                {
                    Main.VeteranRuneBonus[0] += 1;
                    displayText = displayText + "Rune1 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune1 - Maxed\n";
                }
                break;
            case Runes.Death:
                if (Main.VeteranRuneBonus[1] < 5)
                {
                    Main.VeteranRuneBonus[1] += 1;
                    displayText = displayText + "Rune2 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune2 - Maxed\n";
                }
                break;
            case Runes.Nature:
                if (Main.VeteranRuneBonus[2] < 5)
                {
                    Main.VeteranRuneBonus[2] += 1;
                    displayText = displayText + "Rune3 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune3 - Maxed\n";
                }
                break;
            case Runes.Chaos:
                if (Main.VeteranRuneBonus[3] < 5)
                {
                    Main.VeteranRuneBonus[3] += 1;
                    displayText = displayText + "Rune4 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune4 - Maxed\n";
                }
                break;
            case Runes.Fire:
                if (Main.VeteranRuneBonus[0] < 5)
                {
                    Main.VeteranRuneBonus[0] += 1;
                    displayText = displayText + "Rune1 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune1 - Maxed\n";
                }
                break;
            case Runes.Water:
                if (Main.VeteranRuneBonus[1] < 5)
                {
                    Main.VeteranRuneBonus[1] += 1;
                    displayText = displayText + "Rune2 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune2 - Maxed\n";
                }
                break;
            case Runes.Air:
                if (Main.VeteranRuneBonus[2] < 5)
                {
                    Main.VeteranRuneBonus[2] += 1;
                    displayText = displayText + "Rune3 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune3 - Maxed\n";
                }
                break;
            case Runes.Earth:
                if (Main.VeteranRuneBonus[3] < 5)
                {
                    Main.VeteranRuneBonus[3] += 1;
                    displayText = displayText + "Rune4 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune4 - Maxed\n";
                }
                break;
            case Runes.Ninjutsu:
                if (Main.VeteranRuneBonus[0] < 5)
                {
                    Main.VeteranRuneBonus[0] += 1;
                    displayText = displayText + "Rune1 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune1 - Maxed\n";
                }
                break;
            case Runes.Poison:
                if (Main.VeteranRuneBonus[1] < 5)
                {
                    Main.VeteranRuneBonus[1] += 1;
                    displayText = displayText + "Rune2 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune2 - Maxed\n";
                }
                break;
            case Runes.Shadow:
                if (Main.VeteranRuneBonus[2] < 5)
                {
                    Main.VeteranRuneBonus[2] += 1;
                    displayText = displayText + "Rune3 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune3 - Maxed\n";
                }
                break;
            case Runes.Robbery:
                if (Main.VeteranRuneBonus[3] < 5)
                {
                    Main.VeteranRuneBonus[3] += 1;
                    displayText = displayText + "Rune4 - +1\n";
                }
                else
                {
                    displayText = displayText + "Rune4 - Maxed\n";
                }
                break;
        }

        // The affinity line has no trailing newline, so it ends displayText. Concatenating an enum
        // value writes its name, for example OneHanded - +1.
        switch (Main.LastDeathStat.HeroAffinity)
        {
            case Affinity.OneHanded:
                if (Main.VeteranBonus[0] < 5)
                {
                    Main.VeteranBonus[0]++;
                    displayText = displayText + "" + Affinity.OneHanded + " - +1";
                }
                else
                {
                    displayText = displayText + "" + Affinity.OneHanded + " - Maxed";
                }
                break;
            case Affinity.TwoHanded:
                if (Main.VeteranBonus[1] < 5)
                {
                    Main.VeteranBonus[1]++;
                    displayText = displayText + "" + Affinity.TwoHanded + " - +1";
                }
                else
                {
                    displayText = displayText + "" + Affinity.TwoHanded + " - Maxed";
                }
                break;
            // Runes raises four counters, indices 2 to 5, but only index 2 is tested against the
            // cap and only index 2 appears in the totals below; once index 2 is at 5 none of the
            // four change.
            case Affinity.Runes:
                if (Main.VeteranBonus[2] < 5)
                {
                    Main.VeteranBonus[2]++;
                    Main.VeteranBonus[3]++;
                    Main.VeteranBonus[4]++;
                    Main.VeteranBonus[5]++;
                    displayText = displayText + "" + Affinity.Runes + " - +1";
                }
                else
                {
                    displayText = displayText + "" + Affinity.Runes + " - Maxed";
                }
                break;
            // Thrown, Ranged and Appraise use indices 6, 7 and 8, so VeteranBonus needs at least
            // nine entries.
            case Affinity.Thrown:
                if (Main.VeteranBonus[6] < 5)
                {
                    Main.VeteranBonus[6]++;
                    displayText = displayText + "" + Affinity.Thrown + " - +1";
                }
                else
                {
                    displayText = displayText + "" + Affinity.Thrown + " - Maxed";
                }
                break;
            case Affinity.Ranged:
                if (Main.VeteranBonus[7] < 5)
                {
                    Main.VeteranBonus[7]++;
                    displayText = displayText + "" + Affinity.Ranged + " - +1";
                }
                else
                {
                    displayText = displayText + "" + Affinity.Ranged + " - Maxed";
                }
                break;
            case Affinity.Appraise:
                if (Main.VeteranBonus[8] < 5)
                {
                    Main.VeteranBonus[8]++;
                    displayText = displayText + "" + Affinity.Appraise + " - +1";
                }
                else
                {
                    displayText = displayText + "" + Affinity.Appraise + " - Maxed";
                }
                break;
        }
        myVeteranTXT[0].text = displayText;
        // Totals are read after the increments, so they include this run; a slot 0 value of 2
        // raised by a Justice hero shows Rune1 - 3.
        displayText2 = displayText2 + "Rune1 - " + Main.VeteranRuneBonus[0] + "\n";
        displayText2 = displayText2 + "Rune2 - " + Main.VeteranRuneBonus[1] + "\n";
        displayText2 = displayText2 + "Rune3 - " + Main.VeteranRuneBonus[2] + "\n";
        displayText2 = displayText2 + "Rune4 - " + Main.VeteranRuneBonus[3];
        myVeteranTXT[1].text = displayText2;
        displayText3 = displayText3 + "1Handed - " + Main.VeteranBonus[0] + "\n";
        displayText3 = displayText3 + "2Handed - " + Main.VeteranBonus[1] + "\n";
        displayText3 = displayText3 + "Runes - " + Main.VeteranBonus[2] + "\n";
        // The list goes from index 2 straight to 6, so indices 3 to 5 raised by the Runes affinity
        // are stored but not displayed.
        displayText3 = displayText3 + "Thrown - " + Main.VeteranBonus[6] + "\n";
        displayText3 = displayText3 + "Ranged - " + Main.VeteranBonus[7] + "\n";
        displayText3 = displayText3 + "Appraise - " + Main.VeteranBonus[8] + "\n";
        myVeteranTXT[2].text = displayText3;



        Main.isVeteran = true;
        // Saves with the new counters in place; Start saves once more after this returns.
        SaveGame.PlayerPref();
    }

    /// <summary>
    /// Opens the store page through Application.OpenURL; no game state changes.
    /// </summary>
    public void GoSteam()
    {
        Application.OpenURL("http://store.steampowered.com/app/YOUR_STEAM_APP_ID/Paper_Dungeons_Crawler/");
    }

    /// <summary>
    /// Loads the MainMenu scene by name with the legacy LoadLevel call, replacing this screen.
    /// </summary>
    public void GoMenu()
    {
        Application.LoadLevel("MainMenu");
    }

}
