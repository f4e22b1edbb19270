/*
 * Player hero hooks. On creation, outside the editor, it either sets up a new game or reloads a
 * saved one, then restores an item examination in progress. At each turn end while the hero is
 * active, it advances the regeneration and fight-timeout counters and applies sleep, running and
 * status effects. It also rolls for hidden doors nearby and refreshes the UI. While the hero is
 * inactive, it counts turn ends until the hero is reactivated. Experience gains are turned into
 * level-ups here and reported to the UI.
 */
using System;
using UnityEngine;
using TELNODOR;
using Elvavel;
using System.Collections.Generic;

public class MainActorScript : ELVAVEL_ScriptCallback
{
    public override void OnCreated()
    {
        // Only a new game assigns Main.ActiveHero from this actor and computes starting
        // statistics; a loaded game calls ReLoadGame instead.
        if (Main.NewGame)
        {
            if (Main.MyState != GameState.Editor)
            {
                Main.ActiveHero = owner;
                ELVAVEL_UI.instance.Init();
                ELVAVEL_UI.instance.CalcStartStatistics();
            }
        }
        else
        {
            if (Main.MyState != GameState.Editor)
                ELVAVEL_UI.instance.ReLoadGame();
        }

        if (Main.isExamining)
        {
            Item EItem = null;
            // ExaminingType 2 reads from consumable slots and 1 from base inventory slots.
            // ExaminingID is 1-based, so ID 1 is slot index 0. Any other type leaves EItem null
            // and nothing is shown.
            if (Main.ExaminingType == 2)
                EItem = UIInventory.instance.Consummables[Main.ExaminingID - 1].item.GetComponent<DragWHandler>().myItem;
            else if (Main.ExaminingType == 1)
                EItem = UIInventory.instance.BaseInventory[Main.ExaminingID - 1].item.GetComponent<DragWHandler>().myItem;
            if (EItem != null)
            {
                // The remaining and total examine turns are copied from Main so the examination
                // continues where it left off.
                ELVAVEL_UI.instance.ExamineTurnLeft = Main.ExamineTurnLeft;
                ELVAVEL_UI.instance.ExamineTurnTotal = Main.ExamineTurnTotal;
                ELVAVEL_UI.instance.ExaminedItem = EItem;
                ELVAVEL_UI.instance.ShowExamine();
            }
        }

        UpdateUI();
    }

    public override void OnTurnEnd()
    {
        if (owner.isActive)
        {
            // Both regen counters advance by one per active turn end and are checked further down.
            Main.manaCounter += 1;
            Main.lifeCounter += 1;
            // OutOfFight counts down at each turn end and is clamped at 0. A hero still marked as
            // fighting then leaves combat, hiding the life bar when AutoBar is on and returning to
            // the idle animation.
            Main.ActiveHeroStats.OutOfFight -= 1;
            if (Main.ActiveHeroStats.OutOfFight <= 0)
            {
                Main.ActiveHeroStats.OutOfFight = 0;
                if (owner.isFighting)
                {
                    owner.isFighting = false;
                    if (Main.AutoBar)
                    owner.lifeBar.SetActive(false);

                    Main.ActiveHero.GetMapObject().myAnimState = AnimState.Idle;
                    Main.ActiveHero.GetMapObject().TestAnimState();
                    ELVAVEL_UI.instance.ChangeFace();
                }
            }
            if (owner.gameObject.GetComponent<AI_Player>().isSleeping)
            {
                // Sleeping regenerates lifeRegen health and manaRegen mana at every turn end, on
                // top of the counter-based regeneration below.
                owner.statistics.health.Modify(Main.ActiveHeroStats.lifeRegen);
                owner.statistics.mana.Modify(Main.ActiveHeroStats.manaRegen);
                bool inBed = false;
                // The hero counts as in bed when the miscellaneous object on its own tile has the
                // Bed subtype. Sleeping anywhere else costs 80 times fatigueFactor nutrition.
                if (Framework.map.GetNodeAt((int)owner.GetPosition().x, (int)owner.GetPosition().y).miscellaneous != null)
                {
                    if (Framework.map.GetNodeAt((int)owner.GetPosition().x, (int)owner.GetPosition().y).miscellaneous.objectsubType == MapObject.ObjectSubType.Bed)
                    {
                        inBed=true;
                    }
                }
                if(!inBed)
                    owner.statistics.Nutrition.Modify(-(Main.fatigueFactor * 80f));
            }

            // Running costs the same 80 times fatigueFactor nutrition at each turn end.
            if (owner.gameObject.GetComponent<AI_Player>().isRunning)
                owner.statistics.Nutrition.Modify(-(Main.fatigueFactor * 80f));

            // The test is strictly greater than: with manaRegenTurn 3, the counter reaches 4
            // before regen fires. Mana therefore regenerates every fourth active turn end, and
            // then the counter resets.
            if (Main.manaCounter > Main.ActiveHeroStats.manaRegenTurn)
            {
                owner.statistics.mana.Modify(Main.ActiveHeroStats.manaRegen + Main.ActiveHeroStats.BonusRegenMana);
                Main.manaCounter = 0;
            }
            if (Main.lifeCounter > Main.ActiveHeroStats.lifeRegenTurn)
            {
                owner.statistics.health.Modify(Main.ActiveHeroStats.lifeRegen + Main.ActiveHeroStats.BonusRegen);
                Main.lifeCounter = 0;
            }

            // Records whether a status effect already triggered death this turn, so bleed and fire
            // do not call OnDeath again after an earlier effect did.
            bool diedThisTurn = false;
            if (owner.isPoisoned)
            {
                if (!owner.gameObject.GetComponent<AI_Player>().isSleeping)
                {
                    owner.statistics.health.Modify((int)-owner.GetTotalStatistics().myPoison.Current);
                    ELVAVEL_UI.instance.ShowDamagePoison(owner.gameObject, (int)owner.GetTotalStatistics().myPoison.Current);
                }
                else
                {
                    // Sleeping cuts poison damage to 20 percent, truncated, so poison 12 deals 2
                    // (12 × 0.2 = 2.4).
                    owner.statistics.health.Modify((int)-(owner.GetTotalStatistics().myPoison.Current*0.2f));
                    ELVAVEL_UI.instance.ShowDamagePoison(owner.gameObject, (int)(owner.GetTotalStatistics().myPoison.Current*0.2f));
                }
                owner.statistics.myPoisonDuration.Modify(-1);
                if (owner.GetTotalStatistics().health.Current <= 0)
                {
                    diedThisTurn = true;
                    // The cause of death is written to Main before OnDeath is called.
                    Main.KillingMob = "KillingEffect";
                    Main.KillingEffect = "Poison";
                    Main.KillingMobNamed = false;
                    Main.ActiveHero.OnDeath(Main.ActiveHero, ELVAVEL_UI.instance.KillingEffect);
                }
                if (owner.GetTotalStatistics().myPoisonDuration.Current <= 0)
                {
                    owner.isPoisoned = false;
                    owner.statistics.myPoisonDuration.Set(0, 0);
                    owner.statistics.myPoison.Set(0, 0);
                }
            }
            if (owner.isCursed)
            {
                // Curse deals no damage; its duration just counts down and the effect clears at 0.
                owner.statistics.myCurseDuration.Modify(-1);
                if (owner.statistics.myCurseDuration.Current <= 0)
                {
                    owner.isCursed = false;
                    owner.statistics.myCurseDuration.Set(0, 0);
                    owner.statistics.myCurse.Set(0, 0);
                }
            }

            if (owner.isBleeding)
            {
                owner.statistics.health.Modify((int)-owner.GetTotalStatistics().myBleed.Current);
                ELVAVEL_UI.instance.ShowDamageBleed(owner.gameObject, (int)owner.GetTotalStatistics().myBleed.Current);
                owner.statistics.myBleedDuration.Modify(-1);
                if (!diedThisTurn && owner.GetTotalStatistics().health.Current <= 0)
                {
                    diedThisTurn = true;
                    Main.KillingMob = "KillingEffect";
                    Main.KillingEffect = "Bleeding";
                    Main.KillingMobNamed = false;
                    Main.ActiveHero.OnDeath(Main.ActiveHero, ELVAVEL_UI.instance.KillingEffect);
                }
                if (owner.GetTotalStatistics().myBleedDuration.Current <= 0)
                {
                    owner.isBleeding = false;
                    owner.statistics.myBleedDuration.Set(0, 0);
                    owner.statistics.myBleed.Set(0, 0);
                }
            }

            if (owner.isOnFire)
            {
                owner.statistics.health.Modify((int)-owner.GetTotalStatistics().myFire.Current);
                ELVAVEL_UI.instance.ShowDamageFire(owner.gameObject, (int)owner.GetTotalStatistics().myFire.Current);
                owner.statistics.myFireDuration.Modify(-1);
                // Fire is the last effect checked, and diedThisTurn is not read after this point,
                // so this branch does not set it.
                if (!diedThisTurn && owner.GetTotalStatistics().health.Current <= 0)
                {
                    Main.KillingMob = "KillingEffect";
                    Main.KillingEffect = "Fire";
                    Main.KillingMobNamed = false;
                    Main.ActiveHero.OnDeath(Main.ActiveHero, ELVAVEL_UI.instance.KillingEffect);
                }
                if (owner.GetTotalStatistics().myFireDuration.Current <= 0)
                {
                    owner.isOnFire = false;
                    owner.statistics.myFireDuration.Set(0, 0);
                    owner.statistics.myFire.Set(0, 0);
                }
            }

            if(Main.isExamining)
            {
                ELVAVEL_UI.instance.ShowExamine();
            }
            string doorType = "Door";
            // Zones 1 to 4 choose the door object name used when a hidden door is revealed; any
            // other zone keeps "Door".
            switch (Main.DungeonZone)
            {
                case 1:
                    doorType = "Door";
                    break;
                case 2:
                    doorType = "door2";
                    break;
                case 3:
                    doorType = "door3";
                    break;
                case 4:
                    doorType = "door4";
                    break;
            }
            List<Vector2> points = new List<Vector2>();
            // Candidate tiles are the points returned around the hero at range 2.
            points = Framework.GetPointsAround(owner.GetPosition(), 2, false, true, true, false);
            // A single roll per turn end is compared against ScoreDetect for every candidate, even
            // though ScoreDetect itself changes as candidates are processed.
            int rnd = UnityEngine.Random.Range(0, 100);
            for (int i = 0; i < points.Count; i++)
            {                    
                if (Framework.map.GetNodeAt((int)points[i].x, (int)points[i].y).miscellaneous != null)
                {
                    if (Framework.map.GetNodeAt((int)points[i].x, (int)points[i].y).miscellaneous.objectsubType == MapObject.ObjectSubType.ClosedDoor)
                        if (Framework.map.GetNodeAt((int)points[i].x, (int)points[i].y).miscellaneous.ID == 4)
                        {
                            // A closed door with ID 4 is a hidden one. Each miss raises
                            // ScoreDetect by 5, and a find resets it to 5, or to 25 for an Archer.
                            // For example, starting from 5, three misses bring it to 20, so on the
                            // next check any roll below 20 (20 chances in 100) succeeds.
                            if (rnd < Main.ScoreDetect)
                            {
                                AudioController.Play("FoundHidden");
                                ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["merchant"] + " <color=orange>You found an hidden door!<color=white>");
                                // The revealed door is created on the same tile, using the zone's
                                // door name.
                                Framework.CreateMapObject(MapObject.ObjectType.Miscellaneous, doorType, (int)points[i].x, (int)points[i].y);
                                Main.ScoreDetect = 5;
                                if (Main.ActiveHeroStats.HeroClass == typeClass.Archer)
                                    Main.ScoreDetect = 25;
                            }
                            else
                                Main.ScoreDetect += 5;
                        }
                }
            }
            if (Main.MapOn)
            {
                ELVAVEL_UI.instance.DrawMap();
            }
            UpdateUI();

            
        }
        else
        {
            // While the hero is inactive, turn ends are counted. At 3 the hero is reactivated and
            // the counter is reset.
            Main.activeCounter += 1;
        }
        if (Main.activeCounter == 3)
        {
            owner.isActive = true;
            Main.activeCounter = 0;
        }
    }

    public override void OnKill(Actor deadActor)
    {
        ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["curse"] + " <color=yellow>" + owner.Name + " has killed " + deadActor.Name + "!!!<color=white>");
    }

    public override void OnDamageGiven(Actor defendingActor, float damage)
    {
        ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["attack"] + " <color=yellow>" + owner.Name + " has hit " + defendingActor.Name + " for: " + damage + " HP<color=white>");
    }

    public override void OnExperienceGained(float experienceGained)
    {
        // AddExperience returns how many levels were gained. A gain that crosses two thresholds
        // therefore calls OnLevelUp twice before the XP bar is refreshed.
        int levels = owner.experienceSystem.AddExperience(experienceGained);
        for (int i = 0; i < levels; i++)
        {
            OnLevelUp();
        }
        ELVAVEL_UI.instance.SetPlayerXP(owner.experienceSystem.experience, owner.experienceSystem.ToNext(), owner.experienceSystem.level);
    }

    public override void OnLevelUp()
    {
        // Level-up feedback and CalcLevelUP are skipped while health is 0 or below.
        if(owner.statistics.health.Current > 0)
        {
            ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["levelup"] + " <color=yellow>Level up!<color=white>");
            ELVAVEL_UI.instance.ShowLevelUp();
            AudioController.Play("LevelUp");
            ELVAVEL_UI.instance.CalcLevelUP();
        }
    }

    private void UpdateUI()
    {
        // UI updates are skipped in the editor state.
        if (Main.MyState != GameState.Editor)
        {
            Statistics total = owner.GetTotalStatistics();

            ELVAVEL_UI.instance.UpdateUI();
        }
    }
}
