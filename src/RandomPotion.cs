/*
 * Placeholder that turns into a random potion when its scene starts. Outside the editor state it
 * picks an index within Main.PotionLook, creates the matching potion item at its own position
 * truncated to ints on the scene's Map, then hands its own MapObject to
 * Framework.DestroyMapObject. In the editor state nothing happens and the placeholder stays.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Elvavel;
using TMPro;
using TELNODOR;

public class RandomPotion : MonoBehaviour
{
    private int Rando;
    private MapObject presentObject;

    private void Start()
    {
        if (Main.MyState != GameState.Editor)
        {
            // Random.Range with int arguments excludes the upper bound, so Rando runs from 0 to
            // PotionLook.Length - 1; only 0 to 7 have a case, and any other value creates nothing
            // while the placeholder is still removed.
            Rando = UnityEngine.Random.Range(0, Main.PotionLook.Length);
            presentObject = gameObject.GetComponent<MapObject>();

            // FindObjectOfType returns the first active Map it finds, so the item goes onto that
            // map.
            Map curMap = (Map)FindObjectOfType(typeof(Map));
            int x = (int)transform.position.x;
            int y = (int)transform.position.y;

            switch (Rando)
            {
                case 0:
                    Framework.CreateMapObject(MapObject.ObjectType.Item, "Potion Health", x, y, curMap);
                    break;
                case 1:
                    Framework.CreateMapObject(MapObject.ObjectType.Item, "Potion Mana", x, y, curMap);
                    break;
                case 2:
                    Framework.CreateMapObject(MapObject.ObjectType.Item, "Potion Water", x, y, curMap);
                    break;
                case 3:
                    Framework.CreateMapObject(MapObject.ObjectType.Item, "Potion Poison", x, y, curMap);
                    break;
                case 4:
                    Framework.CreateMapObject(MapObject.ObjectType.Item, "Potion Acid", x, y, curMap);
                    break;
                case 5:
                    Framework.CreateMapObject(MapObject.ObjectType.Item, "Potion Strength", x, y, curMap);
                    break;
                case 6:
                    Framework.CreateMapObject(MapObject.ObjectType.Item, "Potion Weakness", x, y, curMap);
                    break;
                case 7:
                    Framework.CreateMapObject(MapObject.ObjectType.Item, "Potion Cure", x, y, curMap);
                    break;

            }

            Framework.DestroyMapObject(presentObject, curMap);
        }
    }
}
