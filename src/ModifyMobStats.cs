/*
 * Rescales a freshly placed monster's statistics once when a new map starts, then removes itself.
 * Start rolls health from the actor's total statistics and adds a per-level bonus. In an infinite
 * game it then adds flat per-level gains, and finally it applies a percentage change chosen by the
 * hero's monster difficulty setting. Each step reads the values the step before it wrote, so the
 * order of the blocks decides the final numbers. Shared game state is read from Main, and only the
 * actor's base statistics are written.
 */
using UnityEngine;
using Elvavel;

public class ModifyMobStats : MonoBehaviour
{
    private Actor myMob;

    /// <summary>
    /// Holds the rolled health value: the better of two rolls, rounded, then raised by level. It
    /// becomes both current and max health.
    /// </summary>
    private float rd;
    /// <summary>
    /// temp1 and temp2 hold the two health rolls so that the larger one can be kept.
    /// </summary>
    private float temp1;
    private float temp2;


    private float newTohit;

    /// <summary>
    /// Runs once when the component starts. In the editor state it does nothing and the component
    /// stays attached. Outside the editor, the changes below happen only when Main.NewMap is set,
    /// and the component is removed either way.
    /// </summary>
    void Start()
    {
        if (Main.MyState != TELNODOR.GameState.Editor)
        {
            if (Main.NewMap)
            {
                // The GameObject must carry an Actor, because the statistics calls below use myMob
                // without a null check.
                myMob = gameObject.GetComponent<Actor>();

                rd = 0;
                temp1 = 0;
                float temp = 0;
                // The roll range comes from GetTotalStatistics, while the result is written to
                // statistics below, so anything counted in the totals feeds into the new base
                // value.
                temp1 = Random.Range(myMob.GetTotalStatistics().health.Current,
                    myMob.GetTotalStatistics().health.Max);
                temp2 = Random.Range(myMob.GetTotalStatistics().health.Current,
                    myMob.GetTotalStatistics().health.Max);
                // Keeping the higher of two rolls pulls the result toward Max. Example: Current 10
                // and Max 20 with rolls 12.4 and 17.8 keeps 17.8.
                temp = Mathf.Max(temp1, temp2);
                rd = temp;

                // Rounding gives a whole value before the level bonus is added: 17.8 becomes 18.
                rd = Mathf.RoundToInt(rd);

                // Adds three points per estimated level: at level 4, 18 becomes 30.
                rd = rd + ((Main.EstimatedLevel) * 3);
                // Current and max are set to the same value, so the monster starts at full health.
                myMob.statistics.health.Set(rd, rd);


                // Infinite-game scaling grows with (EstimatedLevel - 1), so level 1 adds nothing.
                // Each stat's current and max are cast to int after the addition, which drops any
                // fraction.
                if (Main.InfiniteGame)
                {
                    // Health gains 2 per level above 1: at level 5, health 30 becomes 38.
                    myMob.statistics.health.Set((int) (myMob.statistics.health.Current +
                                                       ((Main.EstimatedLevel - 1) * 2.0f)),
                        (int) (myMob.statistics.health.Max + ((Main.EstimatedLevel - 1) * 2.0f)));


                    // Attack current gains 1.2 per level and max gains 1.5. At level 5, current 10
                    // becomes 14 (14.8 truncated) while max 12 becomes 18.
                    myMob.statistics.attack.Set((int) (myMob.statistics.attack.Current +
                                                       ((Main.EstimatedLevel - 1) * 1.2f)),
                        (int) (myMob.statistics.attack.Max + ((Main.EstimatedLevel - 1) * 1.5f)));

                    // Defense gains 2.5 per level on both values: at level 3, 4 becomes 9.
                    myMob.statistics.defense.Set((int) (myMob.statistics.defense.Current +
                                                        ((Main.EstimatedLevel - 1) * 2.5f)),
                        (int) (myMob.statistics.defense.Max + ((Main.EstimatedLevel - 1) * 2.5f)));

                    // Skill stats gain a quarter point per level. When the value is whole, the int
                    // cast discards the gain until it reaches 1, so levels 1 to 4 add nothing and
                    // level 5 adds 1.
                    myMob.statistics.defenseSkill.Set((int) (myMob.statistics.defenseSkill.Current +
                                                             (Main.EstimatedLevel - 1) / 4.0f),
                        (int) (myMob.statistics.defenseSkill.Max + (Main.EstimatedLevel - 1) / 4.0f));

                    myMob.statistics.attackSkill.Set((int) (myMob.statistics.attackSkill.Current +
                                                            (Main.EstimatedLevel - 1) / 4.0f),
                        (int) (myMob.statistics.attackSkill.Max + (Main.EstimatedLevel - 1) / 4.0f));
                }


                // The difficulty adjustment runs after infinite scaling, so its percentage applies
                // to the already raised values. Tough adds 20% (value * 2 / 10) to health, attack,
                // defense, both skills and the four damage stats. A difficulty not listed in these
                // branches leaves the stats as they are.
                if (Main.ActiveHeroStats.MonsterDiff == TELNODOR.MonsterDiff.Tough)
                {
                    myMob.statistics.attack.Set((int) (myMob.statistics.attack.Current +
                                                       ((myMob.statistics.attack.Current * 2) / 10.0f)),
                        (int) (myMob.statistics.attack.Max + ((myMob.statistics.attack.Max * 2) / 10.0f)));

                    myMob.statistics.defense.Set((int) (myMob.statistics.defense.Current +
                                                        ((myMob.statistics.defense.Current * 2) / 10.0f)),
                        (int) (myMob.statistics.defense.Max + ((myMob.statistics.defense.Max * 2) / 10.0f)));

                    // Health example: 38 + 7.6 = 45.6, which is stored as 45.
                    myMob.statistics.health.Set((int) (myMob.statistics.health.Current +
                                                       ((myMob.statistics.health.Current * 2) / 10.0f)),
                        (int) (myMob.statistics.health.Max + ((myMob.statistics.health.Max * 2) / 10.0f)));


                    myMob.statistics.attackSkill.Set((int) (myMob.statistics.attackSkill.Current +
                                                            ((myMob.statistics.attackSkill.Current * 2) / 10.0f)),
                        (int) (myMob.statistics.attackSkill.Max + ((myMob.statistics.attackSkill.Max * 2) / 10.0f)));

                    myMob.statistics.defenseSkill.Set((int) (myMob.statistics.defenseSkill.Current +
                                                             ((myMob.statistics.defenseSkill.Current * 2) / 10.0f)),
                        (int) (myMob.statistics.defenseSkill.Max + ((myMob.statistics.defenseSkill.Max * 2) / 10.0f)));

                    myMob.statistics.magicDamage.Set((int) (myMob.statistics.magicDamage.Current +
                                                            ((myMob.statistics.magicDamage.Current * 2) / 10.0f)),
                        (int) (myMob.statistics.magicDamage.Max + ((myMob.statistics.magicDamage.Max * 2) / 10.0f)));

                    myMob.statistics.drainDamage.Set((int) (myMob.statistics.drainDamage.Current +
                                                            ((myMob.statistics.drainDamage.Current * 2) / 10.0f)),
                        (int) (myMob.statistics.drainDamage.Max + ((myMob.statistics.drainDamage.Max * 2) / 10.0f)));

                    myMob.statistics.bleedDamage.Set((int) (myMob.statistics.bleedDamage.Current +
                                                            ((myMob.statistics.bleedDamage.Current * 2) / 10.0f)),
                        (int) (myMob.statistics.bleedDamage.Max + ((myMob.statistics.bleedDamage.Max * 2) / 10.0f)));

                    myMob.statistics.poisonDamage.Set((int) (myMob.statistics.poisonDamage.Current +
                                                             ((myMob.statistics.poisonDamage.Current * 2) / 10.0f)),
                        (int) (myMob.statistics.poisonDamage.Max + ((myMob.statistics.poisonDamage.Max * 2) / 10.0f)));
                }
                else if (Main.ActiveHeroStats.MonsterDiff == TELNODOR.MonsterDiff.Wimpy)
                {
                    // Wimpy lowers each listed stat by 20%, with the same int truncation: attack
                    // 14 - 2.8 = 11.2 becomes 11.
                    myMob.statistics.attack.Set((int) (myMob.statistics.attack.Current -
                                                       ((myMob.statistics.attack.Current * 2) / 10.0f)),
                        (int) (myMob.statistics.attack.Max - ((myMob.statistics.attack.Max * 2) / 10.0f)));

                    myMob.statistics.defense.Set((int) (myMob.statistics.defense.Current -
                                                        ((myMob.statistics.defense.Current * 2) / 10.0f)),
                        (int) (myMob.statistics.defense.Max - ((myMob.statistics.defense.Max * 2) / 10.0f)));

                    // Health example: 38 - 7.6 = 30.4, which becomes 30.
                    myMob.statistics.health.Set((int) (myMob.statistics.health.Current -
                                                       ((myMob.statistics.health.Current * 2) / 10.0f)),
                        (int) (myMob.statistics.health.Max - ((myMob.statistics.health.Max * 2) / 10.0f)));


                    myMob.statistics.attackSkill.Set((int) (myMob.statistics.attackSkill.Current -
                                                            ((myMob.statistics.attackSkill.Current * 2) / 10.0f)),
                        (int) (myMob.statistics.attackSkill.Max - ((myMob.statistics.attackSkill.Max * 2) / 10.0f)));

                    myMob.statistics.defenseSkill.Set((int) (myMob.statistics.defenseSkill.Current -
                                                             ((myMob.statistics.defenseSkill.Current * 2) / 10.0f)),
                        (int) (myMob.statistics.defenseSkill.Max - ((myMob.statistics.defenseSkill.Max * 2) / 10.0f)));

                    myMob.statistics.magicDamage.Set((int) (myMob.statistics.magicDamage.Current -
                                                            ((myMob.statistics.magicDamage.Current * 2) / 10.0f)),
                        (int) (myMob.statistics.magicDamage.Max - ((myMob.statistics.magicDamage.Max * 2) / 10.0f)));

                    myMob.statistics.drainDamage.Set((int) (myMob.statistics.drainDamage.Current -
                                                            ((myMob.statistics.drainDamage.Current * 2) / 10.0f)),
                        (int) (myMob.statistics.drainDamage.Max - ((myMob.statistics.drainDamage.Max * 2) / 10.0f)));

                    myMob.statistics.bleedDamage.Set((int) (myMob.statistics.bleedDamage.Current -
                                                            ((myMob.statistics.bleedDamage.Current * 2) / 10.0f)),
                        (int) (myMob.statistics.bleedDamage.Max - ((myMob.statistics.bleedDamage.Max * 2) / 10.0f)));

                    myMob.statistics.poisonDamage.Set((int) (myMob.statistics.poisonDamage.Current -
                                                             ((myMob.statistics.poisonDamage.Current * 2) / 10.0f)),
                        (int) (myMob.statistics.poisonDamage.Max - ((myMob.statistics.poisonDamage.Max * 2) / 10.0f)));
                }
                else if (Main.ActiveHeroStats.MonsterDiff == TELNODOR.MonsterDiff.Nightmare)
                {
                    // Nightmare adds 40% (value * 4 / 10): attack 14 + 5.6 = 19.6 becomes 19.
                    myMob.statistics.attack.Set((int) (myMob.statistics.attack.Current +
                                                       ((myMob.statistics.attack.Current * 4) / 10.0f)),
                        (int) (myMob.statistics.attack.Max + ((myMob.statistics.attack.Max * 4) / 10.0f)));

                    myMob.statistics.defense.Set((int) (myMob.statistics.defense.Current +
                                                        ((myMob.statistics.defense.Current * 4) / 10.0f)),
                        (int) (myMob.statistics.defense.Max + ((myMob.statistics.defense.Max * 4) / 10.0f)));

                    // Health example: 38 + 15.2 = 53.2, which becomes 53.
                    myMob.statistics.health.Set((int) (myMob.statistics.health.Current +
                                                       ((myMob.statistics.health.Current * 4) / 10.0f)),
                        (int) (myMob.statistics.health.Max + ((myMob.statistics.health.Max * 4) / 10.0f)));


                    myMob.statistics.attackSkill.Set((int) (myMob.statistics.attackSkill.Current +
                                                            ((myMob.statistics.attackSkill.Current * 4) / 10.0f)),
                        (int) (myMob.statistics.attackSkill.Max + ((myMob.statistics.attackSkill.Max * 4) / 10.0f)));

                    myMob.statistics.defenseSkill.Set((int) (myMob.statistics.defenseSkill.Current +
                                                             ((myMob.statistics.defenseSkill.Current * 4) / 10.0f)),
                        (int) (myMob.statistics.defenseSkill.Max + ((myMob.statistics.defenseSkill.Max * 4) / 10.0f)));

                    myMob.statistics.magicDamage.Set((int) (myMob.statistics.magicDamage.Current +
                                                            ((myMob.statistics.magicDamage.Current * 4) / 10.0f)),
                        (int) (myMob.statistics.magicDamage.Max + ((myMob.statistics.magicDamage.Max * 4) / 10.0f)));

                    myMob.statistics.drainDamage.Set((int) (myMob.statistics.drainDamage.Current +
                                                            ((myMob.statistics.drainDamage.Current * 4) / 10.0f)),
                        (int) (myMob.statistics.drainDamage.Max + ((myMob.statistics.drainDamage.Max * 4) / 10.0f)));

                    myMob.statistics.bleedDamage.Set((int) (myMob.statistics.bleedDamage.Current +
                                                            ((myMob.statistics.bleedDamage.Current * 4) / 10.0f)),
                        (int) (myMob.statistics.bleedDamage.Max + ((myMob.statistics.bleedDamage.Max * 4) / 10.0f)));

                    myMob.statistics.poisonDamage.Set((int) (myMob.statistics.poisonDamage.Current +
                                                             ((myMob.statistics.poisonDamage.Current * 4) / 10.0f)),
                        (int) (myMob.statistics.poisonDamage.Max + ((myMob.statistics.poisonDamage.Max * 4) / 10.0f)));
                }
            }

            // Removes only this component, not the monster, so the adjustment cannot run again on
            // the same actor. The call sits outside the NewMap check, so the component is also
            // removed when no adjustment was made.
            Destroy(this);
        }
    }

    void AdaptoHit()
    {
    }
}
