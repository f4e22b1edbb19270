/*
 * Placeholder that turns into a random scroll when its scene starts. Outside the editor state it
 * picks an index within Main.ScrollLook, creates the matching scroll item at its own position
 * truncated to ints on the scene's Map, then removes its MapObject through Framework and destroys
 * its GameObject. In the editor state nothing happens.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Elvavel;
using TMPro;
using TELNODOR;

public class RandomScroll : MonoBehaviour
{
    private int Rando;
    private MapObject presentObject;

    private void Start()
    {
        if (Main.MyState != GameState.Editor)
        {
            // The upper bound is excluded, so Rando runs from 0 to ScrollLook.Length - 1; only 0
            // to 7 have a case, and other values spawn nothing.
            Rando = UnityEngine.Random.Range(0, Main.ScrollLook.Length);
            presentObject = gameObject.GetComponent<MapObject>();

            Map curMap = (Map)FindObjectOfType(typeof(Map));
            int x = (int)transform.position.x;
            int y = (int)transform.position.y;

            switch (Rando)
            {
                case 0:
                    Framework.CreateMapObject(MapObject.ObjectType.Item, "Scroll Fireball", x, y, curMap);
                    break;
                case 1:
                    Framework.CreateMapObject(MapObject.ObjectType.Item, "Scroll Destruction", x, y, curMap);
                    break;
                case 2:
                    Framework.CreateMapObject(MapObject.ObjectType.Item, "Scroll Teleport", x, y, curMap);
                    break;
                case 3:
                    Framework.CreateMapObject(MapObject.ObjectType.Item, "Scroll Enchantment", x, y, curMap);
                    break;
                case 4:
                    Framework.CreateMapObject(MapObject.ObjectType.Item, "Scroll Curse", x, y, curMap);
                    break;
                case 5:
                    Framework.CreateMapObject(MapObject.ObjectType.Item, "Scroll Identification", x, y, curMap);
                    break;
                case 6:
                    Framework.CreateMapObject(MapObject.ObjectType.Item, "Scroll Uncurse", x, y, curMap);
                    break;
                case 7:
                    Framework.CreateMapObject(MapObject.ObjectType.Item, "Scroll Recharge", x, y, curMap);
                    break;

            }

            Framework.DestroyMapObject(presentObject, curMap);
            // Unity's Destroy takes effect at the end of the current frame, after the Framework
            // call above has run.
            Destroy(gameObject);
        }
    }
}
