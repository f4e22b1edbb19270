using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


namespace Elvavel
{
    public partial class ELVAVEL_UI : MonoBehaviour
    {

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


    }
}
