/*
 * Runs the last character-creation panel, where the player picks a divinity, a first rune, an
 * affinity, an extra item and a name for the hero. When the panel is enabled it gives the hero
 * fixed defaults for its class, resets all 20 choice dropdowns and their icons, shows only the
 * holder for the hero's class and fills the summary text. The dropdown callbacks ChooseDivinity,
 * ChooseRune, ChooseAffinity and ChooseItem each store the picked value in Main.ActiveHeroStats,
 * swap the matching icon and show that choice's description through ShowDropDown. next starts
 * GoCheckAnswers, which refuses an empty name and otherwise calls CalculateStartingStats to apply
 * the choices and veteran bonuses before opening the intro panels. StartAdventure then loads the
 * dungeon scene once. All hero state is read from and written to the static Main and
 * GameData.Instance objects that the rest of the game also uses.
 */
using DG.Tweening;
using TELNODOR;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// The panel numbers passed to myUIStart.GoPanel (1, 3, 8, 9) select other screens; this component
/// only asks for the switch and keeps no record of which panel is showing.
/// </summary>
public class UICreation3 : MonoBehaviour
{
    //STRINGS

    public TextMeshProUGUI MyTitleTXT;
    /// <summary>
    /// MyInfoTXT and MyTitleTXT form a title and description pair that almost every method here
    /// overwrites, so the player sees whatever the last method to run wrote.
    /// </summary>
    public TextMeshProUGUI MyInfoTXT;

    /// <summary>
    /// StartAdventure sets this before the first scene load, and nothing in this class clears it,
    /// so later presses of the start button do nothing while this component exists.
    /// </summary>
    private bool isloading;

    /// <summary>
    /// CheckIntroText fills this with the class intro text for the intro panel.
    /// </summary>
    public TextMeshProUGUI MyPersoIntroXT;
    /// <summary>
    /// CheckIntroText writes the hero's final name here.
    /// </summary>
    public TextMeshProUGUI MyPersoNameIntroXT;
    /// <summary>
    /// CheckIntroText sets this portrait from introMales or introFemales.
    /// </summary>
    public Image MyIntroPersoImage;

    /// <summary>
    /// Both arrays are indexed by class position (Warrior 0 through Thief 4) in CheckIntroText, so
    /// each needs at least five sprites.
    /// </summary>
    [SerializeField] Sprite[] introMales;
    [SerializeField] Sprite[] introFemales;

    /// <summary>
    /// Twenty dropdowns in five groups of four, one group per class. Index class*4 is the divinity,
    /// +1 the first rune, +2 the affinity and +3 the extra item. For a class whose value is 3, that
    /// is dropdowns 12 to 15.
    /// </summary>
    public TMP_Dropdown[] MyDropDown;
    /// <summary>
    /// One name field per class, indexed by (int)HeroClass; only the active class's field is read
    /// or written.
    /// </summary>
    public TMP_InputField[] MyInput;

    /// <summary>
    /// Five per-class panels. OnEnable hides all of them and then shows the one at (int)HeroClass.
    /// </summary>
    [SerializeField]
    public GameObject[] myHolder;
    /// <summary>
    /// Supplies the PersoFace sprites and performs every panel switch through GoPanel.
    /// </summary>
    [SerializeField]
    UIStart myUIStart;

    /// <summary>
    /// Takes its sprite from myUIStart.PersoFace at index class*2 + gender.
    /// </summary>
    [SerializeField]
    Image MySpriteFace;

    /// <summary>
    /// Copy of the current hero name. ShowChar writes it back into the title, so every path that
    /// changes the name sets it as well.
    /// </summary>
    string givenName;

    /// <summary>
    /// StartAdventure turns this on while the scene loads asynchronously.
    /// </summary>
    [SerializeField]
    GameObject Loader;

    /// <summary>
    /// Runs parallel to MyDropDown: icon i shows the current option of dropdown i.
    /// </summary>
    [SerializeField]
    Image[] imgChoices;

    /// <summary>
    /// choiceDivinity is indexed by class*2 + option (two per class) and choiceRune by class*4 +
    /// option (four per class). choiceTalent and choiceExtraItem are indexed by the option alone
    /// and shared by all classes. For example, option 1 of the rune dropdown for class value 2
    /// shows choiceRune[9].
    /// </summary>
    [SerializeField]
    Sprite[] choiceDivinity, choiceRune, choiceTalent, choiceExtraItem;

    /// <summary>
    /// Only ever switched on here, when Main.VeteranGame is set.
    /// </summary>
    [SerializeField]
    GameObject veteranPanel;
    /// <summary>
    /// Element 0 lists the rune bonuses and element 1 the weapon and skill bonuses; ShowVeteran
    /// fills both.
    /// </summary>
    [SerializeField]
    TextMeshProUGUI[] veteranTXT;

    /// <summary>
    /// Unity calls this every time the panel becomes active, so coming back to this screen
    /// reapplies the class defaults and resets every dropdown, discarding picks made on an earlier
    /// visit.
    /// </summary>
    void OnEnable()
    {
        // The opening texts are the first two entries of Main.Creation3TXT; a few steps later the
        // title is replaced by the hero's name.
        MyTitleTXT.text = Main.Creation3TXT[0];
        MyInfoTXT.text = Main.Creation3TXT[1];

        // The face index packs class and gender, two faces per class. Example: class value 2 with
        // gender value 1 gives PersoFace[5].
        int a = (int)Main.ActiveHeroStats.HeroClass;
        a = (a * 2) + (int)Main.ActiveHeroStats.HeroGender;
        MySpriteFace.sprite = myUIStart.PersoFace[a];

        givenName = string.Empty;

        // Veteran bonuses are only displayed here; CalculateStartingStats applies them when the
        // player confirms.
        if (Main.VeteranGame)
        {
            veteranPanel.SetActive(true);
            ShowVeteran();
        }

        // The stored name is pushed to the title, givenName and the class's input field, so a name
        // chosen earlier survives a return to this panel. ActivateInputField focuses the field
        // before its text is replaced.
        string ss = Main.ActiveHeroStats.Name;
        MyTitleTXT.text = ss;
        givenName = ss;
        MyInput[(int)Main.ActiveHeroStats.HeroClass].ActivateInputField();
        MyInput[(int)Main.ActiveHeroStats.HeroClass].text = ss;
        // Each class starts with a fixed divinity and first rune. CalculateStartingStats uses
        // these if the player never touches the divinity or rune dropdown.
        switch (Main.ActiveHeroStats.HeroClass)
        {
            case typeClass.Warrior:     //WARRIOR - MELEE SPECIALIST - BALANCED
                Main.ActiveHeroStats.HeroDivinity = Divinity.Ishtar;
                Main.ActiveHeroStats.HeroFirstRune = Runes.Justice;
                break;
            case typeClass.Archer:      //ARCHER - RANGED SPECIALIST - DARK PACT  
                Main.ActiveHeroStats.HeroDivinity = Divinity.Silvanus;
                Main.ActiveHeroStats.HeroFirstRune = Runes.Elfic;
                break;
            case typeClass.Priest:      //PRIEST - SUPPORT SPECIALIST - LIFE PACT
                Main.ActiveHeroStats.HeroDivinity = Divinity.Hel;
                Main.ActiveHeroStats.HeroFirstRune = Runes.Life;
                break;
            case typeClass.Mage:        //MAGE - ATTACK SPECIALIST - FIRE PACT
                Main.ActiveHeroStats.HeroDivinity = Divinity.Hecate;
                Main.ActiveHeroStats.HeroFirstRune = Runes.Fire;
                break;
            case typeClass.Thief:       //THIEF  - BUFF SPECIALIST - NINJA PACT
                Main.ActiveHeroStats.HeroDivinity = Divinity.Kali;
                Main.ActiveHeroStats.HeroFirstRune = Runes.Ninjutsu;
                break;
        }

        // Resets all 20 dropdowns, not only the active class's group. The hard-coded 20 needs
        // MyDropDown and imgChoices to hold at least 20 entries.
        for (int i = 0; i < 20; i++)
        {
            MyDropDown[i].value = 0;
        }

        //DIVINITY
        int dGod = (int)Main.ActiveHeroStats.HeroClass * 2;
        //RUNES
        int dRune = (int)Main.ActiveHeroStats.HeroClass * 4;

        // Walks the dropdowns four at a time, one group per class. dGod and dRune depend only on
        // the hero's class, so each group takes its divinity and rune icons from the active
        // class's slice. Example: class value 1 gives choiceDivinity[2] and choiceRune[4] in every
        // group.
        for (int i = 0; i < 20; i += 4)
        {
            // Within a group, slot i is the divinity, i+1 the rune, i+2 the affinity and i+3 the
            // extra item, the same layout the Choose methods use.
            imgChoices[i].sprite = choiceDivinity[MyDropDown[i].value + dGod];
            imgChoices[i + 1].sprite = choiceRune[MyDropDown[i + 1].value + dRune];
            imgChoices[i + 2].sprite = choiceTalent[MyDropDown[i + 2].value];
            imgChoices[i + 3].sprite = choiceExtraItem[MyDropDown[i + 3].value];
        }
        // The affinity and extra-item defaults are set directly, not read from the dropdowns that
        // were just reset.
        Main.ActiveHeroStats.HeroAffinity = TELNODOR.Affinity.OneHanded;
        Main.ActiveHeroStats.HeroExtraItem = TELNODOR.ExtraItem.Potion;

        // Hides the five class panels; the next line shows the active class's panel again. The
        // bound of 5 matches the five classes in the switch above.
        for (int i = 0; i < 5; i++)
        {
            myHolder[i].SetActive(false);
        }

        myHolder[(int)Main.ActiveHeroStats.HeroClass].SetActive(true);
        // Fills the summary with the defaults just set and shows the name as the title.
        ShowChar();
    }

    /// <summary>
    /// Builds a name as "first surname" from two random picks. type 1 draws the first name from
    /// lastNames; any other value draws from maleNames. The surname always comes from french.
    /// Example: type 1 with picks 3 and 10 gives lastNames[3] + " " + french[10].
    /// </summary>
    private string nameGenerator(int type)
    {
        // First-name pool used when type is 1.
        string[] lastNames = {
				  "Abagail", "Abbey", "Abbie", "Abbigail", "Abby", "Abigail", "Abigale", "Abigayle", "Addison", "Adeline", "Adriana", "Adrianna", "Adrienne", "Afton", "Agrona", "Aida", "Aileen", "Aimee", "Aislinn", "Alcott", "Alden", "Aldercy", "Alena", "Alex", "Alexa", "Alexia", "Alexis", "Alexus", "Alexys", "Alia", "Alice", "Alicia", "Alina", "Alisa", "Alisha", "Alison", "Alissa", "Aliya", "Aliyah", "Aliza", "Alize", "Allie", "Allison", "Ally", "Allyson", "Allyssa", "Alvina", "Alycia", "Alysa", "Alysha", "Alyson", "Alyssa", "Amanda", "Amber", "Amberjill", "Amelia", "Amy", "Ana", "Anabel", "Anastasia", "Andrea", "Angela", "Angelica", "Angelina", "Angeline", "Angelique", "Angie", "Anissa", "Anita", "Ann", "Anna", "Annabel", "Annabella", "Annabelle", "Anne", "Annette", "Annie", "Annika", "Ansley", "Antonia", "Arantxa", "Arenya", "Aria", "Ariana", "Arianna", "Ariel", "Ariella", "Arielle", "Arleigh", "Arlene", "Arlissa", "Armani", "Aryanna", "Ash", "Ashby", "Ashe", "Ashford", "Ashi", "Ashlan", "Ashlee", "Ashleigh", "Ashley", "Ashli", "Ashlie", "Ashlin", "Ashling", "Ashly", "Ashlyn", "Ashlynn", "Aspen", "Astrid", "Athena", "Aubree", "Aubrey", "Aubrie", "Audery", "Audey", "Audie", "Audra", "Audrey", "Audry", "Aurora", "Autumn", "Ava", "Avery", "Avon", "Ayana", "Ayanna", "Ayla", "Aylin", "Bailee", "Bailey", "Barbara", "Baxter", "Baylee", "Belen", "Bella", "Berenice", "Bert", "Berta", "Berthe", "Bertie", "Bethany", "Bev", "Beverely", "Beverley", "Beverly", "Bianca", "Blaine", "Blanca", "Blossom", "Blythe", "Bobbi", "Bobbie", "Bobby", "Brandi", "Brandy", "Brea", "Breana", "Breanna", "Brenda", "Brenna", "Breonna", "Bria", "Briana", "Brianna", "Brianne", "Bridget", "Brielle", "Brionna", "Brisa", "Britney", "Brittany", "Brittney", "Brook", "Brooke", "Brookes", "Brooks", "Bryana", "Bryanna", "Buffy", "Cady", "Caitlin", "Caitlyn", "Cali", "Calissa", "Calista", "Callie", "Cam", "Cameron", "Camila", "Camille", "Camm", "Cammie", "Camyron", "Cara", "Carina", "Carissa", "Carla", "Carlee", "Carley", "Carli", "Carlie", "Carling", "Carly", "Carmen", "Carol", "Carolina", "Caroline", "Carolyn", "Carrie", "Carson", "Casandra", "Casey", "Cassandra", "Cassidy", "Cassie", "Catalina", "Catherine", "Cayla", "Cecelia", "Cecilia", "Celeste", "Celia", "Celina", "Celine", "Chana", "Charity", "Charlotte", "Chasity", "Chaya", "Chelsea", "Chelsey", "Chelsie", "Cheyanne", "Cheyenne", "Chloe", "Christa", "Christian", "Christiana", "Christina", "Christine", "Christy", "Cindy", "Claiborne", "Claire", "Clara", "Clare", "Clarissa", "Claudia", "Clothilde", "Clotilde", "Clovis", "Colleen", "Columbia", "Cora", "Corinne", "Corliss", "Courtney", "Cristal", "Cristina", "Crystal", "Cynthia", "Daisey", "Daisy", "Dakota", "Damie", "Dana", "Dania", "Daniela", "Daniella", "Danielle", "Danna", "Daphne", "Daralis", "Darlene", "Dasia", "Dawn", "Deborah", "Delilah", "Demelza", "Demie", "Denise", "Denisse", "Desirae", "Desiree", "Destinee", "Destiney", "Destini", "Destiny", "Devon", "Diana", "Diane", "Dianna", "Dominique", "Donna", "Doreese", "Dorothy"
	, "Eartha", "Easter", "Ebony", "Eda", "Edda", "Eden", "Edith", "Edlyn", "Edolie", "Edsel", "Eileen", "Elaina", "Elaine", "Eleanor", "Elena", "Eliana", "Elisa", "Elisabeth", "Elise", "Elissa", "Eliza", "Elizabeth", "Ella", "Elle", "Ellen", "Ellie", "Elsa", "Elyse", "Elyssa", "Ember", "Emely", "Emerson", "Emilee", "Emilia", "Emilie", "Emily", "Emilyse", "Emma", "Ena", "Enna"
	, "Erica", "Ericka", "Erika", "Erin", "Esther", "Estina", "Ethel", "Eva", "Eve", "Evelin", "Evelyn", "Faith", "Falline", "Farrah", "Fearn", "Fearne", "Felicia", "Felicity", "Fern", "Ferne", "Fernly", "Fiona", "Fleta", "Gabriela", "Gabriella", "Gabrielle", "Gail", "Gale", "Gayle", "Genevieve", "Gia", "Giana", "Gianna", "Gillian", "Gina", "Gioa", "Giselle", "Gisselle", "Gleda", "Gloria", "Godiva", "Golda", "Goldie", "Grace", "Gracie", "Gretchen", "Gwendolyn", "Gytha", "Hadley", "Hailee", "Hailey", "Hailie", "Haleigh", "Haley", "Halie", "Halle", "Hallie", "Halsey", "Hana", "Hanna", "Hannah", "Harley", "Harmony", "Harva", "Harvelle", "Harvina", "Harvine", "Hayden", "Haylee", "Hayleigh", "Hayley", "Haylie", "Hazel", "Heather", "Hedwig"
	, "Heidi", "Helen", "Helena", "Hertha", "Hollace", "Hollee", "Holli", "Hollie", "Holly", "Hollye", "Honey", "Hope", "Ida", "Idina", "Iliana", "Indra", "Ingrid", "Irene", "Iris", "Isabel", "Isabela", "Isabell", "Isabella", "Isabelle", "Isolda", "Ivy", "Izabella"
	, "Jacey", "Jackeline", "Jaclyn", "Jacqueline", "Jacquelyn", "Jada", "Jade", "Jaden", "Jadyn", "Jaelyn", "Jaida", "Jaiden", "Jaidyn", "Jailyn", "Jaime", "Jamie", "Jana", "Janae", "Jane", "Janet", "Janice", "Janie", "Jaquelin", "Jaqueline", "Jasmin", "Jasmine", "Jasmyn", "Jayda", "Jayde", "Jayden", "Jayla", "Jaylene", "Jaylin", "Jaylyn", "Jaylynn", "Jazlyn", "Jazmin", "Jazmine", "Jazmyn", "Jazmyne", "Jeanette", "Jena", "Jenifer", "Jenna", "Jennifer", "Jenny", "Jessica", "Jessie", "Jill", "Jillian", "Joana", "Joanna", "Jocelyn", "Joelle", "Johana", "Johanna", "Joia", "Joie", "Jolie", "Jonesy", "Joselyn", "Josephine", "Josie", "Joslyn", "Journey", "Joy", "Joyce", "Judith", "Julia", "Juliana", "Julianna", "Julianne", "Julie", "Juliet", "Juliette", "Justine"
	, "Kacie", "Kaela", "Kaelyn", "Kaila", "Kailee", "Kailey", "Kailyn", "Kaitlin", "Kaitlyn", "Kaitlynn", "Kaiya", "Kaleigh", "Kaley", "Kali", "Kaliyah", "Kallie", "Kalyn", "Kantrilla", "Kara", "Karen", "Kari", "Karla", "Karlee", "Karley", "Karli", "Karlie", "Karly", "Kasandra", "Kasey", "Kassandra", "Kassidy", "Katarina", "Kate", "Katelin", "Katelyn", "Katelynn", "Katerina", "Katharine", "Katherine", "Kathleen", "Kathryn", "Kathy", "Katie", "Katlyn", "Katrina", "Katy", "Kayla", "Kaylah", "Kaylee", "Kayleigh", "Kayley", "Kayli", "Kaylie", "Kaylin", "Kaylyn", "Kaylynn", "Keeley", "Keely", "Keila", "Keira", "Kelli", "Kellie", "Kelly", "Kelsey", "Kelsi", "Kelsie", "Kelsy", "Kemble", "Kendra", "Kenya", "Kenzie", "Keyla", "Kiana", "Kianna", "Kiara", "Kiera", "Kierra", "Kiersten", "Kiley", "Kim", "Kimball", "Kimbell", "Kimberley", "Kimberly", "Kimble", "Kimby", "Kimmey", "Kimmi", "Kimmie", "Kimmy", "Kira", "Kirsten", "Kiya", "Kourtney", "Krista", "Kristen", "Kristin", "Kristina", "Kya", "Kyla", "Kylee", "Kyleigh", "Kylie", "Kym", "Kymberly", "Kyra"
	, "Lacey", "Laila", "Lana", "Laney", "Lara", "Larissa", "Laura", "Laurel", "Lauren", "Lauryn", "Layla", "Lea", "Leah", "Lee", "Leigh", "Leila", "Leslie", "Lexi", "Lexie", "Liana", "Libby", "Liberty", "Lila", "Lilian", "Liliana", "Lillian", "Lilliana", "Lillie", "Lilly", "Lily", "Lina", "Linda", "Lindsay", "Lindsey", "Lisa", "Lisbeth", "Lizbeth", "Lizeth", "Lizette", "Locke", "Loella", "Loren", "Lorena", "Louella", "Love", "Lovie", "Lucia", "Lucy", "Luella", "Luelle", "Lydia", "Lyndsey", "Lyric"
	, "Macey", "Maci", "Macie", "Mackenzie", "Macy", "Madalyn", "Madalynn", "Maddison", "Madeleine", "Madeline", "Madelyn", "Madelynn", "Madilyn", "Madisen", "Madison", "Madisyn", "Mady", "Madyson", "Maegan", "Maeve", "Maggie", "Maia", "Maida", "Maidel", "Maidie", "Maidy", "Maisie", "Maitane", "Makaila", "Makayla", "Makenzie", "Mallory", "Manda", "Mandy", "Manhattan", "Manny", "Marcine", "Margaret", "Margarita", "Maria", "Mariah", "Mariam", "Mariana", "Marianna", "Maribel", "Marie", "Mariela", "Mariella", "Marilyn", "Marina", "Marisa", "Marissa", "Marlee", "Marlene", "Marley", "Martha", "Mary", "Maya", "Mayda", "Mckayla", "Mckenna", "Mckenzie", "Meadow", "Meagan", "Meaghan", "Megan", "Meghan", "Melanie", "Melany", "Melina", "Melinda", "Melissa", "Melody", "Meredith", "Mia", "Miah", "Michelle", "Mina", "Miracle", "Miranda", "Miriam", "Mirth", "Missie", "Missy", "Missye", "Mistee", "Mistey", "Misty", "Miya", "Mollie", "Molly", "Monica", "Monique", "Montana", "Morgan", "Mya", "Myah", "Myra"
	, "Nadia", "Nancy", "Naomi", "Nara", "Natalia", "Natalie", "Nataly", "Natasha", "Nathalie", "Nia", "Nichole", "Nicole", "Nikki", "Nina", "Nora", "Nya", "Nyah", "Olivia", "Paige", "Palma", "Palmiera", "Palmira", "Palmyra", "Pamela", "Parker", "Patience", "Patricia", "Paula", "Paulina", "Penelope", "Phoebe", "Piper", "Poppy", "Priscila", "Priscilla", "Pyper", "Queena", "Rachel", "Radella", "Raven", "Reanna", "Rebeca", "Rebecca", "Rebekah", "Reese", "Regina", "Reilly", "Renee", "Reyna", "Riley", "Rita", "Riya", "Robbin", "Roberta", "Robin", "Robina", "Robinette", "Robyn", "Rosa", "Rose", "Rosemary", "Roxana", "Ruby", "Ruperta", "Ruth", "Rylee", "Ryleigh", "Rylie", "Sabrina", "Sage", "Saige", "Sally", "Samantha", "Samara", "Sandra", "Sandy", "Sara", "Sarah", "Sarise", "Sasha", "Scarlet", "Scarlett", "Selby", "Selden", "Seldon", "Selena", "Selina", "Selwin", "Selwyn", "Serena", "Serenity", "Shandy", "Shannon", "Sharon", "Sheila", "Sherey", "Sherlie", "Shir", "Shirl", "Shirlee", "Shirleen", "Shirleigh", "Shirley", "Shurl", "Shurlie", "Sidney", "Simone", "Sky", "Skye", "Skyla", "Skylar", "Skyler", "Sofia", "Sonia", "Sonya", "Sophia", "Sophie", "Stacey", "Stacy", "Stella", "Stephanie", "Stephany", "Storm", "Storme", "Stormie", "Stormy", "Summer", "Susan", "Susana", "Sybil", "Sydnee", "Sydney", "Sydni", "Sydnie", "Sylvia"
	, "Tait", "Taite", "Taitum", "Talia", "Tamara", "Tamia", "Tania", "Taniya", "Tanya", "Tara", "Tat", "Tatiana", "Tatum", "Tatyana", "Tavia", "Taya", "Tayler", "Tayte", "Teresa", "Tess", "Tessa", "Thalia", "Theresa", "Thistle", "Tia", "Tiana", "Tianna", "Tiffany", "Tina", "Tori", "Tracy", "Trinity", "Trudy", "Tuesday", "Ulla", "Vala", "Valena", "Valentina", "Valeria", "Valerie", "Vanesa", "Vanessa", "Veronica", "Victoria", "Violet", "Virginia", "Vivian", "Viviana", "Wendy", "Whitney", "Willow", "Wilona", "Winifred", "Winter", "Yasmin", "Yasmine", "Yazmin", "Yedda", "Yetta", "Yolanda", "Yuliana", "Yvette", "Yvonne", "Zaria", "Zoe", "Zoey", "Zoie"};

        // First-name pool used for every type other than 1.
        string[] maleNames = {"Aaron", "Abel", "Abram", "Ackerley", "Ackley", "Acton", "Adam", "Adan", "Addisen", "Addison", "Aden", "Adger", "Adison", "Adrian", "Adriel", "Adrien", "Agustin", "Aidan", "Aiden", "Aiken", "Ailen", "Alan", "Albert", "Alcot", "Alcott", "Alden", "Alder", "Aldred", "Aldren", "Aldrich", "Aldridge", "Aldrych", "Alec", "Alex", "Alexander", "Alf", "Alfie", "Alfred", "Alfredo", "Alfric", "Alfrid", "Allan", "Allard", "Allen", "Allie", "Allston", "Alton", "Alvertos", "Alvin", "Alwyn", "Amsden", "Anderson", "Andre", "Andrew", "Andy", "Ansley", "Anthony", "Antony", "Arden", "Arledge", "Arley", "Arlo", "Armstrong", "Arnold", "Aron", "Arthur", "Arundel", "Ashley", "Ashton", "Athelstan", "August", "Augustus", "Austen", "Austin", "Austyn", "Averill", "Awarnach", "Axel", "Ayden",
					  "Bailey", "Ballard", "Bancroft", "Barclay", "Barden", "Barklay", "Barkley", "Barks", "Barksdale", "Barnet", "Barnett", "Baron", "Barr", "Barret", "Barrett", "Barron", "Barry", "Beacher", "Beaman", "Beardsley", "Bede", "Beldon", "Ben", "Benjamin", "Bennett", "Benny", "Bentley", "Bergen", "Bergess", "Berkeley", "Berkley", "Bernard", "Bert", "Berton", "Berty", "Billy", "Birch", "Blade", "Blake", "Blaze", "Bo", "Bob", "Bobby", "Bolton", "Bond", "Booker", "Booth", "Boothe", "Bordan", "Borden", "Brad", "Braden", "Bradford", "Bradley", "Bradly", "Bradney", "Brady", "Braeden", "Braedon", "Braid", "Bran", "Brand", "Branden", "Brandon", "Branford", "Brant", "Braxton", "Bray", "Brayan", "Brayden", "Braydon", "Brayton", "Brendan", "Brenden", "Brendon", "Brennan", "Brennen", "Brent", "Brentan", "Bret", "Brett", "Brewster", "Brian", "Brigham", "Brinley", "Brock", "Brocton", "Brod", "Broderick", "Brodie", "Brody", "Bromley", "Bromwell", "Bromwood", "Bronson", "Bronwen", "Bronwyn", "Brook", "Brooks", "Bruce", "Bruno", "Bryan", "Bryant", "Bryce", "Brycen", "Bryson", "Buckley", "Bud", "Burg", "Burgess", "Burley", "Burne", "Burns", "Burt", "Burton", "Buster", "Byrne", "Byron",
					"Cade", "Caden", "Cadwell", "Cael", "Cal", "Calder", "Caldwell", "Cale", "Calhoun", "Calvert", "Calvin", "Cameron", "Camren", "Camron", "Carden", "Carl", "Carleton", "Carlisle", "Carlo", "Carlos", "Carlton", "Carlyle", "Carrington", "Carson", "Carter", "Carvell", "Carver", "Casey", "Cason", "Catcher", "Caulder", "Cayden", "Cedric", "Chad", "Chadwick", "Chance", "Chandler", "Channing", "Chapman", "Charles", "Charley", "Charlie", "Charlton", "Chase", "Chaz", "Chevy", "Chilton", "Chip", "Chris", "Chuck", "Claiborne", "Clarence", "Clark", "Clay", "Clayton", "Cleavon", "Cleve", "Cleveland", "Cliff", "Clifford", "Clifton", "Clint", "Clinton", "Clive", "Coby", "Cody", "Colbert", "Colborn", "Colby", "Cole", "Coleman", "Colin", "Collin", "Colt", "Colten", "Colter", "Colton", "Conner", "Connor", "Conor", "Conrad", "Cooper", "Copper", "Corey", "Corin", "Cory", "Courtland", "Craig", "Crawford", "Creighton", "Cristian", "Cromwell", "Cruz", "Cullen", "Currier", "Curtis", "Cynric", "Cyrus",
					  "Dakota", "Dale", "Dallas", "Dallin", "Dalton", "Damian", "Damien", "Damion", "Damon", "Dane", "Daniel", "Danny", "Darnell", "Darrel", "Darrell", "Darren", "Darrin", "Darrion", "Darrius", "Darryl", "Darryll", "Darwin", "Darwyn", "Daryl", "Daryll", "Dashawn", "David", "Davin", "Davion", "Davis", "Dayton", "Dean", "Declan", "Dempster", "Dennis", "Denton", "Denver", "Derek", "Derick", "Derrick", "Derwood", "Desmond", "Desmund", "Deven", "Devin", "Devon", "Devyn", "Dexter", "Dicken", "Dickens", "Dickenson", "Dickinson", "Digby", "Dillan", "Dillon", "Dion", "Dix", "Dixie", "Dixon", "Dob", "Dobbs", "Domenic", "Dominic", "Dominick", "Dominik", "Dominique", "Don", "Donald", "Donavan", "Donny", "Donovan", "Dorian", "Dorset", "Dorsey", "Douglas", "Dover", "Doyle", "Doyt", "Drake", "Drew", "Dudley", "Dudly", "Duncan", "Dunstan", "Durwald", "Durward", "Durwin", "Durwood", "Dustin", "Dwayne", "Dwenn", "Dwennon", "Dwight", "Dwighte", "Dwite", "Dwyght", "Dwyghte", "Dwyte", "Dylan", "Dylon",
					  "Earl", "Eaton", "Ed", "Eddie", "Eddy", "Edgar", "Edmund", "Edsel", "Eduard", "Eduardo", "Edvard", "Edward", "Edwardo", "Edwards", "Edwardson", "Edwin", "Egerton", "Elbridge", "Elden", "Elder", "Eldon", "Eldridge", "Elfred", "Elijah", "Elliot", "Elliott", "Elman", "Elmar", "Elmer", "Elmore", "Elroy", "Elten", "Elton", "Elvin", "Elvis", "Emersen", "Emerson", "Emmerson", "Emmett", "Emmyrson", "Emyrson", "Eric", "Erick", "Erik", "Ernest", "Erskine", "Escott", "Esmond", "Esmund", "Ethan", "Ethen", "Eugene", "Evan", "Everett", "Ewart", "Ewing",
					  "Fairfax", "Fairleigh", "Fairley", "Farland", "Farley", "Farly", "Farrell", "Felix", "Fielding", "Fleming", "Floyd", "Forbes", "Ford", "Forrest", "Francis", "Frank", "Frankie", "Franklin", "Fred", "Freddie", "Freddy", "Frederick", "Fredrick", "Free", "Fuller", "Fulton",
					  "Gabriel", "Gael", "Gannon", "Garett", "Garfield", "Garret", "Garrett", "Garrick", "Garrison", "Garryson", "Gary", "Garyson", "Gaven", "Gavin", "Gavyn", "Geoffrey", "George", "Gerald", "Gerard", "Gilbert", "Gilford", "Glen", "Glenn", "Goldman", "Gordon", "Gower", "Grady", "Graham", "Granger", "Grant", "Gray", "Grayson", "Gregory", "Greyson", "Griffin", "Gunner",
					  "Hadden", "Hadley", "Hagley", "Halbert", "Haley", "Hall", "Hallam", "Halsey", "Halton", "Hamilton", "Hannibal", "Hanwyn", "Harden", "Hardy", "Harlan", "Harman", "Harmon", "Harold", "Harrison", "Harry", "Harv", "Harvey", "Hastings", "Hawk", "Hawthorne", "Hayden", "Hayes", "Haywood", "Hector", "Hedley", "Hendrick", "Henley", "Henry", "Herbert", "Hilton", "Holden", "Hollis", "Horton", "Houston", "Howard", "Hudson", "Huey", "Hugh", "Hugo", "Hulk", "Humphrey", "Hunt", "Hunter", "Huntley", "Hutton", "Hyatt",
					  "Ian", "Irvin", "Irving", "Ivan", "Ives",
					  "Jack", "Jackson", "Jacob", "Jacoby", "Jaden", "Jadon", "Jadyn", "Jaeden", "Jagger", "Jaiden", "Jaime", "Jake", "Jakob", "James", "Jameson", "Jamie", "Jared", "Jarman", "Jarod", "Jarred", "Jarrett", "Jarrod", "Jarvis", "Jason", "Jasper", "Jaxon", "Jaxson", "Jay", "Jayson", "Jean", "Jeff", "Jeffery", "Jeffrey", "Jeremy", "Jerome", "Jerry", "Jesse", "Jessie", "Jett", "Jimmy", "Joe", "Joel", "Joey", "Johan", "John", "Johnny", "Jon", "Jonah", "Jonas", "Jordan", "Jorden", "Jordon", "Jordy", "Josef", "Joseph", "Josh", "Joshua", "Jude", "Julian", "Julien", "Junior", "Justin", "Justus", "Justyn",
					  "Kameron", "Kamron", "Kane", "Karl", "Kasey", "Kayden", "Keanu", "Keaton", "Keegan", "Keenan", "Keith", "Kelvin", "Kenelm", "Kenley", "Kennedy", "Kenny", "Kent", "Kenton", "Keven", "Kevin", "Kevon", "Keyon", "Kim", "Kimberley", "King", "Kingsley", "Kinnard", "Kinnell", "Kinsey", "Kipp", "Kipper", "Kippy", "Kirk", "Knox", "Kobe", "Koby", "Kody", "Kole", "Korey", "Kory", "Kurt", "Kyle",
					  "Lance", "Landan", "Landen", "Landon", "Lang", "Larry", "Lawrence", "Lawson", "Layton", "Lee", "Legolas", "Leigh", "Leland", "Leo", "Leon", "Leonard", "Leroy", "Lewis", "Liam", "Lincoln", "Lind", "Linden", "Lindon", "Linwood", "Litton", "Llewellyn", "Logan", "Louis", "Luc", "Lucan", "Lucas", "Lukas", "Luke", "Lyndon", "Lyre", "Lytton",
					  "Mace", "Madison", "Maitland", "Malcolm", "Manley", "Manning", "Mansfield", "Manton", "Marc", "Marcel", "Marco", "Marcus", "Marden", "Mardyth", "Mark", "Markus", "Marland", "Marley", "Marlo", "Marlon", "Marlow", "Marlowe", "Marsden", "Marsdon", "Marshall", "Marston", "Martin", "Martius", "Martus", "Marvin", "Marwood", "Mather", "Mathew", "Matthew", "Maurice", "Maverick", "Max", "Maxim", "Maxwell", "Mead", "Melton", "Melville", "Melvin", "Michael", "Micheal", "Mike", "Miles", "Millard", "Miller", "Mills", "Millson", "Milt", "Milten", "Milton", "Milty", "Mitchel", "Morgan", "Morven", "Myles",
					  "Nash", "Nathan", "Nathanael", "Nathanial", "Nathaniel", "Nathen", "Neal", "Nealson", "Ned", "Neddie", "Neddy", "Nedes", "Neil", "Neilson", "Nellie", "Nelly", "Nelson", "Neuman", "Neumann", "Newall", "Newell", "Newlin", "Newman", "Newmie", "Newton", "Nicholas", "Nick", "Nickolas", "Nico", "Nicolas", "Nigel", "Nikolas", "Nilson", "Noah", "Noel", "Nolan", "Norm", "Normal", "Norman", "Normand", "Normie", "Norris", "North", "Norton", "Norville", "Norvin", "Norward", "Norwell", "Norwin", "Norwood", "Norwyn", "Nowles", "Numen", "Nyle",
					  "Oakley", "Ogden", "Olin", "Oliver", "Orlando", "Orman", "Orsond", "Osbert", "Osborn", "Osborne", "Oscar", "Osmar", "Osmond", "Ossie", "Oswald", "Oswall", "Oswell", "Oswin", "Owen", "Oxford", "Oxon", "Oxton", "Ozzie",
					  "Packard", "Palmer", "Park", "Parke", "Parker", "Parkley", "Parks", "Parr", "Parry", "Pat", "Paton", "Patrick", "Patten", "Pattin", "Patton", "Paul", "Paxton", "Payton", "Pearson", "Pelham", "Pell", "Pelton", "Penley", "Penn", "Perry", "Peter", "Peyton", "Philip", 
					  "Phillip", "Phoenix", "Pierce", "Pierson", "Prescott", "Presley", "Preston", "Priest", "Priestley", "Priestly", "Prince", "Putnam", "Putney",
					  "Quinn", "Quinten", "Quintin", "Quinton",
					  "Rab", "Rabbit", "Rad", "Radcliff", "Radcliffe", "Radclyf", "Radclyffe", "Radford", "Radley", "Radnor", "Rae", "Raff", "Raffi", "Raghnall", "Rai", "Raleigh", "Ralf", "Ralph", "Ralston", "Ramsay", "Ramsey", "Randy", "Ransden", "Ransford", "Ransley", "Ransom", "Raoul", "Raul", "Raven", "Ravi", "Ravinger", "Ravinia", "Rawley", "Rawlings", "Rawlins", "Rawls", "Rawly", "Rawson", "Ray", "Rayburn", "Rayfield", "Rayford", "Raymond", "Read", "Reade", "Reading", "Red", "Redd", "Redding", "Redfield", "Redford", "Redgrave", "Redman", "Redwald", "Reed", "Reg", "Reggie", "Reggy", "Reginald", "Regnauld", "Reid", "Reinald", "Reinhold", "Reinwald", "Rell", "Remington", "Remme", "Remmie", "Remmy", "Remy", "Renato", "Renault", "Rene", "Reuben", "Rey", "Reynold", "Reynolds", "Rhett", "Richard", "Rick", "Rider", "Ridley", "Rigby", "Riley", "Rinaldo", "Riobard", "Rip", "Ripley", "Rishley", "Riston", "Rob", "Robben", "Robbie", "Robbins", "Robby", "Rober", "Robert", "Roberto", "Robey", "Robin", "Robinson", "Rochester", "Rod", "Roddy", "Roderick", "Rodman", "Rodney", "Roger", "Rohan", "Roland", "Rolf", "Rolph", "Romian", "Ronald", "Ronnie", "Ross", "Rowan", "Roy", "Ruben", "Rubert", "Ruddy", "Rudy", "Rudyard", "Rupert", "Russell", "Rutherford", "Ruthren", "Ryan", "Rycroft", "Ryder", "Rylan", "Ryland", "Ryle", "Rylee", "Ryley", "Ryman", "Rypley", "Ryton",
					  "Sam", "Sambrose", "Sammy", "Samson", "Sanborn", "Sandford", "Sandon", "Sandy", "Sanford", "Sawyer", "Scot", "Scott", "Scottie", "Scotty", "Seabert", "Seabright", "Seabrook", "Seabury", "Sean", "Seberg", "Sebert", "Seth", "Severn", "Seward", "Sewell", "Shane", "Shaun", "Shaw", "Shawn", "Shayne", "Sheldon", "Shell", "Shelley", "Shelli", "Shelly", "Shep", "Shepard", "Shepherd", "Shepley", "Sheppard", "Sherborne", "Sherlock", "Sherm", "Sherman", "Sherwin", "Sherwood", "Shipley", "Siddel", "Sidwell", "Simon", "Skylar", "Skyler", "Slade", "Snowden", "Snowdun", "Solomon", "Sonny", "Speck", "Spence", "Spencer", "Spenser", "Spike", "Stanberry", "Stanbury", "Stanfield", "Stanford", "Stanhope", "Stanleigh", "Stanley", "Stanly", "Stanmore", "Stanton", "Stanway", "Stanwick", "Stanwyck", "Stefan", "Stephan", "Stephen", "Stephon", "Steve", "Steven", "Stockman", "Stockton", "Stockwell", "Stokley", "Stroud", "Stuart", "Studs", "Sullivan", "Sydell",
					  "Tanner", "Tarius", "Tate", "Taylor", "Ted", "Teddie", "Telford", "Terrance", "Terrel", "Terrell", "Terrence", "Terrill", "Terris", "Terry", "Thane", "Thatcher", "Theodore", "Thomas", "Thorald", "Thorbert", "Thorburn", "Thorley", "Thormond", "Thorn", "Thorndyke", "Thorne", "Thornley", "Thornton", "Thorpe", "Thurber", "Thurlow", "Thurman", "Thurmon", "Thurmond", "Timothy", "Tirell", "Tito", "Titus", "Tobias", "Toby", "Todd", "Tomas", "Tomkin", "Tomlin", "Tommy", "Tompkin", "Tony", "Torold", "Tostig", "Towne", "Townes", "Townley", "Townsend", "Trace", "Tranter", "Travis", "Travon", "Trent", "Trever", "Trevon", "Trevor", "Trey", "Tripp", "Tristan", "Tristen", "Triston", "True", "Truman", "Trystan", "Tucker", "Turner", "Ty", "Tye", "Tyler", "Tyne", "Tyrell",
					  "Vance", "Varian", "Varius", "Victor", "Vincent",
					  "Wade", "Walcot", "Walcott", "Walker", "Wallace", "Wallach", "Wallas", "Waller", "Wallie", "Wallis", "Wally", "Walsh", "Walter", "Walton", "Ward", "Wardell", "Warden", "Wardley", "Warfield", "Warford", "Warley", "Warmond", "Warren", "Warton", "Warwick", "Washington", "Watkins", "Watson", "Watt", "Waverly", "Way", "Wayland", "Waylon", "Wayne", "Webb", "Weber", "Webley", "Webster", "Welborne", "Welby", "Welch", "Weldon", "Welford", "Weller", "Welles", "Wells", "Welsh", "Welton", "Wes", "Wesley", "Wess", "Wessely", "West", "Westbrook", "Westby", "Westcott", "Westleigh", "Weston", "Wetherby", "Wheaton", "Wheeler", "Whit", "Whitby", "Whitcomb", "Whitelaw", "Whitfield", "Whitford", "Whitley", "Whitlock", "Whitman", "Wiley", "Wilfred", "Wilfrid", "Will", "William", "Willie", "Wilson", "Winchell", "Windham", "Windsor", "Winfield", "Winfred", "Winfrey", "Wingate", "Winslow", "Winston", "Winthrop", "Winton", "Winward", "Woody", "Wright", "Wylie", "Wyn", "Wyndam", "Wynton",
					  "Xander", "Xavier", "Xzavier",
					  "Zachary", "Zachery", "Zack", "Zackary", "Zackery", "Zavier"};

        // Surname pool shared by both branches. Some entries contain a space themselves, so a
        // generated name can have three or more words.
        string[] french = { "Abiven", "Achard", "Ades", "Adey", "Adgate", "Adkins", "Adkinson", "Adley", "Adney", "Adrian", "Aduddell", "Adwell", "Ady", "Afton", "Agar", "Agard", "Agate",
        "Age", "Ager", "Agers", "Aguilar", "Aguillard", "Ailes", "Ailey", "Ailstock", "Ainley", "Ainsley", "Ainslie", "Ainsworth", "Airey", "Airington", "Aiton",
        "Ake", "Akehurst", "Akeley", "Akerley", "Akers", "Akes", "Akey", "Allman", "Allmand", "Allmond", "Allnutt", "Alloway", "Allport", "Allread", "Allred", "Alls", "Allsbrook",
        "Allsop", "Allsopp", "Allston", "Archer", "Archey", "Arden", "Arendale", "Arendall", "Arey", "Arford", "Argent", "Arington", "Arkell", "Arkwright", "Arledge", "Arling",
        "Arlington", "Armer", "Armes", "Armfield", "Armiger", "Armistead", "Armitage", "Arms", "Ashman", "Ashmead", "Ashmore", "Ashton", "Ashurst", "Ashwell", "Ashwill", "Ashwood",
        "Ashworth", "Ask", "Asker", "Askew", "Askey", "Askin", "Askins", "Askren", "Aslin", "Asp", "Aspden", "Aspell", "Aspen", "Audibert", "Audouard", "Audouin", "Auffray", "Auffret",
        "Auge", "Auger", "Augereau", "Augier", "Auguste", "Augustin", "Aupetit", "Auriol", "Ausley", "Austell", "Austen", "Austin", "Auston", "Authier", "Autin", "Auton", "Autret", "Autry",
        "Auvray", "Avant", "Avary", "Aveline", "Aven", "Avenel", "Avent", "Averett", "Averill", "Avery", "Avril", "Aymard", "Aze", "Azer", "Azoulay", "Ba", "Babin", "Bach", "Bachelet",
        "Bachelier", "Bacle", "Bacquet", "Bader", "Badin", "Baert", "Baillet", "Banter", "Banton", "Banville", "Banwell", "Baptist", "Baptiste", "Barbara", "Barbary", "Barber", "Barbery",
        "Barcroft", "Bardell", "Barden", "Bardin", "Bardon", "Bardsley", "Bardwell", "Bardy", "Bare", "Barefield", "Barefoot", "Bareford", "Barson", "Barstow", "Bart", "Bartell", "Barten",
        "Barter", "Bartholomew", "Bartle", "Bartlett", "Bartlette", "Bartley", "Barton", "Bartram", "Bartron", "Bear", "Beard", "Beardall", "Beardmore", "Beardsley", "Beare", "Bearer",
        "Bearfield", "Bearman", "Bearup", "Beasley", "Beaston", "Beat", "Beatley", "Beaugrand", "Beaujean", "Beaulieu", "Beaumont", "Beaurain", "Beauvais", "Beauvois", "Bec", "Bechet", "Beck",
		"Becker", "Beeton", "Beets", "Beever", "Beevers", "Beezley", "Beilby", "Bel", "Belch", "Belcher", "Belcourt", "Bentham", "Bentley", "Benton", "Beresford", "Berfield", "Berger", "Bergeret",
        "Bergeron", "Berges", "Beringer", "Berisford", "Berkeley", "Berkes", "Berkey", "Berkley", "Berks", "Berkshire", "Berland", "Berley", "Bermond", "Bernard", "Bernardi", "Bernardin", "Berne",
        "Bernet", "Bernhard", "Bernier", "Berrier", "Berry", "Bert", "Bertaud", "Bertaux", "Berteloot", "Berthaud", "Bilberry", "Bilbo", "Bilby", "Biles", "Bill", "Billen", "Biller", "Billet",
        "Billett", "Billey", "Billing", "Billingham", "Billings", "Billingslea",
        "Blatchley", "Blaxton", "Blay", "Blaydes", "Blaylock", "Blaze", "Blazey", "Blazier", "Blea", "Bleak", "Bleakley", "Bleakney", "Blease", "Bleckley", "Bledsoe",
        "Boivin", "Bon", "Bond", "Bonfils", "Bonhomme", "Boniface", "Bonin", "Bonnal", "Bonnardel", "Bonnaud", "Bonne",
        "Brantingham", "Branton", "Branyan", "Branyon", "Braselton", "Brasher", "Brasier", "Brasington", "Brass", "Brasseur",
        "Buret", "Burgaud", "Burger", "Burlot", "Buron", "Burtin", "Bussiere", "Busson", "Bussy",
        "Butin",
        "Cabanes", "Cabaret", "Caboche", "Cabon", "Cabot", "Cabrera", "Cabrol", "Cacheux",
        "Catterton", "Catton", "Catts", "Caudell", "Caudill", "Caudle", "Caufield", "Caulder", "Cauldwell", "Caulfield", "Caulk",
        "Collymore", "Colman", "Colmer", "Colpitts", "Colson", "Colston", "Colt", "Colten",
        "Courtois", "Courvoisier", "Cousin", "Cousseau", "Coutant", "Couteau", "Couture", "Couturier", "Couvreur",
        "Crenn", "Crepin", "Crespin", "Cresson", "Creton", "Crochet", "Crombez", "Cros", "Crosnier", "Crouzet",
        "Cuny", "Cupples", "Cupps", "Curd", "Cure", "Cuvelier", "Cuvillier",
        "Delisle", "Delmas", "Delmotte", "Delobel", "Delobelle", "Deloffre", "Delon", "Delord", "Delorme", "Delpech",
        "Dillard", "Diller", "Dilley", "Dilling", "Dillinger", "Dillingham", "Dillion", "Dillon", "Dillow", "Dills", "Dillworth", "Dilly", "Dilworth",
        "Dimery", "Dimick", "Dimit", "Dimmer", "Dimmick", "Dimmitt", "Dimmock", "Dimock", "Dimond", "Dimsdale",
        "Dinan",
        "Duchemin", "Duchene", "Duchesne", "Duchet", "Duclos", "Ducos", "Ducret",
        "Duffin", "Duffus", "Duford", "Dugdale", "Duggan",
        "Duke", "Dukes", "Duley", "Duling",
        "Duval", "Duveau", "Duverger", "Duvivier",
        "Edmond", "Edmonds", "Edmondson", "Edmonson", "Edmund", "Edmunds", "Edmundson", "Edney", "Edouard", "Edrington", "Edsall", "Edsell", "Edson", "Edward", "Edwards", "Edwardson", "Edwin",
        "Eells", "Efurd", "Eger", "Egerton",
        "Elbaz", "Elie", "Eloy", "Emery", "Eon", "Erard", "Ereth", "Ernest", "Ernst", "Errett", "Errington", "Erven", "Ervin", "Ervine", "Erving", "Erwin", "Erwine", "Esarey", "Escande",
        "Esco", "Escoffier", "Escott", "Esham", "Eskew", "Eskins", "Eskridge", "Esnault", "Espinasse", "Espinosa", "Esposito", "Esteban", "Esteve", "Esteves",
        "Fetherston", "Fett", "Fetters", "Few", "Fewell", "Fewkes", "Fey", "Fick", "Ficke", "Ficken", "Fickett", "Fickling", "Fiddler", "Fidler", "Finck", "Finet",
        "Frothingham", "Fruin", "Fry", "Fryar", "Frye", "Fryer", "Fudge",
        "Garcia", "Garcin", "Garde", "Gardes", "Gardin", "Garel", "Garin", "Gattis", "Gatton", "Gatwood", "Gauld", "Gault", "Gaultney", "Gaunt", "Gauntlett", "Gaut", "Gautney", "Gavett",
        "Gavin", "Gavitt", "Gawne", "Gawthrop", "Gay", "Gayden", "Gaye", "Gayle", "Gayles", "Gayman", "Gaynes", "Gaynor", "Gayton", "Gestin", "Ghesquiere", "Gibert", "Gicquel", "Giffard", "Gil",
        "Gilbert", "Gilet", "Gille", "Gilles", "Gillet", "Gillot", "Gimenez", "Giner", "Gineste", "Giordano", "Girard", "Girardeau", "Girardin", "Girardot", "Giraud", "Godwin", "Goff", "Goffe",
        "Goffin", "Gold", "Golden", "Golder", "Goldey", "Goldie",
        "Gressier", "Griffon", "Grignon", "Grillet", "Grillon",
        "Hammond", "Hammonds", "Hammons", "Hamons", "Hartley", "Hartnell", "Hartness", "Harton", "Harts", "Heyne", "Heys", "Heyward", "Homes", "Homewood", "Homsey", "Hone", "Honer", "Honey",
        "Hugon", "Hugot", "Huguenin", "Hugues", "Huguet", "Hulin", "Humbert", "Humblot", "Humeau", "Huon", "Huot", "Hurel", "Husson", "Hutin", "Huyghe", "Huynh",
        "Iglesias", "Imbert", "Inconnu", "Isabell", "Isabelle", "Isbell", "Isbill", "Isett", "Isgrigg", "Isham", "Isherwood", "Ishman",
        "Jegou", "Jerome", "Jestin",
        "Kinsey", "Kinsley", "Kinslow", "Kinsman", "Kinson", "Kinton", "Kinyon", "Kinzey", "Kipling", "Kipp", "Kippes",
        "Labbe", "Labeyrie", "Laborde", "Laborie", "Labrosse", "Labrousse", "Laurie", "Lavell", "Lavelle", "Lavender", "Laver", "Lavers", "Lavey", "Lavie", "Lavigne", "Laville", "Lavin", "Lavinder", "Lavine", "Lavis",
        "Le Bail", "Le Bars", "Le Berre", "Le Bihan", "Le Blanc", "Le Borgne", "Le Bot", "Le Bourhis", "Le Bras", "Le Breton", "Le Bris", "Le Brun", "Le Calvez", "Le Cam", "Le Corre",
        "Le Coz", "Le Floch", "Le Foll", "Le Fur", "Le Gac", "Le Gal", "Le Gall", "Le Gallic", "Le Gallo", "Le Garrec", "Le Goff", "Le Grand", "Le Guen", "Le Guennec", "Le Guern", "Le Guillou",
        "Le Guyader", "Le Hir", "Le Jeune", "Le Lann", "Le Lay", "Le Maitre", "Le Meur", "Le Moal", "Le Moigne", "Le Moing", "Le Page", "Le Pape", "Le Port", "Le Ray", "Le Roux", "Le Rouzic", "Le Roy", "Le Saux",
        "Le Strat", "Leal", "Lebas", "Lebeau", "Lebegue", "Lebel", "Lebert", "Leblanc", "Lock", "Lockard", "Lockart", "Lopez", "Lorentz", "Lorenzi", "Loret", "Lorin", "Loriot", "Lorrain", "Lory", "Lotte", "Loubet", "Louchart",
        "Marable", "Marbury", "March", "Marchand", "Marchant", "Marchman",
        "Merle", "Merlet", "Merlier", "Merlin", "Mermet", "Mery", "Meslin", "Mesnard", "Mesnil", "Messager", "Messina", "Mestre", "Metais", "Metayer", "Metivier", "Metral",
        "Mobley", "Mock", "Mockler", "Mode", "Modlin",
        "Mounier", "Mouret", "Mourey", "Mourgues", "Mourier", "Mourot", "Mousset", "Moutier", "Mouton", "Mugnier", "Muller", "Mulliez", "Mulot", "Munch", "Munier", "Munoz", "Murat", "Murcia", "Musset"
        ,
        "Nadaud", "Nicolay", "Nicolls", "Nicols", "Nightingale",
        "Osgood", "Osler", "Osley", "Osman", "Osment", "Osmer",
        "Pepper", "Peppin", "Perret",
        "Perrier", "Perrin", "Perron", "Perrot", "Perrotin", "Perroud", "Perry",
        "Person", "Pesenti", "Peter", "Petiot", "Petit", "Petiteau", "Petitjean", "Petre", "Peyrard", "Peyrat", "Pinel", "Pinet",
        "Porter", "Porteus", "Portlock", "Portman",
        "Rayes", "Rayfield", "Rayford", "Rayman", "Roche", "Rocher", "Rochet", "Rocheteau", "Rochette", "Rodet", "Rodier", "Rodrigues", "Rodriguez", "Roge", "Roger", "Rohart", "Roland", "Rolin",
        "Rolland", "Rollet", "Rollin", "Romain", "Roman", "Romano", "Romeo", "Romero", "Rondeau", "Roos", "Ropert", "Roque", "Roques", "Ruffin", "Ruffins", "Rufus", "Ruggles", "Rule", "Rumble", "Rumbleyagrave",
        "Sapin", "Sarazin", "Sarrazin", "Sartori", "Saulnier", "Saunier", "Sauvage", "Sauvaget", "Sauve", "Sauvetre", "Savary", "Savin", "Seagraves", "Seagroves", "Seal", "Sherlock", "Sherman", "Simkin", "Simkins", "Simm", "Simmers", "Simonet", "Simonin", "Simonneau", "Simonnet", "Sion", "Sire", "Siret", "Sirot", "Sitbon", "Six", "Slimani", "Smith", "Soares", "Sohier", "Soler", "Sorel", "Soret", "Soriano", "Sorin", "Souchet", "Souchon",
        "Thebaud", "Thebault", "Theret", "Theron", "Therond", "Thery", "Thevenet", "Thevenin", "Thevenot", "Thibaud", "Thibault", "Thibaut", "Tidd", "Tidmore", "Tidwell", "Tribbett", "Tribble",
        "Valery", "Valet", "Valette", "Valla", "Valle", "Vallee", "Vallet", "Vallin", "Vallois", "Vallon", "Vandaele", "Vandamme", "Vandenbussche", "Vandewalle", "Vannier", "Varenne", "Varin", "Varlet", "Vassell",
        "Vassey", "Vatcher", "Vause", "Vaux", "Veal", "Veale",
        "Vitry", "Vives", "Vivet", "Vivien", "Vivier", "Voirin", "Voisin", "Voyer", "Vrignaud", "Vuillaume", "Vuillemin",
        "Wallet", "Wallman", "Walls", "Wallwork", "Wally", "Walmer", "Walmsley", "Waln", "Walpole", "Walsingham", "Walston", "Walsworth", "Walter", "Walters", "Walthall", "Walton", "Whiteaker",
        "Whitebread", "Witt", "Witte", "Wittie", "Witting", "Wittman", "Witts", "Witty",
        "Xavier",
        "Yvon",
        "da Costa", "da Cruz", "da Cunha", "da Rocha", "da Silva", "de Almeida", "de Carvalho", "de Oliveira", "de Sousa", };

        int first;
        int second;

        string tmpName;

        // The caller passes (int)HeroGender, so gender value 1 selects the first pool.
        if (type == 1)
        {
            first = UnityEngine.Random.Range(0, lastNames.Length - 1);
            second = UnityEngine.Random.Range(0, french.Length - 1);

            // A single space joins the two parts. The result is never empty, so a generated name
            // always passes the name check in GoCheckAnswers.
            tmpName = lastNames[first] + " " + french[second];
        }
        else
        {
            first = UnityEngine.Random.Range(0, maleNames.Length - 1);
            second = UnityEngine.Random.Range(0, french.Length - 1);

            tmpName = maleNames[first] + " " + french[second];
        }

        return tmpName;
    }

    /// <summary>
    /// Writes Main.VeteranRuneBonus entries 0 to 3 into the first text and part of
    /// Main.VeteranBonus into the second. The indices follow the layout CalculateStartingStats
    /// applies: 0 one-handed, 1 two-handed, 2 first rune skill, 6 thrown, 7 ranged, 8 appraise.
    /// </summary>
    void ShowVeteran()
    {
        string s = string.Empty;
        string ss = string.Empty;

        //RUNES
        s += "Rune1 - " + Main.VeteranRuneBonus[0] + "\n";
        s += "Rune2 - " + Main.VeteranRuneBonus[1] + "\n";
        s += "Rune3 - " + Main.VeteranRuneBonus[2] + "\n";
        s += "Rune4 - " + Main.VeteranRuneBonus[3];
        veteranTXT[0].text = s;
        // Only the display is built here; the same entries become skill levels and XP in
        // CalculateStartingStats.
        ss += "1Handed - " + Main.VeteranBonus[0] + "\n";
        ss += "2Handed - " + Main.VeteranBonus[1] + "\n";
        ss += "Runes - " + Main.VeteranBonus[2] + "\n";
        // Entries 3 to 5, the later rune skills, are not listed, but CalculateStartingStats still
        // applies them.
        ss += "Thrown - " + Main.VeteranBonus[6] + "\n";
        ss += "Ranged - " + Main.VeteranBonus[7] + "\n";
        ss += "Appraise - " + Main.VeteranBonus[8] + "\n";
        veteranTXT[1].text = ss;    }

    /// <summary>
    /// Copies the active class's input text into the hero name, the title and givenName. Any text
    /// is accepted here, including an empty string; only GoCheckAnswers checks the name.
    /// </summary>
    public void TypeName()
    {
        AudioController.Play("Tap");
        // Reads only the field at the active class's index, so text typed into another class's
        // field has no effect.
        string ss = MyInput[(int)Main.ActiveHeroStats.HeroClass].text;
        MyTitleTXT.text = ss;

        Main.ActiveHeroStats.Name = ss;
        givenName = ss;
    }

    /// <summary>
    /// Rolls a random name for the hero's gender and writes it to the same places TypeName does
    /// (title, stored name, givenName) and also into the input field, so the field and the stored
    /// name stay equal.
    /// </summary>
    public void GenerateName()
    {
        AudioController.Play("Dice");
        // HeroGender's number is passed as the type and selects the first-name pool.
        string ss = nameGenerator((int)Main.ActiveHeroStats.HeroGender);
        MyTitleTXT.text = ss;

        Main.ActiveHeroStats.Name = ss;

        givenName = ss;
        MyInput[(int)Main.ActiveHeroStats.HeroClass].ActivateInputField();

        MyInput[(int)Main.ActiveHeroStats.HeroClass].text = ss;
    }

    /// <summary>
    /// Shows a title and description pair from Main.Creation3TXT starting at numi. Example: numi 3
    /// shows entries 3 and 4.
    /// </summary>
    public void ShowInfo(int numi)
    {
        MyTitleTXT.text = Main.Creation3TXT[numi];
        MyInfoTXT.text = Main.Creation3TXT[numi + 1];
    }

    /// <summary>
    /// Rebuilds the summary text from the current hero stats and puts givenName back as the title,
    /// replacing any description shown by ShowDropDown or ShowInfo.
    /// </summary>
    public void ShowChar()
    {
        string s = string.Empty;

        MyTitleTXT.text = givenName;
        // The affinity is cast to AffinityTitle for the first line, so the word printed is the
        // AffinityTitle member with the same number as the affinity, followed by the class name. A
        // number with no matching member prints as the number itself.
        s += string.Empty + (AffinityTitle)Main.ActiveHeroStats.HeroAffinity + " " + Main.ActiveHeroStats.HeroClass + "\n";
        s += "Divinity: " + Main.ActiveHeroStats.HeroDivinity + "\n\n";
        s += "Rune1: " + Main.ActiveHeroStats.HeroFirstRune + "\n";
        s += "Speciality: " + Main.ActiveHeroStats.HeroAffinity + "\n";
        s += "Extra Item: " + Main.ActiveHeroStats.HeroExtraItem + "";
        MyInfoTXT.text = s;
    }

    /// <summary>
    /// Callback for the active class's divinity dropdown, which sits at class*4. The divinity
    /// becomes class*2 + option, which relies on Divinity listing two members per class in class
    /// order. Example: class value 4 with option 1 gives Divinity value 9. Any option other than 0
    /// or 1 leaves the divinity unchanged. The icon is then swapped and the divinity's description
    /// shown.
    /// </summary>
    public void ChooseDivinity()
    {
        AudioController.Play("DropDown");
        //DIVINITY
        int dGod = (int)Main.ActiveHeroStats.HeroClass * 2;

        int dRune = (int)Main.ActiveHeroStats.HeroClass * 4;

        switch (MyDropDown[dRune].value)
        {
            case 0:
                // Option 0 selects the class's first divinity, class*2, and option 1 selects the
                // second, class*2 + 1.
                Main.ActiveHeroStats.HeroDivinity = (Divinity)dGod;
                break;
            case 1:
                Main.ActiveHeroStats.HeroDivinity = (Divinity)(1 + dGod);
                break;
        }

        // Uses the same index as the stored divinity, so the icon and the stored value match.
        imgChoices[dRune].sprite = choiceDivinity[MyDropDown[dRune].value + dGod];

        ShowDropDown(1);
    }

    /// <summary>
    /// The rune dropdown sits at class*4 + 1, and the rune becomes class*4 + option. Runes must
    /// therefore hold four members per class, in class order. Here dGod holds the rune base, not a
    /// divinity offset. Example: class value 3 with option 2 gives Runes value 14 and icon
    /// choiceRune[14]. Options outside 0 to 3 keep the previous rune.
    /// </summary>
    public void ChooseRune()
    {
        AudioController.Play("DropDown");

        int dGod = (int)Main.ActiveHeroStats.HeroClass * 4;

        int dRune = (int)Main.ActiveHeroStats.HeroClass * 4 + 1;

        switch (MyDropDown[dRune].value)
        {
            case 0:
                // Option n maps to rune class*4 + n. For class value 1 the four options give runes
                // 4 to 7.
                Main.ActiveHeroStats.HeroFirstRune = (Runes)dGod;
                break;
            case 1:
                Main.ActiveHeroStats.HeroFirstRune = (Runes)(1 + dGod);
                break;
            case 2:
                Main.ActiveHeroStats.HeroFirstRune = (Runes)(2 + dGod);
                break;
            case 3:
                Main.ActiveHeroStats.HeroFirstRune = (Runes)(3 + dGod);
                break;
        }

        // The icon index equals the stored rune's number, so the sprite list follows the same
        // four-per-class layout.
        imgChoices[dRune].sprite = choiceRune[MyDropDown[dRune].value + dGod];

        ShowDropDown(2);
    }

    /// <summary>
    /// The affinity dropdown sits at class*4 + 2. Its option number is cast straight to Affinity
    /// and also used as the choiceTalent index, so every class sees the same affinity options. Both
    /// the title in ShowChar and HeroTitle in CalculateStartingStats derive from this number.
    /// </summary>
    public void ChooseAffinity()
    {
        AudioController.Play("DropDown");
        //DIVINITY
        int dGod = (int)Main.ActiveHeroStats.HeroClass * 2;

        int dRune = (int)Main.ActiveHeroStats.HeroClass * 4 + 2;

        Main.ActiveHeroStats.HeroAffinity = (Affinity)MyDropDown[dRune].value;

        imgChoices[dRune].sprite = choiceTalent[MyDropDown[dRune].value];

        ShowDropDown(3);
    }

    /// <summary>
    /// The extra-item dropdown sits at class*4 + 3. Its option number is cast straight to ExtraItem
    /// and used as the choiceExtraItem index. Example: option 2 gives ExtraItem value 2 and
    /// description entries 85 and 86.
    /// </summary>
    public void ChooseItem()
    {
        AudioController.Play("DropDown");

        int dRune = (int)Main.ActiveHeroStats.HeroClass * 4 + 3;

        Main.ActiveHeroStats.HeroExtraItem = (ExtraItem)MyDropDown[dRune].value;

        imgChoices[dRune].sprite = choiceExtraItem[MyDropDown[dRune].value];

        ShowDropDown(4);
    }

    /// <summary>
    /// Reads the title and description from Main.Creation3TXT at a fixed base per category, two
    /// entries per value: divinity 9/10, affinity 29/30, rune 41/42, extra item 81/82. With the ten
    /// divinities handled in CalculateStartingStats, the divinity entries fill 9 to 28, just below
    /// the affinity base. The twenty runes named there fill 41 to 80, just below the item base. Any
    /// numi outside 1 to 4 changes nothing.
    /// </summary>
    public void ShowDropDown(int numi)
    {
        //DIVINITY
        int dGod = (int)Main.ActiveHeroStats.HeroClass * 2;
        //TALENT
        int dTalent = (int)Main.ActiveHeroStats.HeroClass * 5;
        //RUNES
        int dRune = (int)Main.ActiveHeroStats.HeroClass * 4;

        switch (numi)
        {
            case 1:
                // Example: divinity value 3 reads entries 15 and 16.
                MyTitleTXT.text = Main.Creation3TXT[9 + (int)Main.ActiveHeroStats.HeroDivinity * 2];
                MyInfoTXT.text = Main.Creation3TXT[10 + (int)Main.ActiveHeroStats.HeroDivinity * 2];
                break;
            case 2:
                // Example: rune value 14 reads entries 69 and 70.
                MyTitleTXT.text = Main.Creation3TXT[41 + (int)Main.ActiveHeroStats.HeroFirstRune * 2];
                MyInfoTXT.text = Main.Creation3TXT[42 + (int)Main.ActiveHeroStats.HeroFirstRune * 2];
                break;
            case 3:
                // Example: affinity value 1 reads entries 31 and 32.
                MyTitleTXT.text = Main.Creation3TXT[29 + (int)Main.ActiveHeroStats.HeroAffinity * 2];
                MyInfoTXT.text = Main.Creation3TXT[30 + (int)Main.ActiveHeroStats.HeroAffinity * 2];
                break;
            case 4:
                // Example: extra-item value 0 reads entries 81 and 82.
                MyTitleTXT.text = Main.Creation3TXT[81 + (int)Main.ActiveHeroStats.HeroExtraItem * 2];
                MyInfoTXT.text = Main.Creation3TXT[82 + (int)Main.ActiveHeroStats.HeroExtraItem * 2];
                break;
        }
    }

    /// <summary>
    /// Goes back to panel 1 without undoing any hero changes made on this panel; the stored name
    /// and choices stay in Main.ActiveHeroStats.
    /// </summary>
    public void back()
    {
        AudioController.Play("Back");
        myUIStart.GoPanel(1);
    }

    /// <summary>
    /// Runs the check as a coroutine so its half-second wait does not block the frame. Each press
    /// starts a separate coroutine.
    /// </summary>
    public void next()
    {
        StartCoroutine(GoCheckAnswers());
    }

    /// <summary>
    /// The only check is that the name is not empty. The comparison is with string.Empty, so a null
    /// name is not caught by it. On success the order matters: ShowChar refreshes the summary,
    /// CalculateStartingStats applies the final choices, then panel 8 opens and CheckIntroText
    /// fills it.
    /// </summary>
    IEnumerator GoCheckAnswers()
    {
        bool allisGood = true;

        // On failure only the "NotGood" sound plays and the name is logged; the player stays on
        // this panel.
        if (Main.ActiveHeroStats.Name == string.Empty)
        {
            AudioController.Play("NotGood");
            Debug.Log("Name:" + Main.ActiveHeroStats.Name);
            allisGood = false;
        }

        if (allisGood)
        {
            // The wait uses WaitForSeconds, which is scaled by Time.timeScale. Nothing is applied
            // until it ends.
            AudioController.Play("Click");

            yield return new WaitForSeconds(.5f);

            ShowChar();

            // Runs after every dropdown change the player made, so rune knowledge and stat bonuses
            // reflect the final choices.
            CalculateStartingStats();

            // CheckIntroText fills panel 8's name, text and portrait right after the switch.
            myUIStart.GoPanel(8);

            CheckIntroText();
        }


        // Ends the coroutine; when the name check fails, this is its only yield.
        yield return null;
    }


    /// <summary>
    /// Picks the intro text at Main.InfoTXT 5 + class position (Warrior 5 through Thief 9), with
    /// the portrait at the same class position. Gender 0 takes introMales; any other gender value
    /// takes introFemales. A class outside the five cases leaves the previous text and portrait.
    /// </summary>
    private void CheckIntroText()
    {
        MyPersoNameIntroXT.text = Main.ActiveHeroStats.Name;
        switch (Main.ActiveHeroStats.HeroClass)
        {
            case typeClass.Warrior:
                MyPersoIntroXT.text = Main.InfoTXT[5];
                if ((int)Main.ActiveHeroStats.HeroGender == 0)
                {
                    MyIntroPersoImage.sprite = introMales[0];
                }
                else
                {
                    MyIntroPersoImage.sprite = introFemales[0];
                }

                break;
            case typeClass.Archer:
                MyPersoIntroXT.text = Main.InfoTXT[6];
                if ((int)Main.ActiveHeroStats.HeroGender == 0)
                {
                    MyIntroPersoImage.sprite = introMales[1];
                }
                else
                {
                    MyIntroPersoImage.sprite = introFemales[1];
                }
                break;
            case typeClass.Priest:
                MyPersoIntroXT.text = Main.InfoTXT[7];
                if ((int)Main.ActiveHeroStats.HeroGender == 0)
                {
                    MyIntroPersoImage.sprite = introMales[2];
                }
                else
                {
                    MyIntroPersoImage.sprite = introFemales[2];
                }
                break;
            case typeClass.Mage:
                MyPersoIntroXT.text = Main.InfoTXT[8];
                if ((int)Main.ActiveHeroStats.HeroGender == 0)
                {
                    MyIntroPersoImage.sprite = introMales[3];
                }
                else
                {
                    MyIntroPersoImage.sprite = introFemales[3];
                }
                break;
            case typeClass.Thief:
                MyPersoIntroXT.text = Main.InfoTXT[9];
                if ((int)Main.ActiveHeroStats.HeroGender == 0)
                {
                    MyIntroPersoImage.sprite = introMales[4];
                }
                else
                {
                    MyIntroPersoImage.sprite = introFemales[4];
                }
                break;
        }
    }

    /// <summary>
    /// Moves from intro panel 8 to panel 9.
    /// </summary>
    public void NextIntro()
    {
        myUIStart.GoPanel(9);
        AudioController.Play("Click");
    }

    /// <summary>
    /// Returns from panel 9 to intro panel 8, whose texts are still set from CheckIntroText.
    /// </summary>
    public void BackIntro()
    {
        myUIStart.GoPanel(8);
    }

    /// <summary>
    /// isloading lets only the first call act. The test flags are checked in the order Z2, Z3, Z4,
    /// Z5, so when several are set the first one wins. Test paths unlock every rune before loading.
    /// Every path clears Main.isTutorial before the asynchronous load.
    /// </summary>
    public void StartAdventure()
    {
        if (!isloading)
        {
            AudioController.Play("Click");
            isloading = true;
            // The loader stays active while the asynchronous load, in its default single mode,
            // replaces the current scene.
            Loader.SetActive(true);
            if (Main.testZ2)
            {
                // unlockAllRunes runs after CalculateStartingStats, so in every test mode all
                // runes are known whatever the player chose.
                unlockAllRunes();
                // Only the Z2 test path replaces Main.MobsID, with a new array of 200 false
                // entries.
                Main.MobsID = new bool[200];
                Main.isTutorial = false;
                SceneManager.LoadSceneAsync("CrawlerTestZ2");
            }
            else if (Main.testZ3)
            {
                unlockAllRunes();
                Main.isTutorial = false;
                SceneManager.LoadSceneAsync("CrawlerTestZ3");
            }
            else if (Main.testZ4)
            {
                unlockAllRunes();
                Main.isTutorial = false;
                SceneManager.LoadSceneAsync("CrawlerTestZ4");
            }
            else if (Main.testZ5)
            {
                unlockAllRunes();
                Main.isTutorial = false;
                SceneManager.LoadSceneAsync("CrawlerTestZ5");
            }
            else
            {
                Main.isTutorial = false;
                // Normal start: loads CrawlerLevel0, with rune knowledge exactly as
                // CalculateStartingStats left it.
                SceneManager.LoadSceneAsync("CrawlerLevel0");
            }


        }
    }

    /// <summary>
    /// Marks the first 16 known-spell slots and the first 16 runes of every class as known.
    /// Main.MyknownSpells and all five rune arrays need at least 16 entries.
    /// </summary>
    void unlockAllRunes()
    {
        for (int i = 0; i < 16; i++)
        {
            Main.MyknownSpells[i] = true;

            GameData.Instance.WarriorRunes[i].isKnown = true;

            GameData.Instance.ArcherRunes[i].isKnown = true;

            GameData.Instance.PriestRunes[i].isKnown = true;

            GameData.Instance.MageRunes[i].isKnown = true;

            GameData.Instance.ThiefRunes[i].isKnown = true;
        }
    }

    /// <summary>
    /// Goes back to panel 3; the choices made here stay on the hero.
    /// </summary>
    public void BackCreation()
    {
        myUIStart.GoPanel(3);
        AudioController.Play("Back");
    }

    /// <summary>
    /// Applies the creation choices to Main.ActiveHeroStats. It clears rune knowledge for every
    /// class and all known spells, then grants +1 to one attribute from the divinity. For veterans
    /// it copies skill levels and XP. Finally, a class branch sets the four rune slots and unlocks
    /// spells. Spells use 16 slots in four blocks of four, block n for rune slot n, mirrored in the
    /// class's GameData rune array.
    /// </summary>
    void CalculateStartingStats()
    {
        // The loop bound is WarriorRunes.Length, so the other four rune arrays must be at least
        // that long.
        for (int i = 0; i < GameData.Instance.WarriorRunes.Length; i++)
        {
            GameData.Instance.WarriorRunes[i].isKnown = false;
            GameData.Instance.ArcherRunes[i].isKnown = false;
            GameData.Instance.MageRunes[i].isKnown = false;
            GameData.Instance.PriestRunes[i].isKnown = false;
            GameData.Instance.ThiefRunes[i].isKnown = false;
        }

        // Cleared over its full length; the class branch below sets the known entries again.
        for (int i = 0; i < Main.MyknownSpells.Length; i++)
        {
            Main.MyknownSpells[i] = false;
        }

        // The title number equals the affinity number, the same cast ShowChar uses for display.
        Main.ActiveHeroStats.HeroTitle = (AffinityTitle)Main.ActiveHeroStats.HeroAffinity;

        // Each divinity raises one attribute by 1. Only the matching field is written, and a
        // divinity outside these ten cases gives no bonus.
        switch (Main.ActiveHeroStats.HeroDivinity)
        {
            case Divinity.Ishtar:       //+1 con
                Main.ActiveHeroStats.DivinityCON = 1;
                break;
            case Divinity.Marduk:       //+1 str
                Main.ActiveHeroStats.DivinitySTR = 1;
                break;
            case Divinity.Silvanus:     //+1 dex
                Main.ActiveHeroStats.DivinityDEX = 1;
                break;
            case Divinity.Dunatis:      //+1 str
                Main.ActiveHeroStats.DivinitySTR = 1;
                break;
            case Divinity.Hel:          //+1 wis
                Main.ActiveHeroStats.DivinityWIS = 1;
                break;
            case Divinity.Idun:         //+1 con
                Main.ActiveHeroStats.DivinityCON = 1;
                break;
            case Divinity.Hecate:       //+1 int
                Main.ActiveHeroStats.DivinityINT = 1;
                break;
            case Divinity.Tyche:        //+1 wis
                Main.ActiveHeroStats.DivinityWIS = 1;
                break;
            case Divinity.Kali:         //+1 int
                Main.ActiveHeroStats.DivinityINT = 1;
                break;
            case Divinity.Ratri:        //+1 dex
                Main.ActiveHeroStats.DivinityDEX = 1;
                break;
        }

        // Number of levels already known in rune blocks 1 to 4. They stay 0 for a hero that is not
        // a veteran.
        int dgm1 = 0;
        int dgm2 = 0;
        int dgm3 = 0;
        int dgm4 = 0;

        if (Main.VeteranGame)
        {
            // The four veteran rune bonuses become the starting levels of the four rune blocks.
            dgm1 = Main.VeteranRuneBonus[0];
            dgm2 = Main.VeteranRuneBonus[1];
            dgm3 = Main.VeteranRuneBonus[2];
            dgm4 = Main.VeteranRuneBonus[3];

            //SETTING VETERAN NUMBERS
            Main.ActiveHeroStats.Melee1H = (SkillLevel)Main.VeteranBonus[0];
            // Each bonus value is used both as a SkillLevel and as an index into
            // Main.SkillLevelXPBoard, so it must be a valid index there.
            Main.ActiveHeroStats.Melee2H = (SkillLevel)Main.VeteranBonus[1];
            Main.ActiveHeroStats.Rune1 = (SkillLevel)Main.VeteranBonus[2];
            Main.ActiveHeroStats.Rune2 = (SkillLevel)Main.VeteranBonus[3];
            Main.ActiveHeroStats.Rune3 = (SkillLevel)Main.VeteranBonus[4];
            Main.ActiveHeroStats.Rune4 = (SkillLevel)Main.VeteranBonus[5];
            Main.ActiveHeroStats.Thrown = (SkillLevel)Main.VeteranBonus[6];
            Main.ActiveHeroStats.Ranged = (SkillLevel)Main.VeteranBonus[7];
            Main.ActiveHeroStats.Appraise = (SkillLevel)Main.VeteranBonus[8];

            // XP starts at the board value for the skill's level, scaled per skill: melee
            // unchanged, ranged and thrown halved, rune skills divided by 5, appraise times 13.
            // Example: a board value of 100 gives melee 100, ranged 50, rune 20 and appraise 1300.
            Main.ActiveHeroStats.Melee1HXP = Main.SkillLevelXPBoard[Main.VeteranBonus[0]];
            Main.ActiveHeroStats.Melee2HXP = Main.SkillLevelXPBoard[Main.VeteranBonus[1]];
            Main.ActiveHeroStats.RangedXP = Main.SkillLevelXPBoard[Main.VeteranBonus[7]] / 2;
            Main.ActiveHeroStats.ThrownXP = Main.SkillLevelXPBoard[Main.VeteranBonus[6]] / 2;
            Main.ActiveHeroStats.Rune1XP = Main.SkillLevelXPBoard[Main.VeteranBonus[2]] / 5;
            Main.ActiveHeroStats.Rune2XP = Main.SkillLevelXPBoard[Main.VeteranBonus[3]] / 5;
            Main.ActiveHeroStats.Rune3XP = Main.SkillLevelXPBoard[Main.VeteranBonus[4]] / 5;
            Main.ActiveHeroStats.Rune4XP = Main.SkillLevelXPBoard[Main.VeteranBonus[5]] / 5;
            Main.ActiveHeroStats.AppraiseXP = Main.SkillLevelXPBoard[Main.VeteranBonus[8]] * 13;
        }

        // Each class branch follows the same scheme with its own runes and GameData array; a class
        // outside the five cases gets no rune slots and no unlocked spells.
        switch (Main.ActiveHeroStats.HeroClass)
        {
            case typeClass.Warrior:                             //WARRIOR - MELEE SPECIALIST - RUNES PROGRESS

                //RESET RUNES
                for (int i = 0; i < GameData.Instance.WarriorRunes.Length; i++)
                {
                    GameData.Instance.WarriorRunes[i].isKnown = false;
                }

                // The slot order fixes which spell block each rune owns: slot 1 takes spells 0 to
                // 3, slot 2 takes 4 to 7, slot 3 takes 8 to 11 and slot 4 takes 12 to 15.
                Main.ActiveHeroStats.MyRune1 = Runes.Justice;
                Main.ActiveHeroStats.MyRune2 = Runes.Fury;
                Main.ActiveHeroStats.MyRune3 = Runes.Dark;
                Main.ActiveHeroStats.MyRune4 = Runes.Draconic;

                //RUNE FORMAT - 4 Runes WITH 4 LEVELS EACH
                for (int i = 0; i < dgm1; i++)
                {
                    // Veteran levels: the first dgm1 spells of block 1 become known. With dgm1 = 0
                    // the loop does nothing.
                    Main.MyknownSpells[i] = true;
                    GameData.Instance.WarriorRunes[i].isKnown = true;
                }

                // Block 2 (spells 4 to 7) gets dgm2 levels; blocks 3 and 4 follow the same pattern
                // at offsets 8 and 12.
                for (int i = 0; i < dgm2; i++)
                {
                    Main.MyknownSpells[4 + i] = true;
                    GameData.Instance.WarriorRunes[4 + i].isKnown = true;
                }

                for (int i = 0; i < dgm3; i++)
                {
                    Main.MyknownSpells[8 + i] = true;
                    GameData.Instance.WarriorRunes[8 + i].isKnown = true;
                }

                for (int i = 0; i < dgm4; i++)
                {
                    Main.MyknownSpells[12 + i] = true;
                    GameData.Instance.WarriorRunes[12 + i].isKnown = true;
                }

                // The chosen first rune gets one extra level, because its loop uses <= and so
                // unlocks dgm+1 spells. Example: first rune Fury with dgm2 = 2 unlocks spells 4, 5
                // and 6; a new hero with 0 gets only spell 4. RuneAffinity records that rune's
                // slot, 1 to 4.
                switch (Main.ActiveHeroStats.HeroFirstRune)
                {
                    case Runes.Justice:
                        for (int i = 0; i <= dgm1; i++)
                        {
                            Main.MyknownSpells[i] = true;
                            GameData.Instance.WarriorRunes[i].isKnown = true;
                        }
                        // Slot 1 is the chosen first rune.
                        Main.ActiveHeroStats.RuneAffinity = 1;
                        break;
                    case Runes.Fury:
                        for (int i = 0; i <= dgm2; i++)
                        {
                            Main.MyknownSpells[4 + i] = true;
                            GameData.Instance.WarriorRunes[4 + i].isKnown = true;
                        }
                        // Slot 2 is the chosen first rune.
                        Main.ActiveHeroStats.RuneAffinity = 2;
                        break;
                    case Runes.Dark:
                        for (int i = 0; i <= dgm3; i++)
                        {
                            Main.MyknownSpells[8 + i] = true;
                            GameData.Instance.WarriorRunes[8 + i].isKnown = true;
                        }
                        // Slot 3 (spells 8 onward) is the chosen first rune.
                        Main.ActiveHeroStats.RuneAffinity = 3;
                        break;
                    case Runes.Draconic:
                        for (int i = 0; i <= dgm4; i++)
                        {
                            Main.MyknownSpells[12 + i] = true;
                            GameData.Instance.WarriorRunes[12 + i].isKnown = true;
                        }
                        // Slot 4 (spells 12 onward) is the chosen first rune.
                        Main.ActiveHeroStats.RuneAffinity = 4;
                        break;
                }

                break;
            // Same scheme as the warrior branch with the archer runes and
            // GameData.Instance.ArcherRunes. Here the class array is reset after the slots are
            // assigned, before any spell is unlocked, so the order gives the same result.
            case typeClass.Archer:                          //ARCHER - RANGED SPECIALIST - RUNES PROGRESS
                Main.ActiveHeroStats.MyRune1 = Runes.Elfic;
                Main.ActiveHeroStats.MyRune2 = Runes.Sylvan;
                Main.ActiveHeroStats.MyRune3 = Runes.Wind;
                Main.ActiveHeroStats.MyRune4 = Runes.Drownic;

                for (int i = 0; i < GameData.Instance.ArcherRunes.Length; i++)
                {
                    GameData.Instance.ArcherRunes[i].isKnown = false;
                }

                //RUNE FORMAT - 4 Runes WITH 4 LEVELS EACH
                for (int i = 0; i < dgm1; i++)
                {
                    // Veteran unlocks for the archer's block 1, mirrored into ArcherRunes.
                    Main.MyknownSpells[i] = true;
                    GameData.Instance.ArcherRunes[i].isKnown = true;
                }

                for (int i = 0; i < dgm2; i++)
                {
                    Main.MyknownSpells[4 + i] = true;
                    GameData.Instance.ArcherRunes[4 + i].isKnown = true;
                }

                for (int i = 0; i < dgm3; i++)
                {
                    Main.MyknownSpells[8 + i] = true;
                    GameData.Instance.ArcherRunes[8 + i].isKnown = true;
                }

                for (int i = 0; i < dgm4; i++)
                {
                    Main.MyknownSpells[12 + i] = true;
                    GameData.Instance.ArcherRunes[12 + i].isKnown = true;
                }

                // The archer's starting rune adds one level to its block, as in the warrior
                // branch.
                switch (Main.ActiveHeroStats.HeroFirstRune)
                {
                    case Runes.Elfic:
                        for (int i = 0; i <= dgm1; i++)
                        {
                            // Elfic is slot 1: spells 0 to dgm1 inclusive.
                            Main.MyknownSpells[i] = true;
                            GameData.Instance.ArcherRunes[i].isKnown = true;
                        }
                        Main.ActiveHeroStats.RuneAffinity = 1;
                        break;
                    case Runes.Sylvan:
                        for (int i = 0; i <= dgm2; i++)
                        {
                            // Sylvan is slot 2: spells 4 to 4 + dgm2.
                            Main.MyknownSpells[4 + i] = true;
                            GameData.Instance.ArcherRunes[4 + i].isKnown = true;
                        }
                        Main.ActiveHeroStats.RuneAffinity = 2;
                        break;
                    case Runes.Wind:
                        for (int i = 0; i <= dgm3; i++)
                        {
                            // Wind is slot 3: spells 8 to 8 + dgm3.
                            Main.MyknownSpells[8 + i] = true;
                            GameData.Instance.ArcherRunes[8 + i].isKnown = true;
                        }

                        Main.ActiveHeroStats.RuneAffinity = 3;
                        break;
                    case Runes.Drownic:
                        for (int i = 0; i <= dgm4; i++)
                        {
                            // Drownic is slot 4: spells 12 to 12 + dgm4.
                            Main.MyknownSpells[12 + i] = true;
                            GameData.Instance.ArcherRunes[12 + i].isKnown = true;
                        }
                        Main.ActiveHeroStats.RuneAffinity = 4;
                        break;
                }

                break;
            // Priest branch: slots Life, Death, Nature, Chaos, using GameData.Instance.PriestRunes
            // with the same block layout.
            case typeClass.Priest:                          //PRIEST - SUPPORT SPECIALIST - RUNES PROGRESS
                Main.ActiveHeroStats.MyRune1 = Runes.Life;
                Main.ActiveHeroStats.MyRune2 = Runes.Death;
                Main.ActiveHeroStats.MyRune3 = Runes.Nature;
                Main.ActiveHeroStats.MyRune4 = Runes.Chaos;

                for (int i = 0; i < GameData.Instance.PriestRunes.Length; i++)
                {
                    GameData.Instance.PriestRunes[i].isKnown = false;
                }

                //RUNE FORMAT - 4 Runes WITH 4 LEVELS EACH
                for (int i = 0; i < dgm1; i++)
                {
                    // Veteran unlocks for the priest's block 1; the following loops cover blocks 2
                    // to 4.
                    Main.MyknownSpells[i] = true;
                    GameData.Instance.PriestRunes[i].isKnown = true;
                }

                for (int i = 0; i < dgm2; i++)
                {
                    Main.MyknownSpells[4 + i] = true;
                    GameData.Instance.PriestRunes[4 + i].isKnown = true;
                }

                for (int i = 0; i < dgm3; i++)
                {
                    Main.MyknownSpells[8 + i] = true;
                    GameData.Instance.PriestRunes[8 + i].isKnown = true;
                }

                for (int i = 0; i < dgm4; i++)
                {
                    Main.MyknownSpells[12 + i] = true;
                    GameData.Instance.PriestRunes[12 + i].isKnown = true;
                }

                // The priest's starting rune adds one level to its block.
                switch (Main.ActiveHeroStats.HeroFirstRune)
                {
                    case Runes.Life:
                        for (int i = 0; i <= dgm1; i++)
                        {
                            // Life is slot 1; a new hero gets spell 0 only.
                            Main.MyknownSpells[i] = true;
                            GameData.Instance.PriestRunes[i].isKnown = true;
                        }
                        Main.ActiveHeroStats.RuneAffinity = 1;
                        break;
                    case Runes.Death:
                        for (int i = 0; i <= dgm2; i++)
                        {
                            // Death is slot 2; a new hero gets spell 4 only.
                            Main.MyknownSpells[4 + i] = true;
                            GameData.Instance.PriestRunes[4 + i].isKnown = true;
                        }
                        Main.ActiveHeroStats.RuneAffinity = 2;
                        break;
                    case Runes.Nature:
                        for (int i = 0; i <= dgm3; i++)
                        {
                            // Nature is slot 3; a new hero gets spell 8 only.
                            Main.MyknownSpells[8 + i] = true;
                            GameData.Instance.PriestRunes[8 + i].isKnown = true;
                        }
                        Main.ActiveHeroStats.RuneAffinity = 3;
                        break;
                    case Runes.Chaos:
                        for (int i = 0; i <= dgm4; i++)
                        {
                            // Chaos is slot 4; a new hero gets spell 12 only.
                            Main.MyknownSpells[12 + i] = true;
                            GameData.Instance.PriestRunes[12 + i].isKnown = true;
                        }
                        Main.ActiveHeroStats.RuneAffinity = 4;
                        break;
                }
                break;
            // Mage branch: slots Fire, Water, Air, Earth, using GameData.Instance.MageRunes with
            // the same block layout.
            case typeClass.Mage:                            //MAGE - ATTACK SPECIALIST - RUNES PROGRESS
                Main.ActiveHeroStats.MyRune1 = Runes.Fire;
                Main.ActiveHeroStats.MyRune2 = Runes.Water;
                Main.ActiveHeroStats.MyRune3 = Runes.Air;
                Main.ActiveHeroStats.MyRune4 = Runes.Earth;

                for (int i = 0; i < GameData.Instance.MageRunes.Length; i++)
                {
                    GameData.Instance.MageRunes[i].isKnown = false;
                }

                //RUNE FORMAT - 4 Runes WITH 4 LEVELS EACH
                for (int i = 0; i < dgm1; i++)
                {
                    // Veteran unlocks for the mage's block 1; the following loops cover blocks 2
                    // to 4.
                    Main.MyknownSpells[i] = true;
                    GameData.Instance.MageRunes[i].isKnown = true;
                }

                for (int i = 0; i < dgm2; i++)
                {
                    Main.MyknownSpells[4 + i] = true;
                    GameData.Instance.MageRunes[4 + i].isKnown = true;
                }

                for (int i = 0; i < dgm3; i++)
                {
                    Main.MyknownSpells[8 + i] = true;
                    GameData.Instance.MageRunes[8 + i].isKnown = true;
                }

                for (int i = 0; i < dgm4; i++)
                {
                    Main.MyknownSpells[12 + i] = true;
                    GameData.Instance.MageRunes[12 + i].isKnown = true;
                }

                // The mage's starting rune adds one level to its block. Example: Water with dgm2 =
                // 1 unlocks spells 4 and 5.
                switch (Main.ActiveHeroStats.HeroFirstRune)
                {
                    case Runes.Fire:
                        for (int i = 0; i <= dgm1; i++)
                        {
                            // Fire is slot 1: spells 0 to dgm1 inclusive.
                            Main.MyknownSpells[i] = true;
                            GameData.Instance.MageRunes[i].isKnown = true;
                        }
                        Main.ActiveHeroStats.RuneAffinity = 1;
                        break;
                    case Runes.Water:
                        for (int i = 0; i <= dgm2; i++)
                        {
                            // Water is slot 2: spells 4 to 4 + dgm2.
                            Main.MyknownSpells[4 + i] = true;
                            GameData.Instance.MageRunes[4 + i].isKnown = true;
                        }
                        Main.ActiveHeroStats.RuneAffinity = 2;
                        break;
                    case Runes.Air:
                        for (int i = 0; i <= dgm3; i++)
                        {
                            // Air is slot 3: spells 8 to 8 + dgm3.
                            Main.MyknownSpells[8 + i] = true;
                            GameData.Instance.MageRunes[8 + i].isKnown = true;
                        }
                        Main.ActiveHeroStats.RuneAffinity = 3;
                        break;
                    case Runes.Earth:
                        for (int i = 0; i <= dgm4; i++)
                        {
                            // Earth is slot 4: spells 12 to 12 + dgm4.
                            Main.MyknownSpells[12 + i] = true;
                            GameData.Instance.MageRunes[12 + i].isKnown = true;
                        }
                        Main.ActiveHeroStats.RuneAffinity = 4;
                        break;
                }

                break;
            // Thief branch: slots Ninjutsu, Poison, Shadow, Robbery, using
            // GameData.Instance.ThiefRunes with the same block layout.
            case typeClass.Thief:                           //THIEF  - BUFF SPECIALIST - RUNES PROGRESS
                Main.ActiveHeroStats.MyRune1 = Runes.Ninjutsu;
                Main.ActiveHeroStats.MyRune2 = Runes.Poison;
                Main.ActiveHeroStats.MyRune3 = Runes.Shadow;
                Main.ActiveHeroStats.MyRune4 = Runes.Robbery;

                for (int i = 0; i < GameData.Instance.ThiefRunes.Length; i++)
                {
                    GameData.Instance.ThiefRunes[i].isKnown = false;
                }

                //RUNE FORMAT - 4 Runes WITH 4 LEVELS EACH
                for (int i = 0; i < dgm1; i++)
                {
                    // Veteran unlocks for the thief's block 1; the following loops cover blocks 2
                    // to 4.
                    Main.MyknownSpells[i] = true;
                    GameData.Instance.ThiefRunes[i].isKnown = true;
                }

                for (int i = 0; i < dgm2; i++)
                {
                    Main.MyknownSpells[4 + i] = true;
                    GameData.Instance.ThiefRunes[4 + i].isKnown = true;
                }

                for (int i = 0; i < dgm3; i++)
                {
                    Main.MyknownSpells[8 + i] = true;
                    GameData.Instance.ThiefRunes[8 + i].isKnown = true;
                }

                for (int i = 0; i < dgm4; i++)
                {
                    Main.MyknownSpells[12 + i] = true;
                    GameData.Instance.ThiefRunes[12 + i].isKnown = true;
                }

                // The thief's starting rune adds one level to its block. Example: Shadow with dgm3
                // = 0 unlocks spell 8 only.
                switch (Main.ActiveHeroStats.HeroFirstRune)
                {
                    case Runes.Ninjutsu:
                        for (int i = 0; i <= dgm1; i++)
                        {
                            // Ninjutsu is slot 1: spells 0 to dgm1 inclusive.
                            Main.MyknownSpells[i] = true;
                            GameData.Instance.ThiefRunes[i].isKnown = true;
                        }
                        Main.ActiveHeroStats.RuneAffinity = 1;
                        break;
                    case Runes.Poison:
                        for (int i = 0; i <= dgm2; i++)
                        {
                            // Poison is slot 2: spells 4 to 4 + dgm2.
                            Main.MyknownSpells[4 + i] = true;
                            GameData.Instance.ThiefRunes[4 + i].isKnown = true;
                        }
                        Main.ActiveHeroStats.RuneAffinity = 2;
                        break;
                    case Runes.Shadow:
                        for (int i = 0; i <= dgm3; i++)
                        {
                            // Shadow is slot 3: spells 8 to 8 + dgm3.
                            Main.MyknownSpells[8 + i] = true;
                            GameData.Instance.ThiefRunes[8 + i].isKnown = true;
                        }
                        Main.ActiveHeroStats.RuneAffinity = 3;
                        break;
                    case Runes.Robbery:
                        for (int i = 0; i <= dgm4; i++)
                        {
                            // Robbery is slot 4: spells 12 to 12 + dgm4; a new hero gets only
                            // spell 12.
                            Main.MyknownSpells[12 + i] = true;
                            GameData.Instance.ThiefRunes[12 + i].isKnown = true;
                        }
                        Main.ActiveHeroStats.RuneAffinity = 4;
                        break;
                }
                break;
        }
    }
}
