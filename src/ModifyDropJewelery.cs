/*
 * Swaps a placeholder map object for a random jewelry item when play starts, unless Main.MyState
 * is the editor state. A JewelSlot is rolled uniformly, then a tier: below 60 on a 0–100 float
 * roll gives Classic, below 90 gives Special, and anything higher gives Named. A member is drawn
 * from the enum tied to that slot and tier, its name is converted to spaced words, and the result
 * is created as an Item at the placeholder's cell. When frompaid is true the item is marked
 * identified, and the placeholder is destroyed last.
 */
using TELNODOR;
using Elvavel;
using UnityEngine;

public class ModifyDropJewelery : MonoBehaviour
{
    /// <summary>
    /// Tier roll between 0 and 100, used only while Start runs.
    /// </summary>
    private float Rando0;
    /// <summary>
    /// Member index within whichever slot-and-tier enum the branch uses.
    /// </summary>
    private int Rando;
    /// <summary>
    /// Slot index cast straight to JewelSlot, which assumes that enum's members run from 0 to its
    /// count minus one.
    /// </summary>
    private int Rando2;
    /// <summary>
    /// The placeholder MapObject on this GameObject, destroyed at the end of Start.
    /// </summary>
    private MapObject presentObject;
    /// <summary>
    /// Holds the spawned Item, or null when no branch matched the rolled slot and tier.
    /// </summary>
    private Item created;

    /// <summary>
    /// Marks the spawned item identified when true. It takes effect only if set before Start runs.
    /// </summary>
    public bool frompaid = false;

    /// <summary>
    /// Unity runs this once, before the first update, and the whole conversion happens in this
    /// call.
    /// </summary>
    private void Start()
    {
        if (Main.MyState != GameState.Editor)
        {
            // The first Map in the scene serves for both the create call and the destroy call.
            Map map = (Map)FindObjectOfType(typeof(Map));
            presentObject = gameObject.GetComponent<MapObject>();
            // The int cast drops the fraction toward zero, so 5.9 becomes 5 and -0.6 becomes 0.
            int x = (int)transform.position.x;
            int y = (int)transform.position.y;

            // The upper bound is exclusive for ints, so with four slot names the result is 0, 1, 2
            // or 3 with equal chance.
            Rando2 = Random.Range(0, System.Enum.GetNames(typeof(JewelSlot)).Length);
            JewelSlot dropslot = (JewelSlot)Rando2;

            int TierQuality = 0;

            // The float overload can return exactly 100, which lands in tier 3. For example, 59.9
            // gives tier 1, 60 gives tier 2 and 90 gives tier 3, for odds of about 60/30/10.
            Rando0 = Random.Range(0f, 100f);
            if (Rando0 < 60f)
            {
                TierQuality = 1;
            }
            else if (Rando0 < 90f)
            {
                TierQuality = 2;
            }
            else
            {
                TierQuality = 3;
            }
            // Each case handles one slot with Classic, Special and Named enums. A slot value with
            // no case leaves created null and spawns nothing.
            switch (dropslot)
            {
                case JewelSlot.Ring:
                    switch (TierQuality)
                    {
                        case 1: // Classic
                            // A uniform pick over the tier enum, again relying on members being
                            // numbered 0 to count minus one.
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(ClassicRing)).Length);
                            // Joins the underscore-separated parts with spaces, so a member
                            // written A_B becomes "A B", which CreateMapObject uses as the item
                            // name.
                            string[] split = ((ClassicRing)Rando).ToString().Split('_');
                            string s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            // Removes the single trailing space. Split returns at least one part,
                            // so s is never empty here.
                            s = s.Substring(0, s.Length - 1);
                            // Creation happens before the placeholder is destroyed, so x, y and
                            // map are still valid.
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 2: // Special
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(SpecialRing)).Length);
                            // split and s come from the first case. C# scopes them to the whole
                            // inner switch, so this case reassigns them.
                            split = ((SpecialRing)Rando).ToString().Split('_');
                            s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 3: // Named
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(NamedRing)).Length);
                            split = ((NamedRing)Rando).ToString().Split('_');
                            s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                    }
                    break;
                // Necklaces repeat the ring logic with the necklace enums.
                case JewelSlot.Necklace:
                    switch (TierQuality)
                    {
                        case 1: // Classic
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(ClassicNecklace)).Length);
                            string[] split = ((ClassicNecklace)Rando).ToString().Split('_');
                            string s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 2: // Special
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(SpecialNecklace)).Length);
                            split = ((SpecialNecklace)Rando).ToString().Split('_');
                            s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 3: // Named
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(NamedNecklace)).Length);
                            split = ((NamedNecklace)Rando).ToString().Split('_');
                            s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                    }
                    break;
                // Cloaks repeat the same logic with the cloak enums.
                case JewelSlot.Cloak:
                    switch (TierQuality)
                    {
                        case 1: // Classic
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(ClassicCloak)).Length);
                            string[] split = ((ClassicCloak)Rando).ToString().Split('_');
                            string s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 2: // Special
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(SpecialCloak)).Length);
                            split = ((SpecialCloak)Rando).ToString().Split('_');
                            s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 3: // Named
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(NamedCloak)).Length);
                            split = ((NamedCloak)Rando).ToString().Split('_');
                            s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                    }
                    break;
                // Gauntlets repeat the same logic with the gauntlet enums.
                case JewelSlot.Gauntlet:
                    switch (TierQuality)
                    {
                        case 1: // Classic
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(ClassicGauntlet)).Length);
                            string[] split = ((ClassicGauntlet)Rando).ToString().Split('_');
                            string s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 2: // Special
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(SpecialGauntlet)).Length);
                            split = ((SpecialGauntlet)Rando).ToString().Split('_');
                            s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 3: // Named
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(NamedGauntlet)).Length);
                            split = ((NamedGauntlet)Rando).ToString().Split('_');
                            s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                    }
                    break;
            }
            // The null check covers a roll that matched no branch.
            if (frompaid)
            {
                if (created != null)
                {
                    created.isIdentified = true;
                }
            }

            // Reached in every non-editor run, so the placeholder goes away even when nothing was
            // spawned.
            Framework.DestroyMapObject(presentObject, map);
        }
    }
}
