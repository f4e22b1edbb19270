/*
 * Runs a point-buy attribute screen for the active hero. On enable it resets the five base stats
 * on Main.ActiveHeroStats to 10. It adds one to Strength for male heroes or to Dexterity
 * otherwise, sets a budget of 36 points, and takes per-stat step costs from the hero's class. Each
 * plus or minus handler moves one stat within 6..18, charges or refunds points, and redraws that
 * stat's number, bonus label and buttons. DefaultStats writes a fixed class-and-gender preset with
 * no points left and has CheckBonus redraw everything; next lets the player continue only when 2
 * or fewer points remain.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// Stat values live on Main.ActiveHeroStats and are changed there directly; the text labels only
/// mirror them, so every handler writes both.
/// </summary>
public class UICreation2 : MonoBehaviour {

    /// <summary>
    /// Title and info labels are shared: OnEnable, ShowInfo and a rejected next each overwrite them
    /// with strings from Main.Creation2TXT.
    /// </summary>
    public TextMeshProUGUI MyTitleTXT, MyInfoTXT, PointsLeftTXT;
    // 0: Strength
    // 1: Dexterity
    // 2: Constitution
    // 3: Intelligence
    // 4: Wisdom
    [SerializeField]
    TextMeshProUGUI[] StatsTXT;
    /// <summary>
    /// Same index order as StatsTXT; each shows the stat minus 14 from 15 upward, else +0.
    /// </summary>
    [SerializeField]
    TextMeshProUGUI[] StatsBonusTXT;
    [SerializeField]
    UIStart myUIStart;
    /// <summary>
    /// Indexed in the same stat order as StatsTXT. OnEnable loops to PlusButtons.Length and uses
    /// that index for MinusButtons and StatsBonusTXT too, so those arrays must be at least as long.
    /// </summary>
    [SerializeField]
    GameObject[] PlusButtons, MinusButtons;

    /// <summary>
    /// Points charged or refunded per step above a stat's starting value, chosen by class in
    /// OnEnable; steps at or below the starting value are priced at 1 instead.
    /// </summary>
    int CostStrength, CostDexterity, CostConstitution, CostIntelligence, CostWisdom;

    /// <summary>
    /// How far each stat starts above 10, so 10 plus this is the threshold for 1-point steps; only
    /// Strength or Dexterity is ever 1 here. pointToSpend is the remaining budget and is never
    /// driven below 0 by a raise.
    /// </summary>
    int bonusBaseStrength, bonusBaseDexterity, bonusBaseConstitution, bonusBaseIntelligence, bonusBaseWisdom, pointToSpend;

    private void OnEnable()
    {
        // Indices 2 and 3 are the panel's default title and info, restored on every enable after
        // ShowInfo may have replaced them.
        MyTitleTXT.text = Main.Creation2TXT[2];
        MyInfoTXT.text = Main.Creation2TXT[3];

        // Budget and stats are reset on each enable, so leaving and re-entering the panel discards
        // earlier spending.
        pointToSpend = 36;
        bonusBaseConstitution = 0;
        bonusBaseIntelligence = 0;
        bonusBaseWisdom = 0;

        // Shows every button again, since an earlier visit or preset may have hidden some at 6 or
        // 18.
        for (int i = 0; i < PlusButtons.Length; i++)
        {
            PlusButtons[i].SetActive(true);
            MinusButtons[i].SetActive(true);
            StatsBonusTXT[i].text = "+0";
        }

        // bonus for gender
        if (Main.ActiveHeroStats.HeroGender == TELNODOR.typeGender.Male)
        {
            // A male hero starts Strength at 11, so raising Strength from 10 to 11 after lowering
            // it still costs only 1.
            bonusBaseStrength = 1;
            bonusBaseDexterity = 0;
        }
        else
        {
            bonusBaseStrength = 0;
            bonusBaseDexterity = 1;
        }

        // Step costs range from 2 to 4 per class. A class outside these five cases leaves costs at
        // their previous values, which are zero on the first enable.
        switch (Main.ActiveHeroStats.HeroClass)
        {
            case TELNODOR.typeClass.Warrior:
                CostStrength = 2;
                CostDexterity = 3;
                CostConstitution = 2;
                CostIntelligence = 4;
                CostWisdom = 3;
                break;
            case TELNODOR.typeClass.Archer:
                CostStrength = 3;
                CostDexterity = 2;
                CostConstitution = 3;
                CostIntelligence = 3;
                CostWisdom = 3;
                break;
            case TELNODOR.typeClass.Priest:
                CostStrength = 3;
                CostDexterity = 3;
                CostConstitution = 2;
                CostIntelligence = 4;
                CostWisdom = 2;
                break;
            case TELNODOR.typeClass.Mage:
                CostStrength = 4;
                CostDexterity = 2;
                CostConstitution = 3;
                CostIntelligence = 2;
                CostWisdom = 3;
                break;
            case TELNODOR.typeClass.Thief:
                CostStrength = 2;
                CostDexterity = 2;
                CostConstitution = 3;
                CostIntelligence = 3;
                CostWisdom = 4;
                break;
        }

        // Labels and hero values are set separately below and must agree, including the gender +1
        // that matches bonusBaseStrength or bonusBaseDexterity.
        for (int i = 0; i < 5; i++)
        {
            StatsTXT[i].text = "10";
        }

        if (Main.ActiveHeroStats.HeroGender == TELNODOR.typeGender.Male)
        {
            StatsTXT[0].text = "11";
            Main.ActiveHeroStats.BaseStrength = 11;
            Main.ActiveHeroStats.BaseDexterity = 10;
        }
        else
        {
            StatsTXT[1].text = "11";
            Main.ActiveHeroStats.BaseStrength = 10;
            Main.ActiveHeroStats.BaseDexterity = 11;
        }

        Main.ActiveHeroStats.BaseConstitution = 10;
        Main.ActiveHeroStats.BaseIntelligence = 10;
        Main.ActiveHeroStats.BaseWisdom = 10;

        // Points label is prefix string 0, the number, then suffix string 1; the handlers rebuild
        // it the same way after every change.
        PointsLeftTXT.text = Main.Creation2TXT[0] + pointToSpend + Main.Creation2TXT[1];

    }

    /// <summary>
    /// Shows help for one item: numi picks the title and numi+1 the body. For the stat entries 4,
    /// 6, 8, 10 and 12 the body also gets that stat's class cost and current value. For example,
    /// numi 4 gives title 4 and body 5 followed by CostStrength and Strength. Any other numi shows
    /// only the two strings.
    /// </summary>
    public void ShowInfo(int numi)
    {
        string BonusText = string.Empty;

        MyTitleTXT.text = Main.Creation2TXT[numi];

        switch (numi)
        {
            case 4:
                BonusText = string.Empty+CostStrength+"\nBase Strenght: "+Main.ActiveHeroStats.BaseStrength;
                break;
            case 6:
                BonusText = string.Empty + CostDexterity + "\nBase Dexterity: " + Main.ActiveHeroStats.BaseDexterity;
                break;
            case 8:
                BonusText = string.Empty + CostConstitution + "\nBase Constitution: " + Main.ActiveHeroStats.BaseConstitution;
                break;
            case 10:
                BonusText = string.Empty + CostIntelligence + "\nBase Intelligence: " + Main.ActiveHeroStats.BaseIntelligence;
                break;
            case 12:
                BonusText = string.Empty + CostWisdom + "\nBase Wisdom: " + Main.ActiveHeroStats.BaseWisdom;
                break;
        }

        MyInfoTXT.text = Main.Creation2TXT[numi + 1] + BonusText;
    }

    /// <summary>
    /// Goes back to panel 1 without touching stats; they stay on the hero until the next OnEnable
    /// resets them.
    /// </summary>
    public void back() {

        AudioController.Play("Back");

        myUIStart.GoPanel(1);
    }

    public void next()
    {        
        GoCheckAnswers();
    }

    /// <summary>
    /// Moves on to panel 3 only when 2 or fewer points are left. With 3 left, for example, it plays
    /// the warning, shows texts 14 and 15 and stays here.
    /// </summary>
    private void GoCheckAnswers()
    {
        bool Goon = true;
        
        if (pointToSpend > 2)
        {
            Goon = false;

            AudioController.Play("NotGood");
            MyTitleTXT.text = Main.Creation2TXT[14];
            MyInfoTXT.text = Main.Creation2TXT[15];
        }

        if (Goon)
        {
            AudioController.Play("Click");
            myUIStart.GoPanel(3);
        }
    }

    /// <summary>
    /// Raises Strength by one. A step ending at or below the starting value costs 1; any other step
    /// costs CostStrength. Nothing changes when points are short or Strength is 18, but the bonus
    /// label is rewritten anyway. For a male Warrior, 9 to 10 costs 1 and 11 to 12 costs 2.
    /// </summary>
    public void PlusStatStrength()
    {
        int cost = CostStrength;

        // Strict less-than here pairs with the <= in MinusStatStrength, so a raise and the
        // matching lower always move the same number of points.
        if (Main.ActiveHeroStats.BaseStrength < 10 + bonusBaseStrength)
        {
            cost = 1;
        }

        if (pointToSpend>=cost && Main.ActiveHeroStats.BaseStrength<18)
        {
            pointToSpend = pointToSpend - cost;
            Main.ActiveHeroStats.BaseStrength++;

            AudioController.Play("Plus");

            PointsLeftTXT.text = Main.Creation2TXT[0] + pointToSpend + Main.Creation2TXT[1];
            StatsTXT[0].text = string.Empty + Main.ActiveHeroStats.BaseStrength;
            // Reaching 18 hides plus; any other result shows minus again in case dropping to 6 had
            // hidden it.
            if (Main.ActiveHeroStats.BaseStrength == 18)
            {
                PlusButtons[0].SetActive(false);
            }
            else
            {
                MinusButtons[0].SetActive(true);
            }
        }

        // Bonus is stat minus 14 from 15 upward, e.g. 15 shows +1 and 18 shows +4; 14 or less
        // shows +0.
        int bonus = Main.ActiveHeroStats.BaseStrength - 14;
        if (Main.ActiveHeroStats.BaseStrength < 15)
        {
            StatsBonusTXT[0].text = "+0";
        }
        else
        {
            StatsBonusTXT[0].text = "+" + bonus; 
        }
    }

    /// <summary>
    /// Lowers Strength by one, down to 6, and refunds what the matching raise would cost. No points
    /// check is needed, so lowering below the start adds budget: each step at or below the starting
    /// value returns 1. A stat starting at 10 can therefore free 4 extra points by dropping to 6.
    /// </summary>
    public void MinusStatStrength()
    {
        int cost = CostStrength;

        // With a bonus of 0, lowering 11 to 10 refunds CostStrength, exactly what 10 to 11
        // charged, while 10 to 9 refunds 1.
        if (Main.ActiveHeroStats.BaseStrength <= 10 + bonusBaseStrength)
        {
            cost = 1;
        }

        if (Main.ActiveHeroStats.BaseStrength > 6)
        {
            pointToSpend = pointToSpend + cost;
            Main.ActiveHeroStats.BaseStrength--;


            AudioController.Play("Minus");

            PointsLeftTXT.text = Main.Creation2TXT[0] + pointToSpend + Main.Creation2TXT[1];
            StatsTXT[0].text = string.Empty + Main.ActiveHeroStats.BaseStrength;
            // Reaching 6 hides minus; otherwise plus is shown again because the stat is now below
            // 18.
            if (Main.ActiveHeroStats.BaseStrength == 6)
            {
                MinusButtons[0].SetActive(false);
            }
            else
            {
                PlusButtons[0].SetActive(true);
            }
        }

        int bonus = Main.ActiveHeroStats.BaseStrength - 14;
        if (Main.ActiveHeroStats.BaseStrength < 15)
        {
            StatsBonusTXT[0].text = "+0";
        }
        else
        {
            StatsBonusTXT[0].text = "+" + bonus;
        }

    }

    // Dexterity
    public void PlusStatDexterity()
    {
        // Same pricing and limits as PlusStatStrength, applied to Dexterity in slot 1. For a
        // female hero the threshold is 11, so 10 to 11 costs 1 and 11 to 12 costs CostDexterity.
        int cost = CostDexterity;

        if (Main.ActiveHeroStats.BaseDexterity < 10 + bonusBaseDexterity)
        {
            cost = 1;
        }

        if (pointToSpend >= cost && Main.ActiveHeroStats.BaseDexterity < 18)
        {
            pointToSpend = pointToSpend - cost;
            Main.ActiveHeroStats.BaseDexterity++;

            AudioController.Play("Plus");

            PointsLeftTXT.text = Main.Creation2TXT[0] + pointToSpend + Main.Creation2TXT[1];
            StatsTXT[1].text = string.Empty + Main.ActiveHeroStats.BaseDexterity;
            // Hides plus at 18, else re-shows minus that a drop to 6 may have hidden.
            if (Main.ActiveHeroStats.BaseDexterity == 18)
            {
                PlusButtons[1].SetActive(false);
            }
            else
            {
                MinusButtons[1].SetActive(true);
            }
        }

        // Bonus label follows the stat minus 14 rule, e.g. 16 shows +2.
        int bonus = Main.ActiveHeroStats.BaseDexterity - 14;
        if (Main.ActiveHeroStats.BaseDexterity < 15)
        {
            StatsBonusTXT[1].text = "+0";
        }
        else
        {
            StatsBonusTXT[1].text = "+" + bonus;
        }
    }

    public void MinusStatDexterity()
    {
        // Dexterity counterpart of MinusStatStrength; the <= threshold uses bonusBaseDexterity so
        // refunds match the raise prices.
        int cost = CostDexterity;
        if (Main.ActiveHeroStats.BaseDexterity <= 10 + bonusBaseDexterity)
        {
            cost = 1;
        }

        if (Main.ActiveHeroStats.BaseDexterity > 6)
        {
            pointToSpend = pointToSpend + cost;
            Main.ActiveHeroStats.BaseDexterity--;

            AudioController.Play("Minus");

            PointsLeftTXT.text = Main.Creation2TXT[0] + pointToSpend + Main.Creation2TXT[1];
            StatsTXT[1].text = string.Empty + Main.ActiveHeroStats.BaseDexterity;
            // Hides minus at 6, else re-shows plus.
            if (Main.ActiveHeroStats.BaseDexterity == 6)
            {
                MinusButtons[1].SetActive(false);
            }
            else
            {
                PlusButtons[1].SetActive(true);
            }
        }

        int bonus = Main.ActiveHeroStats.BaseDexterity - 14;
        if (Main.ActiveHeroStats.BaseDexterity < 15)
        {
            StatsBonusTXT[1].text = "+0";
        }
        else
        {
            StatsBonusTXT[1].text = "+" + bonus;
        }

    }

    // constitution
    public void PlusStatConstitution()
    {
        // bonusBaseConstitution is 0, so any step ending at or below 10 costs 1. For example, 9 to
        // 10 costs 1 and 10 to 11 costs CostConstitution, which is 2 for Warrior or Priest.
        int cost = CostConstitution;

        if (Main.ActiveHeroStats.BaseConstitution < 10 + bonusBaseConstitution)
        {
            cost = 1;
        }

        if (pointToSpend >= cost && Main.ActiveHeroStats.BaseConstitution < 18)
        {
            pointToSpend = pointToSpend - cost;
            Main.ActiveHeroStats.BaseConstitution++;

            AudioController.Play("Plus");

            PointsLeftTXT.text = Main.Creation2TXT[0] + pointToSpend + Main.Creation2TXT[1];
            StatsTXT[2].text = string.Empty + Main.ActiveHeroStats.BaseConstitution;
            // Hides plus at 18, else re-shows minus.
            if (Main.ActiveHeroStats.BaseConstitution == 18)
            {
                PlusButtons[2].SetActive(false);
            }
            else
            {
                MinusButtons[2].SetActive(true);
            }
        }

        // Constitution bonus label, stat minus 14 from 15 upward.
        int bonus = Main.ActiveHeroStats.BaseConstitution - 14;
        if (Main.ActiveHeroStats.BaseConstitution < 15)
        {
            StatsBonusTXT[2].text = "+0";
        }
        else
        {
            StatsBonusTXT[2].text = "+" + bonus;
        }
    }

    public void MinusStatConstitution()
    {
        // Refund mirrors PlusStatConstitution: 11 to 10 returns CostConstitution, 10 to 9 returns
        // 1.
        int cost = CostConstitution;
        if (Main.ActiveHeroStats.BaseConstitution <= 10 + bonusBaseConstitution)
        {
            cost = 1;
        }

        if (Main.ActiveHeroStats.BaseConstitution > 6)
        {
            pointToSpend = pointToSpend + cost;
            Main.ActiveHeroStats.BaseConstitution--;

            AudioController.Play("Minus");

            PointsLeftTXT.text = Main.Creation2TXT[0] + pointToSpend + Main.Creation2TXT[1];
            StatsTXT[2].text = string.Empty + Main.ActiveHeroStats.BaseConstitution;
            // Hides minus at 6, else re-shows plus.
            if (Main.ActiveHeroStats.BaseConstitution == 6)
            {
                MinusButtons[2].SetActive(false);
            }
            else
            {
                PlusButtons[2].SetActive(true);
            }
        }

        int bonus = Main.ActiveHeroStats.BaseConstitution - 14;
        if (Main.ActiveHeroStats.BaseConstitution < 15)
        {
            StatsBonusTXT[2].text = "+0";
        }
        else
        {
            StatsBonusTXT[2].text = "+" + bonus;
        }

    }

    // Intelligence
    public void PlusStatIntelligence()
    {
        // Raises Intelligence in slot 3. Taking a Mage from 10 to 18 is 8 steps at cost 2, so 16
        // of the 36 points; a Warrior pays 4 per step, 32 points for the same climb.
        int cost = CostIntelligence;

        if (Main.ActiveHeroStats.BaseIntelligence < 10 + bonusBaseIntelligence)
        {
            cost = 1;
        }

        if (pointToSpend >= cost && Main.ActiveHeroStats.BaseIntelligence < 18)
        {
            pointToSpend = pointToSpend - cost;
            Main.ActiveHeroStats.BaseIntelligence++;

            AudioController.Play("Plus");

            PointsLeftTXT.text = Main.Creation2TXT[0] + pointToSpend + Main.Creation2TXT[1];
            StatsTXT[3].text = string.Empty + Main.ActiveHeroStats.BaseIntelligence;
            // Hides plus at 18, else re-shows minus.
            if (Main.ActiveHeroStats.BaseIntelligence == 18)
            {
                PlusButtons[3].SetActive(false);
            }
            else
            {
                MinusButtons[3].SetActive(true);
            }
        }

        // Intelligence bonus label, stat minus 14 from 15 upward.
        int bonus = Main.ActiveHeroStats.BaseIntelligence - 14;
        if (Main.ActiveHeroStats.BaseIntelligence < 15)
        {
            StatsBonusTXT[3].text = "+0";
        }
        else
        {
            StatsBonusTXT[3].text = "+" + bonus;
        }
    }


    public void MinusStatIntelligence()
    {
        // Lowers Intelligence down to 6; since bonusBaseIntelligence is 0, every step ending at 9
        // or below refunds 1.
        int cost = CostIntelligence;

        if (Main.ActiveHeroStats.BaseIntelligence <= 10 + bonusBaseIntelligence)
        {
            cost = 1;
        }

        if (Main.ActiveHeroStats.BaseIntelligence > 6)
        {
            pointToSpend = pointToSpend + cost;
            Main.ActiveHeroStats.BaseIntelligence--;

            AudioController.Play("Minus");

            PointsLeftTXT.text = Main.Creation2TXT[0] + pointToSpend + Main.Creation2TXT[1];
            StatsTXT[3].text = string.Empty + Main.ActiveHeroStats.BaseIntelligence;
            // Hides minus at 6, else re-shows plus.
            if (Main.ActiveHeroStats.BaseIntelligence == 6)
            {
                MinusButtons[3].SetActive(false);
            }
            else
            {
                PlusButtons[3].SetActive(true);
            }
        }

        int bonus = Main.ActiveHeroStats.BaseIntelligence - 14;
        if (Main.ActiveHeroStats.BaseIntelligence < 15)
        {
            StatsBonusTXT[3].text = "+0";
        }
        else
        {
            StatsBonusTXT[3].text = "+" + bonus;
        }

    }

    // wisdom
    public void PlusStatWisdom()
    {
        // Raises Wisdom in slot 4 with the same rules; Priest pays 2 per step above 10, Thief pays
        // 4.
        int cost = CostWisdom;

        if (Main.ActiveHeroStats.BaseWisdom < 10 + bonusBaseWisdom)
        {
            cost = 1;
        }

        if (pointToSpend >= cost && Main.ActiveHeroStats.BaseWisdom < 18)
        {
            pointToSpend = pointToSpend - cost;
            Main.ActiveHeroStats.BaseWisdom++;

            AudioController.Play("Plus");

            PointsLeftTXT.text = Main.Creation2TXT[0] + pointToSpend + Main.Creation2TXT[1];
            StatsTXT[4].text = string.Empty + Main.ActiveHeroStats.BaseWisdom;
            // Hides plus at 18, else re-shows minus.
            if (Main.ActiveHeroStats.BaseWisdom == 18)
            {
                PlusButtons[4].SetActive(false);
            }
            else
            {
                MinusButtons[4].SetActive(true);
            }
        }

        // Wisdom bonus label, stat minus 14 from 15 upward, e.g. 17 shows +3.
        int bonus = Main.ActiveHeroStats.BaseWisdom - 14;
        if (Main.ActiveHeroStats.BaseWisdom < 15)
        {
            StatsBonusTXT[4].text = "+0";
        }
        else
        {
            StatsBonusTXT[4].text = "+" + bonus;
        }
    }

    /// <summary>
    /// Replaces manual spending with a fixed spread for the hero's class and gender and sets the
    /// budget to 0, which next accepts. In every preset the female variant moves one point from
    /// Strength to Dexterity and keeps the other three stats equal.
    /// </summary>
    public void DefaultStats()
    {
        AudioController.Play("Click");

        pointToSpend = 0;

        PointsLeftTXT.text = Main.Creation2TXT[0] + pointToSpend + Main.Creation2TXT[1];

        // A class outside these five cases leaves stats and labels as they were, while the budget
        // is still 0.
        switch (Main.ActiveHeroStats.HeroClass)
        {
            case TELNODOR.typeClass.Warrior:

                if (Main.ActiveHeroStats.HeroGender == TELNODOR.typeGender.Male)
                {
                    //regular stats
                    StatsTXT[0].text = "17";
                    Main.ActiveHeroStats.BaseStrength = 17;

                    StatsTXT[1].text = "14";
                    Main.ActiveHeroStats.BaseDexterity = 14;

                    StatsTXT[2].text = "16";
                    Main.ActiveHeroStats.BaseConstitution = 16;

                    StatsTXT[3].text = "10";
                    Main.ActiveHeroStats.BaseIntelligence = 10;

                    StatsTXT[4].text = "10";
                    Main.ActiveHeroStats.BaseWisdom = 10;
                }
                else
                {
                    //female
                    StatsTXT[0].text = "16";
                    Main.ActiveHeroStats.BaseStrength = 16;

                    StatsTXT[1].text = "15";
                    Main.ActiveHeroStats.BaseDexterity = 15;

                    StatsTXT[2].text = "16";
                    Main.ActiveHeroStats.BaseConstitution = 16;

                    StatsTXT[3].text = "10";
                    Main.ActiveHeroStats.BaseIntelligence = 10;

                    StatsTXT[4].text = "10";
                    Main.ActiveHeroStats.BaseWisdom = 10;
                }
                break;
            case TELNODOR.typeClass.Archer:

                if (Main.ActiveHeroStats.HeroGender == TELNODOR.typeGender.Male)
                {
                    //regular stats
                    StatsTXT[0].text = "15";
                    Main.ActiveHeroStats.BaseStrength = 15;

                    StatsTXT[1].text = "17";
                    Main.ActiveHeroStats.BaseDexterity = 17;

                    StatsTXT[2].text = "14";
                    Main.ActiveHeroStats.BaseConstitution = 14;

                    StatsTXT[3].text = "9";
                    Main.ActiveHeroStats.BaseIntelligence = 9;

                    StatsTXT[4].text = "9";
                    Main.ActiveHeroStats.BaseWisdom = 9;
                }
                else
                {
                    //female
                    StatsTXT[0].text = "14";
                    Main.ActiveHeroStats.BaseStrength = 14;

                    StatsTXT[1].text = "18";
                    Main.ActiveHeroStats.BaseDexterity = 18;

                    StatsTXT[2].text = "14";
                    Main.ActiveHeroStats.BaseConstitution = 14;

                    StatsTXT[3].text = "9";
                    Main.ActiveHeroStats.BaseIntelligence = 9;

                    StatsTXT[4].text = "9";
                    Main.ActiveHeroStats.BaseWisdom = 9;
                }
                break;
            case TELNODOR.typeClass.Priest:

                if (Main.ActiveHeroStats.HeroGender == TELNODOR.typeGender.Male)
                {
                    //regular stats
                    StatsTXT[0].text = "12";
                    Main.ActiveHeroStats.BaseStrength = 12;

                    StatsTXT[1].text = "11";
                    Main.ActiveHeroStats.BaseDexterity = 11;

                    StatsTXT[2].text = "18";
                    Main.ActiveHeroStats.BaseConstitution = 18;

                    StatsTXT[3].text = "10";
                    Main.ActiveHeroStats.BaseIntelligence = 10;

                    StatsTXT[4].text = "17";
                    Main.ActiveHeroStats.BaseWisdom = 17;
                }
                else
                {
                    //female
                    StatsTXT[0].text = "11";
                    Main.ActiveHeroStats.BaseStrength = 11;

                    StatsTXT[1].text = "12";
                    Main.ActiveHeroStats.BaseDexterity = 12;

                    StatsTXT[2].text = "18";
                    Main.ActiveHeroStats.BaseConstitution = 18;

                    StatsTXT[3].text = "10";
                    Main.ActiveHeroStats.BaseIntelligence = 10;

                    StatsTXT[4].text = "17";
                    Main.ActiveHeroStats.BaseWisdom = 17;
                }
                break;
            case TELNODOR.typeClass.Mage:

                if (Main.ActiveHeroStats.HeroGender == TELNODOR.typeGender.Male)
                {
                    //regular stats
                    StatsTXT[0].text = "11";
                    Main.ActiveHeroStats.BaseStrength = 11;

                    StatsTXT[1].text = "17";
                    Main.ActiveHeroStats.BaseDexterity = 17;

                    StatsTXT[2].text = "11";
                    Main.ActiveHeroStats.BaseConstitution = 11;

                    StatsTXT[3].text = "18";
                    Main.ActiveHeroStats.BaseIntelligence = 18;

                    StatsTXT[4].text = "11";
                    Main.ActiveHeroStats.BaseWisdom = 11;
                }
                else
                {
                    //female
                    StatsTXT[0].text = "10";
                    Main.ActiveHeroStats.BaseStrength = 10;

                    StatsTXT[1].text = "18";
                    Main.ActiveHeroStats.BaseDexterity = 18;

                    StatsTXT[2].text = "11";
                    Main.ActiveHeroStats.BaseConstitution = 11;

                    StatsTXT[3].text = "18";
                    Main.ActiveHeroStats.BaseIntelligence = 18;

                    StatsTXT[4].text = "11";
                    Main.ActiveHeroStats.BaseWisdom = 11;
                }
                break;
            case TELNODOR.typeClass.Thief:

                if (Main.ActiveHeroStats.HeroGender == TELNODOR.typeGender.Male)
                {
                    //regular stats
                    StatsTXT[0].text = "17";
                    Main.ActiveHeroStats.BaseStrength = 17;

                    StatsTXT[1].text = "17";
                    Main.ActiveHeroStats.BaseDexterity = 17;

                    StatsTXT[2].text = "14";
                    Main.ActiveHeroStats.BaseConstitution = 14;

                    StatsTXT[3].text = "9";
                    Main.ActiveHeroStats.BaseIntelligence = 9;

                    StatsTXT[4].text = "9";
                    Main.ActiveHeroStats.BaseWisdom = 9;
                }
                else
                {
                    //female
                    StatsTXT[0].text = "16";
                    Main.ActiveHeroStats.BaseStrength = 16;

                    StatsTXT[1].text = "18";
                    Main.ActiveHeroStats.BaseDexterity = 18;

                    StatsTXT[2].text = "14";
                    Main.ActiveHeroStats.BaseConstitution = 14;

                    StatsTXT[3].text = "9";
                    Main.ActiveHeroStats.BaseIntelligence = 9;

                    StatsTXT[4].text = "9";
                    Main.ActiveHeroStats.BaseWisdom = 9;
                }
                break;
        }
        // Must run after the preset is written, because it reads the new hero values to set
        // buttons and bonus labels.
        CheckBonus();
    }

    /// <summary>
    /// Redraws buttons and bonus labels for all five stats from the hero's current values. Plus is
    /// hidden only at 18. Minus is turned on below 18 and left as it was at 18, and each bonus
    /// label uses the stat minus 14 rule.
    /// </summary>
    private void CheckBonus()
    {
        // All plus buttons come back on first, so only stats at 18 end up with plus hidden.
        for (int i = 0; i < PlusButtons.Length; i++)
        {
            PlusButtons[i].SetActive(true);            
        }

        int bonus;

        
        // Strength in slot 0; e.g. a male Warrior preset of 17 keeps plus and shows +3.
        if (Main.ActiveHeroStats.BaseStrength == 18)
        {
            PlusButtons[0].SetActive(false);
        }
        else
        {
            MinusButtons[0].SetActive(true);
        }

        bonus = Main.ActiveHeroStats.BaseStrength - 14;
        if (Main.ActiveHeroStats.BaseStrength < 15)
        {
            StatsBonusTXT[0].text = "+0";
        }
        else
        {
            StatsBonusTXT[0].text = "+" + bonus;
        }

        // Dexterity in slot 1; e.g. a female Archer preset of 18 hides plus and shows +4.
        if (Main.ActiveHeroStats.BaseDexterity == 18)
        {
            PlusButtons[1].SetActive(false);
        }
        else
        {
            MinusButtons[1].SetActive(true);
        }

        bonus = Main.ActiveHeroStats.BaseDexterity - 14;
        if (Main.ActiveHeroStats.BaseDexterity < 15)
        {
            StatsBonusTXT[1].text = "+0";
        }
        else
        {
            StatsBonusTXT[1].text = "+" + bonus;
        }

        // Constitution in slot 2; Priest presets of 18 hide plus and show +4.
        if (Main.ActiveHeroStats.BaseConstitution == 18)
        {
            PlusButtons[2].SetActive(false);
        }
        else
        {
            MinusButtons[2].SetActive(true);
        }

        bonus = Main.ActiveHeroStats.BaseConstitution - 14;
        if (Main.ActiveHeroStats.BaseConstitution < 15)
        {
            StatsBonusTXT[2].text = "+0";
        }
        else
        {
            StatsBonusTXT[2].text = "+" + bonus;
        }

        // Intelligence in slot 3; Mage presets of 18 hide plus and show +4.
        if (Main.ActiveHeroStats.BaseIntelligence == 18)
        {
            PlusButtons[3].SetActive(false);
        }
        else
        {
            MinusButtons[3].SetActive(true);
        }

        bonus = Main.ActiveHeroStats.BaseIntelligence - 14;
        if (Main.ActiveHeroStats.BaseIntelligence < 15)
        {
            StatsBonusTXT[3].text = "+0";
        }
        else
        {
            StatsBonusTXT[3].text = "+" + bonus;
        }

        // Wisdom in slot 4; Priest presets of 17 keep plus and show +3.
        if (Main.ActiveHeroStats.BaseWisdom == 18)
        {
            PlusButtons[4].SetActive(false);
        }
        else
        {
            MinusButtons[4].SetActive(true);
        }

        bonus = Main.ActiveHeroStats.BaseWisdom - 14;
        if (Main.ActiveHeroStats.BaseWisdom < 15)
        {
            StatsBonusTXT[4].text = "+0";
        }
        else
        {
            StatsBonusTXT[4].text = "+" + bonus;
        }
    }


    /// <summary>
    /// Wisdom counterpart of MinusStatStrength for slot 4. With bonusBaseWisdom at 0, lowering 11
    /// to 10 refunds CostWisdom and 10 to 9 refunds 1, matching PlusStatWisdom.
    /// </summary>
    public void MinusStatWisdom()
    {
        int cost = CostWisdom;

        if (Main.ActiveHeroStats.BaseWisdom <= 10 + bonusBaseWisdom)
        {
            cost = 1;
        }

        if (Main.ActiveHeroStats.BaseWisdom > 6)
        {
            pointToSpend = pointToSpend + cost;
            Main.ActiveHeroStats.BaseWisdom--;

            AudioController.Play("Minus");

            PointsLeftTXT.text = Main.Creation2TXT[0] + pointToSpend + Main.Creation2TXT[1];
            StatsTXT[4].text = string.Empty + Main.ActiveHeroStats.BaseWisdom;
            // Hides minus at 6, else re-shows plus.
            if (Main.ActiveHeroStats.BaseWisdom == 6)
            {
                MinusButtons[4].SetActive(false);
            }
            else
            {
                PlusButtons[4].SetActive(true);
            }
        }

        // Wisdom bonus label, same stat minus 14 rule as the other handlers.
        int bonus = Main.ActiveHeroStats.BaseWisdom - 14;
        if (Main.ActiveHeroStats.BaseWisdom < 15)
        {
            StatsBonusTXT[4].text = "+0";
        }
        else
        {
            StatsBonusTXT[4].text = "+" + bonus;
        }
    }
}
