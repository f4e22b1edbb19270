/*
 * Converts a placeholder map object into a random weapon item once play starts, skipping the
 * editor state. Start rolls a WeaponSlot uniformly and a tier from a 0–100 float: under 60 is
 * Classic, under 90 is Special, and otherwise Named. It then draws a member of the enum for that
 * slot and tier. The member's underscores become spaces to form the item name handed to
 * Framework.CreateMapObject at the placeholder's cell. If frompaid is true the new Item is marked
 * identified, and finally the placeholder MapObject is destroyed.
 */
using TELNODOR;
using Elvavel;
using UnityEngine;

public class ModifyDropWeapon : MonoBehaviour
{
    /// <summary>
    /// Tier roll from 0 to 100, read only within Start.
    /// </summary>
    private float Rando0;
    /// <summary>
    /// Index into the slot-and-tier enum that the current branch uses.
    /// </summary>
    private int Rando;
    /// <summary>
    /// Index cast straight to WeaponSlot, so it relies on that enum being numbered from 0 without
    /// gaps.
    /// </summary>
    private int Rando2;
    /// <summary>
    /// The placeholder MapObject attached to this GameObject, destroyed after the item is spawned.
    /// </summary>
    private MapObject presentObject;
    /// <summary>
    /// The spawned Item. It is null if the rolled slot and tier reached no branch.
    /// </summary>
    private Item created;

    /// <summary>
    /// When true, the spawned weapon is marked identified. It has to be set before Start runs.
    /// </summary>
    public bool frompaid = false;

    /// <summary>
    /// Called once by Unity ahead of the first update, and performs the whole swap in one pass.
    /// </summary>
    private void Start()
    {
        if (Main.MyState != GameState.Editor)
        {
            // One Map lookup serves both the create and the destroy calls.
            Map map = (Map)FindObjectOfType(typeof(Map));
            presentObject = gameObject.GetComponent<MapObject>();
            // Truncation toward zero maps a position of 2.99 to 2 and -0.2 to 0.
            int x = (int)transform.position.x;
            int y = (int)transform.position.y;
            
            // Random.Range with ints excludes the maximum, so for four slot names the result is 0
            // to 3, uniformly.
            Rando2 = Random.Range(0, System.Enum.GetNames(typeof(WeaponSlot)).Length);
            WeaponSlot dropslot = (WeaponSlot)Rando2;

            int TierQuality = 0;

            // Random.Range with floats includes 100, which counts as tier 3. A roll of 30 gives
            // tier 1, 89.9 gives tier 2 and 95 gives tier 3, about 60%, 30% and 10%.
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
            // One case per slot, each with a Classic, Special and Named enum. A slot value missing
            // from these cases spawns nothing.
            switch (dropslot)
            {
                case WeaponSlot.MainHand1H:
                    switch (TierQuality)
                    {
                        case 1: // Classic
                            // A uniform draw over the tier's enum, cast back under the same
                            // numbering assumption as the slot roll.
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(Classic1H)).Length);
                            // Underscore-separated parts are rejoined with spaces, so A_B_C turns
                            // into "A B C". The string must be a name CreateMapObject can create.
                            string[] split = ((Classic1H)Rando).ToString().Split('_');
                            string s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            // Trims the trailing space left by the loop. Split returns at least
                            // one part, so s holds at least one character.
                            s = s.Substring(0, s.Length - 1);
                            // The item appears on the placeholder's cell while the placeholder
                            // still exists.
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 2: // Special
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(Special1H)).Length);
                            // split and s are declared in the first case and stay in scope across
                            // this inner switch, so here they are only reassigned.
                            split = ((Special1H)Rando).ToString().Split('_');
                            s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 3: // Named
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(Named1H)).Length);
                            split = ((Named1H)Rando).ToString().Split('_');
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
                // Two-handed weapons use the same three-tier pattern with the 2H enums.
                case WeaponSlot.MainHand2H:
                    switch (TierQuality)
                    {
                        case 1: // Classic
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(Classic2H)).Length);
                            string[] split = ((Classic2H)Rando).ToString().Split('_');
                            string s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 2: // Special
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(Special2H)).Length);
                            split = ((Special2H)Rando).ToString().Split('_');
                            s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 3: // Named
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(Named2H)).Length);
                            split = ((Named2H)Rando).ToString().Split('_');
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
                // Ranged weapons use the same pattern with the ranged enums.
                case WeaponSlot.Ranged:
                    switch (TierQuality)
                    {
                        case 1: // Classic
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(ClassicRanged)).Length);
                            string[] split = ((ClassicRanged)Rando).ToString().Split('_');
                            string s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 2: // Special
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(SpecialRanged)).Length);
                            split = ((SpecialRanged)Rando).ToString().Split('_');
                            s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 3: // Named
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(NamedRanged)).Length);
                            split = ((NamedRanged)Rando).ToString().Split('_');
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
                // Thrown weapons use the same pattern with the thrown enums.
                case WeaponSlot.Thrown:
                    switch (TierQuality)
                    {
                        case 1: // Classic
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(ClassicThrown)).Length);
                            string[] split = ((ClassicThrown)Rando).ToString().Split('_');
                            string s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 2: // Special
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(SpecialThrown)).Length);
                            split = ((SpecialThrown)Rando).ToString().Split('_');
                            s = string.Empty;
                            for (int i = 0; i <= split.Length - 1; i++)
                            {
                                s = s + split[i] + " ";
                            }
                            s = s.Substring(0, s.Length - 1);
                            created = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, s, x, y, map);
                            break;
                        case 3: // Named
                            Rando = Random.Range(0, System.Enum.GetNames(typeof(NamedThrown)).Length);
                            split = ((NamedThrown)Rando).ToString().Split('_');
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
            // Identification applies only to the item made in this call, and only if one was made.
            if (frompaid)
            {
                if (created != null)
                {
                    created.isIdentified = true;
                }
            }
            // Always reached outside the editor state, so the placeholder is removed whether or
            // not a weapon was created.
            Framework.DestroyMapObject(presentObject, map);

        }
    }
}
