/*
 * Boots the game scene and drives the turn loop from Unity's frame updates. Start initialises the
 * framework and the orthographic camera, clears the chosen save slot for a new game, and loads the
 * start map when no save loads. Update reads the Take button each frame and acts on the
 * framework's turn state. Depending on that state, it simulates turns or attaches the camera to an
 * actor waiting for input. After the main actor's death, it either reloads the crawler scene or
 * wipes the slot and returns to the main menu.
 */
using UnityEngine;
using System;


namespace Elvavel
{
    [AddComponentMenu("Scripts/Elvavel/Client/Client")]
    public class Client : MonoBehaviour
    {
        /// <summary>
        /// True only on the frame the Take button was pressed; it is set at the top of every
        /// Update.
        /// </summary>
        private bool isTake = false;

        //Camera settings Can not be changed while the game is running!
        public int cameraSize = 7;

        //Main Variables
        [Tooltip("Which map to first load when the game boots up. Index starts from 1.")]
        public int startMapID = 1;

        /// <summary>
        /// Gate that lets an input-driven turn be simulated only once until SimTurn clears it 0.05
        /// seconds later.
        /// </summary>
        private bool good = true;

        // Use this for initialization
        void Start()
        {
            // Runs before the camera and save calls below, which all go through Framework.
            Framework.Init();

            //Initialize camera settings
            Framework.mainCamera.orthographic = true;
            Framework.mainCamera.orthographicSize = cameraSize;

            if (Main.NewGame)
            {
                Framework.DeleteSaveFiles(Main.SlotChoice);
            }
            //Load save information
            if (Framework.LoadGame() == false)//load failed
            {
                Main.NewMap = true;
                Framework.LoadMap(startMapID);
                return;
            }
        }
        // Update is called once per frame
        void Update()
        {
            isTake = Input.GetButtonDown("Take");

            switch (Framework.TurnState)
            {
                case TurnBasedSystem.TurnState.NotYetPerformed:
                case TurnBasedSystem.TurnState.TurnEnded:
                    // Flags set for a fresh map or a save reload are cleared once turns start
                    // being simulated.
                    Main.NewMap = false;
                    Main.ReloadSave = false;
                    Framework.SimulateTurn();
                    break;

                case TurnBasedSystem.TurnState.MainActorDestroyed:
                    if (isTake && Main.MyState == TELNODOR.GameState.GameOver)
                    {
                        Main.EndOfGame = false;
                        // Any death other than Permanent reloads the crawler scene from the
                        // save; Permanent wipes the slot and returns to the menu.
                        if (Main.ActiveHeroStats.DeathType != TELNODOR.typeDeath.Permanent)
                        {
                            Main.MyState = TELNODOR.GameState.Crawler;
                            Main.ReloadSave = true;
                            Main.NewGame = false;

                            if (Main.isTutorial)
                            {
                                Application.LoadLevel("CrawlerTraining");
                            }
                            else
                                Application.LoadLevel("CrawlerLevel0");
                        }
                        else
                        {
                            Framework.QuitGame();
                            // SlotChoice is one-based, so slot 1 maps to index 0 of the slot
                            // arrays.
                            Main.SlotFull[Main.SlotChoice - 1] = false;
                            Main.SlotName[Main.SlotChoice - 1] = "Empty";
                            SaveGame.PlayerPref();
                            Application.LoadLevel("MainMenu");
                        }
                    }
                    break;

                case TurnBasedSystem.TurnState.ActorRequiresUserInput:
                    Actor buffer2 = Framework.CurrentActor;
                    Framework.mainCamera.transform.parent = buffer2.transform;
                    // Centres the camera on the actor in x and y and offsets it 10 units back on
                    // z.
                    Framework.mainCamera.transform.localPosition = new Vector3(0f, 0f, -10f);
                    if (buffer2.ComputeAction())
                    { 

                        if (good == true)
                        {
                            good = false;
                            Framework.SimulateTurn();
                            Invoke("SimTurn", 0.05f);
                        }
                    }
                    break;
            }
            return;
        }
        void SimTurn()
        {
            good = true;
        }
    }
}
