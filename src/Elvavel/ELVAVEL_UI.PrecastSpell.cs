/*
 * Turns the rune sequence the player entered on the magic compass into a spell, then either
 * applies it at once or arms it for targeting. PrecastSpell looks through the active hero's class
 * rune table for a known rune whose cast string equals ActivatedRunes. It updates the spell icon
 * and name, clones the rune into Main.myActiveRune and, when mana suffices, runs that spell's
 * case: immediate spells buff statistics and register a timed buff, while targeted spells open a
 * spell cursor and store their computed power on the clone. A fixed rune sequence outside the
 * class tables casts a monster-detection effect. A shared tail then plays the cast animation,
 * deducts mana and counts achievement and rune-skill experience, or reports an unknown spell or
 * missing mana and resets the compass.
 */
namespace Elvavel
{
    using TELNODOR;
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public partial class ELVAVEL_UI : MonoBehaviour
    {
        /// <summary>
        /// Entry point for a cast attempt; it reads ActivatedRunes, the shared Main and
        /// GameData.Instance state and the active hero, and writes results back into them. Every
        /// effect and every UI change happens inside this one call. For targeted spells the actual
        /// hit is left to whatever code later consumes Main.SpellPrecasted and Main.myActiveRune.
        /// </summary>
        public void PrecastSpell()
        {
            // Casting is only accepted while the game is in the Crawler or Inventory state. In any
            // other state nothing below runs, ActivatedRunes and LastCast stay untouched, and the
            // else branch at the bottom only plays a sound.
            if ((Main.MyState == TELNODOR.GameState.Crawler) || (Main.MyState == TELNODOR.GameState.Inventory))
            {
                // The entered sequence is recorded as the last cast before any lookup, so it is
                // stored even when the spell turns out to be unknown or unaffordable.
                Main.LastCast = this.ActivatedRunes;
                bool spellFound = false;
                // Index of the matched rune in the class table, with -1 meaning no class rune
                // matched. The shared tail uses it to tell a class spell from the built-in
                // detection sequence, which leaves it at -1. It decides the range hint, the
                // precast flag and whether rune experience is awarded.
                int runeIndex = -1;
                string[] nameParts = null;
                // Built up from the rune name's underscore-separated parts inside the match block,
                // so it stays empty unless a class rune matched. It is used both for the on-screen
                // spell name and inside every message-box line.
                string spellName = string.Empty;
                // Set to true only when the matched rune's mana cost fits the hero's current mana;
                // nothing later sets it back to false. It gates both the spell effect in each
                // class block and the shared success tail.
                bool enoughMana = false;
                // The total statistics are taken once, before any buff is applied, so the
                // affordability test compares against current mana as it stood when the cast
                // began. The deduction further down modifies ActiveHero.statistics.mana, not this
                // snapshot.
                Statistics totalStatistics = Main.ActiveHero.GetTotalStatistics();
                // Cost of the matched spell, copied from the rune. It stays 0 if nothing matched,
                // and the detection branch overwrites it with its own cost. The shared tail
                // subtracts it from mana only on success.
                int manaCost = 0;
                // Holds the per-cast strength computed inside a spell case. It becomes a stat buff
                // amount, a buff magnitude passed to SetUpBuff, or an integer Power stored on the
                // cloned rune for targeted spells.
                float power = 0f;
                // Each hero class has its own rune table in GameData.Instance, and only the active
                // class's table is searched. A class outside these five cases skips the search,
                // which leaves spellFound false unless the detection sequence below matches.
                switch (Main.ActiveHeroStats.HeroClass)
                {
                    case TELNODOR.typeClass.Warrior:
                        // The loop scans the whole table and does not stop at the first match. The
                        // block below runs for every entry that passes the test.
                        for (int i = 0; i < GameData.Instance.WarriorRunes.Length; i++)
                        {
                            // A rune matches only if the hero has learned it and its CastString is
                            // exactly the entered sequence. A correct sequence for an unlearned
                            // rune therefore ends as "Unknown Spell" rather than as a mana
                            // failure.
                            if (((GameData.Instance.WarriorRunes[i].isKnown == true) && (GameData.Instance.WarriorRunes[i].CastString == this.ActivatedRunes)))
                            {
                                spellFound = true;
                                manaCost = GameData.Instance.WarriorRunes[i].ManaCost;
                                // Affordability allows spending down to exactly zero. For example,
                                // a cost of 12 against 12 current mana passes, while against 11.5
                                // it fails.
                                if (GameData.Instance.WarriorRunes[i].ManaCost <= totalStatistics.mana.Current)
                                {
                                    enoughMana = true;
                                }
                                // Recording the index lets the shared tail know that a class rune,
                                // rather than the detection sequence, produced this cast.
                                runeIndex = i;
                                // The spell icon and name are set as soon as the rune matches,
                                // before the mana test is applied. A spell the hero cannot afford
                                // still updates the icon and label, even though no effect runs.
                                this.RuneSpellImage.GetComponent<Image>().sprite = GameData.Instance.WarriorRunes[i].SpellSprite;
                                // The rune's name text is split on underscores to make a readable
                                // label. When the name is Divine_Armor the parts are "Divine" and
                                // "Armor".
                                nameParts = GameData.Instance.WarriorRunes[i].Name.ToString().Split(new char[] { '_' });
                                // Each part is appended with a trailing space. "Divine" and
                                // "Armor" give "Divine Armor ", so the label and the messages
                                // carry that trailing space.
                                for (int part = 0; part <= (nameParts.Length - 1); part++)
                                {
                                    spellName = spellName + nameParts[part] + " ";
                                }
                                // Shows the assembled name in the spell-name UI text next to the
                                // icon set above.
                                this.RuneSpellName.text = spellName;
                                // Unity's Instantiate clones the rune asset, so the later writes
                                // to myActiveRune.Power and Duration change only this copy and
                                // leave the shared GameData table unchanged. The clone becomes the
                                // active rune whether or not the cast proceeds.
                                Main.myActiveRune = UnityEngine.Object.Instantiate<Rune>(GameData.Instance.WarriorRunes[i]);
                                // Clears any power left over from an earlier matching entry, so
                                // each warrior case starts its formula from zero.
                                power = 0f;
                                // Effects run only when the rune matched and was affordable. Both
                                // are plain bools here, so the non-short-circuit & gives the same
                                // result as &&.
                                if (spellFound & enoughMana)
                                {
                                    // The switch uses the cloned rune's name, which equals the
                                    // table entry's name. Each case reads its base numbers from
                                    // the table entry and its scaling level from the rune skill
                                    // tier that owns the spell.
                                    switch (Main.myActiveRune.Name)
                                    {
                                        case TELNODOR.SpellNames.Divine_Armor:
                                            // Divine Armor adds the full hero level rather than
                                            // half of it. With Power 10, Rune1 level 3, multPower
                                            // 2 and hero level 8, power is 10 + 3×2 + 8 = 24.
                                            power = (GameData.Instance.WarriorRunes[i].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.WarriorRunes[i].multPower)) + Main.ActiveHero.experienceSystem.level;
                                            // The computed power is applied directly as a defense
                                            // buff. The duration and the display are handed to
                                            // SetUpBuff on the next line.
                                            Main.ActiveHero.statistics.defense.SetBuff(power);
                                            // Buff length scales with the same rune skill as
                                            // power. With Duration 20, Rune1 level 3 and
                                            // multDuration 5, the buff is registered for 20 + 3×5
                                            // = 35 along with the computed power.
                                            this.SetUpBuff(TELNODOR.Buffs.Divine_Armor, GameData.Instance.WarriorRunes[i].Duration + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.WarriorRunes[i].multDuration), power);
                                            // The message starts with the "magic" icon from the
                                            // TSprite lookup and then uses inline color tags. The
                                            // spell name already carries its trailing space here.
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                            // Immediate spells schedule the compass reset through
                                            // MonoBehaviour.Invoke, which calls ResetMagicCompass
                                            // by name after 2 seconds. The success icon therefore
                                            // stays briefly visible before the compass clears.
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Retribution:
                                            // This and most other cases add half the hero level.
                                            // With Power 10, Rune1 level 3, multPower 2 and level
                                            // 8, power is 10 + 6 + 4 = 20.
                                            power = (GameData.Instance.WarriorRunes[i].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.WarriorRunes[i].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.ActiveHero.statistics.Retribution.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Retribution, GameData.Instance.WarriorRunes[i].Duration + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.WarriorRunes[i].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Divine_Sword:
                                            power = (GameData.Instance.WarriorRunes[i].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.WarriorRunes[i].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            // Divine Sword both raises magic damage by power and
                                            // forces the magic proc chance buff to 100. The magic
                                            // damage is then applied with the Divine element set
                                            // two lines below.
                                            Main.ActiveHero.statistics.magicDamage.SetBuff(power);
                                            // The chance buff is a fixed 100 rather than being
                                            // derived from power, so it is the same at every rune
                                            // level.
                                            Main.ActiveHero.statistics.magicChance.SetBuff(100f);
                                            this.SetUpBuff(TELNODOR.Buffs.Divine_Sword, GameData.Instance.WarriorRunes[i].Duration + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.WarriorRunes[i].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                            // The attack element is switched to Divine after the
                                            // buffs and message. This changes the element of the
                                            // hero's subsequent attacks beyond the buff
                                            // bookkeeping itself.
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Divine;
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Angel_Strength:
                                            power = (GameData.Instance.WarriorRunes[i].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.WarriorRunes[i].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.ActiveHero.statistics.Strength.SetBuff(power);
                                            Main.ActiveHero.statistics.attack.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Angel_Strength, GameData.Instance.WarriorRunes[i].Duration + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.WarriorRunes[i].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Armor_Breaker:
                                            // Armor Breaker is the first warrior spell scaled by
                                            // the Rune2 skill. The spells are grouped by tier: the
                                            // first four cases use Rune1, then Rune2, Rune3 and
                                            // Rune4 follow in blocks.
                                            power = (GameData.Instance.WarriorRunes[i].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.WarriorRunes[i].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.ActiveHero.statistics.ArmorBreaker.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Armor_Breaker, GameData.Instance.WarriorRunes[i].Duration + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.WarriorRunes[i].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Furious_Attack:
                                            // Targeted spells do not apply an effect here. They
                                            // open the spell cursor with this spell's Range and a
                                            // mode argument of 1 or 2 chosen per spell, and they
                                            // leave the cast to be resolved when a target is
                                            // chosen.
                                            this.ShowSpellCursor(1, GameData.Instance.WarriorRunes[i].Range);
                                            // Marks that a spell is waiting for a target; the
                                            // shared tail later sets the same flag again for every
                                            // matched class rune.
                                            Main.SpellPrecasted = true;
                                            // Weapon-style precasts add the hero's maximum attack
                                            // truncated to int plus the full level. With Power 5,
                                            // Rune2 level 2, multPower 3, attack.Max 14.7 and
                                            // level 6, power is 5 + 6 + 14 + 6 = 31.
                                            power = ((GameData.Instance.WarriorRunes[i].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.WarriorRunes[i].multPower)) + ((int)Main.ActiveHero.statistics.attack.Max)) + Main.ActiveHero.experienceSystem.level;
                                            // The targeted spell carries its strength on the
                                            // cloned rune as an int, so a fractional power such as
                                            // 31.5 is stored as 31.
                                            Main.myActiveRune.Power = (int)power;
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Basic;
                                            // No delayed compass reset is scheduled for targeted
                                            // spells, so the compass keeps its cast state while
                                            // the player picks a target.
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target.<color=white>");
                                            break;

                                        case TELNODOR.SpellNames.Blood_Thirst:
                                            power = (GameData.Instance.WarriorRunes[i].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.WarriorRunes[i].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            // Blood Thirst pairs a bleed damage buff of power with
                                            // the bleed chance buff forced to 100, mirroring the
                                            // magic damage and chance pattern of Divine Sword.
                                            Main.ActiveHero.statistics.bleedDamage.SetBuff(power);
                                            Main.ActiveHero.statistics.bleedChance.SetBuff(100f);
                                            this.SetUpBuff(TELNODOR.Buffs.Blood_Thirst, GameData.Instance.WarriorRunes[i].Duration + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.WarriorRunes[i].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Whirlwind:
                                            // Whirlwind follows the same precast pattern and
                                            // formula as Furious Attack. Only its message differs,
                                            // ending with the "target" icon.
                                            this.ShowSpellCursor(1, GameData.Instance.WarriorRunes[i].Range);
                                            Main.SpellPrecasted = true;
                                            power = ((GameData.Instance.WarriorRunes[i].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.WarriorRunes[i].multPower)) + ((int)Main.ActiveHero.statistics.attack.Max)) + Main.ActiveHero.experienceSystem.level;
                                            Main.myActiveRune.Power = (int)power;
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Basic;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            break;

                                        case TELNODOR.SpellNames.Dark_Aura:
                                            // Dark Aura is the one warrior spell with no level
                                            // term at all. With Power 10, Rune3 level 2 and
                                            // multPower 4, power is 18 whatever the hero's level.
                                            power = GameData.Instance.WarriorRunes[i].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.WarriorRunes[i].multPower);
                                            Main.ActiveHero.statistics.DarkAura.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Dark_Aura, GameData.Instance.WarriorRunes[i].Duration + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.WarriorRunes[i].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Soul_Blade:
                                            // Soul Blade buffs drain damage and, further down,
                                            // switches the attack element to Void for the buff's
                                            // duration bookkeeping.
                                            power = (GameData.Instance.WarriorRunes[i].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.WarriorRunes[i].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.ActiveHero.statistics.drainDamage.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Soul_Blade, GameData.Instance.WarriorRunes[i].Duration + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.WarriorRunes[i].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                            // The element change happens after SetUpBuff, so the
                                            // buff's registration does not depend on it.
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Void;
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Soul_Projection:
                                            // Soul Projection opens the cursor with mode argument
                                            // 2 instead of the 1 used by Furious Attack and
                                            // Whirlwind. Its power uses the half-level formula
                                            // without the attack term.
                                            this.ShowSpellCursor(2, GameData.Instance.WarriorRunes[i].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.WarriorRunes[i].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.WarriorRunes[i].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Void;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            break;

                                        case TELNODOR.SpellNames.Evil_Eye:
                                            power = (GameData.Instance.WarriorRunes[i].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.WarriorRunes[i].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            // Evil Eye stores its integer power on the hero stats
                                            // instead of buffing a statistic. For example, a power
                                            // of 20.0 becomes EvilEye 20.
                                            Main.ActiveHeroStats.EvilEye = (int)power;
                                            this.SetUpBuff(TELNODOR.Buffs.Evil_Eye, GameData.Instance.WarriorRunes[i].Duration + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.WarriorRunes[i].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Heat_Weapon:
                                            // Heat Weapon and Angel Strength both raise the attack
                                            // buff. Heat Weapon scales with Rune4 and sets no
                                            // element.
                                            power = (GameData.Instance.WarriorRunes[i].Power + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.WarriorRunes[i].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.ActiveHero.statistics.attack.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Heat_Weapon, GameData.Instance.WarriorRunes[i].Duration + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.WarriorRunes[i].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Fire_Blade:
                                            power = (GameData.Instance.WarriorRunes[i].Power + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.WarriorRunes[i].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.ActiveHero.statistics.magicDamage.SetBuff(power);
                                            Main.ActiveHero.statistics.magicChance.SetBuff(100f);
                                            this.SetUpBuff(TELNODOR.Buffs.Fire_Blade, GameData.Instance.WarriorRunes[i].Duration + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.WarriorRunes[i].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Fire;
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Dragon_Breath:
                                            // Dragon Breath uses the weapon-style formula with
                                            // attack.Max and full level, like Furious Attack. Its
                                            // element is set to Fire after the message instead of
                                            // Basic.
                                            this.ShowSpellCursor(1, GameData.Instance.WarriorRunes[i].Range);
                                            Main.SpellPrecasted = true;
                                            power = ((GameData.Instance.WarriorRunes[i].Power + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.WarriorRunes[i].multPower)) + ((int)Main.ActiveHero.statistics.attack.Max)) + Main.ActiveHero.experienceSystem.level;
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Fire;
                                            break;

                                        case TELNODOR.SpellNames.Dragon_Fire:
                                            // Dragon Fire uses cursor mode 2 and the half-level
                                            // formula, so unlike Dragon Breath it does not grow
                                            // with the hero's attack.
                                            this.ShowSpellCursor(2, GameData.Instance.WarriorRunes[i].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.WarriorRunes[i].Power + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.WarriorRunes[i].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Fire;
                                            break;
                                    }
                                }
                            }
                        }
                        // Ends the warrior branch; the detection check and the shared tail below
                        // run for every class.
                        break;

                    case TELNODOR.typeClass.Archer:
                        // The archer table is searched the same way as the warrior one: same match
                        // test, same label building and same cloning. The case list below is
                        // archer-specific.
                        for (int j = 0; j < GameData.Instance.ArcherRunes.Length; j++)
                        {
                            // Same rule as the warrior search: the rune must be learned and its
                            // cast string must equal the entered sequence exactly.
                            if (((GameData.Instance.ArcherRunes[j].isKnown == true) && (GameData.Instance.ArcherRunes[j].CastString == this.ActivatedRunes)))
                            {
                                spellFound = true;
                                manaCost = GameData.Instance.ArcherRunes[j].ManaCost;
                                if (GameData.Instance.ArcherRunes[j].ManaCost <= totalStatistics.mana.Current)
                                {
                                    enoughMana = true;
                                }
                                runeIndex = j;
                                this.RuneSpellImage.GetComponent<Image>().sprite = GameData.Instance.ArcherRunes[j].SpellSprite;
                                nameParts = GameData.Instance.ArcherRunes[j].Name.ToString().Split(new char[] { '_' });
                                for (int part = 0; part <= (nameParts.Length - 1); part++)
                                {
                                    spellName = spellName + nameParts[part] + " ";
                                }
                                this.RuneSpellName.text = spellName;
                                // Cloning here means Fog of War and Underworld Spores can write
                                // Duration onto the active rune without altering the archer table
                                // entry.
                                Main.myActiveRune = UnityEngine.Object.Instantiate<Rune>(GameData.Instance.ArcherRunes[j]);
                                // Unlike the warrior branch, power is not cleared before the
                                // switch; every archer case assigns it before use.
                                if (spellFound & enoughMana)
                                {
                                    switch (Main.myActiveRune.Name)
                                    {
                                        case TELNODOR.SpellNames.Bulls_Eye:
                                            // Bulls Eye raises attack skill by the half-level
                                            // formula. With Power 6, Rune1 level 4, multPower 1
                                            // and level 10, the buff is 6 + 4 + 5 = 15.
                                            power = (GameData.Instance.ArcherRunes[j].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.ArcherRunes[j].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.ActiveHero.statistics.attackSkill.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Bulls_Eye, GameData.Instance.ArcherRunes[j].Duration + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.ArcherRunes[j].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Elven_Bow:
                                            power = (GameData.Instance.ArcherRunes[j].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.ArcherRunes[j].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Nature;
                                            Main.ActiveHero.statistics.magicDamage.SetBuff(power);
                                            Main.ActiveHero.statistics.magicChance.SetBuff(100f);
                                            // Elven Bow also raises a flag on the hero stats
                                            // alongside the magic damage and chance buffs and the
                                            // Nature element. Whatever else reads InfiniteArrow is
                                            // outside this method.
                                            Main.ActiveHeroStats.InfiniteArrow = true;
                                            this.SetUpBuff(TELNODOR.Buffs.Elven_Bow, GameData.Instance.ArcherRunes[j].Duration + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.ArcherRunes[j].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Multi_Shot:
                                            // Multi Shot is a targeted spell with cursor mode 2.
                                            // It stores its power on the clone and sets the Nature
                                            // element before the message.
                                            this.ShowSpellCursor(2, GameData.Instance.ArcherRunes[j].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.ArcherRunes[j].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.ArcherRunes[j].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Nature;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            break;

                                        case TELNODOR.SpellNames.Elven_Speed:
                                            power = (GameData.Instance.ArcherRunes[j].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.ArcherRunes[j].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            // Elven Speed sets a boolean flag and a movement-speed
                                            // buff of power together, then registers the buff with
                                            // its Rune1-scaled duration.
                                            Main.ActiveHeroStats.ElvenSpeed = true;
                                            Main.ActiveHero.statistics.movementSpeed.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Elven_Speed, GameData.Instance.ArcherRunes[j].Duration + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.ArcherRunes[j].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Lucky_Shots:
                                            power = (GameData.Instance.ArcherRunes[j].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.ArcherRunes[j].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.ActiveHero.statistics.criticalChance.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Lucky_Shots, GameData.Instance.ArcherRunes[j].Duration + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.ArcherRunes[j].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Sylvan_Strength:
                                            power = (GameData.Instance.ArcherRunes[j].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.ArcherRunes[j].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.ActiveHero.statistics.Strength.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Sylvan_Strength, GameData.Instance.ArcherRunes[j].Duration + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.ArcherRunes[j].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Circular_Attack:
                                            this.ShowSpellCursor(1, GameData.Instance.ArcherRunes[j].Range);
                                            Main.SpellPrecasted = true;
                                            // Circular Attack is the archer's weapon-style
                                            // precast. Like Furious Attack it adds attack.Max
                                            // truncated to int and the full level, and it resets
                                            // the element to Basic.
                                            power = ((GameData.Instance.ArcherRunes[j].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.ArcherRunes[j].multPower)) + ((int)Main.ActiveHero.statistics.attack.Max)) + Main.ActiveHero.experienceSystem.level;
                                            Main.myActiveRune.Power = (int)power;
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Basic;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            break;

                                        case TELNODOR.SpellNames.Poisonous_Leaf:
                                            power = (GameData.Instance.ArcherRunes[j].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.ArcherRunes[j].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            // Poisonous Leaf forces poison chance to 100, buffs
                                            // poison damage by power and switches the element to
                                            // Poison. The chance is fixed while the damage scales.
                                            Main.ActiveHero.statistics.poisonChance.SetBuff(100f);
                                            Main.ActiveHero.statistics.poisonDamage.SetBuff(power);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Poison;
                                            this.SetUpBuff(TELNODOR.Buffs.Poisonous_Leaf, GameData.Instance.ArcherRunes[j].Duration + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.ArcherRunes[j].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Wind_Shield:
                                            power = (GameData.Instance.ArcherRunes[j].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.ArcherRunes[j].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.ActiveHero.statistics.defense.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Wind_Shield, GameData.Instance.ArcherRunes[j].Duration + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.ArcherRunes[j].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Wind_Arrow:
                                            this.ShowSpellCursor(2, GameData.Instance.ArcherRunes[j].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.ArcherRunes[j].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.ArcherRunes[j].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Wind;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            break;

                                        case TELNODOR.SpellNames.Fog_Of_War:
                                            this.ShowSpellCursor(2, GameData.Instance.ArcherRunes[j].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.ArcherRunes[j].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.ArcherRunes[j].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            // Fog of War also stores its duration on the clone,
                                            // truncated to int, since it registers no buff here.
                                            // With Duration 8, Rune3 level 2 and multDuration 1.5
                                            // the stored value is 11.
                                            Main.myActiveRune.Duration = (int)(GameData.Instance.ArcherRunes[j].Duration + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.ArcherRunes[j].multDuration));
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Wind;
                                            break;

                                        case TELNODOR.SpellNames.Ice_Arrows:
                                            power = (GameData.Instance.ArcherRunes[j].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.ArcherRunes[j].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            // Ice Arrows records its power as an int on the hero
                                            // stats and also applies the magic damage and chance
                                            // buffs with the Water element.
                                            Main.ActiveHeroStats.IceArrows = (int)power;
                                            Main.ActiveHero.statistics.magicDamage.SetBuff(power);
                                            Main.ActiveHero.statistics.magicChance.SetBuff(100f);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Water;
                                            this.SetUpBuff(TELNODOR.Buffs.Ice_Arrows, GameData.Instance.ArcherRunes[j].Duration + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.ArcherRunes[j].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Dark_Shot:
                                            this.ShowSpellCursor(2, GameData.Instance.ArcherRunes[j].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.ArcherRunes[j].Power + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.ArcherRunes[j].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Void;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            break;

                                        case TELNODOR.SpellNames.Dark_Repulsor:
                                            power = (GameData.Instance.ArcherRunes[j].Power + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.ArcherRunes[j].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            // Dark Repulsor only raises a flag and registers the
                                            // buff. Power is passed to SetUpBuff as the buff's
                                            // value but buffs no statistic here.
                                            Main.ActiveHeroStats.DarkRepulsor = true;
                                            this.SetUpBuff(TELNODOR.Buffs.Dark_Repulsor, GameData.Instance.ArcherRunes[j].Duration + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.ArcherRunes[j].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Poisonous_Arrows:
                                            {
                                                // Poisonous Arrows computes its power from the Rune3
                                                // skill even though it appears among the Rune4
                                                // spells in this list. Its element is set to Water.
                                                power = (GameData.Instance.ArcherRunes[j].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.ArcherRunes[j].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                                Main.ActiveHero.AttackElement = TELNODOR.attackElement.Water;
                                                Vector2 position = Main.ActiveHero.GetPosition();
                                                // The current Map is located by a scene-wide Unity
                                                // search at cast time, because the new item has to
                                                // be placed on the same map the hero stands on.
                                                Map map = (Map)UnityEngine.Object.FindObjectOfType(typeof(Map));
                                                // A "PoisonArrows" item is created at the hero's
                                                // position, with each coordinate rounded to the
                                                // nearest integer cell. A hero at (3.6, 7.2) drops
                                                // it at (4, 7).
                                                Item arrows = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, "PoisonArrows", Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y), map);
                                                // Poison chance on the created arrows is fixed at
                                                // both ends of its range to 50 plus 5 per Rune3
                                                // level. Rune3 level 4 gives 70, and level 0 gives
                                                // 50.
                                                arrows.statistics.poisonChance.Set((float)(50 + (((int)Main.ActiveHeroStats.Rune3) * 5)), (float)(50 + (((int)Main.ActiveHeroStats.Rune3) * 5)));
                                                // Poison damage on the arrows is set to power for
                                                // both values, so hits from these arrows do not
                                                // vary.
                                                arrows.statistics.poisonDamage.Set((float)power, (float)power);
                                                this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>Spell " + spellName + " Casted.<color=white>");
                                                base.Invoke("ResetMagicCompass", 2f);
                                                break;
                                            }
                                        case TELNODOR.SpellNames.Underworld_Spores:
                                            this.ShowSpellCursor(2, GameData.Instance.ArcherRunes[j].Range);
                                            Main.SpellPrecasted = true;
                                            // Underworld Spores scales with Rune4 and carries both
                                            // power and duration on the clone, the same way Fog of
                                            // War does, with the Void element.
                                            power = (GameData.Instance.ArcherRunes[j].Power + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.ArcherRunes[j].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            Main.myActiveRune.Duration = (int)(GameData.Instance.ArcherRunes[j].Duration + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.ArcherRunes[j].multDuration));
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Void;
                                            break;
                                    }
                                }
                            }
                        }
                        break;

                    case TELNODOR.typeClass.Priest:
                        // The priest branch repeats the same search and labelling steps. Its cases
                        // include direct healing, item creation and status cleansing, not only
                        // buffs.
                        for (int k = 0; k < GameData.Instance.PriestRunes.Length; k++)
                        {
                            if (((GameData.Instance.PriestRunes[k].isKnown == true) && (GameData.Instance.PriestRunes[k].CastString == this.ActivatedRunes)))
                            {
                                spellFound = true;
                                manaCost = GameData.Instance.PriestRunes[k].ManaCost;
                                if (GameData.Instance.PriestRunes[k].ManaCost <= totalStatistics.mana.Current)
                                {
                                    enoughMana = true;
                                }
                                runeIndex = k;
                                this.RuneSpellImage.GetComponent<Image>().sprite = GameData.Instance.PriestRunes[k].SpellSprite;
                                nameParts = GameData.Instance.PriestRunes[k].Name.ToString().Split(new char[] { '_' });
                                for (int part = 0; part <= (nameParts.Length - 1); part++)
                                {
                                    spellName = spellName + nameParts[part] + " ";
                                }
                                this.RuneSpellName.text = spellName;
                                Main.myActiveRune = UnityEngine.Object.Instantiate<Rune>(GameData.Instance.PriestRunes[k]);
                                if (spellFound & enoughMana)
                                {
                                    switch (Main.myActiveRune.Name)
                                    {
                                        case TELNODOR.SpellNames.Benediction:
                                            // Benediction buffs defense skill using the Rune1-tier
                                            // half-level formula. With Power 4, Rune1 level 2,
                                            // multPower 3 and level 5, power is 4 + 6 + 2 if level
                                            // is an integer.
                                            power = (GameData.Instance.PriestRunes[k].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.PriestRunes[k].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.ActiveHero.statistics.defenseSkill.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Benediction, GameData.Instance.PriestRunes[k].Duration + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.PriestRunes[k].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Heal:
                                            power = (GameData.Instance.PriestRunes[k].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.PriestRunes[k].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            // Heal adds power straight to current health through
                                            // Modify; no buff is registered, so it has no
                                            // duration.
                                            Main.ActiveHero.statistics.health.Modify(power);
                                            // The floating-text effect is taken from a fixed slot
                                            // of the effect prefab list, then replaced by its
                                            // spawned instance below.
                                            GameObject prefab = GameData.Instance.MyEffect[9];
                                            string healText = "+" + power;
                                            // The effect is spawned at the hero's world position
                                            // with a zero rotation.
                                            prefab = UnityEngine.Object.Instantiate<GameObject>(prefab, Main.ActiveHero.gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0f, 0f, 0f)));
                                            // The instance's child ChangeText receives the heal
                                            // amount formatted as "+" followed by power, for
                                            // example "+20".
                                            prefab.GetComponentInChildren<ChangeText>().NewText(string.Empty + healText);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            this.messageBox.AddEntry(Main.TSprite["life"] + "Restored " + power + " Hit Points!");
                                            // Besides the usual cast message, Heal logs a second
                                            // line with the restored amount and plays its own
                                            // sound.
                                            AudioController.Play("Heal");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Divine_Presence:
                                            power = (GameData.Instance.PriestRunes[k].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.PriestRunes[k].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.ActiveHeroStats.DivinePresence = (int)power;
                                            this.SetUpBuff(TELNODOR.Buffs.Divine_Presence, GameData.Instance.PriestRunes[k].Duration + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.PriestRunes[k].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        // Raise Dead opens the target cursor without setting
                                        // SpellPrecasted in its case. The shared tail sets the
                                        // flag for every matched class rune, so it still waits for
                                        // a target.
                                        case TELNODOR.SpellNames.Raise_Dead:
                                            power = (GameData.Instance.PriestRunes[k].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.PriestRunes[k].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            // Cursor mode 2 is used, and power is stored on the
                                            // clone with the Death element, as in the other priest
                                            // targeted spells.
                                            this.ShowSpellCursor(2, GameData.Instance.PriestRunes[k].Range);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Death;
                                            break;

                                        case TELNODOR.SpellNames.Cure_Weakness:
                                            power = (GameData.Instance.PriestRunes[k].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.PriestRunes[k].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            // Cure Weakness raises curse resistance and then
                                            // clears the cursed flag directly. Unlike Entropic
                                            // Balance, it does not stop the Cursed buff or
                                            // recompute stats here.
                                            Main.ActiveHero.statistics.CurseResistance.SetBuff(power);
                                            // Clearing the flag takes effect at once, independent
                                            // of the new buff's duration.
                                            Main.ActiveHero.isCursed = false;
                                            this.SetUpBuff(TELNODOR.Buffs.Cure_Weakness, GameData.Instance.PriestRunes[k].Duration + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.PriestRunes[k].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Bone_Armor:
                                            power = (GameData.Instance.PriestRunes[k].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.PriestRunes[k].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.ActiveHero.statistics.defense.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Bone_Armor, GameData.Instance.PriestRunes[k].Duration + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.PriestRunes[k].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Turn_Undead:
                                            power = (GameData.Instance.PriestRunes[k].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.PriestRunes[k].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            // Turn Undead adds a flat 30 on top of power for curse
                                            // chance. With power 12 the chance buff is 42, the
                                            // curse power buff is 12 and TurnUndead stores 12.
                                            Main.ActiveHero.statistics.curseChance.SetBuff(30f + power);
                                            Main.ActiveHero.statistics.cursePower.SetBuff(power);
                                            Main.ActiveHeroStats.TurnUndead = (int)power;
                                            this.SetUpBuff(TELNODOR.Buffs.Turn_Undead, GameData.Instance.PriestRunes[k].Duration + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.PriestRunes[k].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Bring_Death:
                                            this.ShowSpellCursor(2, GameData.Instance.PriestRunes[k].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.PriestRunes[k].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.PriestRunes[k].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            // Bring Death carries a Rune2-scaled duration on the
                                            // clone in addition to power, for the targeted effect
                                            // to use once a target is chosen.
                                            Main.myActiveRune.Duration = (int)(GameData.Instance.PriestRunes[k].Duration + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.PriestRunes[k].multDuration));
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Death;
                                            break;

                                        case TELNODOR.SpellNames.Create_Food:
                                            // Create Food uses no level term, and which items it
                                            // creates depends only on the Rune3 level through the
                                            // ladder below.
                                            power = GameData.Instance.PriestRunes[k].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.PriestRunes[k].multPower);
                                            Vector2 foodPosition = Main.ActiveHero.GetPosition();
                                            Map foodMap = (Map)UnityEngine.Object.FindObjectOfType(typeof(Map));
                                            // The ladder checks ascending thresholds, so the first
                                            // true test wins. Rune3 level 0 or below gives one
                                            // Berry, 1 gives two Berries, and 5 gives Bread plus
                                            // Berry.
                                            if ((int)Main.ActiveHeroStats.Rune3 <= 0)
                                            {
                                                // Items are placed on the hero's rounded cell of the
                                                // map found above, so several created items share
                                                // that one cell.
                                                Framework.CreateMapObject(MapObject.ObjectType.Item, "Berry", Mathf.RoundToInt(foodPosition.x), Mathf.RoundToInt(foodPosition.y), foodMap);
                                            }
                                            else if ((int)Main.ActiveHeroStats.Rune3 <= 1)
                                            {
                                                Framework.CreateMapObject(MapObject.ObjectType.Item, "Berry", Mathf.RoundToInt(foodPosition.x), Mathf.RoundToInt(foodPosition.y), foodMap);
                                                Framework.CreateMapObject(MapObject.ObjectType.Item, "Berry", Mathf.RoundToInt(foodPosition.x), Mathf.RoundToInt(foodPosition.y), foodMap);
                                            }
                                            else if ((int)Main.ActiveHeroStats.Rune3 <= 2)
                                            {
                                                Framework.CreateMapObject(MapObject.ObjectType.Item, "Mushroom", Mathf.RoundToInt(foodPosition.x), Mathf.RoundToInt(foodPosition.y), foodMap);
                                            }
                                            else if ((int)Main.ActiveHeroStats.Rune3 <= 3)
                                            {
                                                Framework.CreateMapObject(MapObject.ObjectType.Item, "Cheese", Mathf.RoundToInt(foodPosition.x), Mathf.RoundToInt(foodPosition.y), foodMap);
                                            }
                                            else if ((int)Main.ActiveHeroStats.Rune3 <= 4)
                                            {
                                                Framework.CreateMapObject(MapObject.ObjectType.Item, "Bread", Mathf.RoundToInt(foodPosition.x), Mathf.RoundToInt(foodPosition.y), foodMap);
                                            }
                                            else if ((int)Main.ActiveHeroStats.Rune3 <= 5)
                                            {
                                                Framework.CreateMapObject(MapObject.ObjectType.Item, "Bread", Mathf.RoundToInt(foodPosition.x), Mathf.RoundToInt(foodPosition.y), foodMap);
                                                Framework.CreateMapObject(MapObject.ObjectType.Item, "Berry", Mathf.RoundToInt(foodPosition.x), Mathf.RoundToInt(foodPosition.y), foodMap);
                                            }
                                            else if ((int)Main.ActiveHeroStats.Rune3 <= 6)
                                            {
                                                Framework.CreateMapObject(MapObject.ObjectType.Item, "Fish", Mathf.RoundToInt(foodPosition.x), Mathf.RoundToInt(foodPosition.y), foodMap);
                                            }
                                            else if ((int)Main.ActiveHeroStats.Rune3 <= 7)
                                            {
                                                Framework.CreateMapObject(MapObject.ObjectType.Item, "Chicken", Mathf.RoundToInt(foodPosition.x), Mathf.RoundToInt(foodPosition.y), foodMap);
                                            }
                                            else if ((int)Main.ActiveHeroStats.Rune3 <= 8)
                                            {
                                                Framework.CreateMapObject(MapObject.ObjectType.Item, "Bread", Mathf.RoundToInt(foodPosition.x), Mathf.RoundToInt(foodPosition.y), foodMap);
                                                Framework.CreateMapObject(MapObject.ObjectType.Item, "Cheese", Mathf.RoundToInt(foodPosition.x), Mathf.RoundToInt(foodPosition.y), foodMap);
                                            }
                                            else if ((int)Main.ActiveHeroStats.Rune3 <= 9)
                                            {
                                                Framework.CreateMapObject(MapObject.ObjectType.Item, "Steak", Mathf.RoundToInt(foodPosition.x), Mathf.RoundToInt(foodPosition.y), foodMap);
                                            }
                                            else if ((int)Main.ActiveHeroStats.Rune3 > 9)
                                            {
                                                Framework.CreateMapObject(MapObject.ObjectType.Item, "Steak", Mathf.RoundToInt(foodPosition.x), Mathf.RoundToInt(foodPosition.y), foodMap);
                                                Framework.CreateMapObject(MapObject.ObjectType.Item, "Cheese", Mathf.RoundToInt(foodPosition.x), Mathf.RoundToInt(foodPosition.y), foodMap);
                                            }
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Peace:
                                            power = (GameData.Instance.PriestRunes[k].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.PriestRunes[k].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            // Peace sets a flag on the hero stats and registers
                                            // the buff, and the cast message is followed by its
                                            // own sound.
                                            Main.ActiveHeroStats.Peace = true;
                                            this.SetUpBuff(TELNODOR.Buffs.Peace, GameData.Instance.PriestRunes[k].Duration + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.PriestRunes[k].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            AudioController.Play("Peace");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Reincarnate:
                                            this.ShowSpellCursor(2, GameData.Instance.PriestRunes[k].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.PriestRunes[k].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.PriestRunes[k].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Nature;
                                            break;

                                        case TELNODOR.SpellNames.Call_Lightning:
                                            this.ShowSpellCursor(2, GameData.Instance.PriestRunes[k].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.PriestRunes[k].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.PriestRunes[k].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Electricity;
                                            break;

                                        case TELNODOR.SpellNames.Cells_Vibration:
                                            power = (GameData.Instance.PriestRunes[k].Power + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.PriestRunes[k].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            // Cells Vibration both stores its integer power as
                                            // bonus regeneration and heals that amount at once.
                                            Main.ActiveHeroStats.BonusRegen = (int)power;
                                            // The immediate heal uses the float power, while
                                            // BonusRegen above holds the truncated int, so 20.5
                                            // heals 20.5 and stores 20.
                                            Main.ActiveHero.statistics.health.Modify(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Cells_Vibration, GameData.Instance.PriestRunes[k].Duration + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.PriestRunes[k].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Chaotic_Force:
                                            power = (GameData.Instance.PriestRunes[k].Power + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.PriestRunes[k].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.ActiveHero.statistics.Strength.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Chaotic_Force, GameData.Instance.PriestRunes[k].Duration + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.PriestRunes[k].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Entropic_Balance:
                                            power = (GameData.Instance.PriestRunes[k].Power + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.PriestRunes[k].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            // Entropic Balance raises four resistances by the same
                                            // power, then removes any current curse, poison or
                                            // bleeding.
                                            Main.ActiveHero.statistics.CurseResistance.SetBuff(power);
                                            Main.ActiveHero.statistics.PoisonResistance.SetBuff(power);
                                            Main.ActiveHero.statistics.FireResistance.SetBuff(power);
                                            Main.ActiveHero.statistics.MagicResistance.SetBuff(power);
                                            // Each status is cleared only if active, and its
                                            // matching buff is stopped too. The status flag and
                                            // the buff display therefore stay consistent.
                                            if (Main.ActiveHero.isCursed)
                                            {
                                                Main.ActiveHero.isCursed = false;
                                                this.StopBuff(TELNODOR.Buffs.Cursed);
                                            }
                                            if (Main.ActiveHero.isPoisoned)
                                            {
                                                Main.ActiveHero.isPoisoned = false;
                                                this.StopBuff(TELNODOR.Buffs.Poisoned);
                                            }
                                            if (Main.ActiveHero.isBleeding)
                                            {
                                                Main.ActiveHero.isBleeding = false;
                                                this.StopBuff(TELNODOR.Buffs.Bleeding);
                                            }
                                            // Stats, the hero's face and the UI are refreshed
                                            // after the cleanse so the removed statuses disappear
                                            // before the new buff is registered.
                                            this.CalcModifiedStats();
                                            this.ChangeFace();
                                            this.UpdateUI();
                                            this.SetUpBuff(TELNODOR.Buffs.Entropic_Balance, GameData.Instance.PriestRunes[k].Duration + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.PriestRunes[k].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Chaotic_Ball:
                                            // Chaotic Ball is the Rune4 priest targeted spell. It
                                            // uses cursor mode 2, stores power on the clone and
                                            // sets the Chaos element.
                                            this.ShowSpellCursor(2, GameData.Instance.PriestRunes[k].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.PriestRunes[k].Power + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.PriestRunes[k].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Chaos;
                                            break;
                                    }
                                }
                            }
                        }
                        break;

                    case TELNODOR.typeClass.Mage:
                        // The mage branch uses the same search. Most of its spells are targeted:
                        // they store power on the clone and set an element, without registering a
                        // buff.
                        for (int m = 0; m < GameData.Instance.MageRunes.Length; m++)
                        {
                            if (((GameData.Instance.MageRunes[m].isKnown == true) && (GameData.Instance.MageRunes[m].CastString == this.ActivatedRunes)))
                            {
                                spellFound = true;
                                manaCost = GameData.Instance.MageRunes[m].ManaCost;
                                if (GameData.Instance.MageRunes[m].ManaCost <= totalStatistics.mana.Current)
                                {
                                    enoughMana = true;
                                }
                                runeIndex = m;
                                this.RuneSpellImage.GetComponent<Image>().sprite = GameData.Instance.MageRunes[m].SpellSprite;
                                nameParts = GameData.Instance.MageRunes[m].Name.ToString().Split(new char[] { '_' });
                                for (int part = 0; part <= (nameParts.Length - 1); part++)
                                {
                                    spellName = spellName + nameParts[part] + " ";
                                }
                                this.RuneSpellName.text = spellName;
                                Main.myActiveRune = UnityEngine.Object.Instantiate<Rune>(GameData.Instance.MageRunes[m]);
                                if (spellFound & enoughMana)
                                {
                                    switch (Main.myActiveRune.Name)
                                    {
                                        case TELNODOR.SpellNames.Flame:
                                            // Flame opens the cursor in mode 1, while the other
                                            // Rune1 mage spells use mode 2. All of them share the
                                            // half-level formula and the Fire element.
                                            this.ShowSpellCursor(1, GameData.Instance.MageRunes[m].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.MageRunes[m].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.MageRunes[m].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Fire;
                                            break;

                                        case TELNODOR.SpellNames.Fire_Ball:
                                            this.ShowSpellCursor(2, GameData.Instance.MageRunes[m].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.MageRunes[m].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.MageRunes[m].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Fire;
                                            break;

                                        case TELNODOR.SpellNames.Fire_Pillar:
                                            this.ShowSpellCursor(2, GameData.Instance.MageRunes[m].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.MageRunes[m].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.MageRunes[m].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Fire;
                                            break;

                                        case TELNODOR.SpellNames.Meteor_Sworm:
                                            this.ShowSpellCursor(2, GameData.Instance.MageRunes[m].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.MageRunes[m].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.MageRunes[m].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Fire;
                                            break;

                                        case TELNODOR.SpellNames.Protection_Bubble:
                                            power = (GameData.Instance.MageRunes[m].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.MageRunes[m].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            // Protection Bubble raises a boolean on the hero stats
                                            // and registers the buff. Its power is the buff value
                                            // only.
                                            Main.ActiveHeroStats.ProtectionBubble = true;
                                            this.SetUpBuff(TELNODOR.Buffs.Protection_Bubble, GameData.Instance.MageRunes[m].Duration + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.MageRunes[m].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Water_Geyser:
                                            this.ShowSpellCursor(1, GameData.Instance.MageRunes[m].Range);
                                            Main.SpellPrecasted = true;
                                            // Water Geyser is the mage's weapon-style precast: it
                                            // adds attack.Max truncated to int and the full level.
                                            // It sets no element, so the previous AttackElement
                                            // remains.
                                            power = ((GameData.Instance.MageRunes[m].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.MageRunes[m].multPower)) + ((int)Main.ActiveHero.statistics.attack.Max)) + Main.ActiveHero.experienceSystem.level;
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target.<color=white>");
                                            break;

                                        case TELNODOR.SpellNames.Tsunami:
                                            this.ShowSpellCursor(2, GameData.Instance.MageRunes[m].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.MageRunes[m].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.MageRunes[m].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Water;
                                            break;

                                        case TELNODOR.SpellNames.Ice_Storm:
                                            this.ShowSpellCursor(2, GameData.Instance.MageRunes[m].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.MageRunes[m].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.MageRunes[m].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Water;
                                            break;

                                        case TELNODOR.SpellNames.Air_Walk:
                                            power = (GameData.Instance.MageRunes[m].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.MageRunes[m].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.ActiveHero.statistics.movementSpeed.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Air_Walk, GameData.Instance.MageRunes[m].Duration + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.MageRunes[m].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Rafale:
                                            this.ShowSpellCursor(2, GameData.Instance.MageRunes[m].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.MageRunes[m].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.MageRunes[m].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Wind;
                                            break;

                                        case TELNODOR.SpellNames.Mirror_Image:
                                            // Mirror Image divides the level by 3 instead of 2.
                                            // With Power 2, Rune3 level 3, multPower 1 and level
                                            // 9, power is 2 + 3 + 3 = 8, stored as MirrorImage 8.
                                            power = (GameData.Instance.MageRunes[m].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.MageRunes[m].multPower)) + (Main.ActiveHero.experienceSystem.level / 3);
                                            Main.ActiveHeroStats.MirrorImage = (int)power;
                                            this.SetUpBuff(TELNODOR.Buffs.Mirror_Image, GameData.Instance.MageRunes[m].Duration + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.MageRunes[m].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Tornado:
                                            this.ShowSpellCursor(2, GameData.Instance.MageRunes[m].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.MageRunes[m].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.MageRunes[m].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Wind;
                                            break;

                                        case TELNODOR.SpellNames.Hurl_Rock:
                                            this.ShowSpellCursor(2, GameData.Instance.MageRunes[m].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.MageRunes[m].Power + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.MageRunes[m].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Earth;
                                            break;

                                        case TELNODOR.SpellNames.Destroy_Wall:
                                            this.ShowSpellCursor(1, GameData.Instance.MageRunes[m].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.MageRunes[m].Power + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.MageRunes[m].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Earth;
                                            break;

                                        case TELNODOR.SpellNames.Earth_Grab:
                                            this.ShowSpellCursor(2, GameData.Instance.MageRunes[m].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.MageRunes[m].Power + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.MageRunes[m].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            // Earth Grab stores a Rune4-scaled duration on the
                                            // clone next to its power, truncated to int.
                                            Main.myActiveRune.Duration = (int)(GameData.Instance.MageRunes[m].Duration + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.MageRunes[m].multDuration));
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Earth;
                                            break;

                                        case TELNODOR.SpellNames.Earth_Fists:
                                            this.ShowSpellCursor(2, GameData.Instance.MageRunes[m].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.MageRunes[m].Power + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.MageRunes[m].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Earth;
                                            break;
                                    }
                                }
                            }
                        }
                        break;

                    case TELNODOR.typeClass.Thief:
                        // The thief branch follows the same search. Some of its spells place
                        // objects or change the hero sprite rather than only buffing.
                        for (int n = 0; n < GameData.Instance.ThiefRunes.Length; n++)
                        {
                            if (((GameData.Instance.ThiefRunes[n].isKnown == true) && (GameData.Instance.ThiefRunes[n].CastString == this.ActivatedRunes)))
                            {
                                spellFound = true;
                                manaCost = GameData.Instance.ThiefRunes[n].ManaCost;
                                if (GameData.Instance.ThiefRunes[n].ManaCost <= totalStatistics.mana.Current)
                                {
                                    enoughMana = true;
                                }
                                runeIndex = n;
                                this.RuneSpellImage.GetComponent<Image>().sprite = GameData.Instance.ThiefRunes[n].SpellSprite;
                                nameParts = GameData.Instance.ThiefRunes[n].Name.ToString().Split(new char[] { '_' });
                                for (int part = 0; part <= (nameParts.Length - 1); part++)
                                {
                                    spellName = spellName + nameParts[part] + " ";
                                }
                                this.RuneSpellName.text = spellName;
                                Main.myActiveRune = UnityEngine.Object.Instantiate<Rune>(GameData.Instance.ThiefRunes[n]);
                                if (spellFound & enoughMana)
                                {
                                    switch (Main.myActiveRune.Name)
                                    {
                                        case TELNODOR.SpellNames.Ghost_Kunai:
                                            this.ShowSpellCursor(2, GameData.Instance.ThiefRunes[n].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.ThiefRunes[n].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.ThiefRunes[n].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Void;
                                            break;

                                        case TELNODOR.SpellNames.Air_Slices:
                                            this.ShowSpellCursor(1, GameData.Instance.ThiefRunes[n].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.ThiefRunes[n].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.ThiefRunes[n].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Wind;
                                            break;

                                        case TELNODOR.SpellNames.Air_Impact:
                                            this.ShowSpellCursor(2, GameData.Instance.ThiefRunes[n].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.ThiefRunes[n].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.ThiefRunes[n].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Wind;
                                            break;

                                        case TELNODOR.SpellNames.Ghost_Attack:
                                            this.ShowSpellCursor(1, GameData.Instance.ThiefRunes[n].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.ThiefRunes[n].Power + (((int)Main.ActiveHeroStats.Rune1) * GameData.Instance.ThiefRunes[n].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Void;
                                            break;

                                        case TELNODOR.SpellNames.Poison_Weapon:
                                            power = (GameData.Instance.ThiefRunes[n].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.ThiefRunes[n].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            // Poison Weapon adds a flat 50 to power for poison
                                            // chance. With power 15 the chance buff is 65 and the
                                            // damage buff is 15.
                                            Main.ActiveHero.statistics.poisonChance.SetBuff(50f + power);
                                            Main.ActiveHero.statistics.poisonDamage.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Poison_Weapon, GameData.Instance.ThiefRunes[n].Duration + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.ThiefRunes[n].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Poison_Bolt:
                                            this.ShowSpellCursor(2, GameData.Instance.ThiefRunes[n].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.ThiefRunes[n].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.ThiefRunes[n].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Poison;
                                            break;

                                        case TELNODOR.SpellNames.Poison_Burst:
                                            this.ShowSpellCursor(2, GameData.Instance.ThiefRunes[n].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.ThiefRunes[n].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.ThiefRunes[n].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            Main.myActiveRune.Duration = (int)(GameData.Instance.ThiefRunes[n].Duration + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.ThiefRunes[n].multDuration));
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Poison;
                                            break;

                                        case TELNODOR.SpellNames.Poison_Trap:
                                            this.ShowSpellCursor(2, GameData.Instance.ThiefRunes[n].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.ThiefRunes[n].Power + (((int)Main.ActiveHeroStats.Rune2) * GameData.Instance.ThiefRunes[n].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Poison;
                                            break;

                                        case TELNODOR.SpellNames.Moon_Shadow:
                                            power = (GameData.Instance.ThiefRunes[n].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.ThiefRunes[n].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.ActiveHero.statistics.criticalChance.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Moon_Shadow, GameData.Instance.ThiefRunes[n].Duration + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.ThiefRunes[n].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Hide_In_Shadow:
                                            power = (GameData.Instance.ThiefRunes[n].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.ThiefRunes[n].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            // Hide In Shadow raises the same Peace flag the
                                            // priest's Peace spell uses, alongside its own buff.
                                            Main.ActiveHeroStats.Peace = true;
                                            // Only the first sprite renderer of the hero's map
                                            // object is set to half transparency as the visible
                                            // sign of the effect.
                                            Main.ActiveHero.GetComponent<MapObject>().spriteRendererRef[0].color = new Color(1f, 1f, 1f, 0.5f);
                                            this.SetUpBuff(TELNODOR.Buffs.Hide_In_Shadow, GameData.Instance.ThiefRunes[n].Duration + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.ThiefRunes[n].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            AudioController.Play("HideShadow");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Shadow_Weapon:
                                            power = (GameData.Instance.ThiefRunes[n].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.ThiefRunes[n].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.ActiveHero.statistics.magicChance.SetBuff(50f + power);
                                            Main.ActiveHero.statistics.magicDamage.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Shadow_Weapon, GameData.Instance.ThiefRunes[n].Duration + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.ThiefRunes[n].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Void;
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Shadow_Bolt:
                                            this.ShowSpellCursor(2, GameData.Instance.ThiefRunes[n].Range);
                                            Main.SpellPrecasted = true;
                                            power = (GameData.Instance.ThiefRunes[n].Power + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.ThiefRunes[n].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            Main.myActiveRune.Duration = (int)(GameData.Instance.ThiefRunes[n].Duration + (((int)Main.ActiveHeroStats.Rune3) * GameData.Instance.ThiefRunes[n].multDuration));
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>" + spellName + " precasted, chose a target. <color=white>" + Main.TSprite["target"]);
                                            Main.ActiveHero.AttackElement = TELNODOR.attackElement.Void;
                                            break;

                                        case TELNODOR.SpellNames.Trap:
                                            power = (GameData.Instance.ThiefRunes[n].Power + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.ThiefRunes[n].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.myActiveRune.Power = (int)power;
                                            // Trap stores power on the clone and then places its
                                            // object at the hero's rounded position on the located
                                            // map.
                                            Vector2 trapPosition = Main.ActiveHero.GetPosition();
                                            Map trapMap = (Map)UnityEngine.Object.FindObjectOfType(typeof(Map));
                                            // An "Actor_ThiefTrap" actor is created rather than an
                                            // item, so the trap occupies the map as an actor.
                                            Actor trap = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Actor_ThiefTrap", Mathf.RoundToInt(trapPosition.x), Mathf.RoundToInt(trapPosition.y), trapMap);
                                            // The trap's attack is set to a range from power minus
                                            // 2 to power plus 2. Power 12 gives 10 to 14.
                                            trap.statistics.attack.Set((float)(power - 2f), (float)(power + 2f));
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Larceny:
                                            power = (GameData.Instance.ThiefRunes[n].Power + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.ThiefRunes[n].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            // Larceny stores its integer power on the hero stats
                                            // and registers the buff with a Rune4-scaled duration.
                                            Main.ActiveHeroStats.Larceny = (int)power;
                                            this.SetUpBuff(TELNODOR.Buffs.Larceny, GameData.Instance.ThiefRunes[n].Duration + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.ThiefRunes[n].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            AudioController.Play("HitWind");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Blockade:
                                            power = (GameData.Instance.ThiefRunes[n].Power + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.ThiefRunes[n].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            Main.ActiveHero.statistics.defenseSkill.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Blockade, GameData.Instance.ThiefRunes[n].Duration + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.ThiefRunes[n].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            AudioController.Play("HitWind");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;

                                        case TELNODOR.SpellNames.Haste:
                                            power = (GameData.Instance.ThiefRunes[n].Power + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.ThiefRunes[n].multPower)) + (Main.ActiveHero.experienceSystem.level / 2);
                                            // Haste stores its integer power and also applies it
                                            // as a movement-speed buff before registering the
                                            // timed buff.
                                            Main.ActiveHeroStats.Haste = (int)power;
                                            Main.ActiveHero.statistics.movementSpeed.SetBuff(power);
                                            this.SetUpBuff(TELNODOR.Buffs.Haste, GameData.Instance.ThiefRunes[n].Duration + (((int)Main.ActiveHeroStats.Rune4) * GameData.Instance.ThiefRunes[n].multDuration), power);
                                            this.messageBox.AddEntry(Main.TSprite["magic"] + "<color=yellow> Spell " + spellName + " Casted.<color=white>");
                                            AudioController.Play("HitWind");
                                            base.Invoke("ResetMagicCompass", 2f);
                                            break;
                                    }
                                }
                            }
                        }
                        break;
                }
                // The detection sequence is checked after the class switch, for any class, and
                // uses the same dash-terminated format as rune cast strings.
                if (this.ActivatedRunes == "1-4-5-6-7-8-")
                {
                    spellFound = true;
                    // Detection has a fixed cost of 10 and does not depend on any rune table
                    // entry.
                    manaCost = 10;
                    // Checked against the same pre-cast mana snapshot. Once enoughMana is true it
                    // stays true, so the shared tail treats this as a successful cast.
                    if (manaCost <= totalStatistics.mana.Current)
                    {
                        enoughMana = true;
                    }
                    // Nothing below runs without enough mana. The spell still counts as found, so
                    // the tail reports "Not Enough Mana".
                    if (enoughMana)
                    {
                        // Detection shows its own sprite and a fixed label instead of a rune's
                        // icon and split name. power is cleared because no formula applies.
                        this.RuneSpellImage.GetComponent<Image>().sprite = this.SecretSprite;
                        power = 0f;
                        this.RuneSpellName.text = "Detect Monsters";
                        // Every cell of the map is visited, so the cost grows with the map's width
                        // times its height.
                        for (int x = 0; x < Framework.map.width; x++)
                        {
                            for (int y = 0; y < Framework.map.height; y++)
                            {
                                // Cells without an actor are skipped. For occupied cells the actor
                                // is fetched again to reach its MapObject.
                                if (Framework.map.GetActorAt(x, y) != null)
                                {
                                    // Each actor found is given a white color, which makes every
                                    // monster on the map visible on the map view.
                                    Framework.map.GetActorAt(x, y).gameObject.GetComponent<MapObject>().SetColor(Color.white);
                                }
                            }
                        }
                    }
                    // The delayed compass reset is scheduled whether or not mana sufficed. On
                    // failure the tail also resets the compass immediately.
                    base.Invoke("ResetMagicCompass", 2f);
                }
                // Shared success tail, reached by any affordable class rune or by the detection
                // sequence. It handles animation, UI, mana and experience for all of them.
                if (spellFound & enoughMana)
                {
                    // The cast animation is switched only if it is not already playing, and
                    // TestAnimState is called right after the change.
                    if (Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.CastRune1)
                    {
                        Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.CastRune1;
                        Main.ActiveHero.GetMapObject().TestAnimState();
                    }
                    // Each successful cast adds one to achievement counter 10. Counter 12's unlock
                    // is set once the count passes 50, so the 51st cast unlocks it.
                    Main.achievNumi[10]++;
                    if (Main.achievNumi[10] > 50)
                    {
                        Main.achievUnlock[12] = true;
                    }
                    // The compass UI switches to its cast-ready look: a flame object is enabled
                    // and both compass images take different sprites from the shared sprite list.
                    this.RunesFlames[8].SetActive(true);
                    this.compasImage[0].sprite = GameData.Instance.compasSprite[1];
                    this.compasImage[1].sprite = GameData.Instance.compasSprite[3];
                    // Both default right-mouse-button hints are hidden before one class-spell hint
                    // is shown. Detection shows none of them.
                    this.InfoRMB[0].SetActive(false);
                    this.InfoRMB[1].SetActive(false);
                    // Melee-range runes show one hint and every other range shows the other. This
                    // only applies when a class rune matched, since the detection sequence has no
                    // rune to inspect.
                    if ((runeIndex >= 0) && (Main.myActiveRune.myRange == TELNODOR.RuneRange.melee))
                    {
                        this.InfoRMB[3].SetActive(true);
                    }
                    else if (runeIndex >= 0)
                    {
                        this.InfoRMB[2].SetActive(true);
                    }
                    // The precast flag is set for every successful class rune cast, including the
                    // immediate buffs that have already taken effect.
                    Main.SpellPrecasted = (runeIndex >= 0);
                    // SpellDown is raised for every successful cast, including detection, while
                    // the precast flag above follows runeIndex.
                    Main.SpellDown = true;
                    // Mana is subtracted only here, after the spell's effect has run. Targeted
                    // spells are therefore paid for when they are precast, not when the target is
                    // chosen.
                    Main.ActiveHero.statistics.mana.Modify((float)-manaCost);
                    // Stats are recalculated and the UI is refreshed after the mana change and the
                    // buffs, so the displayed values include both.
                    this.CalcModifiedStats();
                    this.UpdateUI();
                    // The spell icon set during the search is made visible now that the cast
                    // succeeded.
                    this.RuneSpellImage.SetActive(true);
                    // Rune experience is awarded only for class runes. The detection sequence
                    // leaves runeIndex at -1 and grants none.
                    if (runeIndex >= 0)
                    switch (Main.myActiveRune.Type)
                    {
                        // Each cast adds 1 experience to the rune skill that owns the spell, and 2
                        // when the hero's affinity is Runes.
                        case TELNODOR.Skills.Rune1:
                            Main.ActiveHeroStats.Rune1XP++;
                            // The affinity bonus is a second increment. With the Runes affinity,
                            // Rune1XP rises from 7 to 9 on one cast.
                            if (Main.ActiveHeroStats.HeroAffinity == TELNODOR.Affinity.Runes)
                            {
                                Main.ActiveHeroStats.Rune1XP++;
                            }
                            break;

                        case TELNODOR.Skills.Rune2:
                            Main.ActiveHeroStats.Rune2XP++;
                            if (Main.ActiveHeroStats.HeroAffinity == TELNODOR.Affinity.Runes)
                            {
                                Main.ActiveHeroStats.Rune2XP++;
                            }
                            break;

                        case TELNODOR.Skills.Rune3:
                            Main.ActiveHeroStats.Rune3XP++;
                            if (Main.ActiveHeroStats.HeroAffinity == TELNODOR.Affinity.Runes)
                            {
                                Main.ActiveHeroStats.Rune3XP++;
                            }
                            break;

                        // For Rune4 the affinity bonus is added before the base increment; both
                        // orders give the same total of 1 or 2.
                        case TELNODOR.Skills.Rune4:
                            if (Main.ActiveHeroStats.HeroAffinity == TELNODOR.Affinity.Runes)
                            {
                                Main.ActiveHeroStats.Rune4XP += 1f;
                            }
                            Main.ActiveHeroStats.Rune4XP += 1f;
                            break;
                    }
                    // The ready sound plays last, after every state change of the successful cast.
                    AudioController.Play("PreCastReady");
                }
                else if (!spellFound)
                {
                    // No learned class rune and no detection sequence matched, so the compass is
                    // reset at once instead of after a delay.
                    this.ResetMagicCompass();
                    // Clearing the entered sequence makes the next attempt start from an empty
                    // rune string.
                    this.ActivatedRunes = string.Empty;
                    // The failure message uses the "effect" icon to tell an unknown sequence apart
                    // from the mana failure below.
                    this.messageBox.AddEntry(Main.TSprite["effect"] + " <color=yellow>Unknown Spell..<color=white>");
                    AudioController.Play("PreCastFail");
                }
                else
                {
                    // The spell matched but could not be paid for. No effect ran, no mana was
                    // taken, and the compass and entered sequence are cleared just as for an
                    // unknown spell.
                    this.ResetMagicCompass();
                    this.ActivatedRunes = string.Empty;
                    // The icon and name set during the search stay as they are, but the cast is
                    // reported as failed for lack of mana.
                    this.messageBox.AddEntry(Main.TSprite["mana"] + "<color=yellow> Not Enough Mana!<color=white>");
                    AudioController.Play("NotEnoughMana");
                }
            }
            else
            {
                // Reached when the game state is neither Crawler nor Inventory. Only a rejection
                // sound plays, and no shared state changes.
                AudioController.Play("NotGood");
            }
        }
    }
}
