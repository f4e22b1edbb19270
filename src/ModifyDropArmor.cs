/*
 * Turns a placeholder map object into a random armor item on the same grid cell when play starts.
 * Start picks an armor slot uniformly from the ArmorSlot enum and rolls a quality tier (1, 2 or
 * 3). It then picks a member uniformly from the enum for that slot and tier, and passes the member
 * name, with underscores turned into spaces, to Framework.CreateMapObject as the item name. The
 * new Item is marked identified when frompaid is set, and the placeholder MapObject is then
 * removed from the map. Nothing happens while Main.MyState is the editor state, so the placeholder
 * stays on the map there.
 */
using TELNODOR;
using Elvavel;
using UnityEngine;

public class ModifyDropArmor : MonoBehaviour
{
    /// <summary>
    /// Roll between 0 and 100 that selects the quality tier; it is only read inside Start.
    /// </summary>
    private float Rando0;
    /// <summary>
    /// Index of the chosen member within the slot-and-tier enum, reused by every branch.
    /// </summary>
    private int Rando;
    /// <summary>
    /// Index rolled into ArmorSlot and cast directly, so it only names a slot when that enum's
    /// members are numbered 0 up to its member count minus one.
    /// </summary>
    private int Rando2;
    /// <summary>
    /// The MapObject on this same GameObject, which is the placeholder destroyed once the item
    /// exists.
    /// </summary>
    private MapObject presentObject;
    /// <summary>
    /// When true, the spawned item is marked identified. It is read in Start, so it must be set
    /// before Start runs, either in the inspector or right after the component is added.
    /// </summary>
    public bool frompaid = false;
    /// <summary>
    /// Item returned by CreateMapObject. It stays null if no slot or tier branch matches, which the
    /// frompaid check guards against.
    /// </summary>
    private Item created;

    /// <summary>
    /// Unity calls this once, before the component's first update, and all the work happens in that
    /// single pass.
    /// </summary>
    private void Start()
    {
        if (Main.MyState != GameState.Editor)
        {
            // Takes the first Map found in the scene, and the same map is used both to create the
            // item and to destroy the placeholder.
            Map map = (Map)FindObjectOfType(typeof(Map));
            presentObject = gameObject.GetComponent<MapObject>();
            // The cast truncates toward zero, so a position of (3.7, -0.4) gives the cell (3, 0).
            int x = (int)transform.position.x;
            int y = (int)transform.position.y;

            // The int overload of Random.Range excludes its upper bound, so if the enum has four
            // names this yields 0 to 3, each equally likely.
            Rando2 = Random.Range(0, System.Enum.GetNames(typeof(ArmorSlot)).Length);
            ArmorSlot dropslot = (ArmorSlot)Rando2;

            int TierQuality = 0;

            // The float overload includes both ends, so 100 itself can come up and falls in tier
            // 3. The thresholds give about 60% tier 1 (below 60), 30% tier 2 (60 up to 90) and 10%
            // tier 3 (90 and above); for example, 75.2 gives tier 2.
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
            // Each slot maps to three enums, one per tier, prefixed Classic, Special and Named. A
            // slot value without a case here creates nothing.
            switch (dropslot)
            {
                case ArmorSlot.Head:
                    switch (TierQuality)
                    {
                        case 1: // Classic
                            // Picks a member uniformly. Like the slot roll, the cast relies on
                            // members being numbered from 0 without gaps.
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(ClassicHead)).Length);
                            // Builds the name by splitting on underscores, rejoining with single
                            // spaces and dropping the trailing space, so a member spelled A_B_C
                            // becomes "A B C". The result has to match an item name that
                            // CreateMapObject recognises.
                            string[] split = ((ClassicHead)Rando).ToString().Split('_');
                            string s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            // Split always returns at least one element, so s holds at least the
                            // trailing space and this Substring length cannot go negative.
                            s = s.Substring(0, s.Length - 1);
                            // Spawns at the placeholder's cell on the same map, before the
                            // placeholder is removed.
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 2: // Special
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(SpecialHead)).Length);
                            // split and s are declared in the first case, and C# scopes them to
                            // the whole inner switch block. Later cases therefore assign them
                            // instead of redeclaring, and must assign them before use.
                            split = ((SpecialHead)Rando).ToString().Split('_');
                            s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 3: // Named
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(NamedHead)).Length);
                            split = ((NamedHead)Rando).ToString().Split('_');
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
                // Same three-tier pattern as the head case, using the torso enums.
                case ArmorSlot.Torso:
                    switch (TierQuality)
                    {
                        case 1: // Classic
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(ClassicTorso)).Length);
                            string[] split = ((ClassicTorso)Rando).ToString().Split('_');
                            string s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 2: // Special
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(SpecialTorso)).Length);
                            split = ((SpecialTorso)Rando).ToString().Split('_');
                            s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 3: // Named
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(NamedTorso)).Length);
                            split = ((NamedTorso)Rando).ToString().Split('_');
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
                // Boots follow the same pattern with the boot enums.
                case ArmorSlot.Boot:
                    switch (TierQuality)
                    {
                        case 1: // Classic
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(ClassicBoot)).Length);
                            string[] split = ((ClassicBoot)Rando).ToString().Split('_');
                            string s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 2: // Special
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(SpecialBoot)).Length);
                            split = ((SpecialBoot)Rando).ToString().Split('_');
                            s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 3: // Named
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(NamedBoot)).Length);
                            split = ((NamedBoot)Rando).ToString().Split('_');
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
                // Shields follow the same pattern with the shield enums.
                case ArmorSlot.Shield:
                    switch (TierQuality)
                    {
                        case 1: // Classic
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(ClassicShield)).Length);
                            string[] split = ((ClassicShield)Rando).ToString().Split('_');
                            string s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 2: // Special
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(SpecialShield)).Length);
                            split = ((SpecialShield)Rando).ToString().Split('_');
                            s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 3: // Named
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(NamedShield)).Length);
                            split = ((NamedShield)Rando).ToString().Split('_');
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
            // Only the item created in this call is touched, and identification is skipped when no
            // branch ran.
            if (frompaid)
            {
                if (created != null)
                {
                    created.isIdentified = true;
                }
            }

            // Runs whether or not an item was created, so outside the editor state the placeholder
            // is removed in every case.
            Framework.DestroyMapObject(presentObject, map);
        }
    }
}
