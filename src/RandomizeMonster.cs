/*
 * Replaces a monster placeholder with a concrete monster chosen from the estimated level, outside
 * the editor state. Start derives the dungeon zone and the level's position within that zone, and
 * writes the zone back to Main.DungeonZone. It then uses that position to pick a rank and a
 * weighted random family. The name built from zone, family and rank is spawned at the
 * placeholder's truncated position, after which the placeholder is removed from the map and its
 * GameObject destroyed.
 */
using UnityEngine;
using Elvavel;

public class RandomizeMonster : MonoBehaviour
{
    public ELVAVEL_ScriptObject scriptObject = new ELVAVEL_ScriptObject();

    private Actor myMob;
    private float Rando;
    private float Rando2;
    private MapObject presentObject;

    /// <summary>
    /// zone is the zone number used in spawned names, and rank is the tier suffix 1 to 3 appended
    /// to most of them.
    /// </summary>
    private int zone = 1;
    private int rank = 1;

    void Start()
    {
        myMob = gameObject.GetComponent<Actor>(); // Adds its own Monster to myMob

        Rando = 0;
        Rando2 = 0;
        rank = 1;
        // zone is read before Main.DungeonZone is recomputed below. Names in the range branches
        // therefore use the zone value held before this Start; only the zone-5 branch sets zone
        // itself.
        zone = Main.DungeonZone;
        int estLvl = Main.EstimatedLevel;
        int range = 1;

        // Everything below runs only outside the editor state, so in the editor the placeholder
        // stays where it is.
        if (Main.MyState != TELNODOR.GameState.Editor)
        {
            presentObject = gameObject.GetComponent<MapObject>();


            // The map is looked up by type, so the first Map found is used for both spawning and
            // removal.
            Map myMap = (Map) FindObjectOfType(typeof(Map));
            // Position is cast to int, so fractional coordinates are truncated: x 3.7 becomes 3.
            int x = (int) transform.position.x;
            int y = (int) transform.position.y;


            // Each run shifts the bounds by 25 levels, and each zone spans six levels. With
            // runNumber 0, levels up to 6 are zone 1, 7-12 zone 2, 13-18 zone 3, 19-24 zone 4 and
            // 25 or more zone 5. With runNumber 1 the bounds move to 32, 38, 44 and 50.
            if (estLvl < 7 + (Main.runNumber * 25))
            {
                Main.DungeonZone = 1;
            }
            else if (estLvl < 13 + (Main.runNumber * 25))
            {
                Main.DungeonZone = 2;
            }
            else if (estLvl < 19 + (Main.runNumber * 25))
            {
                Main.DungeonZone = 3;
            }
            else if (estLvl < 25 + (Main.runNumber * 25))
            {
                Main.DungeonZone = 4;
            }
            else
            {
                Main.DungeonZone = 5;
            }

            // range is the level's place inside its zone, 1 to 6 for levels within the bands
            // above. Example: level 15 in run 0 gives zone 3 and range 15 - 0 - 12 = 3. A level
            // below the run's start gives 0 or less: run 1 at level 20 is zone 1 with range -5. No
            // branch then matches, so nothing is spawned, but the placeholder is still removed.
            range = estLvl - (Main.runNumber * 25) - ((Main.DungeonZone - 1) * 6);

            // Zone 5 is checked before range, so any level in it uses this table. Rolls of 0-99
            // give FeralDemon for 0-69 (70%), PoisonDemon for 70-94 (25%) and LordDemon for 95-99
            // (5%). These names carry no rank.
            if (Main.DungeonZone == 5)
            {
                rank = 1;
                zone = 5;
                Rando = Random.Range(0, 100);
                if (Rando < 70)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone" + zone.ToString() + "-FeralDemon", x,
                        y, myMap);
                }
                else if (Rando < 95)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone" + zone.ToString() + "-PoisonDemon", x,
                        y, myMap);
                }
                else
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone" + zone.ToString() + "-LordDemon", x, y,
                        myMap);
                }
            }
            else if (range == 1)
            {
                rank = 1;
                // Rolls 0-159 pick the family: 0-59 Feral (37.5%), then Drain, Magic, Element,
                // Poison and Undead in 20-wide bands at 12.5% each. Every monster here is rank 1.
                Rando = Random.Range(0, 160);

                if (Rando < 60)
                {
                    // At level 1 the Feral slot is split again on a roll of 0-49: 0-29 (60%) gives
                    // the fixed Zone1-Rat and 30-49 a rank-1 Feral.
                    if (estLvl == 1)
                    {
                        float restrict;
                        restrict = Random.Range(0, 50);
                        if (restrict < 30)
                        {
                            Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone1" + "-Rat", x, y, myMap);
                        }
                        else
                        {
                            Framework.CreateMapObject(MapObject.ObjectType.Actor,
                                "Zone" + zone.ToString() + "-Feral" + rank.ToString(), x, y, myMap);
                        }
                    }
                    else
                    {
                        // Names are built as Zone, zone, family, rank, for example Zone2-Feral1.
                        Framework.CreateMapObject(MapObject.ObjectType.Actor,
                            "Zone" + zone.ToString() + "-Feral" + rank.ToString(), x, y, myMap);
                    }
                }
                else if (Rando < 80)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Drain" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 100)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Magic" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 120)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Element" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 140)
                {
                   
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Poison" + rank.ToString(), x, y, myMap);
                }
                else
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Undead" + rank.ToString(), x, y, myMap);
                }
            }
            else if (range == 2)
            {
                rank = 1;
                // Rank 2 is possible only outside zone 1. A value of 20 or less out of 0-99 covers
                // 21 values, a 21% chance; otherwise the rank stays 1.
                Rando2 = Random.Range(0, 100);
                if (Main.DungeonZone != 1)
                {
                    if (Rando2 <= 20)
                    {
                        rank = 2;
                    }
                }

                // Rolls 0-139 narrow the Feral band to 0-39 (about 29%). Drain, Magic, Element,
                // Poison and Undead each take 20 values (about 14%), so Drain here is 40-59.
                Rando = Random.Range(0, 140);

                if (Rando < 40)
                {
                    if (estLvl == 1)
                    {
                        float restrict;
                        restrict = Random.Range(0, 50);
                        if (restrict < 30)
                        {
                            Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone1" + "-Rat", x, y, myMap);
                        }
                        else
                        {
                            Framework.CreateMapObject(MapObject.ObjectType.Actor,
                                "Zone" + zone.ToString() + "-Feral" + rank.ToString(), x, y, myMap);
                        }
                    }
                    else
                    {
                        Framework.CreateMapObject(MapObject.ObjectType.Actor,
                            "Zone" + zone.ToString() + "-Feral" + rank.ToString(), x, y, myMap);
                    }
                }
                else if (Rando < 60)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Drain" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 80)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Magic" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 100)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Element" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 120)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Poison" + rank.ToString(), x, y, myMap);
                }
                else
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Undead" + rank.ToString(), x, y, myMap);
                }
            }
            else if (range == 3)
            {
                rank = 1;
                Rando2 = Random.Range(0, 100);
                // A value of 80 or less covers 0-80, so rank 2 has an 81% chance and rank 1 a 19%
                // chance.
                if (Rando2 <= 80)
                {
                    rank = 2;
                }

                // From range 3 on, the 0-159 roll adds two families. Feral takes 0-39 (25%) and
                // the five 20-wide families 12.5% each. Cube takes 140-149 and Mimic 150-159, at
                // 6.25% each.
                Rando = Random.Range(0, 160);

                if (Rando < 40)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Feral" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 60)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Drain" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 80)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Magic" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 100)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Element" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 120)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Poison" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 140)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Undead" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 150)
                {
                    // Cube and Mimic names carry the zone but no rank, so the same name is used
                    // whatever rank was rolled.
                    Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone" + zone.ToString() + "-Cube", x, y,
                        myMap);
                }
                else
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone" + zone.ToString() + "-Mimic", x, y,
                        myMap);
                }
            }
            else if (range == 4)
            {
                // Base rank is 2, raised to 3 on 0-20 of 0-99 (21%). The family table matches
                // range 3.
                rank = 2;
                Rando2 = Random.Range(0, 100);
                if (Rando2 <= 20)
                {
                    rank = 3;
                }

                Rando = Random.Range(0, 160);

                if (Rando < 40)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Feral" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 60)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Drain" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 80)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Magic" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 100)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Element" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 120)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Poison" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 140)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Undead" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 150)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone" + zone.ToString() + "-Cube", x, y,
                        myMap);
                }
                else
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone" + zone.ToString() + "-Mimic", x, y,
                        myMap);
                }
            }
            else if (range == 5)
            {
                // Base rank is 2, raised to 3 on 0-80 (81%), so most monsters here are rank 3.
                rank = 2;
                Rando2 = Random.Range(0, 100);
                if (Rando2 <= 80)
                {
                    rank = 3;
                }

                Rando = Random.Range(0, 160);

                if (Rando < 40)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Feral" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 60)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Drain" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 80)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Magic" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 100)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Element" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 120)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Poison" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 140)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Undead" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 150)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone" + zone.ToString() + "-Cube", x, y,
                        myMap);
                }
                else
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone" + zone.ToString() + "-Mimic", x, y,
                        myMap);
                }
            }
            else if (range == 6)
            {
                // Always rank 3 with no rank roll. The family table is the same as in ranges 3 to
                // 5.
                rank = 3;

                Rando = Random.Range(0, 160);

                if (Rando < 40)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Feral" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 60)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Drain" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 80)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Magic" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 100)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Element" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 120)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Poison" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 140)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor,
                        "Zone" + zone.ToString() + "-Undead" + rank.ToString(), x, y, myMap);
                }
                else if (Rando < 150)
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone" + zone.ToString() + "-Cube", x, y,
                        myMap);
                }
                else
                {
                    Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone" + zone.ToString() + "-Mimic", x, y,
                        myMap);
                }
            }

            // The replacement already exists at the same coordinates. This removes the
            // placeholder's map entry and then destroys its whole GameObject, not just this
            // component.
            Framework.RemoveMapObject(presentObject, myMap);
            Destroy(gameObject);
        }
    }
}
