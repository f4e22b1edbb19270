/*
 * Holds one hero's character and run state as public Unity fields and converts it to and from a
 * single line of pipe-separated text. Init writes starting values into many of the fields, but not
 * all of them. Serialize appends 90 values in a fixed order, and each value is followed by '|'.
 * Deserialize splits such a line and reads every value back by its position. The two methods share
 * that position list, so adding, removing or reordering a field means changing both at the same
 * index. A line that stops after the Haste value still loads, and it leaves the twelve skill
 * modifier fields untouched.
 */
using System.Globalization;
using UnityEngine;

namespace Elvavel {
    /// <summary>
    ///  Data to handle post game stats & character profile
    /// </summary>
    public class HeroStats : MonoBehaviour {

        //Hooks to account
        [SerializeField]
        public TELNODOR.typeClass HeroClass;
        /// <summary>
        /// Init sets Female; the value is stored as its integer at index 1.
        /// </summary>
        [SerializeField]
        public TELNODOR.typeGender HeroGender;
        [SerializeField]
        public TELNODOR.MonsterDiff MonsterDiff;
        [SerializeField]
        public TELNODOR.typeDeath DeathType;
        [SerializeField]
        public TELNODOR.Divinity HeroDivinity;
        [SerializeField]
        public TELNODOR.Runes HeroFirstRune;
        [SerializeField]
        public TELNODOR.ExtraItem HeroExtraItem;
        [SerializeField]
        public TELNODOR.Affinity HeroAffinity;
        [SerializeField]
        public TELNODOR.AffinityTitle HeroTitle;
        /// <summary>
        /// Init does not set this field; it round-trips as an integer at index 64.
        /// </summary>
        [SerializeField]
        public int RuneAffinity;
        /// <summary>
        /// Booleans like this one are stored as the text True or False; this one sits at index 65.
        /// </summary>
        [SerializeField]
        public bool InfiniteArrow;
        [SerializeField]
        public bool DarkRepulsor;
        [SerializeField]
        public int SkillStrReduce;
        [SerializeField]
        public int SkillDexReduce;
        [SerializeField]
        public int SkillIntReduce;
        [SerializeField]
        public int SkillWisReduce;
        [SerializeField]
        public int SkillPoisonResist;
        [SerializeField]
        public int SkillMagicResist;
        [SerializeField]
        public int SkillFireResist;
        [SerializeField]
        public int SkillSickResist;
        [SerializeField]
        public int SkillAccImprove;
        [SerializeField]
        public int SkillDefImprove;
        [SerializeField]
        public int SkillCritImprove;
        [SerializeField]
        public int SkillEsqImprove;
        [SerializeField]
        public bool UseHunger;
        /// <summary>
        /// Init resets this to false; it is saved and restored at index 9.
        /// </summary>
        [SerializeField]
        public bool isOverloaded;
        /// <summary>
        /// Init sets this to 100; it is stored at index 10.
        /// </summary>
        [SerializeField]
        public int HighScoreMod;
        /// <summary>
        /// Free text written as-is at index 11; a '|' inside it would split into an extra piece and
        /// shift every later index when the line is read back.
        /// </summary>
        [SerializeField]
        public string Title;
        [SerializeField]
        public TELNODOR.Wielded ActualWeaponType;
        [SerializeField]
        public bool SpellWaiting;
        /// <summary>
        /// Written at index 13 but never read back, because Deserialize always sets it to 0.
        /// </summary>
        [SerializeField]
        public float TotalWeight;
        /// <summary>
        /// Init sets this to 100; it is saved with the invariant culture at index 14.
        /// </summary>
        [SerializeField]
        public float MaxWeight;
        /// <summary>
        /// Starts at 400 both from this initializer and from Init, and is saved with the invariant
        /// culture at index 15.
        /// </summary>
        [SerializeField]
        public float BaseExamineDuration = 400f;

        //SharedSerializersGHQ
        [SerializeField]
        public string Name;
        /// <summary>
        /// Saved with the invariant culture at index 60 and reset to 0 by Init.
        /// </summary>
        [SerializeField]
        public float Score;
        [SerializeField]
        public int NumKill;
        [SerializeField]
        public int NumTurn;
        /// <summary>
        /// Init does not reset EvilEye or MirrorImage, so they keep whatever the component held;
        /// they are stored at indices 16 and 17.
        /// </summary>
        [SerializeField]
        public int EvilEye;
        [SerializeField]
        public int MirrorImage;
        //HeroCaptainFreePlay
        [SerializeField]
        public int BonusRegen;
        [SerializeField]
        public int BonusRegenMana;
        [SerializeField]
        public bool ProtectionBubble;
        [SerializeField] 
        public bool Peace;
        /// <summary>
        /// Larceny is saved at index 72 and reset to 0 by Init.
        /// </summary>
        [SerializeField]
        public int Larceny;
        [SerializeField]
        public bool ElvenSpeed;
        [SerializeField]
        public int Haste;
        /// <summary>
        /// Init, Serialize and Deserialize never touch this field, so it is not carried in the text
        /// line.
        /// </summary>
        [SerializeField]
        public int OutOfFight;
        /// <summary>
        /// The fields from here on have no attribute, yet Unity still serializes them in the
        /// Inspector because they are public.
        /// </summary>
        public float manaRegen;
        public float lifeRegen;
        /// <summary>
        /// These turn counters are integers saved at indices 21 and 22, right after the two regen
        /// floats at 19 and 20.
        /// </summary>
        public int manaRegenTurn;
        public int lifeRegenTurn;
        /// <summary>
        /// Five float modifiers in STR, DEX, CON, INT, WIS order, saved with the invariant culture
        /// at indices 23 to 27; Init zeroes them.
        /// </summary>
        public float ModifSTR;
        public float ModifDEX;
        public float ModifCON;
        public float ModifINT;
        public float ModifWIS;
        /// <summary>
        /// Init sets each base attribute to 10; they are stored at indices 28 to 32 in the declared
        /// order.
        /// </summary>
        public int BaseStrength;
        public int BaseDexterity;
        public int BaseConstitution;
        public int BaseIntelligence;
        public int BaseWisdom;
        /// <summary>
        /// The divinity bonuses are declared WIS before INT, and Serialize and Deserialize keep
        /// that order too, so WIS is at index 36 and INT at index 37.
        /// </summary>
        public int DivinitySTR;
        public int DivinityDEX;
        public int DivinityCON;
        public int DivinityWIS;
        public int DivinityINT;
        //HeroCaptainSkillsXP
        [SerializeField]
        public float Melee1HXP;
        [SerializeField]
        public float Melee2HXP;
        [SerializeField]
        public float RangedXP;
        [SerializeField]
        public float ThrownXP;
        [SerializeField]
        public float Rune1XP;
        [SerializeField]
        public float Rune2XP;
        [SerializeField]
        public float Rune3XP;
        [SerializeField]
        public float Rune4XP;
        [SerializeField]
        public float AppraiseXP;
        //HeroCaptainSkills
        [SerializeField] 
        public TELNODOR.SkillLevel Melee1H;
        [SerializeField]
        public TELNODOR.SkillLevel Melee2H;
        [SerializeField]
        public TELNODOR.SkillLevel Ranged;
        [SerializeField]
        public TELNODOR.SkillLevel Thrown;
        [SerializeField]
        public TELNODOR.SkillLevel Rune1;
        [SerializeField]
        public TELNODOR.SkillLevel Rune2;
        [SerializeField]
        public TELNODOR.SkillLevel Rune3;
        [SerializeField]
        public TELNODOR.SkillLevel Rune4;
        [SerializeField]
        public TELNODOR.SkillLevel Appraise;
        [SerializeField]
        public TELNODOR.Runes MyRune1;
        [SerializeField]
        public TELNODOR.Runes MyRune2;
        [SerializeField]
        public TELNODOR.Runes MyRune3;
        [SerializeField]
        public TELNODOR.Runes MyRune4;
        [SerializeField]
        public int IceArrows;
        [SerializeField]
        public int DivinePresence;
        [SerializeField]
        public int TurnUndead;
    
        /// <summary>
        /// Resets a subset of fields to starting values. The XP floats, HeroDivinity,
        /// HeroFirstRune, HeroExtraItem, HeroAffinity, HeroTitle, Title, EvilEye, MirrorImage, the
        /// skill modifiers, BonusRegen, BonusRegenMana, ProtectionBubble and DarkRepulsor keep
        /// their current values.
        /// </summary>
        public void Init() {
            isOverloaded = false;

            Melee1H = TELNODOR.SkillLevel.Neophyte;
            Melee2H = TELNODOR.SkillLevel.Neophyte;
            Ranged = TELNODOR.SkillLevel.Neophyte;
            Thrown = TELNODOR.SkillLevel.Neophyte;
            Rune1 = TELNODOR.SkillLevel.Neophyte;
            Rune2 = TELNODOR.SkillLevel.Neophyte;
            Rune3 = TELNODOR.SkillLevel.Neophyte;
            Rune4 = TELNODOR.SkillLevel.Neophyte;
            Appraise = TELNODOR.SkillLevel.Neophyte;

            HeroGender = TELNODOR.typeGender.Female;
            HeroClass = TELNODOR.typeClass.Priest;
            Name = "Anonymous";
            MonsterDiff = TELNODOR.MonsterDiff.Standard;
            DeathType = TELNODOR.typeDeath.Permanent;
            UseHunger = true;
            SpellWaiting = false;

            ActualWeaponType = TELNODOR.Wielded.Ranged;

            manaRegen = 0f;
            lifeRegen = 0f;
            manaRegenTurn = 0;
            lifeRegenTurn = 0;

            ModifSTR = 0f;
            ModifDEX = 0f;
            ModifCON = 0f;
            ModifINT = 0f;
            ModifWIS = 0f;

            BaseStrength = 10;
            BaseDexterity = 10;
            BaseConstitution = 10;
            BaseIntelligence = 10;
            BaseWisdom = 10;
            DivinitySTR = 0;
            DivinityDEX = 0;
            DivinityCON = 0;
            DivinityWIS = 0;
            DivinityINT = 0;

            HighScoreMod = 100;

            TotalWeight = 0f;
            MaxWeight = 100f;
            BaseExamineDuration = 400f;

            MyRune1 = TELNODOR.Runes.Justice;
            MyRune2 = TELNODOR.Runes.Fury;
            MyRune3 = TELNODOR.Runes.Dark;
            MyRune4 = TELNODOR.Runes.Draconic;

            Score = 0f;
            NumKill = 0;
            NumTurn = 0;
            InfiniteArrow = false;
            Peace = false;
            Larceny = 0;
            ElvenSpeed = false;
            IceArrows = 0;
            DivinePresence = 0;
            TurnUndead = 0;
            Haste = 0;
        }//EoF
    
        /// <summary>
        /// Builds the line by concatenation, and every value, including the last, is followed by
        /// '|'. As a result Split in Deserialize yields 91 pieces for 90 values, and the final
        /// piece is empty.
        /// </summary>
        public string Serialize() {
            string fSerial = string.Empty;

            // Indices 0 to 7 hold the enums as their integer values, and Deserialize casts them
            // back in the same order.
            fSerial += (int)HeroClass + "|";
            fSerial += (int)HeroGender + "|";
            fSerial += (int)MonsterDiff + "|";
            fSerial += (int)DeathType + "|";
            fSerial += (int)HeroDivinity + "|";
            fSerial += (int)HeroFirstRune + "|";
            fSerial += (int)HeroExtraItem + "|";
            fSerial += (int)HeroAffinity + "|";
            // Concatenating a bool gives the text True or False, which Deserialize compares
            // against the exact text True.
            fSerial += UseHunger + "|";
            fSerial += isOverloaded + "|";
            fSerial += HighScoreMod + "|";
            // Title is written raw at index 11.
            fSerial += Title + "|";
            fSerial += (int)ActualWeaponType + "|";
            // Index 13 is written here, but Deserialize skips it when reading the line back.
            fSerial += TotalWeight + "|";
            fSerial += MaxWeight.ToString(CultureInfo.InvariantCulture) + "|";
            fSerial += BaseExamineDuration.ToString(CultureInfo.InvariantCulture) + "|";
            fSerial += EvilEye + "|";
            fSerial += MirrorImage + "|";
            // Name is written raw at index 18, so it must not contain '|'.
            fSerial += Name + "|";
            // Floats that Deserialize reads back are written with the invariant culture, which is
            // the culture Deserialize parses them with.
            fSerial += manaRegen.ToString(CultureInfo.InvariantCulture) + "|";
            fSerial += lifeRegen.ToString(CultureInfo.InvariantCulture) + "|";
            fSerial += manaRegenTurn + "|";
            fSerial += lifeRegenTurn + "|";
            fSerial += ModifSTR.ToString(CultureInfo.InvariantCulture) + "|";
            fSerial += ModifDEX.ToString(CultureInfo.InvariantCulture) + "|";
            fSerial += ModifCON.ToString(CultureInfo.InvariantCulture) + "|";
            fSerial += ModifINT.ToString(CultureInfo.InvariantCulture) + "|";
            fSerial += ModifWIS.ToString(CultureInfo.InvariantCulture) + "|";
            fSerial += BaseStrength + "|";
            fSerial += BaseDexterity + "|";
            fSerial += BaseConstitution + "|";
            fSerial += BaseIntelligence + "|";
            fSerial += BaseWisdom + "|";
            fSerial += DivinitySTR + "|";
            fSerial += DivinityDEX + "|";
            fSerial += DivinityCON + "|";
            fSerial += DivinityWIS + "|";
            fSerial += DivinityINT + "|";
            // The XP block starts at index 38.
            fSerial += Melee1HXP.ToString(CultureInfo.InvariantCulture) + "|";
            fSerial += Melee2HXP.ToString(CultureInfo.InvariantCulture) + "|";
            fSerial += RangedXP.ToString(CultureInfo.InvariantCulture) + "|";
            fSerial += ThrownXP.ToString(CultureInfo.InvariantCulture) + "|";
            fSerial += Rune1XP.ToString(CultureInfo.InvariantCulture) + "|";
            fSerial += Rune2XP.ToString(CultureInfo.InvariantCulture) + "|";
            fSerial += Rune3XP.ToString(CultureInfo.InvariantCulture) + "|";
            fSerial += Rune4XP.ToString(CultureInfo.InvariantCulture) + "|";
            fSerial += AppraiseXP.ToString(CultureInfo.InvariantCulture) + "|";
            // The skill levels start at index 47 and the rune slots at index 56.
            fSerial += (int)Melee1H + "|";
            fSerial += (int)Melee2H + "|";
            fSerial += (int)Ranged + "|";
            fSerial += (int)Thrown + "|";
            fSerial += (int)Rune1 + "|";
            fSerial += (int)Rune2 + "|";
            fSerial += (int)Rune3 + "|";
            fSerial += (int)Rune4 + "|";
            fSerial += (int)Appraise + "|";
            fSerial += (int)MyRune1 + "|";
            fSerial += (int)MyRune2 + "|";
            fSerial += (int)MyRune3 + "|";
            fSerial += (int)MyRune4 + "|";
            // Score is at index 60, followed by NumKill, SpellWaiting, NumTurn, RuneAffinity and
            // InfiniteArrow at indices 61 to 65.
            fSerial += Score.ToString(CultureInfo.InvariantCulture) + "|";
            fSerial += NumKill + "|";
            fSerial += SpellWaiting + "|";
            fSerial += NumTurn + "|";
            fSerial += RuneAffinity + "|";
            fSerial += InfiniteArrow + "|";
            // HeroTitle is at index 66, and indices 67 to 77 run from BonusRegen to Haste.
            fSerial += (int)HeroTitle + "|";
            fSerial += BonusRegen + "|";
            fSerial += BonusRegenMana + "|";
            fSerial += ProtectionBubble + "|";
            fSerial += DarkRepulsor + "|";
            fSerial += Peace + "|";
            fSerial += Larceny + "|";
            fSerial += ElvenSpeed + "|";
            fSerial += IceArrows + "|";
            fSerial += DivinePresence + "|";
            fSerial += TurnUndead + "|";
            fSerial += Haste + "|";
            // Indices 78 to 89 hold the twelve skill modifiers, and Deserialize reads this block
            // only from lines that split into more than 79 pieces.
            fSerial += SkillStrReduce + "|";
            fSerial += SkillDexReduce + "|";
            fSerial += SkillIntReduce + "|";
            fSerial += SkillWisReduce + "|";
            fSerial += SkillPoisonResist + "|";
            fSerial += SkillMagicResist + "|";
            fSerial += SkillFireResist + "|";
            fSerial += SkillSickResist + "|";
            fSerial += SkillAccImprove + "|";
            fSerial += SkillDefImprove + "|";
            fSerial += SkillCritImprove + "|";
            fSerial += SkillEsqImprove + "|";

            return fSerial;
        }//EoF

        /// <summary>
        /// Reads each value by its fixed position from a line laid out like Serialize output. The
        /// line must contain at least indices 0 to 77, and the later block is optional.
        /// </summary>
        public void Deserialize(string fileLine) {
            // Splitting on '|' turns a line such as "3|0|1|..." into the pieces "3", "0", "1" and
            // so on, which are then read by index.
            string[] fSplit = fileLine.Split('|');
            for (int i = 0; i < fSplit.Length; i++) {
                fSplit[i] = fSplit[i].Trim();
                // Enum values are parsed with Main.IntParseFast and then cast, without any check
                // that the number is a defined member.
                HeroClass = (TELNODOR.typeClass)Main.IntParseFast(fSplit[0]);
                HeroGender = (TELNODOR.typeGender)Main.IntParseFast(fSplit[1]);
                MonsterDiff = (TELNODOR.MonsterDiff)Main.IntParseFast(fSplit[2]);
                DeathType = (TELNODOR.typeDeath)Main.IntParseFast(fSplit[3]);
                HeroDivinity = (TELNODOR.Divinity)Main.IntParseFast(fSplit[4]);
                HeroFirstRune = (TELNODOR.Runes)Main.IntParseFast(fSplit[5]);
                HeroExtraItem = (TELNODOR.ExtraItem)Main.IntParseFast(fSplit[6]);
                HeroAffinity = (TELNODOR.Affinity)Main.IntParseFast(fSplit[7]);
                // Only the exact text True gives true, so "true", "False" or an empty piece all
                // give false.
                if (fSplit[8] == "True") {
                    UseHunger = true;
                } else {
                    UseHunger = false;
                }
                if (fSplit[9] == "True") {
                    isOverloaded = true;
                } else {
                    isOverloaded = false;
                }
                HighScoreMod = Main.IntParseFast(fSplit[10]);
                // Title and Name are copied as text, so a saved empty value comes back as an empty
                // string rather than null.
                Title = fSplit[11];
                ActualWeaponType = (TELNODOR.Wielded)Main.IntParseFast(fSplit[12]);
                // Index 13 is never read, so weight always restarts from 0 after loading.
                TotalWeight = 0f;
                // Floats are parsed with the invariant culture to match how Serialize wrote them;
                // for example, "100" gives 100f and "2.5" gives 2.5f whatever the system locale
                // is.
                MaxWeight = float.Parse(fSplit[14], CultureInfo.InvariantCulture.NumberFormat);
                BaseExamineDuration = float.Parse(fSplit[15], CultureInfo.InvariantCulture.NumberFormat);
                EvilEye = Main.IntParseFast(fSplit[16]);
                MirrorImage = Main.IntParseFast(fSplit[17]);
                Name = fSplit[18];
                manaRegen = float.Parse(fSplit[19], CultureInfo.InvariantCulture.NumberFormat);
                lifeRegen = float.Parse(fSplit[20], CultureInfo.InvariantCulture.NumberFormat);
                manaRegenTurn = Main.IntParseFast(fSplit[21]);
                lifeRegenTurn = Main.IntParseFast(fSplit[22]);
                ModifSTR = float.Parse(fSplit[23], CultureInfo.InvariantCulture.NumberFormat);
                ModifDEX = float.Parse(fSplit[24], CultureInfo.InvariantCulture.NumberFormat);
                ModifCON = float.Parse(fSplit[25], CultureInfo.InvariantCulture.NumberFormat);
                ModifINT = float.Parse(fSplit[26], CultureInfo.InvariantCulture.NumberFormat);
                ModifWIS = float.Parse(fSplit[27], CultureInfo.InvariantCulture.NumberFormat);
                BaseStrength = Main.IntParseFast(fSplit[28]);
                BaseDexterity = Main.IntParseFast(fSplit[29]);
                BaseConstitution = Main.IntParseFast(fSplit[30]);
                BaseIntelligence = Main.IntParseFast(fSplit[31]);
                BaseWisdom = Main.IntParseFast(fSplit[32]);
                DivinitySTR = Main.IntParseFast(fSplit[33]);
                DivinityDEX = Main.IntParseFast(fSplit[34]);
                DivinityCON = Main.IntParseFast(fSplit[35]);
                DivinityWIS = Main.IntParseFast(fSplit[36]);
                DivinityINT = Main.IntParseFast(fSplit[37]);
                Melee1HXP = float.Parse(fSplit[38], CultureInfo.InvariantCulture.NumberFormat);
                Melee2HXP = float.Parse(fSplit[39], CultureInfo.InvariantCulture.NumberFormat);
                RangedXP = float.Parse(fSplit[40], CultureInfo.InvariantCulture.NumberFormat);
                ThrownXP = float.Parse(fSplit[41], CultureInfo.InvariantCulture.NumberFormat);
                Rune1XP = float.Parse(fSplit[42], CultureInfo.InvariantCulture.NumberFormat);
                Rune2XP = float.Parse(fSplit[43], CultureInfo.InvariantCulture.NumberFormat);
                Rune3XP = float.Parse(fSplit[44], CultureInfo.InvariantCulture.NumberFormat);
                Rune4XP = float.Parse(fSplit[45], CultureInfo.InvariantCulture.NumberFormat);
                AppraiseXP = float.Parse(fSplit[46], CultureInfo.InvariantCulture.NumberFormat);
                Melee1H = (TELNODOR.SkillLevel)Main.IntParseFast(fSplit[47]);
                Melee2H = (TELNODOR.SkillLevel)Main.IntParseFast(fSplit[48]);
                Ranged = (TELNODOR.SkillLevel)Main.IntParseFast(fSplit[49]);
                Thrown = (TELNODOR.SkillLevel)Main.IntParseFast(fSplit[50]);
                Rune1 = (TELNODOR.SkillLevel)Main.IntParseFast(fSplit[51]);
                Rune2 = (TELNODOR.SkillLevel)Main.IntParseFast(fSplit[52]);
                Rune3 = (TELNODOR.SkillLevel)Main.IntParseFast(fSplit[53]);
                Rune4 = (TELNODOR.SkillLevel)Main.IntParseFast(fSplit[54]);
                Appraise = (TELNODOR.SkillLevel)Main.IntParseFast(fSplit[55]);
                MyRune1 = (TELNODOR.Runes)Main.IntParseFast(fSplit[56]);
                MyRune2 = (TELNODOR.Runes)Main.IntParseFast(fSplit[57]);
                MyRune3 = (TELNODOR.Runes)Main.IntParseFast(fSplit[58]);
                MyRune4 = (TELNODOR.Runes)Main.IntParseFast(fSplit[59]);
                // Score reads index 60, and the next six values run through index 65.
                Score = float.Parse(fSplit[60], CultureInfo.InvariantCulture.NumberFormat);
                NumKill = Main.IntParseFast(fSplit[61]);
                if (fSplit[62] == "True") {
                    SpellWaiting = true;
                } else {
                    SpellWaiting = false;
                }
                NumTurn = Main.IntParseFast(fSplit[63]);
                RuneAffinity = Main.IntParseFast(fSplit[64]);
                if (fSplit[65] == "True") {
                    InfiniteArrow = true;
                } else {
                    InfiniteArrow = false;
                }
                // HeroTitle comes from index 66, after the index 65 InfiniteArrow flag.
                HeroTitle = (TELNODOR.AffinityTitle)Main.IntParseFast(fSplit[66]);
                BonusRegen = Main.IntParseFast(fSplit[67]);
                BonusRegenMana = Main.IntParseFast(fSplit[68]);
                if (fSplit[69] == "True") {
                    ProtectionBubble = true;
                } else {
                    ProtectionBubble = false;
                }
                if (fSplit[70] == "True") {
                    DarkRepulsor = true;
                } else {
                    DarkRepulsor = false;
                }
                if (fSplit[71] == "True") {
                    Peace = true;
                } else {
                    Peace = false;
                }
                Larceny = Main.IntParseFast(fSplit[72]);
                if (fSplit[73] == "True") {
                    ElvenSpeed = true;
                } else {
                    ElvenSpeed = false;
                }
                IceArrows = Main.IntParseFast(fSplit[74]);
                DivinePresence = Main.IntParseFast(fSplit[75]);
                TurnUndead = Main.IntParseFast(fSplit[76]);
                Haste = Main.IntParseFast(fSplit[77]);
                // A full line from Serialize splits into 91 pieces and passes this check. A line
                // that ends after Haste splits into 79 pieces, which skips this block and leaves
                // the skill modifiers as they were.
                if (fSplit.Length > 79) {
                    SkillStrReduce = Main.IntParseFast(fSplit[78]);
                    SkillDexReduce = Main.IntParseFast(fSplit[79]);
                    SkillIntReduce = Main.IntParseFast(fSplit[80]);
                    SkillWisReduce = Main.IntParseFast(fSplit[81]);
                    SkillPoisonResist = Main.IntParseFast(fSplit[82]);
                    SkillMagicResist = Main.IntParseFast(fSplit[83]);
                    SkillFireResist = Main.IntParseFast(fSplit[84]);
                    SkillSickResist = Main.IntParseFast(fSplit[85]);
                    SkillAccImprove = Main.IntParseFast(fSplit[86]);
                    SkillDefImprove = Main.IntParseFast(fSplit[87]);
                    SkillCritImprove = Main.IntParseFast(fSplit[88]);
                    SkillEsqImprove = Main.IntParseFast(fSplit[89]);
                }
            }
        }//EoF

    }//EoC
}//EoN  
