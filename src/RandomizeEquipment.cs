/*
 * Rolls level scaling, rarity, bonus effects, curse and enchantment onto an item the first time it
 * starts outside the editor state. Start scales base attack, defense or magic damage by the
 * estimated level and picks a rarity. It then calls RDEffect once per bonus to add to the private
 * accumulator fields, and ApplyRDEffect writes those totals onto the item. The item's randomized
 * flag stops a second pass, and the component removes itself when done.
 */
using UnityEngine;
using Elvavel;

public class RandomizeEquipment : MonoBehaviour
{
    private Item myItem;
    private float enchant;

    /// <summary>
    /// These are bonus accumulators: RDEffect fills them and ApplyRDEffect writes them to the item.
    /// Start zeroes them first so each item begins with no bonus.
    /// </summary>
    private float Mhealth;
    private float Matt;
    private float Mdef;
    private float Mmana;
    private float MEva;
    private float MCrit;
    private float CritDam;
    private float MSpeed;
    private float MSTR;
    private float MDEX;
    private float MCON;
    private float MINT;
    private float MWIS;
    private float MRFire;
    private float MRCurse;
    private float MRPoison;
    private float MRMagic;

    void Start()
    {
        if (Main.MyState != TELNODOR.GameState.Editor)
        {
            myItem = gameObject.GetComponent<Item>();

            if (myItem != null && !myItem.randomized)
            {
                enchant = 0;

                Mhealth = 0;
                Matt = 0;
                Mdef = 0;
                Mmana = 0;
                MEva = 0;
                MCrit = 0;
                CritDam = 0;
                MSpeed = 0;
                MSTR = 0;
                MDEX = 0;
                MCON = 0;
                MINT = 0;
                MWIS = 0;
                MRFire = 0;
                MRCurse = 0;
                MRPoison = 0;
                MRMagic = 0;

                int particleValue = 0;

                // Particularity sets a multiplier for the extra level bonus: Basic 0, Special 1,
                // Named 2. Any other value keeps 0.
                switch (myItem.myParticularity)
                {
                    case Item.Particularity.Basic:
                        particleValue = 0;
                        break;
                    case Item.Particularity.Special:
                        particleValue = 1;
                        break;
                    case Item.Particularity.Named:
                        particleValue = 2;
                        break;
                }

                myItem.Level = Main.EstimatedLevel;

                if (myItem.myType == Item.EquipmentType.Weapon)
                {
                    // Weapons gain (Level - 1) / 2 on current attack and Level - 1 on max, plus
                    // (Level - 1) / 2 times the multiplier on both. Example, Level 5 Named:
                    // current gains 2 + 4 = 6 and max gains 4 + 4 = 8.
                    myItem.statistics.attack.Set(
                        myItem.statistics.attack.Current + (myItem.Level - 1) / 2 +
                        ((myItem.Level - 1) / 2) * particleValue, myItem.statistics.attack.Max + (myItem.Level - 1) +
                                                                  ((myItem.Level - 1) / 2) * particleValue);
                }
                else if (myItem.myType == Item.EquipmentType.Armor)
                {
                    // Armor sets current and max defense to the same value. It is current defense
                    // plus Level - 1 plus (Level - 1) / 2 times the multiplier, so Level 5 Special
                    // adds 4 + 2 = 6.
                    myItem.statistics.defense.Set(
                        myItem.statistics.defense.Current + (myItem.Level - 1) + ((myItem.Level - 1) / 2) * particleValue,
                        myItem.statistics.defense.Current + (myItem.Level - 1) + ((myItem.Level - 1) / 2) *
                        particleValue);
                }

                // This is checked separately from the weapon and armor branches, so a scepter
                // gains it on top of them. Magic damage current gains Level - 1 and max gains
                // twice that.
                if (myItem.rangedType == Item.RangedType.Scepter)
                {
                    myItem.statistics.magicDamage.Set(myItem.statistics.magicDamage.Current + ((myItem.Level - 1) * 1.0f),
                        myItem.statistics.magicDamage.Max + ((myItem.Level - 1) * 2.0f));
                }

                // Int arguments give a whole roll from 0 to 99. A roll of 0 is Legendary (1%), 1-4
                // Epic (4%) and 5-19 Rare (15%). Rolls of 20-99 keep the item's existing rarity
                // with enchant 0.
                float myRando = Random.Range(0, 100);

                if (myRando < 1.0f)
                {
                    myItem.myRarity = Item.Rarity.Legendary;
                    enchant = 4;
                }
                else if (myRando < 5.0f)
                {
                    myItem.myRarity = Item.Rarity.Epic;
                    enchant = 2;
                }
                else if (myRando < 20.0f)
                {
                    myItem.myRarity = Item.Rarity.Rare;
                    enchant = 1;
                }


                // Bonus rolls follow the item's rarity field, so a rarity already set on the item
                // still gets its rolls even when the roll above left it unchanged. Rare gets one
                // roll, Epic two and Legendary four, all applied together afterwards.
                if (myItem.myRarity == Item.Rarity.Rare)
                {
                    RDEffect();
                    ApplyRDEffect();
                }
                else if (myItem.myRarity == Item.Rarity.Epic)
                {
                    RDEffect();
                    RDEffect();
                    ApplyRDEffect();
                }
                else if (myItem.myRarity == Item.Rarity.Legendary)
                {
                    RDEffect();
                    RDEffect();
                    RDEffect();
                    RDEffect();
                    ApplyRDEffect();
                }

                // Items that are not from a shop and not yet identified have a 30% curse chance
                // (rolls 0-29). A curse replaces the enchant with -1, discarding the rarity
                // enchant and any rolled enchant bonus. All other items are marked identified and
                // are never cursed here.
                if (!myItem.fromShop && !myItem.isIdentified)
                {
                    float cursed = Random.Range(0, 100);

                    if (cursed < 30)
                    {
                        myItem.isCursed = true;
                        enchant = -1;
                    }
                }
                else
                {
                    myItem.isIdentified = true;
                }

                // The enchant goes to attack for weapons and to defense for every other type,
                // whether armor or not.
                if (myItem.myType == Item.EquipmentType.Weapon)
                {
                    myItem.statistics.attack.SetEnchantment(enchant);
                }
                else
                {
                    myItem.statistics.defense.SetEnchantment(enchant);
                }

                // Set before removal so that another instance of this component on the same item
                // skips the whole pass.
                myItem.randomized = true;

                Destroy(this);
            }
        }
    }

    /// <summary>
    /// Adds one random bonus to the accumulators. Range(1, 16) gives 1 to 15, each case equally
    /// likely. Repeated calls stack, so two health rolls give 20.
    /// </summary>
    void RDEffect()
    {
        switch (Random.Range(1, 16))
        {
            case 1:
                // Raises the enchant set by the rarity, so Epic 2 becomes 3, unless a curse later
                // replaces it.
                enchant = enchant + 1f;
                break;
            case 2:
                Mhealth = Mhealth + 10f;
                break;
            case 3:
                MWIS = MWIS + 1f;
                break;
            case 4:
                Mmana = Mmana + 10f;
                break;
            case 5:
                MEva = MEva + 1f;
                break;
            case 6:
                MCrit = MCrit + 1f;
                break;
            case 7:
                CritDam = CritDam + 1f;
                break;
            case 8:
                MSTR = MSTR + 1f;
                break;
            case 9:
                MDEX = MDEX + 1f;
                break;
            case 10:
                MCON = MCON + 1f;
                break;
            case 11:
                MINT = MINT + 1f;
                break;
            case 12:
                MRFire = MRFire + 5f;
                break;
            case 13:
                MRCurse = MRCurse + 5f;
                break;
            case 14:
                MRPoison = MRPoison + 5f;
                break;
            case 15:
                MRMagic = MRMagic + 5f;
                break;
        }
    }

    /// <summary>
    /// Sets each stat's current and max to its current value plus the accumulated bonus. A stat
    /// with no bonus keeps its current value and gets a max equal to it.
    /// </summary>
    void ApplyRDEffect()
    {
        myItem.statistics.health.Set(myItem.statistics.health.Current + Mhealth,
            myItem.statistics.health.Current + Mhealth);
        myItem.statistics.mana.Set(myItem.statistics.mana.Current + Mmana, myItem.statistics.mana.Current + Mmana);
        myItem.statistics.evasionChance.Set(myItem.statistics.evasionChance.Current + MEva,
            myItem.statistics.evasionChance.Current + MEva);
        myItem.statistics.criticalChance.Set(myItem.statistics.criticalChance.Current + MCrit,
            myItem.statistics.criticalChance.Current + MCrit);
        myItem.statistics.criticalDamage.Set(myItem.statistics.criticalDamage.Current + CritDam,
            myItem.statistics.criticalDamage.Current + CritDam);
        myItem.statistics.Strength.Set(myItem.statistics.Strength.Current + MSTR, myItem.statistics.Strength.Current + MSTR);
        myItem.statistics.Dexterity.Set(myItem.statistics.Dexterity.Current + MDEX,
            myItem.statistics.Dexterity.Current + MDEX);
        myItem.statistics.Constitution.Set(myItem.statistics.Constitution.Current + MCON,
            myItem.statistics.Constitution.Current + MCON);
        myItem.statistics.Intelligence.Set(myItem.statistics.Intelligence.Current + MINT,
            myItem.statistics.Intelligence.Current + MINT);
        myItem.statistics.Wisdom.Set(myItem.statistics.Wisdom.Current + MWIS, myItem.statistics.Wisdom.Current + MWIS);
        myItem.statistics.FireResistance.Set(myItem.statistics.FireResistance.Current + MRFire,
            myItem.statistics.FireResistance.Current + MRFire);
        myItem.statistics.PoisonResistance.Set(myItem.statistics.PoisonResistance.Current + MRPoison,
            myItem.statistics.PoisonResistance.Current + MRPoison);
        myItem.statistics.MagicResistance.Set(myItem.statistics.MagicResistance.Current + MRMagic,
            myItem.statistics.MagicResistance.Current + MRMagic);
        myItem.statistics.CurseResistance.Set(myItem.statistics.CurseResistance.Current + MRCurse,
            myItem.statistics.CurseResistance.Current + MRCurse);
    }
}
