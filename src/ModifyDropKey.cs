/*
 * Swaps a placeholder for one of three keys chosen with equal chance, creates it at the
 * placeholder's cell, then destroys the placeholder. This is skipped in the editor state.
 */
using TELNODOR;
using Elvavel;
using UnityEngine;

public class ModifyDropKey : MonoBehaviour
{
    private float Rando0;
    private int Rando;
    private MapObject presentObject;

    private void Start()
    {
        if (Main.MyState != GameState.Editor)
        {
            // The upper bound is exclusive, so only 0, 1 and 2 come up, each matched by a case.
            // The "Iron Key" initial value only matters if that range changes.
            Rando = Random.Range(0, 3);
            string s2 = "Iron Key";
            switch (Rando)
            {
                case 0:
                    s2 = "Copper Key";
                    break;
                case 1:
                    s2 = "Iron Key";
                    break;
                case 2:
                    s2 = "Gold Key";
                    break;
            }

            Map map = (Map)FindObjectOfType(typeof(Map));
            presentObject = gameObject.GetComponent<MapObject>();
            int x = (int)transform.position.x;
            int y = (int)transform.position.y;
            Framework.CreateMapObject(MapObject.ObjectType.Item, s2, x, y, map);

            Framework.DestroyMapObject(presentObject, map);
        }
    }
}
