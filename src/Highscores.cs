/*
 * Fills a high-score screen each time its object is enabled. Local death records become score and
 * detail lines, and when Main reports that Steam is active, the screen also shows the best online
 * entry, a top-ten list and the player's persona. All data comes from static members of Main,
 * which the component copies into TextMeshPro labels and images while switching the SteamItems
 * objects on or off. buttonTOP10 toggles the top-ten panel, which OnEnable always starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Highscores : MonoBehaviour {//UI Script - Scene

    //UI
    public TextMeshProUGUI[] MyScores;
    /// <summary>
    /// Indexed in parallel with MyScores, so it needs at least as many labels as MyScores.
    /// </summary>
    public TextMeshProUGUI[] MyDeathDetails;//a Killed on Depth 16 by A Blink Dog -- PlayerName --
    public TextMeshProUGUI BestOnline;
    public Image BestOnlineImage;
    public TextMeshProUGUI PersonaName;
    public Image PersonaImage;
    public TextMeshProUGUI[] topPlayersNameTXT;
    public TextMeshProUGUI[] topPlayersScoreTXT;
    public Image[] topPlayersImage;
    /// <summary>
    /// Index 3 is the top-ten panel, and index 2 is hidden when no online scores are loaded.
    /// </summary>
    public GameObject[] SteamItems;

    /// <summary>
    /// These three arrays are filled for indices 0 to 9, so each needs ten entries.
    /// </summary>
    public TextMeshProUGUI[] MyScoresTOP10;
    public TextMeshProUGUI[] MyNamesTOP10;
    public Image[] MyImagesTOP10;

    /// <summary>
    /// Unity calls this every time the object is enabled, so the whole screen is rebuilt on each
    /// showing.
    /// </summary>
    private void OnEnable() {

        SteamItems[3].SetActive(false);//top 10 panel

        //Reset All VALUES and add if present
        for (int i = 0; i < MyScores.Length; i++) {
            MyScores[i].text = "0";
            MyDeathDetails[i].text = "EMPTY";
        }//i
        string DeathEx;//different means of death an/a
        string UpperStart = string.Empty; string rep = string.Empty;
        //If Steam is Active show Online Data
        if (Main.isOnSteam) {
            // The loop stops one short of the end, so the last entry keeps the state it was given
            // before.
            for (int i = 0; i < SteamItems.Length - 1; i++) SteamItems[i].SetActive(true);
            BestOnlineImage.color = Color.white;
            if (Main.bestScoreTotal == -1) {
                BestOnline.text = "Not Loaded.";
                BestOnlineImage.color = Color.clear;
                SteamItems[2].SetActive(false);
            } else {
                BestOnline.text = Main.topPlayersName[0] + " " + Main.topPlayersScore[0];//only first
                BestOnlineImage.sprite = Main.topPlayersImage[0];
                //Top 10
                for (int i = 0; i < 10; i++) {
                    MyScoresTOP10[i].text = string.Empty + Main.topPlayersScore[i];
                    MyNamesTOP10[i].text = Main.topPlayersName[i];
                    MyImagesTOP10[i].sprite = Main.topPlayersImage[i];
                }//i,
            }
            PersonaName.text = Main.personaName;
            PersonaImage.sprite = Main.personaImage;
        } else {//Steam is not active, just deactivate everything
            // Without Steam, every entry is hidden, including the top-ten panel.
            for (int i = 0; i < SteamItems.Length; i++) SteamItems[i].SetActive(false);
        }
        if (Main.ListDeathStats != null) {
            // The slot index equals the record index, so the label arrays must be at least
            // ListDeathStats.Count long.
            for (int i = 0; i < Main.ListDeathStats.Count; i++) {
                DeathEx = "a ";//default
                UpperStart = string.Empty;
                if (Main.ListDeathStats[i].MobName != null && Main.ListDeathStats[i].MobName != string.Empty) {
                    UpperStart = Main.ListDeathStats[i].MobName.Substring(0, 1).ToUpper();
                }
                // The article comes from the first letter of the killer's name, with Y counted as
                // a vowel; for example, "Imp" gives "an Imp" and "Blink Dog" keeps "a Blink Dog".
                if (UpperStart == "A" || UpperStart == "E" || UpperStart == "I" || UpperStart == "O" || UpperStart == "U" || UpperStart == "Y") DeathEx = "an ";
                //a Death Cat / a Rot Beetle Lord
                rep = Main.ListDeathStats[i].MobName;
                if (Main.ListDeathStats[i].isNamed) DeathEx = string.Empty;//named killers take no article
                // The float score is truncated, so 1234.9 is shown as "1234".
                MyScores[i].text = string.Empty + (int)Main.ListDeathStats[i].Score;
                string myDisplayMessage = string.Empty;

                // An empty or null MobName selects green text here and the hero line further down.
                if (UpperStart == string.Empty) {//Hero of Cyndaria
                    myDisplayMessage += "<color=#2e9f50>";
                } else {
                    myDisplayMessage += "<color=#bc1515>";
                }
                myDisplayMessage += "" + Main.ListDeathStats[i].Name + "<color=#823c3d> - " + Main.ListDeathStats[i].SubClassLevel + " " + Main.ListDeathStats[i].DeadSubClass + " " + Main.ListDeathStats[i].DeadClass + " Lvl " + Main.ListDeathStats[i].Level + "\n";
                //Double Sprites
                string StrTOP = string.Empty + Main.ListDeathStats[i].MonsterDiff;
                // Sprite keys are lowercased enum names, and a missing key yields an empty string
                // so no icon is drawn.
                if (Main.TSprite.ContainsKey(StrTOP.ToLower())) { StrTOP = Main.TSprite[StrTOP.ToLower()]; } else StrTOP = string.Empty;

                string StrLEFT = string.Empty + Main.ListDeathStats[i].DeathType;
                if (Main.TSprite.ContainsKey(StrLEFT.ToLower())) { StrLEFT = Main.TSprite[StrLEFT.ToLower()]; } else StrLEFT = string.Empty;

                //To Give 2nd SPRITE
                string food;
                if (Main.ListDeathStats[i].UseHunger == true) {
                    // The food, nofood and crown keys are read without a ContainsKey check, unlike
                    // the other lookups.
                    food = Main.TSprite["food"];
                } else {
                    food = Main.TSprite["nofood"];
                }

                //Hero Stats Label
                string strDeadClass = string.Empty + Main.ListDeathStats[i].DeadClass;
                if (Main.TSprite.ContainsKey(strDeadClass.ToLower())) { strDeadClass = Main.TSprite[strDeadClass.ToLower()]; } else strDeadClass = string.Empty;
                // The rune key gets an "r-" prefix, so Fury becomes the key "r-fury".
                string strDeadRune = "r-" + Main.ListDeathStats[i].HeroFirstRune;
                if (Main.TSprite.ContainsKey(strDeadRune.ToLower())) { strDeadRune = Main.TSprite[strDeadRune.ToLower()]; } else strDeadRune = string.Empty;
                string strDeadSClass = string.Empty + Main.ListDeathStats[i].DeadSubClass;
                if (Main.TSprite.ContainsKey(strDeadSClass.ToLower())) { strDeadSClass = Main.TSprite[strDeadSClass.ToLower()]; } else strDeadSClass = string.Empty;
                string strDeadDiv = string.Empty + Main.ListDeathStats[i].HeroDivinity;
                if (Main.TSprite.ContainsKey(strDeadDiv.ToLower())) { strDeadDiv = Main.TSprite[strDeadDiv.ToLower()]; } else strDeadDiv = string.Empty;
                // Icons are added in the order class, subclass, rune and divinity, then
                // difficulty, death type and hunger.
                myDisplayMessage += strDeadClass + strDeadSClass + strDeadRune + strDeadDiv + " " + StrTOP + StrLEFT + food + " ";

                if (UpperStart != string.Empty) {
                    myDisplayMessage += "Killed on Depth " + Main.ListDeathStats[i].DungeonLevel + " by " + DeathEx + rep;
                } else {
                    myDisplayMessage += " -- " + Main.TSprite["crown"] + " <color=#2e9f50>Hero of Cyndaria!<color=#823c3d>  " + Main.TSprite["crown"] + " -- ";
                }
                MyDeathDetails[i].text = myDisplayMessage;
            }//i, Readout
        }//Check for null
    }//EoMethod

    /// <summary>
    /// Each press flips the panel's active state and plays the Click sound either way.
    /// </summary>
    public void buttonTOP10() {
        if (SteamItems[3].activeSelf) SteamItems[3].SetActive(false);
        else SteamItems[3].SetActive(true);
        AudioController.Play("Click");
    }//EoMethod

}//EoC
