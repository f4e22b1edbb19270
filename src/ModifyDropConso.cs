/*
 * Replaces a placeholder with a random consumable item named after a member of Consummables, then
 * removes the placeholder. Nothing happens in the editor state.
 */
using TELNODOR;
using Elvavel;
using UnityEngine;

public class ModifyDropConso : MonoBehaviour
{
    private float Rando0;
    private int Rando;
    private MapObject presentObject;

    private void Start()
    {
        if (Main.MyState != GameState.Editor)
        {
            if (Main.ActiveHeroStats.UseHunger)
            {
                Rando = Random.Range(0, System.Enum.GetNames(typeof(Consummables)).Length);
            }
            else
            {
                // Lowering the exclusive upper bound by one leaves out the last Consummables
                // member when hunger is off. With five members, hunger gives 0 to 4 and no hunger
                // gives 0 to 3.
                Rando = Random.Range(0, System.Enum.GetNames(typeof(Consummables)).Length - 1);
            }
            
            Map map = (Map)FindObjectOfType(typeof(Map));
            presentObject = gameObject.GetComponent<MapObject>();
            int x = (int)transform.position.x;
            int y = (int)transform.position.y;

            Consummables idx = (Consummables)Rando;
            // Underscores become spaces, so A_B becomes "A B".
            string[] split = idx.ToString().Split('_');
            string s = string.Empty;
            for (int i = 0; i <= split.Length - 1; i++)
            {
                s = s + split[i] + " ";
            }
            s = s.Substring(0, s.Length - 1);
            Framework.CreateMapObject(MapObject.ObjectType.Item, s, x, y, map);
            Framework.DestroyMapObject(presentObject, map);
        }
    }
}
