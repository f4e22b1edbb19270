using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


namespace Elvavel
{
    /// <summary>
    /// The in-game screen: the hero's bars and portrait, the buff icons, the floating combat
    /// texts, the panels and the rune compass. Other scripts reach it through the static instance.
    /// </summary>
    public partial class ELVAVEL_UI : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; a second ELVAVEL_UI in the scene would replace the reference.
        /// </summary>
        public static ELVAVEL_UI instance;

        public UI_MessageLog messageBox;

        /// <summary>
        /// The rune pattern being drawn, each rune number followed by '-', e.g. "1-4-5-". It is the
        /// format of Rune.CastString, which PrecastSpell compares it with.
        /// </summary>
        public string ActivatedRunes = string.Empty;

        public GameObject loader;

        /// <summary>
        /// Stands for poison, bleeding, fire, starvation or acid as the killer passed to OnDeath.
        /// </summary>
        public Actor KillingEffect;
        public GameObject myBleedEffect;
        public GameObject myFireEffect;

        //Hero
        public Image myFace;
        /// <summary>
        /// The bars are scaled on x by their ratio, like the actors' life bars.
        /// </summary>
        public GameObject LifeBar;
        public GameObject ManaBar;
        public GameObject HungerBar;
        public GameObject XPBar;
        public TextMeshProUGUI LifeTXT;
        public TextMeshProUGUI ManaTXT;
        public TextMeshProUGUI HungerTXT;
        public TextMeshProUGUI GoldTXT;
        public TextMeshProUGUI XPTXT;
        public TextMeshProUGUI LevelTXT;
        public TextMeshProUGUI MapNameTXT;

        //Buffs
        /// <summary>
        /// One icon with a Buff component per TELNODOR.Buffs member, indexed by its value, so
        /// Buffs[3] is the Starving icon.
        /// </summary>
        public GameObject[] Buffs;
        public GameObject InfoBuff;
        public GameObject SleepIco;
        public GameObject RunIco;

        //Rune compass
        /// <summary>
        /// Flames 0 to 7 light the runes 1 to 8 of the compass; flame 8 marks a spell ready.
        /// </summary>
        public GameObject[] RunesFlames;
        /// <summary>
        /// Two compass images: idle sprites compasSprite 0 and 2, ready sprites 1 and 3.
        /// </summary>
        public Image[] compasImage;
        public GameObject RuneSpellImage;
        public TextMeshProUGUI RuneSpellName;
        public Sprite SecretSprite;
        public GameObject[] SpellCursor;

        //Wielded
        public GameObject[] CadreWielded;
        public GameObject[] InfoRMB;
        public Image ThrownSprite;
        public Sprite[] ThrownImage;

        //Examine
        public GameObject ExaminePanel;
        public GameObject ExamineBar;
        public TextMeshProUGUI ExamineTXT;
        public Item ExaminedItem;
        public float ExamineTurnLeft;
        public float ExamineTurnTotal;

        //Panels
        /// <summary>
        /// The inventory window, with the drop zones of the selling, identifying and uncursing
        /// modes inside it.
        /// </summary>
        public GameObject Inventory;
        public GameObject VendorZone;
        public GameObject IdentifyZone;
        public GameObject UncurseZone;
        public TELNODOR.ShowInfoPanel InfoPanel;
        public TELNODOR.ShowInfoPanel FaeryPanel;
        public TELNODOR.ShowInfoPanel CaptainPanel;
        public TELNODOR.ShowInfoPanel WerewolfPanel;
        public TELNODOR.ShowInfoPanel ScripturePanel;
        public TELNODOR.ShowInfoPanel TombPanel;
        public TELNODOR.ShowInfoPanel EndPanel;
        public TELNODOR.ShowInfoVendor VendorPanel;
        public UIChooseRune RuneChoice;
        public GameObject MenuPanel;
        public GameObject SettingsPanel;
        public GameObject BlackScreen;
        public GameObject MyMap;
        public Image MiniMap;

        /// <summary>
        /// Inventory page shown last, in UIInventory's tab order: 0 bag, 1 consumables, 2 runes,
        /// 3 statistics, 4 skills, 5 bestiary.
        /// </summary>
        private int activePage;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Recomputes every skill level from its XP. Each skill whose level rose then gets a
        /// message, a level-up particle, a sound and a rainbow effect.
        /// </summary>
        public void CalculateSkillsLevels()
        {
            // Levels are captured before the recompute so the comparisons below can tell which
            // skills went up during this call.
            int PastMelee1H = (int)Main.ActiveHeroStats.Melee1H;

            int PastMelee2H = (int)Main.ActiveHeroStats.Melee2H;

            int PastRanged = (int)Main.ActiveHeroStats.Ranged;

            int PastThrown = (int)Main.ActiveHeroStats.Thrown;

            int PastRune1 = (int)Main.ActiveHeroStats.Rune1;

            int PastRune2 = (int)Main.ActiveHeroStats.Rune2;

            int PastRune3 = (int)Main.ActiveHeroStats.Rune3;

            int PastRune4 = (int)Main.ActiveHeroStats.Rune4;

            int PastAppraise= (int)Main.ActiveHeroStats.Appraise;

            // The loop climbs thresholds in ascending order and never breaks, so each skill ends
            // at the highest index i whose threshold its XP meets. This holds only while
            // SkillLevelXPBoard is non-decreasing over indices 0..10 and has at least 11 entries.
            // If XP meets no threshold, the stored level is left unchanged rather than reset to
            // zero.
            for (int i = 0; i < 11; ++i)
            {

                if (Main.ActiveHeroStats.Melee1HXP >= Main.SkillLevelXPBoard[i])

                {
                    Main.ActiveHeroStats.Melee1H = (TELNODOR.SkillLevel)i;
                }

                if (Main.ActiveHeroStats.Melee2HXP >= Main.SkillLevelXPBoard[i])

                {
                    Main.ActiveHeroStats.Melee2H = (TELNODOR.SkillLevel)i;
                }

                // Ranged and thrown need half the board value. Integer division truncates, so with
                // a board entry of 101 the requirement is 50.
                if (Main.ActiveHeroStats.RangedXP >= Main.SkillLevelXPBoard[i]/2)

                {
                    Main.ActiveHeroStats.Ranged = (TELNODOR.SkillLevel)i;
                }

                if (Main.ActiveHeroStats.ThrownXP >= Main.SkillLevelXPBoard[i]/2)

                {
                    Main.ActiveHeroStats.Thrown = (TELNODOR.SkillLevel)i;
                }

                // Rune skills need a fifth of the board value, truncated. With a board entry of
                // 100, 20 rune XP reaches that level.
                if (Main.ActiveHeroStats.Rune1XP >= Main.SkillLevelXPBoard[i]/5)

                {
                    Main.ActiveHeroStats.Rune1 = (TELNODOR.SkillLevel)i;
                }

                if (Main.ActiveHeroStats.Rune2XP >= Main.SkillLevelXPBoard[i]/5)

                {
                    Main.ActiveHeroStats.Rune2 = (TELNODOR.SkillLevel)i;
                }

                if (Main.ActiveHeroStats.Rune3XP >= Main.SkillLevelXPBoard[i]/5)

                {
                    Main.ActiveHeroStats.Rune3 = (TELNODOR.SkillLevel)i;
                }

                if (Main.ActiveHeroStats.Rune4XP >= Main.SkillLevelXPBoard[i]/5)

                {
                    Main.ActiveHeroStats.Rune4 = (TELNODOR.SkillLevel)i;
                }

                // Appraise needs thirteen times the board value, so a board entry of 100 requires
                // 1300 appraise XP. A large board value multiplied by 13 can overflow if the
                // operands are int.
                if (Main.ActiveHeroStats.AppraiseXP >= Main.SkillLevelXPBoard[i]*13)

                {
                    Main.ActiveHeroStats.Appraise = (TELNODOR.SkillLevel)i;
                }


            }

            
            

            GameObject armtop;

            // The announcement fires once per skill, however many levels it jumped in one call.
            // The message shows only the final level.
            if ((int)Main.ActiveHeroStats.Melee1H > PastMelee1H && Main.ActiveHero.gameObject!=null)

            {
                instance.messageBox.AddEntry(Main.TSprite["levelup"] + "<color=orange>" + "Specialization Skill" + " Melee1H" + " raised at "+ Main.ActiveHeroStats.Melee1H+"!" + "<color=white>");
                // The shared prefab is fetched and then replaced by its instantiated copy. The
                // copy is parented to the hero so the particles follow the hero's movement.
                armtop = GameData.Instance.ShowInfo[(int)TELNODOR.ShowParticles.Levelup];
                armtop = Instantiate(armtop, Main.ActiveHero.gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0, 0, 0)));
                armtop.transform.SetParent(Main.ActiveHero.gameObject.transform);

                AudioController.Play("SkillUp");

                // The rainbow effect is enabled only if the hero has that component.
                // RemoveComponent is expected to turn it off again.
                if (Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>() != null)

                {
                    Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>().enabled = true;

                }

                // Every skill that rose schedules its own RemoveComponent after 2 seconds. If
                // several skills rise in one call, several invokes are queued at nearly the same
                // moment.
                Invoke("RemoveComponent", 2f);



            }

            if ((int)Main.ActiveHeroStats.Melee2H > PastMelee2H && Main.ActiveHero.gameObject!=null)

            {
                instance.messageBox.AddEntry(Main.TSprite["levelup"] + "<color=orange>" + "Specialization Skill" + " Melee2H" + " raised at "+ Main.ActiveHeroStats.Melee2H+"!" + "<color=white>");
                armtop = GameData.Instance.ShowInfo[(int)TELNODOR.ShowParticles.Levelup];
                armtop = Instantiate(armtop, Main.ActiveHero.gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0, 0, 0)));
                armtop.transform.SetParent(Main.ActiveHero.gameObject.transform);

                AudioController.Play("SkillUp");

                if (Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>() != null)

                {
                    Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>().enabled = true;

                }

                Invoke("RemoveComponent", 2f);



            }

            if ((int)Main.ActiveHeroStats.Ranged > PastRanged && Main.ActiveHero.gameObject!=null)

            {
                instance.messageBox.AddEntry(Main.TSprite["levelup"] + "<color=orange>" + "Specialization Skill" + " Ranged"+ " raised at "+ Main.ActiveHeroStats.Ranged+"!" + "<color=white>");
                armtop = GameData.Instance.ShowInfo[(int)TELNODOR.ShowParticles.Levelup];
                armtop = Instantiate(armtop, Main.ActiveHero.gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0, 0, 0)));
                armtop.transform.SetParent(Main.ActiveHero.gameObject.transform);

                AudioController.Play("SkillUp");

                if (Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>() != null)

                {
                    Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>().enabled = true;

                }

                Invoke("RemoveComponent", 2f);



            }

            if ((int)Main.ActiveHeroStats.Thrown > PastThrown && Main.ActiveHero.gameObject!=null)

            {
                instance.messageBox.AddEntry(Main.TSprite["levelup"] + "<color=orange>" + "Specialization Skill" + " Thrown" + " raised at "+ Main.ActiveHeroStats.Thrown+"!" + "<color=white>");
                armtop = GameData.Instance.ShowInfo[(int)TELNODOR.ShowParticles.Levelup];
                armtop = Instantiate(armtop, Main.ActiveHero.gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0, 0, 0)));
                armtop.transform.SetParent(Main.ActiveHero.gameObject.transform);

                AudioController.Play("SkillUp");

                if (Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>() != null)

                {
                    Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>().enabled = true;

                }

                Invoke("RemoveComponent", 2f);



            }

            if ((int)Main.ActiveHeroStats.Rune1 > PastRune1 && Main.ActiveHero.gameObject!=null)

            {
                // Rune messages name the hero's assigned rune from MyRune1 through MyRune4 instead
                // of a fixed label.
                instance.messageBox.AddEntry(Main.TSprite["levelup"] + "<color=orange>" + "Specialization Skill " + Main.ActiveHeroStats.MyRune1+ " raised at "+ Main.ActiveHeroStats.Rune1+"!" + "<color=white>");
                armtop = GameData.Instance.ShowInfo[(int)TELNODOR.ShowParticles.Levelup];
                armtop = Instantiate(armtop, Main.ActiveHero.gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0, 0, 0)));
                armtop.transform.SetParent(Main.ActiveHero.gameObject.transform);

                AudioController.Play("SkillUp");

                if (Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>() != null)

                {
                    Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>().enabled = true;

                }

                Invoke("RemoveComponent", 2f);



            }

            if ((int)Main.ActiveHeroStats.Rune2 > PastRune2 && Main.ActiveHero.gameObject!=null)

            {
                instance.messageBox.AddEntry(Main.TSprite["levelup"] + "<color=orange>" + "Specialization Skill " + Main.ActiveHeroStats.MyRune2+ " raised at "+ Main.ActiveHeroStats.Rune2+"!" + "<color=white>");
                armtop = GameData.Instance.ShowInfo[(int)TELNODOR.ShowParticles.Levelup];
                armtop = Instantiate(armtop, Main.ActiveHero.gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0, 0, 0)));
                armtop.transform.SetParent(Main.ActiveHero.gameObject.transform);

                AudioController.Play("SkillUp");

                if (Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>() != null)

                {
                    Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>().enabled = true;

                }

                Invoke("RemoveComponent", 2f);



            }

            if ((int)Main.ActiveHeroStats.Rune3 > PastRune3 && Main.ActiveHero.gameObject!=null)

            {
                instance.messageBox.AddEntry(Main.TSprite["levelup"] + "<color=orange>" + "Specialization Skill " + Main.ActiveHeroStats.MyRune3+ " raised at "+ Main.ActiveHeroStats.Rune3+"!" + "<color=white>");
                armtop = GameData.Instance.ShowInfo[(int)TELNODOR.ShowParticles.Levelup];
                armtop = Instantiate(armtop, Main.ActiveHero.gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0, 0, 0)));
                armtop.transform.SetParent(Main.ActiveHero.gameObject.transform);

                AudioController.Play("SkillUp");

                if (Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>() != null)

                {
                    Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>().enabled = true;

                }

                Invoke("RemoveComponent", 2f);



            }

            if ((int)Main.ActiveHeroStats.Rune4 > PastRune4 && Main.ActiveHero.gameObject!=null)

            {
                instance.messageBox.AddEntry(Main.TSprite["levelup"] + "<color=orange>" + "Specialization Skill " + Main.ActiveHeroStats.MyRune4+ " raised at "+ Main.ActiveHeroStats.Rune4+"!" + "<color=white>");
                armtop = GameData.Instance.ShowInfo[(int)TELNODOR.ShowParticles.Levelup];
                armtop = Instantiate(armtop, Main.ActiveHero.gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0, 0, 0)));
                armtop.transform.SetParent(Main.ActiveHero.gameObject.transform);

                AudioController.Play("SkillUp");

                if (Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>() != null)

                {
                    Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>().enabled = true;

                }

                Invoke("RemoveComponent", 2f);



            }

            if ((int)Main.ActiveHeroStats.Appraise > PastAppraise && Main.ActiveHero.gameObject!=null)

            {
                instance.messageBox.AddEntry(Main.TSprite["levelup"] + "<color=orange>" + "Specialization Skill" + " Appraise" + " raised at "+Main.ActiveHeroStats.Appraise+"!" + "<color=white>");
                armtop = GameData.Instance.ShowInfo[(int)TELNODOR.ShowParticles.Levelup];
                armtop = Instantiate(armtop, Main.ActiveHero.gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0, 0, 0)));
                armtop.transform.SetParent(Main.ActiveHero.gameObject.transform);

                AudioController.Play("SkillUp");

                if (Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>() != null)

                {
                    Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>().enabled = true;

                }

                Invoke("RemoveComponent", 2f);



            }



            

        

        }








        public void SelectMeleeWield()
        {

            if (Main.ActiveHero.inventory.mainHand != null & Main.MyState == TELNODOR.GameState.Crawler && Main.ActiveHero.inventory.mainHand.is2Handed)
            {
                 

                 

            }

           

        }

        public void SelectRangedWield()
        {

            // Switching to ranged is blocked while a spell is waiting and outside the crawler
            // state. Thrown selection checks only the spell condition.
            if (!Main.ActiveHeroStats.SpellWaiting && Main.MyState == TELNODOR.GameState.Crawler)
            {

                // InfoRMB and CadreWielded act as one-hot groups. Index 0/1 of InfoRMB and index 1
                // of CadreWielded belong to ranged, index 1/2 to thrown, and InfoRMB index 2 to a
                // waiting spell. Each select method has to switch off the other entries
                // explicitly.
                InfoRMB[0].SetActive(true);
                InfoRMB[1].SetActive(false);
                InfoRMB[2].SetActive(false);

                CadreWielded[1].SetActive(true);
                CadreWielded[2].SetActive(false);
                // While equipment is being reloaded, the switch sound is suppressed so restoring
                // state stays silent.
                if (!Main.ReloadEquip)
                {
                    AudioController.Play("SwitchBow");
                }
                Main.myActiveWeaponRanged = TELNODOR.Wielded.Ranged;
                // ThrownImage index 0 pairs with ranged and index 1 with thrown. UpdateUI runs
                // after the active weapon is set so it reads the new choice.
                ThrownSprite.sprite = ThrownImage[0];
                UpdateUI();
            }




        

        }

        public void SelectThrowndWield()
        {

            if (!Main.ActiveHeroStats.SpellWaiting)
            {
                InfoRMB[0].SetActive(false);
                InfoRMB[1].SetActive(true);
                InfoRMB[2].SetActive(false);

                CadreWielded[1].SetActive(false);
                CadreWielded[2].SetActive(true);
                if (!Main.ReloadEquip)
                {
                    AudioController.Play("SwitchThrown");
                }
                Main.myActiveWeaponRanged = TELNODOR.Wielded.Thrown;
                ThrownSprite.sprite = ThrownImage[1];
                UpdateUI();
            }



            

        }

        /// <summary>
        /// Switching to the spell marker hides both weapon frames. It has no guard, so it applies
        /// in any state.
        /// </summary>
        public void SelectSpellWaiting()
        {

            InfoRMB[0].SetActive(false);
            InfoRMB[1].SetActive(false);
            InfoRMB[2].SetActive(true);
            CadreWielded[1].SetActive(false);
            CadreWielded[2].SetActive(false);

        }

        /// <summary>
        /// numi is 1-based, so numi 1 activates SpellCursor[0]. A numi of 0, or one above the array
        /// length, throws. The range is handed to that cursor's Selector so it can limit targeting.
        /// </summary>
        public void ShowSpellCursor( int numi,int range)
        {

            SpellCursor[numi - 1].SetActive(true);
            SpellCursor[numi - 1].GetComponent<Selector>().myRange = range;


        } 


        #region Hero

        /// <summary>
        /// New game: the hero has just been created (MainActorScript sets Main.ActiveHero first).
        /// Clears what a previous game left in Main and on the screen; CalcStartStatistics follows.
        /// </summary>
        public void Init()
        {
            Main.MyState = TELNODOR.GameState.Crawler;
            // Nothing else gives a new game an active rune; a loaded game starts from the same
            // default (LoadGame.Slot).
            Main.myActiveRune = GameData.Instance.WarriorRunes[0];
            Main.hungryPenalty = 0f;
            Main.myBuffsList = new List<int>();
            Main.myBuffsDuration = new List<int>();
            Main.myBuffsPower = new List<int>();
            Main.myShortcutType = new TELNODOR.ShortcutType[5];
            Main.myShortcutID = new int[5];
            Main.LastCast = string.Empty;
            Main.isExamining = false;
            Main.manaCounter = 0;
            Main.lifeCounter = 0;
            Main.ActiveHeroStats.TotalWeight = 0f;

            for (int i = 0; i < Buffs.Length; i++)
            {
                StopBuff((TELNODOR.Buffs)i);
            }

            UIInventory.instance.ResetInventory();
            UIInventory.instance.InitShortCuts();
            CloseInventory();
            ResetMagicCompass();
        }

        /// <summary>
        /// A loaded game (LoadGame.Slot and the saved map) is put back on the screen: known runes,
        /// inventory and shortcuts, buffs, the compass and the hero's bars.
        /// </summary>
        public void ReLoadGame()
        {
            Main.MyState = TELNODOR.GameState.Crawler;

            // MyknownSpells holds 16 flags in the order of the class's rune array.
            TELNODOR.Rune[] classRunes = GameData.Instance.WarriorRunes;
            switch (Main.ActiveHeroStats.HeroClass)
            {
                case TELNODOR.typeClass.Archer:
                    classRunes = GameData.Instance.ArcherRunes;
                    break;
                case TELNODOR.typeClass.Priest:
                    classRunes = GameData.Instance.PriestRunes;
                    break;
                case TELNODOR.typeClass.Mage:
                    classRunes = GameData.Instance.MageRunes;
                    break;
                case TELNODOR.typeClass.Thief:
                    classRunes = GameData.Instance.ThiefRunes;
                    break;
            }
            for (int i = 0; i < Main.MyknownSpells.Length && i < classRunes.Length; i++)
            {
                classRunes[i].isKnown = Main.MyknownSpells[i];
            }

            // HeroStats.Deserialize restarts TotalWeight at 0; adding the items back counts it
            // again. LoadUpInventory2 also rebuilds the shortcuts.
            UIInventory.instance.ResetInventory();
            UIInventory.instance.LoadUpInventory2();
            UIInventory.instance.RefreshRunes();
            CloseInventory();

            for (int i = 0; i < Buffs.Length; i++)
            {
                StopBuff((TELNODOR.Buffs)i);
            }
            // The stat changes of the buffs were saved with the hero; only the icons come back.
            for (int i = 0; i < Main.myBuffsList.Count; i++)
            {
                SetUpBuff((TELNODOR.Buffs)Main.myBuffsList[i], Main.myBuffsDuration[i], Main.myBuffsPower[i]);
            }

            // A spell precast before the save is not kept.
            ResetMagicCompass();
            UIInventory.instance.RefreshRangedSelect();
            ShowActiveWeapon();

            ShowHero();
        }

        /// <summary>
        /// New game: the hero's statistics from the creation screens (base attributes plus the
        /// divinity's) and the class resistances; health, mana and nutrition start full.
        /// </summary>
        public void CalcStartStatistics()
        {
            HeroStats heroStats = Main.ActiveHeroStats;
            Statistics stats = Main.ActiveHero.statistics;

            int strength = heroStats.BaseStrength + heroStats.DivinitySTR;
            int dexterity = heroStats.BaseDexterity + heroStats.DivinityDEX;
            int constitution = heroStats.BaseConstitution + heroStats.DivinityCON;
            int intelligence = heroStats.BaseIntelligence + heroStats.DivinityINT;
            int wisdom = heroStats.BaseWisdom + heroStats.DivinityWIS;

            stats.Strength.Set(strength, strength);
            stats.Dexterity.Set(dexterity, dexterity);
            stats.Constitution.Set(constitution, constitution);
            stats.Intelligence.Set(intelligence, intelligence);
            stats.Wisdom.Set(wisdom, wisdom);

            // Constitution gives the life pool, intelligence and wisdom the mana pool: 10 in each
            // gives 30 health and 20 mana.
            stats.health.Set(10 + constitution * 2, 10 + constitution * 2);
            stats.mana.Set(intelligence + wisdom, intelligence + wisdom);
            // Weak below 250, starving at 0.
            stats.Nutrition.Set(1000f, 1000f);

            // The class resistances of the profession screen (Creation1TXT).
            switch (heroStats.HeroClass)
            {
                case TELNODOR.typeClass.Warrior:
                    stats.FireResistance.Set(20f, 20f);
                    break;
                case TELNODOR.typeClass.Archer:
                    stats.PoisonResistance.Set(10f, 10f);
                    stats.FireResistance.Set(10f, 10f);
                    break;
                case TELNODOR.typeClass.Priest:
                    stats.CurseResistance.Set(20f, 20f);
                    break;
                case TELNODOR.typeClass.Mage:
                    stats.MagicResistance.Set(20f, 20f);
                    break;
                case TELNODOR.typeClass.Thief:
                    stats.PoisonResistance.Set(20f, 20f);
                    break;
            }

            // The extra item of creation page 3 (Creation3TXT), identified: a Health potion, the
            // scroll that enchants the weapon, or a food ration.
            string[] extraItems = { "Potion Health", "Scroll Enchantment", "Bread" };
            Item extra = Framework.InstantiatePrefab("Items/", extraItems[(int)heroStats.HeroExtraItem]).GetComponent<Item>();
            extra.isIdentified = true;
            if (Main.potionBool.ContainsKey(extra.Name))
                Main.potionBool[extra.Name] = true;
            if (Main.scrollBool.ContainsKey(extra.Name))
                Main.scrollBool[extra.Name] = true;
            Main.ActiveHero.inventory.AddItem(extra);

            ShowHero();
        }

        /// <summary>
        /// The hero's bars, experience, skills and face, once the statistics are set.
        /// </summary>
        private void ShowHero()
        {
            CalcModifiedStats();
            SetPlayerXP(Main.ActiveHero.experienceSystem.experience, Main.ActiveHero.experienceSystem.ToNext(), Main.ActiveHero.experienceSystem.level);
            UIInventory.instance.PrepareSkillChoice();
            ChangeFace();
            UpdateUI();
        }

        /// <summary>
        /// Recomputes what the hero's total statistics (equipment and buffs included) drive: the
        /// attribute bonuses, the carrying capacity and the regeneration. Runs again after every
        /// change of equipment, strength or skills.
        /// </summary>
        public void CalcModifiedStats()
        {
            HeroStats heroStats = Main.ActiveHeroStats;
            Statistics total = Main.ActiveHero.GetTotalStatistics();

            // An attribute gives +1 per point above 14, as the creation screen shows it: 15 gives
            // +1, 14 and below +0.
            heroStats.ModifSTR = Mathf.Max(0, (int)total.Strength.Current - 14);
            heroStats.ModifDEX = Mathf.Max(0, (int)total.Dexterity.Current - 14);
            heroStats.ModifCON = Mathf.Max(0, (int)total.Constitution.Current - 14);
            heroStats.ModifINT = Mathf.Max(0, (int)total.Intelligence.Current - 14);
            heroStats.ModifWIS = Mathf.Max(0, (int)total.Wisdom.Current - 14);

            // Strength gives the lifting capacity: 10 strength carries 100 Kg, each point 5 more.
            heroStats.MaxWeight = 50f + (int)total.Strength.Current * 5f;
            heroStats.isOverloaded = heroStats.TotalWeight >= heroStats.MaxWeight;

            // Constitution speeds up the health regeneration and wisdom the mana regeneration; a
            // priest regains mana faster. MainActorScript regenerates every turn count + 1 turns.
            heroStats.lifeRegen = 1f + heroStats.ModifCON;
            heroStats.lifeRegenTurn = Mathf.Max(1, 10 - (int)heroStats.ModifCON);
            heroStats.manaRegen = 1f + heroStats.ModifWIS;
            if (heroStats.HeroClass == TELNODOR.typeClass.Priest)
            {
                heroStats.manaRegenTurn = Mathf.Max(1, 6 - (int)heroStats.ModifWIS);
            }
            else
            {
                heroStats.manaRegenTurn = Mathf.Max(1, 10 - (int)heroStats.ModifWIS);
            }
        }

        /// <summary>
        /// Called once per level gained: the pools grow with constitution and intelligence and are
        /// refilled, and the new skill point is offered.
        /// </summary>
        public void CalcLevelUP()
        {
            CalcModifiedStats();
            Statistics stats = Main.ActiveHero.statistics;
            stats.health.ModifyMax(4f + Main.ActiveHeroStats.ModifCON);
            stats.mana.ModifyMax(2f + Main.ActiveHeroStats.ModifINT);
            stats.health.Set(stats.health.FlatMax, stats.health.FlatMax);
            stats.mana.Set(stats.mana.FlatMax, stats.mana.FlatMax);

            UIInventory.instance.PrepareSkillChoice();
            UpdateUI();
        }

        /// <summary>
        /// Redraws the hero's bars and counters. Also where hunger takes hold: below 250 nutrition
        /// the Weak buff and its -20% attack (with hunger on), at 0 the Starving buff. Their icons
        /// end them when the hero has eaten (Buff.OnActorTurnEnd).
        /// </summary>
        public void UpdateUI()
        {
            // UIInventory's Start can come before the hero exists.
            if (Main.ActiveHero == null)
            {
                return;
            }

            Statistics total = Main.ActiveHero.GetTotalStatistics();

            LifeBar.transform.localScale = new Vector3(Mathf.Clamp01(total.health.Current / total.health.Max), 1f, 1f);
            LifeTXT.text = string.Empty + (int)total.health.Current + "/" + (int)total.health.Max;
            ManaBar.transform.localScale = new Vector3(Mathf.Clamp01(total.mana.Current / total.mana.Max), 1f, 1f);
            ManaTXT.text = string.Empty + (int)total.mana.Current + "/" + (int)total.mana.Max;
            HungerBar.transform.localScale = new Vector3(Mathf.Clamp01(total.Nutrition.Current / total.Nutrition.Max), 1f, 1f);
            HungerTXT.text = string.Empty + (int)total.Nutrition.Current;
            GoldTXT.text = string.Empty + (int)total.Gold.Current;

            // The penalty is set again on every redraw, as it is not saved with the Weak icon.
            if (Main.ActiveHero.statistics.Nutrition.Current < 250f && Main.ActiveHeroStats.UseHunger)
            {
                Main.hungryPenalty = 20f;
                if (!Buffs[(int)TELNODOR.Buffs.Weak].GetComponent<Buff>().isOn)
                {
                    SetUpBuff(TELNODOR.Buffs.Weak, 1f, 20f);
                    messageBox.AddEntry(Main.TSprite["food"] + " <color=orange>You are hungry, your attacks are weaker.<color=white>");
                }
            }

            if (Main.ActiveHero.statistics.Nutrition.Current <= 0f && !Buffs[(int)TELNODOR.Buffs.Starving].GetComponent<Buff>().isOn)
            {
                SetUpBuff(TELNODOR.Buffs.Starving, 1f, 1f);
                messageBox.AddEntry(Main.TSprite["food"] + " <color=red>You are starving!<color=white>");
            }

            // The skill XP gained since the last redraw may have raised a level.
            CalculateSkillsLevels();
        }

        public void SetPlayerXP(float experience, int toNext, int level)
        {
            float ratio = 1f;
            if (toNext > 0)
            {
                ratio = experience / (experience + toNext);
            }
            XPBar.transform.localScale = new Vector3(Mathf.Clamp01(ratio), 1f, 1f);
            XPTXT.text = string.Empty + (int)experience + "/" + ((int)experience + toNext);
            LevelTXT.text = "Lvl " + level;
        }

        /// <summary>
        /// Shows the portrait of the hero's state: the fight or rest part is kept from Mystate
        /// (set by Combat and Actor.OnKill) and ends with the fight; poison, then curse or fire,
        /// come from the hero's flags. GameData.myHeads holds the six faces in StateEffect order.
        /// </summary>
        public void ChangeFace()
        {
            Actor hero = Main.ActiveHero;
            bool inFight = hero.isFighting && (hero.Mystate == TELNODOR.StateEffect.InFight || hero.Mystate == TELNODOR.StateEffect.InFightPoisoned || hero.Mystate == TELNODOR.StateEffect.InFightCursed);

            if (hero.isPoisoned)
            {
                hero.Mystate = inFight ? TELNODOR.StateEffect.InFightPoisoned : TELNODOR.StateEffect.NormalPoisoned;
            }
            else if (hero.isCursed || hero.isOnFire)
            {
                hero.Mystate = inFight ? TELNODOR.StateEffect.InFightCursed : TELNODOR.StateEffect.NormalCursed;
            }
            else
            {
                hero.Mystate = inFight ? TELNODOR.StateEffect.InFight : TELNODOR.StateEffect.Normal;
            }

            Sprite face = GameData.Instance.myHeads[(int)Main.ActiveHeroStats.HeroClass, (int)Main.ActiveHeroStats.HeroGender, (int)hero.Mystate];
            myFace.sprite = face;
            UIInventory.instance.portrait.GetComponent<Image>().sprite = face;
        }

        /// <summary>
        /// Sets the depth of the map just loaded or generated, which the monster and loot scripts
        /// read: the map's place in the MapLoader, 25 deeper for each run already beaten; map 26,
        /// where an infinite game's next run starts, is that run's first level. The dungeon zone
        /// follows, six levels a zone, as the monster scripts count it.
        /// </summary>
        public void CheckLevel()
        {
            int map = Framework.mapLoader.currentMapID;
            Main.EstimatedLevel = (map == 26 ? 1 : map) + Main.runNumber * 25;

            if (Main.EstimatedLevel < 7 + (Main.runNumber * 25))
            {
                Main.DungeonZone = 1;
            }
            else if (Main.EstimatedLevel < 13 + (Main.runNumber * 25))
            {
                Main.DungeonZone = 2;
            }
            else if (Main.EstimatedLevel < 19 + (Main.runNumber * 25))
            {
                Main.DungeonZone = 3;
            }
            else if (Main.EstimatedLevel < 25 + (Main.runNumber * 25))
            {
                Main.DungeonZone = 4;
            }
            else
            {
                Main.DungeonZone = 5;
            }
        }

        public void SetMapName(string mapName, int index)
        {
            Main.ActiveLevel = mapName;
            Main.ActiveLevelID = Framework.mapLoader.currentMapID;
            MapNameTXT.text = mapName;
            // The new level is on the screen: the black screen of the stairs goes.
            BlackScreen.SetActive(false);
        }

        #endregion

        #region Buffs

        /// <summary>
        /// Shows the buff's icon, which counts the duration down one per hero turn (CheckBuffs) and
        /// undoes the buff when it ends. The stat change itself is made by the caller.
        /// </summary>
        public void SetUpBuff(TELNODOR.Buffs buff, float duration, float power = 0)
        {
            Buffs[(int)buff].SetActive(true);
            Buffs[(int)buff].GetComponent<Buff>().InitMe((int)duration, buff, (int)power);
        }

        /// <summary>
        /// Hides the icon at once, without the end of the buff (what FoodItem does to Starving):
        /// the caller has undone the buff already.
        /// </summary>
        public void StopBuff(TELNODOR.Buffs buff)
        {
            Buffs[(int)buff].GetComponent<Buff>().isOn = false;
            Buffs[(int)buff].SetActive(false);
        }

        /// <summary>
        /// Ends the buff through its icon, as if its time were up, so its effect is undone too.
        /// </summary>
        public void StopBuffSlow(TELNODOR.Buffs buff)
        {
            if (Buffs[(int)buff].GetComponent<Buff>().isOn)
            {
                Buffs[(int)buff].GetComponent<Buff>().StopIt();
            }
        }

        public void HideInfoBuff()
        {
            InfoBuff.SetActive(false);
        }

        /// <summary>
        /// One hero turn for every buff icon that is on (Actor.OnTurnEnd).
        /// </summary>
        public void CheckBuffs()
        {
            for (int i = 0; i < Buffs.Length; i++)
            {
                if (Buffs[i].activeSelf && Buffs[i].GetComponent<Buff>().isOn)
                {
                    Buffs[i].GetComponent<Buff>().OnActorTurnEnd();
                }
            }
        }

        /// <summary>
        /// Before a save: the buffs that are on, with their turns left and power, in the three
        /// parallel lists that ReLoadGame sets up again.
        /// </summary>
        public void CalcBuffs()
        {
            Main.myBuffsList = new List<int>();
            Main.myBuffsDuration = new List<int>();
            Main.myBuffsPower = new List<int>();

            for (int i = 0; i < Buffs.Length; i++)
            {
                Buff buff = Buffs[i].GetComponent<Buff>();
                if (Buffs[i].activeSelf && buff.isOn)
                {
                    Main.myBuffsList.Add((int)buff.myType);
                    Main.myBuffsDuration.Add(buff.duration);
                    Main.myBuffsPower.Add(buff.power);
                }
            }
        }

        public void SleepIcoOn()
        {
            SleepIco.SetActive(true);
        }

        public void SleepIcoOff()
        {
            SleepIco.SetActive(false);
        }

        public void RunIcoOn()
        {
            RunIco.SetActive(true);
        }

        public void RunIcoOff()
        {
            RunIco.SetActive(false);
        }

        #endregion

        #region Floating texts

        /// <summary>
        /// Creates the GameData.ShowInfo effect numi at a position and writes its text (null keeps
        /// the prefab's own). ShowInfo: 0 LevelUP, 1 Crit, 2 Evade, 3 Miss, 4/5 DamageLeft/Right,
        /// 6/7 DamageCritLeft/Right, 8 DamagePoison, 9 DamageFire, 10 SkillUp, 11 DamageRetri,
        /// 12 DamageBleed, 13 DamageArmor, 14 Scared, 15/16 DamageMLeft/Right, 17/18
        /// DamageMCritLeft/Right.
        /// </summary>
        private GameObject ShowText(int numi, Vector3 position, string text)
        {
            GameObject info = GameData.Instance.ShowInfo[numi];
            info = Instantiate(info, position, Quaternion.EulerRotation(new Vector3(0, 0, 0)));
            if (text != null)
            {
                info.GetComponentInChildren<ChangeText>().NewText(text);
            }
            return info;
        }

        /// <summary>
        /// Damage dealt by the hero's side; isright when the attacker stands right of the target.
        /// </summary>
        public void ShowDamage(GameObject target, bool isright, int damage)
        {
            ShowText(isright ? 5 : 4, target.transform.position, string.Empty + damage);
        }

        /// <summary>
        /// The Haste extra of a hit, shown above the hit itself.
        /// </summary>
        public void ShowDamage2(GameObject target, bool isright, int damage)
        {
            ShowText(isright ? 5 : 4, target.transform.position + new Vector3(0f, 0.3f, 0f), string.Empty + damage);
        }

        public void ShowDamageMob(GameObject target, bool isright, int damage)
        {
            ShowText(isright ? 16 : 15, target.transform.position, string.Empty + damage);
        }

        public void ShowCrit(GameObject target, bool isright, int damage)
        {
            ShowText(1, target.transform.position, null);
            ShowText(isright ? 7 : 6, target.transform.position, string.Empty + damage);
        }

        public void ShowCrit2(GameObject target, bool isright, int damage)
        {
            ShowText(isright ? 7 : 6, target.transform.position + new Vector3(0f, 0.3f, 0f), string.Empty + damage);
        }

        public void ShowCritMob(GameObject target, bool isright, int damage)
        {
            ShowText(1, target.transform.position, null);
            ShowText(isright ? 18 : 17, target.transform.position, string.Empty + damage);
        }

        public void ShowDamagePoison(GameObject target, int damage)
        {
            ShowText(8, target.transform.position, string.Empty + damage);
        }

        public void ShowDamageFire(GameObject target, int damage)
        {
            ShowText(9, target.transform.position, string.Empty + damage);
        }

        public void ShowDamageBleed(GameObject target, int damage)
        {
            ShowText(12, target.transform.position, string.Empty + damage);
        }

        public void ShowRetribution(GameObject target, int damage)
        {
            ShowText(11, target.transform.position, string.Empty + damage);
        }

        public void ShowArmorBreak(GameObject target, int value)
        {
            ShowText(13, target.transform.position, "-" + value);
        }

        public void ShowMiss(GameObject target)
        {
            ShowText(3, target.transform.position, null);
        }

        public void ShowEvade(GameObject target)
        {
            ShowText(2, target.transform.position, null);
        }

        public void ShowEvilEye(GameObject target)
        {
            ShowText(14, target.transform.position, null);
        }

        /// <summary>
        /// The level-up particles follow the hero, who shines for two seconds as for a skill level.
        /// </summary>
        public void ShowLevelUp()
        {
            GameObject levelUp = ShowText((int)TELNODOR.ShowParticles.Levelup, Main.ActiveHero.gameObject.transform.position, null);
            levelUp.transform.SetParent(Main.ActiveHero.gameObject.transform);

            if (Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>() != null)
            {
                Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>().enabled = true;
            }
            Invoke("RemoveComponent", 2f);
        }

        /// <summary>
        /// Invoke target: switches the level-up shine off again.
        /// </summary>
        private void RemoveComponent()
        {
            if (Main.ActiveHero != null && Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>() != null)
            {
                Main.ActiveHero.gameObject.GetComponentInChildren<_2dxFX_PlasmaRainbow>().enabled = false;
            }
        }

        #endregion

        #region Panels

        /// <summary>
        /// Opens the inventory on page numi, or closes it when that page is already shown. The
        /// selling, identifying and uncursing modes set before it show their drop zones.
        /// </summary>
        private void TogglePage(int numi)
        {
            if (Inventory.activeSelf && activePage == numi)
            {
                CloseInventory();
                return;
            }

            Inventory.SetActive(true);
            // UIInventory may stay active while the window is closed, so its OnEnable refresh
            // doesn't run on opening.
            UIInventory.instance.RefreshUI();
            VendorZone.SetActive(Main.isSelling);
            IdentifyZone.SetActive(Main.isIdentifying);
            UncurseZone.SetActive(Main.isUncursing);
            Main.MyState = TELNODOR.GameState.Inventory;
            activePage = numi;

            switch (numi)
            {
                case 0:
                    UIInventory.instance.ShowINV();
                    break;
                case 1:
                    UIInventory.instance.ShowCONSO();
                    break;
                case 2:
                    UIInventory.instance.ShowRUNES();
                    break;
                case 3:
                    UIInventory.instance.ShowPERSO();
                    break;
                case 4:
                    UIInventory.instance.PrepareSkillChoice();
                    UIInventory.instance.ShowSKILL();
                    break;
                case 5:
                    UIInventory.instance.ShowBESTIARY();
                    break;
            }
        }

        /// <summary>
        /// Closing the inventory also ends the selling, identifying and uncursing modes.
        /// </summary>
        private void CloseInventory()
        {
            Inventory.SetActive(false);
            VendorZone.SetActive(false);
            IdentifyZone.SetActive(false);
            UncurseZone.SetActive(false);
            Main.isSelling = false;
            Main.isIdentifying = false;
            Main.isUncursing = false;
            Main.AltarUncursing = false;
            Main.MyState = TELNODOR.GameState.Crawler;
            AudioController.Play("Back");
        }

        public void ToggleEquip()
        {
            TogglePage(0);
        }

        public void ToggleInventory()
        {
            if (Inventory.activeSelf)
            {
                CloseInventory();
            }
            else
            {
                TogglePage(0);
            }
        }

        /// <summary>
        /// The keys F1 to F4: bag, consumables, runes and statistics.
        /// </summary>
        public void ShowInv(int numi)
        {
            TogglePage(numi - 1);
        }

        public void ToggleConso()
        {
            TogglePage(1);
        }

        public void ToggleRune()
        {
            TogglePage(2);
        }

        public void ToggleStat()
        {
            TogglePage(3);
        }

        public void ToggleSkills()
        {
            TogglePage(4);
        }

        public void ToggleBestiary()
        {
            TogglePage(5);
        }

        /// <summary>
        /// The reading panels stop the crawl until they are closed (BackMenuPanels).
        /// </summary>
        private void ShowReading(TELNODOR.ShowInfoPanel panel, string text)
        {
            panel.gameObject.SetActive(true);
            panel.WriteInfo(text);
            Main.MyState = TELNODOR.GameState.Reading;
            AudioController.Play("ReadPanel");
        }

        public void ShowMyInfoPanel(string text)
        {
            ShowReading(InfoPanel, text);
        }

        public void ShowMyInfoFaery(string text)
        {
            ShowReading(FaeryPanel, text);
        }

        /// <summary>
        /// image names the tutorial picture shown beside the captain's words, e.g. "tuto2".
        /// </summary>
        public void ShowMyInfoCaptain(string text, string image)
        {
            ShowReading(CaptainPanel, text);
            CaptainPanel.ChangeImage(Resources.Load<Sprite>("Sprites/Tuto/" + image));
        }

        /// <summary>
        /// The vendor's panel opens the inventory in selling mode when it closes.
        /// </summary>
        public void ShowMyInfoVendor(string text)
        {
            VendorPanel.gameObject.SetActive(true);
            VendorPanel.WriteInfo(text);
            Main.MyState = TELNODOR.GameState.Reading;
            AudioController.Play("ReadPanel");
        }

        public void ShowMyInfoWerewolf(string text)
        {
            ShowReading(WerewolfPanel, text);
        }

        public void ShowMyInfoScripture(string text)
        {
            ShowReading(ScripturePanel, text);
        }

        public void ShowMyInfoTomb(string text)
        {
            ShowReading(TombPanel, text);
        }

        /// <summary>
        /// Closes the reading panels. After the vendor's or the werewolf's words the inventory
        /// opens in selling or identifying mode; otherwise the crawl goes on.
        /// </summary>
        public void BackMenuPanels()
        {
            InfoPanel.gameObject.SetActive(false);
            FaeryPanel.gameObject.SetActive(false);
            CaptainPanel.gameObject.SetActive(false);
            WerewolfPanel.gameObject.SetActive(false);
            ScripturePanel.gameObject.SetActive(false);
            TombPanel.gameObject.SetActive(false);
            VendorPanel.gameObject.SetActive(false);
            AudioController.Play("ReadPanel");

            if (Main.isSelling || Main.isIdentifying)
            {
                TogglePage(0);
            }
            else
            {
                Main.MyState = TELNODOR.GameState.Crawler;
            }
        }

        public void Menu()
        {
            MenuPanel.SetActive(true);
            Main.MyState = TELNODOR.GameState.Menu;
            AudioController.Play("Switch");
        }

        public void BackMenu()
        {
            SettingsPanel.SetActive(false);
            MenuPanel.SetActive(false);
            Main.MyState = TELNODOR.GameState.Crawler;
            AudioController.Play("Back");
        }

        /// <summary>
        /// The settings are opened from the menu; closing them goes back to it.
        /// </summary>
        public void CloseSettings()
        {
            SettingsPanel.SetActive(false);
            MenuPanel.SetActive(true);
        }

        /// <summary>
        /// The hero is dead: the end panel tells by what; closing it (ShowInfoPanel.ClosePanel)
        /// reloads the save or quits to the menu.
        /// </summary>
        public void ShowEndPanel()
        {
            string killer = Main.KillingMob;
            if (Main.KillingMob == "KillingEffect")
            {
                killer = Main.KillingEffect;
            }
            Inventory.SetActive(false);
            MenuPanel.SetActive(false);
            EndPanel.gameObject.SetActive(true);
            EndPanel.WriteInfo(Main.ActiveHeroStats.Name + " was killed by " + killer + ".\n\nScore: " + (int)Main.ActiveHeroStats.Score);
        }

        public void BlackScreenOn()
        {
            BlackScreen.SetActive(true);
        }

        public void ShowRuneChoice()
        {
            RuneChoice.gameObject.SetActive(true);
            RuneChoice.InitChoice();
        }

        /// <summary>
        /// Lights the frames of the weapons in use: melee, and ranged or thrown unless a spell
        /// waits.
        /// </summary>
        public void ShowActiveWeapon()
        {
            CadreWielded[0].SetActive(Main.myActiveWeaponMelee != TELNODOR.Wielded.Nothing);
            if (!Main.ActiveHeroStats.SpellWaiting)
            {
                CadreWielded[1].SetActive(Main.myActiveWeaponRanged == TELNODOR.Wielded.Ranged);
                CadreWielded[2].SetActive(Main.myActiveWeaponRanged == TELNODOR.Wielded.Thrown);
                if (Main.myActiveWeaponRanged == TELNODOR.Wielded.Thrown)
                {
                    ThrownSprite.sprite = ThrownImage[1];
                }
                else
                {
                    ThrownSprite.sprite = ThrownImage[0];
                }
            }
        }

        /// <summary>
        /// One turn of examining (each call): the bar fills, appraise XP grows, and at the last
        /// turn the item is identified (BlitExamine).
        /// </summary>
        public void ShowExamine()
        {
            ExaminePanel.SetActive(true);
            ExamineTurnLeft -= 1;
            Main.ExamineTurnLeft = (int)ExamineTurnLeft;

            Main.ActiveHeroStats.AppraiseXP++;
            if (Main.ActiveHeroStats.HeroAffinity == TELNODOR.Affinity.Appraise)
            {
                Main.ActiveHeroStats.AppraiseXP++;
            }

            ExamineBar.transform.localScale = new Vector3(Mathf.Clamp01(1f - ExamineTurnLeft / ExamineTurnTotal), 1f, 1f);
            ExamineTXT.text = string.Empty + Mathf.Max(0, (int)ExamineTurnLeft);

            if (ExamineTurnLeft <= 0)
            {
                BlitExamine();
            }
        }

        /// <summary>
        /// Ends the examination: the item is identified, and a potion or scroll reveals every one
        /// of its name. A second call does nothing.
        /// </summary>
        public void BlitExamine()
        {
            if (!Main.isExamining)
            {
                return;
            }
            Main.isExamining = false;
            Main.ExamineTurnLeft = 0;
            ExamineTurnLeft = 0;
            ExaminedItem.isIdentified = true;

            if (ExaminedItem.myType == Item.EquipmentType.Potion && Main.potionBool.ContainsKey(ExaminedItem.Name))
            {
                Main.potionBool[ExaminedItem.Name] = true;
            }
            else if (ExaminedItem.myType == Item.EquipmentType.Scroll && Main.scrollBool.ContainsKey(ExaminedItem.Name))
            {
                Main.scrollBool[ExaminedItem.Name] = true;
            }

            messageBox.AddEntry(Main.TSprite["effect"] + " <color=yellow>" + ExaminedItem.Name + " identified!<color=white>");
            AudioController.Play("Identify");
            ExaminePanel.SetActive(false);
        }

        #endregion

        #region Map

        public void ShowMyMap()
        {
            Main.MapOn = !Main.MapOn;
            MyMap.SetActive(Main.MapOn);
            if (Main.MapOn)
            {
                DrawMap();
            }
            AudioController.Play("Switch");
        }

        /// <summary>
        /// Paints the explored cells on the 64 x 64 minimap, the map centred on it as ClickMiniMap
        /// reads it back: walls grey, floors white, the hero red, the rest clear.
        /// </summary>
        public void DrawMap()
        {
            // RGBA32, four bytes a pixel, rows from the bottom.
            byte[] pixels = new byte[64 * 64 * 4];
            int dif_x = (64 - Framework.map.width) / 2;
            int dif_y = (64 - Framework.map.height) / 2;

            for (int x = 0; x < Framework.map.width; x++)
            {
                for (int y = 0; y < Framework.map.height; y++)
                {
                    MapNode node = Framework.map.GetNodeAt(x, y);
                    if (node.previouslyLit && node.geometry != null)
                    {
                        if (node.geometry.isSolid)
                        {
                            PaintMapCell(pixels, x + dif_x - 1, y + dif_y + 1, 128, 128, 128);
                        }
                        else
                        {
                            PaintMapCell(pixels, x + dif_x - 1, y + dif_y + 1, 255, 255, 255);
                        }
                    }
                }
            }

            Vector2 hero = Main.ActiveHero.GetPosition();
            PaintMapCell(pixels, (int)hero.x + dif_x - 1, (int)hero.y + dif_y + 1, 255, 0, 0);

            Texture2D myTexture = new Texture2D(64, 64, TextureFormat.RGBA32, false);
            myTexture.LoadRawTextureData(pixels);
            myTexture.Apply();
            MiniMap.sprite = Sprite.Create(myTexture, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
        }

        private void PaintMapCell(byte[] pixels, int px, int py, byte r, byte g, byte b)
        {
            if (px < 0 || px >= 64 || py < 0 || py >= 64)
            {
                return;
            }
            int index = (py * 64 + px) * 4;
            pixels[index] = r;
            pixels[index + 1] = g;
            pixels[index + 2] = b;
            pixels[index + 3] = 255;
        }

        public void ZoomIn()
        {
            if (Framework.mainCamera.orthographicSize > 3f)
            {
                Framework.mainCamera.orthographicSize -= 1f;
            }
            Main.myZoom = (int)Framework.mainCamera.orthographicSize;
        }

        public void ZoomOut()
        {
            if (Framework.mainCamera.orthographicSize < 12f)
            {
                Framework.mainCamera.orthographicSize += 1f;
            }
            Main.myZoom = (int)Framework.mainCamera.orthographicSize;
        }

        #endregion

        #region Rune compass

        /// <summary>
        /// A rune reached while drawing (DrawLine): its number joins the pattern and its flame
        /// lights. Runes 1, 4 and 5 give "1-4-5-".
        /// </summary>
        public void CastRuneNum(int numi)
        {
            ActivatedRunes = ActivatedRunes + numi + "-";
            RunesFlames[numi - 1].SetActive(true);
            AudioController.Play("Rune");
        }

        /// <summary>
        /// Casts rune numi (1-based in the class's rune array) from the inventory's rune page; a
        /// spell that is precast closes the inventory so a target can be chosen.
        /// </summary>
        public void InventoryCast(int numi)
        {
            if (Main.SpellPrecasted)
            {
                AudioController.Play("NotGood");
                messageBox.AddEntry(Main.TSprite["magic"] + " <color=orange>An another is being casted.<color=white>");
                return;
            }

            switch (Main.ActiveHeroStats.HeroClass)
            {
                case TELNODOR.typeClass.Warrior:
                    ActivatedRunes = GameData.Instance.WarriorRunes[numi - 1].CastString;
                    break;
                case TELNODOR.typeClass.Archer:
                    ActivatedRunes = GameData.Instance.ArcherRunes[numi - 1].CastString;
                    break;
                case TELNODOR.typeClass.Priest:
                    ActivatedRunes = GameData.Instance.PriestRunes[numi - 1].CastString;
                    break;
                case TELNODOR.typeClass.Mage:
                    ActivatedRunes = GameData.Instance.MageRunes[numi - 1].CastString;
                    break;
                case TELNODOR.typeClass.Thief:
                    ActivatedRunes = GameData.Instance.ThiefRunes[numi - 1].CastString;
                    break;
            }

            PrecastSpell();

            if (Main.SpellPrecasted && Inventory.activeSelf)
            {
                CloseInventory();
            }
        }

        /// <summary>
        /// Shows the compass ready, for a spell precast without drawing (Scroll Fireball): the
        /// drawn runes are locked until ResetMagicCompass.
        /// </summary>
        public void ActivateCompass()
        {
            RunesFlames[8].SetActive(true);
            compasImage[0].sprite = GameData.Instance.compasSprite[1];
            compasImage[1].sprite = GameData.Instance.compasSprite[3];
            InfoRMB[0].SetActive(false);
            InfoRMB[1].SetActive(false);
            InfoRMB[2].SetActive(true);
            Main.SpellDown = true;
        }

        /// <summary>
        /// The spell is cast or given up: the compass goes idle, the pattern is cleared, the
        /// cursors hide and the right button goes back to the weapon in use.
        /// </summary>
        public void ResetMagicCompass()
        {
            for (int i = 0; i < RunesFlames.Length; i++)
            {
                RunesFlames[i].SetActive(false);
            }
            for (int i = 0; i < SpellCursor.Length; i++)
            {
                SpellCursor[i].SetActive(false);
            }
            compasImage[0].sprite = GameData.Instance.compasSprite[0];
            compasImage[1].sprite = GameData.Instance.compasSprite[2];
            RuneSpellImage.SetActive(false);

            InfoRMB[0].SetActive(Main.myActiveWeaponRanged != TELNODOR.Wielded.Thrown);
            InfoRMB[1].SetActive(Main.myActiveWeaponRanged == TELNODOR.Wielded.Thrown);
            InfoRMB[2].SetActive(false);
            InfoRMB[3].SetActive(false);

            ActivatedRunes = string.Empty;
            Main.SpellPrecasted = false;
            Main.SpellDown = false;
        }

        #endregion

    }
}
