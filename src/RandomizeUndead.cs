/*
 * Placeholder that, outside the editor state, replaces itself with an undead actor whose name is
 * built from a zone and a rank from 1 to 3. It recomputes Main.DungeonZone with the same level
 * bands as RandomizeSpider, derives the level inside that zone, and picks a rank from that level,
 * partly by chance, before spawning the composed name. It then removes its MapObject and destroys
 * its GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Elvavel;
using TMPro;
using TELNODOR;

public class RandomizeUndead : MonoBehaviour
{
    // Private References
    private Actor myMob;
    private MapObject presentObject;

    // Values
    private float Rando;
    private float Rando2;
    private int zone;
    private int rank;

    public Elvavel.ELVAVEL_ScriptObject scriptObject = new ELVAVEL_ScriptObject();

    private void Start()
    {
        myMob = gameObject.GetComponent<Actor>();
        Rando = 0;
        Rando2 = 0;
        rank = 1;
        // zone copies Main.DungeonZone before the recomputation below, so the spawned name uses
        // that earlier value; only the zone-5 branch overrides it, with 4.
        zone = Main.DungeonZone;

        int estimatedLevel = Main.EstimatedLevel;
        int levelInZone = 1;

        if (Main.MyState != GameState.Editor)
        {
            presentObject = gameObject.GetComponent<MapObject>();
            Map curMap = (Map)FindObjectOfType(typeof(Map));
            int x = (int)transform.position.x;
            int y = (int)transform.position.y;
            // Example with runNumber 1 and estimatedLevel 40: 40 is not below 32 or 38 but is
            // below 44, so zone 3, and levelInZone is 40 - 25 - 12 = 3.
            if (estimatedLevel < 7 + (Main.runNumber * 25))
            {
                Main.DungeonZone = 1;
            }
            else if (estimatedLevel < 13 + (Main.runNumber * 25))
            {
                Main.DungeonZone = 2;
            }
            else if (estimatedLevel < 19 + (Main.runNumber * 25))
            {
                Main.DungeonZone = 3;
            }
            else if (estimatedLevel < 25 + (Main.runNumber * 25))
            {
                Main.DungeonZone = 4;
            }
            else
            {
                Main.DungeonZone = 5;
            }

            // levelInZone removes the runNumber shift, so it uses the same bands as above.
            levelInZone = estimatedLevel - (Main.runNumber * 25) - ((Main.DungeonZone - 1) * 6);

            // Zone 5 always gives rank 3 with zone forced to 4, without looking at levelInZone.
            if (Main.DungeonZone == 5)
            {
                rank = 3;
                zone = 4;
                Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone" + zone + "-" + "Undead" + rank, x, y, curMap);
            }
            else if (levelInZone == 1)
            {
                // The first level of a zone always gives rank 1.
                rank = 1;
                Rando = UnityEngine.Random.Range(0, 160);
                Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone" + zone + "-" + "Undead" + rank, x, y, curMap);
            }
            else if (levelInZone == 2)
            {
                rank = 1;
                Rando2 = UnityEngine.Random.Range(0, 100);
                // Random.Range(0, 100) yields 0 to 99, so <= 20 is a 21 in 100 chance of rank 2,
                // and never in zone 1.
                if (Main.DungeonZone != 1 && Rando2 <= 20)
                {
                    rank = 2;
                }
                Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone" + zone + "-" + "Undead" + rank, x, y, curMap);
            }

            // This chain continues the one above, so only one branch spawns.
            else if (levelInZone == 3)
            {
                rank = 1;
                Rando2 = UnityEngine.Random.Range(0, 100);
                // <= 80 gives rank 2 in 81 of 100 draws, otherwise rank 1.
                if (Rando2 <= 80)
                {
                    rank = 2;
                }
                Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone" + zone + "-" + "Undead" + rank, x, y, curMap);
            }
            else if (levelInZone == 4)
            {
                rank = 2;
                // Starts at rank 2 with a 21 in 100 chance of rank 3.
                Rando2 = UnityEngine.Random.Range(0, 100);
                if (Rando2 <= 20)
                {
                    rank = 3;
                }
                Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone" + zone + "-" + "Undead" + rank, x, y, curMap);
            }
            else if (levelInZone == 5)
            {
                rank = 2;
                Rando2 = UnityEngine.Random.Range(0, 100);
                // Starts at rank 2 with an 81 in 100 chance of rank 3.
                if (Rando2 <= 80)
                {
                    rank = 3;
                }
                Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone" + zone + "-" + "Undead" + rank, x, y, curMap);
            }
            else if (levelInZone == 6)
            {
                rank = 3;
                Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone" + zone + "-" + "Undead" + rank, x, y, curMap);
            }

            // A levelInZone outside 1 to 6, such as 0 when estimatedLevel is runNumber * 25 or
            // less, matches no branch and spawns nothing, yet the placeholder is still removed.
            Framework.RemoveMapObject(presentObject, curMap);
            Destroy(gameObject);

        }
    }
}
