/*
 * Placeholder actor that, outside the editor state, recomputes the dungeon zone from
 * Main.EstimatedLevel and Main.runNumber, spawns the actor named for that zone at its own
 * position, then removes itself from the map and destroys its GameObject. The zone is written back
 * to Main.DungeonZone, so code reading it afterwards sees the new value.
 */
using UnityEngine;
using UnityEngine.UI;
using Elvavel;
using TMPro;
using TELNODOR;

public class RandomizeSpider : MonoBehaviour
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
        zone = Main.DungeonZone;

        int estimatedLevel = Main.EstimatedLevel;
        int levelInZone = 1;

        if (Main.MyState != GameState.Editor)
        {
            presentObject = gameObject.GetComponent<MapObject>();
            Map curMap = (Map)FindObjectOfType(typeof(Map));
            int x = (int)transform.position.x;
            int y = (int)transform.position.y;
            // Each zone covers six levels and each run shifts all bands by 25: with runNumber 0,
            // levels below 7 are zone 1, 7 to 12 zone 2, 13 to 18 zone 3, 19 to 24 zone 4 and 25
            // up zone 5; with runNumber 1, level 30 is below 32 and so is zone 1.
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

            levelInZone = estimatedLevel - ((Main.DungeonZone - 1) * 6);

            if (Main.DungeonZone == 1)
            {
                Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone1-Poison3", x, y, curMap);
            }
            else if (Main.DungeonZone == 2)
            {
                Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone2-Poison4", x, y, curMap);
            }
            else if (Main.DungeonZone == 3)
            {
                Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone3-Poison4", x, y, curMap);
            }
            else if (Main.DungeonZone == 4)
            {
                Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone4-Poison4", x, y, curMap);
            }
            else if (Main.DungeonZone == 5)
            {
                // Zone 5 spawns the same actor name as zone 4.
                Framework.CreateMapObject(MapObject.ObjectType.Actor, "Zone4-Poison4", x, y, curMap);
            }

            // Runs after the spawn, so the new actor already exists at x, y before the placeholder
            // goes.
            Framework.RemoveMapObject(presentObject, curMap);
            Destroy(gameObject);

        }
    }
}
