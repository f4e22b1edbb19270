/*
 * Vendor message panel: each time it is enabled it shows Main.InfoVendor[1]. ClosePanel handles
 * the game-over exit like ShowInfoPanel but without a tutorial scene, opens selling for a Vendor
 * panel, or otherwise hides itself and returns to Crawler state.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Elvavel;
using DG.Tweening;

namespace TELNODOR
{
    public class ShowInfoVendor : MonoBehaviour
    {
        /// <summary>
        /// Nested in ShowInfoVendor, so this is a separate type from ShowInfoPanel.panelType and
        /// has no Captain value.
        /// </summary>
        public enum panelType { Info, Tombstone, Faery, Vendor };

        // * Properties
        //* Seriailize references to components
        [SerializeField] private TextMeshProUGUI myText;
        public panelType myPanelType;

        private void OnEnable()
        {
            // Runs on every enable, so text set by WriteInfo is replaced the next time the panel
            // is shown.
            myText.text = Main.InfoVendor[1];
        }

        public void WriteInfo(string message)
        {
            //Write Neccesary info.
            myText.text = message;
        }

        public void ClosePanel()
        {
            if (Main.MyState == GameState.GameOver)
            {
                Main.EndOfGame = false;
                if (Main.ActiveHeroStats.DeathType != typeDeath.Permanent)
                {
                    Main.MyState = GameState.Crawler;
                    Main.ReloadSave = true;
                    Main.NewGame = false;
                    Application.LoadLevel("CrawlerLevel0");
                }
                else
                {
                    Framework.QuitGame();
                    Main.SlotFull[Main.SlotChoice - 1] = false;
                    Main.SlotName[Main.SlotChoice - 1] = "Empty";
                    SaveGame.PlayerPref();
                    Application.LoadLevel("MainMenu");
                }
            }
            else if (myPanelType == panelType.Vendor)
            {
                // Unlike the last branch, this leaves Main.MyState unchanged.
                Main.isSelling = true;
                ELVAVEL_UI.instance.ToggleEquip();
                AudioController.Play("ReadPanel");
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(false);
                Main.MyState = GameState.Crawler;
                AudioController.Play("ReadPanel");
            }
        }
    }
}
