/*
 * Message panel with a text, an optional image and a fixed prompt line. WriteInfo, ChangeImage and
 * HideImage set its content; ClosePanel decides what closing means, either leaving the game-over
 * screen or stepping back through ELVAVEL_UI's menu panels.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Elvavel;
using DG.Tweening;

namespace TELNODOR
{
    public class ShowInfoPanel : MonoBehaviour
    {
        public enum panelType { Info, Tombstone, Faery, Vendor, Captain };

        // * Properties
        //* Seriailize references to components
        [SerializeField] private TextMeshProUGUI myText;
        [SerializeField] private TextMeshProUGUI altText;
        [SerializeField] private GameObject ImageHolder;
        [SerializeField] private Image myImage;
        public panelType myPanelType;

        private void Start()
        {
            // Change the alt text
            altText.text = "(Press space)";
        }

        public void WriteInfo(string message)
        {
            //Write Neccesary info.
            myText.text = message;
        }

        public void HideImage()
        {
            ImageHolder.SetActive(false);
        }

        public void ChangeImage(Sprite mySprite)
        {
            ImageHolder.SetActive(true);
            myImage.sprite = mySprite;
        }

        public void ClosePanel()
        {
            // At game over, a non-Permanent death reloads the save into a crawler scene, while a
            // Permanent death empties the save slot and returns to the main menu.
            if (Main.MyState == GameState.GameOver)
            {
                Main.EndOfGame = false;
                if (Main.ActiveHeroStats.DeathType != typeDeath.Permanent)
                {
                    Main.MyState = GameState.Crawler;
                    Main.ReloadSave = true;
                    Main.NewGame = false;
                    if (Main.isTutorial)
                    {
                        // Tutorial runs go back to the training scene rather than CrawlerLevel0.
                        Application.LoadLevel("CrawlerTraining");
                    }
                    else
                    {
                        Application.LoadLevel("CrawlerLevel0");
                    }

                }
                else
                {
                    Framework.QuitGame();
                    // SlotChoice is 1-based, so slot 1 clears index 0. The slot is marked empty
                    // before SaveGame.PlayerPref, so the stored slot reads Empty when the menu
                    // loads.
                    Main.SlotFull[Main.SlotChoice - 1] = false;
                    Main.SlotName[Main.SlotChoice - 1] = "Empty";
                    SaveGame.PlayerPref();
                    Application.LoadLevel("MainMenu");
                }
            }
            else
            {
                ELVAVEL_UI.instance.BackMenuPanels();
            }
        }
    }
}
