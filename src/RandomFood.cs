/*
 * Swaps a placeholder for a random food item at the same spot outside the editor state. It picks a
 * TELNODOR.Food value, builds an item name from it, creates that item and destroys the
 * placeholder.
 */
using UnityEngine;
using Elvavel;

public class RandomFood : MonoBehaviour
{
    private int Rando;
    private MapObject presentObject;

    void Start()
    {
        if (Main.MyState != TELNODOR.GameState.Editor)
        {
            // The int Range excludes its upper bound, so the roll runs from 1 to one less than the
            // number of names and is never 0.
            Rando = Random.Range(1, System.Enum.GetNames(typeof(TELNODOR.Food)).Length);


            Map myMap = (Map) FindObjectOfType(typeof(Map));
            presentObject = gameObject.GetComponent<MapObject>();
            int px = (int) transform.position.x;
            int py = (int) transform.position.y;

            int i;
            i = Rando;

            TELNODOR.Food y = (TELNODOR.Food) i;
            // Underscores become spaces: a value named A_B gives the item name A B.
            string[] words = y.ToString().Split('_');

            string stringName = string.Empty;
            for (int j = 0; j <= words.Length - 1; j++)
            {
                stringName = stringName + words[j] + " ";
            }

            stringName = stringName.Substring(0, stringName.Length - 1); // Cuts the trailing space off

            Framework.CreateMapObject(MapObject.ObjectType.Item, stringName, px, py, myMap);
            Framework.DestroyMapObject(presentObject, myMap);
        }
    }
}
