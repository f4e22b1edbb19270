/*
 * Plain enums with no behaviour: item drops, equipment names and slots, runes, buffs, spells,
 * rooms, deities and game states. No member sets an explicit value, so members count from zero in
 * order, and a field that is never set holds the first member. Equipment names come in Classic,
 * Special and Named lists for each slot, matching the three Particularity members. Several enums
 * share member names but not numbers, so converting between them by int pairs up different names.
 */
namespace TELNODOR
{
	/// <summary>
	/// Four categories, 0 to 3. Consummable is also a SlotType member, but there its value is 1,
	/// not 0.
	/// </summary>
	public enum DropType
	{
		Consummable,
		Armor,
		Weapon,
		Jewel
	}

	/// <summary>
	/// Has the same first three names in the same order as MonsterDiff, so values 0 to 2 line up.
	/// MonsterDiff adds Nightmare as 3.
	/// </summary>
	public enum MonsterStrength
	{
		Standard,
		Tough,
		Wimpy
	}

	public enum subTypeMob
	{
		Solo,
		Elite,
		Boss
	}

	public enum ExtraItem
	{
		Potion,
		Scroll,
		Ration
	}

	public enum Wielded
	{
		Nothing,
		Melee1,
		Melee2,
		Ranged,
		Thrown
	}

	public enum damageType
	{
		Classic,
		Magic
	}

	public enum WeaponSlot
	{
		MainHand1H,
		MainHand2H,
		Ranged,
		Thrown
	}

	/// <summary>
	/// Six members that pair Normal or InFight with no effect, poisoned or cursed. For example,
	/// NormalPoisoned is 2 and InFightPoisoned is 4.
	/// </summary>
	public enum StateEffect
	{
		Normal,
		InFight,
		NormalPoisoned,
		NormalCursed,
		InFightPoisoned,
		InFightCursed
	}

	/// <summary>
	/// Mixes storage and equipment places (Inventory 0 to Thrown 13) with actions Examine to
	/// Identify (14 to 19), and adds Shortcut as 20.
	/// </summary>
	public enum SlotType
	{
		Inventory,
		Consummable,
		Rune,
		Head,
		Torso,
		Boots,
		Ring,
		Necklace,
		MainHand,
		OffHand,
		Cloak,
		Gauntlet,
		Ranged,
		Thrown,
		Examine,
		Eat,
		Drop,
		Uncurse,
		Sell,
		Identify,
		Shortcut
	}

	public enum infoItem
	{
		Portrait,
		Weight,
		LifeBar,
		ManaBar,
		XPBar,
		HungerBar
	}

	/// <summary>
	/// First of the per-slot name lists. Each list numbers from zero, so one int means different
	/// items in different lists: 0 is Helmet here and Shirt in ClassicTorso.
	/// </summary>
	public enum ClassicHead
	{
		Helmet,
		Cap,
		Bronze_Helmet,
		Hood
	}

	public enum ClassicTorso
	{
		Shirt,
		Studded_Leather,
		Chain_Mail,
		Plate,
		Full_Plate
	}

	public enum ClassicGauntlet
	{
		Bracer,
		Leather_Gauntlet,
		Padded_Gauntlet,
		Chain_Gauntlet
	}

	public enum ClassicBoot
	{
		Leather_Boots,
		Chain_Boots,
		Iron_Boots
	}

	public enum ClassicCloak
	{
		Travel_Cloak,
		Cape
	}

	public enum ClassicNecklace
	{
		Teeth_Necklace,
		Ankh_Amulet,
		Faith_Necklace
	}

	public enum ClassicRing
	{
		Ring,
		Heavy_Ring
	}

	public enum ClassicShield
	{
		Round_Shield,
		Medium_Shield,
		Man_Shield,
		Ecu,
		Guard_Shield
	}

	/// <summary>
	/// Seventeen names, 0 to 16. The bows and SlingShot take 0 to 4, and the wands take 5 to 16.
	/// </summary>
	public enum ClassicRanged
	{
		Short_Bow,
		Long_Bow,
		Composite_Bow,
		SlingShot,
		Spiked_Bow,
		Magic_Wand,
		Fire_Wand,
		Water_Wand,
		Earth_Wand,
		Electric_Wand,
		Nature_Wand,
		Poison_Wand,
		Death_Wand,
		Void_Wand,
		Wind_Wand,
		Chaos_Wand,
		Divine_Wand
	}

	public enum ClassicThrown
	{
		Dart,
		Shuriken,
		Kunai,
		Throwing_Dagger,
		Throwing_Axe,
		Javelin
	}

	public enum Classic1H
	{
		Dagger,
		Short_Sword,
		Long_Sword,
		Broad_Sword,
		Bastard_Sword,
		Wood_Axe,
		Battle_Axe,
		Hammer,
		Mace,
		Bludgeon,
		Crude_Sword,
		Falchion,
		Flail
	}

	public enum Classic2H
	{
		Spear,
		Pike,
		Broad_Sword_2H,
		Lucerne_Hammer,
		Double_Axe,
		Fauchard,
		Staff
	}

	public enum SpecialHead
	{
		Centurion_Helmet,
		Spartan_Helmet,
		Hat_of_magi,
		Mongol_Helmet,
		Armet
	}

	public enum SpecialTorso
	{
		Monk_Robe,
		Mage_Robe,
		Scaled_Plate,
		Mithril_Chain,
		Elven_Hide
	}

	public enum SpecialGauntlet
	{
		Defense_Bracer,
		Mithril_Gauntlet,
		Plate_Gauntlet,
		Archer_Gauntlet
	}

	public enum SpecialBoot
	{
		Ninja_Boots,
		Forest_Boots,
		High_Boots
	}

	public enum SpecialCloak
	{
		Cloak_of_Magi,
		Forest_Cape,
		Elven_Cloak
	}

	public enum SpecialNecklace
	{
		Life_Amulet,
		Elemental_Necklace,
		Mana_Amulet
	}

	public enum SpecialRing
	{
		Gold_Ring,
		Blue_Ring,
		Dark_Ring
	}

	public enum SpecialShield
	{
		Crusader_Shield,
		Spartan_Shield,
		Vicking_Shield,
		Spiked_Shield,
		Royal_Shield,
		Dark_Ecu
	}

	public enum SpecialRanged
	{
		War_Bow,
		Elven_Bow,
		Royal_Bow,
		Scepter_of_Fire,
		Scepter_of_Water,
		Bone_Scepter,
		Hankyu,
		Natural_Bow
	}

	public enum SpecialThrown
	{
		Barbed_Dart,
		Large_Shuriken,
		Sagaie,
		Dai_Kunai,
		Francisque,
		Tomahawk
	}

	public enum Special1H
	{
		Curved_Dagger,
		War_Axe,
		Lance_Sword,
		Morning_Star,
		Royal_Sword,
		Winged_Mace,
		Royal_Hammer,
		Katana,
		Ninjato,
		Elven_Scimitar,
		Spiked_Mace
	}

	public enum Special2H
	{
		Halberd,
		Lance,
		Polleaxe,
		Trident,
		Staff_of_Nature,
		Staff_of_Peace,
		Staff_Of_Magi,
		Bone_Staff,
		Espadon,
		Orc_Axe,
		Vicking_Axe
	}

	public enum NamedHead
	{
		Armet_of_Cyndaria,
		Merlin_Hat,
		Dragon_Armet
	}

	public enum NamedTorso
	{
		Robe_of_Merlin,
		Plate_of_Justice,
		Dragon_Plate
	}

	public enum NamedGauntlet
	{
		Bracer_of_Archery,
		Gauntlet_of_Ninjutsu
	}

	public enum NamedBoot
	{
		Boots_of_Shadow,
		Boots_of_Speed
	}

	public enum NamedCloak
	{
		Cloak_of_Shadow,
		Cloak_of_Fire
	}

	public enum NamedNecklace
	{
		Amulet_of_Peace,
		Demonic_Eye,
		Necklace_of_Life,
		Necklace_of_Magi,
		Ice_Necklace
	}

	public enum NamedRing
	{
		Ring_of_Fire,
		Ring_of_Venom
	}

	public enum NamedShield
	{
		Eagle_Shield,
		Shield_of_Justice,
		Samurai_Shield
	}

	public enum NamedRanged
	{
		Bow_of_Night,
		Bow_of_Shadow,
		Celestial_Bow,
		Scepter_of_Tyche,
		Scepter_of_Silvanus,
		Bow_Of_Idun
	}

	/// <summary>
	/// Has a single member, so its only value is 0, and an unset field already holds Star_Shuriken.
	/// </summary>
	public enum NamedThrown
	{
		Star_Shuriken
	}

	public enum Named1H
	{
		Moon_Dagger,
		Dagger_of_Venom,
		Flametongue,
		Sword_of_Darkness,
		Sword_of_Justice,
		Mace_of_Order
	}

	public enum Named2H
	{
		Dragon_Lance,
		Sword_of_Marduk,
		Axe_of_Cyndaria,
		Hammer_of_Marduk,
		Staff_of_Hecate,
		Staff_of_Tyche,
		Staff_of_Idun
	}

	/// <summary>
	/// Classic is 0, Special 1 and Named 2, matching the three prefixes of the per-slot name lists.
	/// </summary>
	public enum Particularity
	{
		Classic,
		Special,
		Named
	}

	/// <summary>
	/// Unlike ArmorType, it uses Boot and Shield and leaves out Gauntlet and Cloak, which JewelSlot
	/// lists instead. Head is 0 in both ArmorSlot and ArmorType.
	/// </summary>
	public enum ArmorSlot
	{
		Head,
		Torso,
		Boot,
		Shield
	}

	public enum JewelSlot
	{
		Ring,
		Necklace,
		Cloak,
		Gauntlet
	}

	public enum ArmorType
	{
		Head,
		Torso,
		Gauntlet,
		Boots,
		Cloak,
		OffHand
	}

	/// <summary>
	/// Has six members, like Affinity, so any index from 0 to 5 that is valid in one is valid in
	/// the other.
	/// </summary>
	public enum AffinityTitle
	{
		Champion,
		Heavy,
		Runic,
		Ninja,
		Hunter,
		Merchant
	}

	public enum Affinity
	{
		OneHanded,
		TwoHanded,
		Runes,
		Thrown,
		Ranged,
		Appraise
	}

	public enum Runes
	{
		Justice,
		Fury,
		Dark,
		Draconic,
		Elfic,
		Sylvan,
		Wind,
		Drownic,
		Life,
		Death,
		Nature,
		Chaos,
		Fire,
		Water,
		Air,
		Earth,
		Ninjutsu,
		Poison,
		Shadow,
		Robbery
	}

	/// <summary>
	/// RuneTarget and RuneRange both start with self as 0, so an unset field of either type reads
	/// as self.
	/// </summary>
	public enum RuneTarget
	{
		self,
		enemy,
		zone
	}

	public enum RuneRange
	{
		self,
		melee,
		distance
	}

	/// <summary>
	/// Shares many names with SpellNames, but the numbers differ. Divine_Armor is 4 here and 0
	/// there, and Blood_Thirst is 9 here and 6 there, because SpellNames adds spells such as
	/// Furious_Attack that have no buff here.
	/// </summary>
	public enum Buffs
	{
		Poisoned,
		Cursed,
		OnFire,
		Starving,
		Divine_Armor,
		Retribution,
		Divine_Sword,
		Angel_Strength,
		Armor_Breaker,
		Blood_Thirst,
		Dark_Aura,
		Soul_Blade,
		Evil_Eye,
		Heat_Weapon,
		Fire_Blade,
		Bulls_Eye,
		Elven_Bow,
		Elven_Speed,
		Lucky_Shots,
		Sylvan_Strength,
		Poisonous_Leaf,
		Wind_Shield,
		Ice_Arrows,
		Dark_Repulsor,
		Benediction,
		Divine_Presence,
		Cure_Weakness,
		Bone_Armor,
		Turn_Undead,
		Peace,
		Cells_Vibration,
		Chaotic_Force,
		Entropic_Balance,
		Protection_Bubble,
		Air_Walk,
		Mirror_Image,
		Poison_Weapon,
		Moon_Shadow,
		Hide_In_Shadow,
		Shadow_Weapon,
		Larceny,
		Blockade,
		Haste,
		Bleeding,
		Weakness,
		Strength,
		Sleeping,
		Running,
		Weak
	}

	/// <summary>
	/// Also holds spells with no Buffs member of the same name, such as Heal and Fire_Ball, so not
	/// every value has a matching buff.
	/// </summary>
	public enum SpellNames
	{
		Divine_Armor,
		Retribution,
		Divine_Sword,
		Angel_Strength,
		Armor_Breaker,
		Furious_Attack,
		Blood_Thirst,
		Whirlwind,
		Dark_Aura,
		Soul_Blade,
		Soul_Projection,
		Evil_Eye,
		Heat_Weapon,
		Fire_Blade,
		Dragon_Breath,
		Dragon_Fire,
		Bulls_Eye,
		Elven_Bow,
		Multi_Shot,
		Elven_Speed,
		Lucky_Shots,
		Sylvan_Strength,
		Circular_Attack,
		Poisonous_Leaf,
		Wind_Shield,
		Wind_Arrow,
		Fog_Of_War,
		Ice_Arrows,
		Dark_Shot,
		Dark_Repulsor,
		Poisonous_Arrows,
		Underworld_Spores,
		Benediction,
		Heal,
		Divine_Presence,
		Raise_Dead,
		Cure_Weakness,
		Bone_Armor,
		Turn_Undead,
		Bring_Death,
		Create_Food,
		Peace,
		Reincarnate,
		Call_Lightning,
		Cells_Vibration,
		Chaotic_Force,
		Entropic_Balance,
		Chaotic_Ball,
		Flame,
		Fire_Ball,
		Fire_Pillar,
		Meteor_Sworm,
		Protection_Bubble,
		Water_Geyser,
		Tsunami,
		Ice_Storm,
		Air_Walk,
		Rafale,
		Mirror_Image,
		Tornado,
		Hurl_Rock,
		Destroy_Wall,
		Earth_Grab,
		Earth_Fists,
		Ghost_Kunai,
		Air_Slices,
		Air_Impact,
		Ghost_Attack,
		Poison_Weapon,
		Poison_Bolt,
		Poison_Burst,
		Poison_Trap,
		Moon_Shadow,
		Hide_In_Shadow,
		Shadow_Weapon,
		Shadow_Bolt,
		Trap,
		Larceny,
		Blockade,
		Haste
	}

	public enum trapType
	{
		Basic,
		Magic,
		Fire,
		Poison,
		Bleed,
		Curse
	}

	/// <summary>
	/// empty is 0, so a room type field that is never set reads as empty.
	/// </summary>
	public enum RoomArcheType
	{
		empty,
		hall,
		columns,
		chasm,
		dining,
		throne,
		guard,
		prison,
		training,
		kitchen,
		wizardry,
		alchemy,
		storage,
		catacomb,
		forge,
		church,
		spidernest,
		monsterlair,
		vodun,
		embalm,
		torture,
		bath
	}

	/// <summary>
	/// none is 0, so an unset hazard field means no hazard.
	/// </summary>
	public enum RoomHazard
	{
		none,
		flooded,
		sewerspill,
		overgrown,
		trapped,
		hidden,
		locked,
		onfire
	}

	public enum Divinity
	{
		Ishtar,
		Marduk,
		Silvanus,
		Dunatis,
		Hel,
		Idun,
		Hecate,
		Tyche,
		Kali,
		Ratri
	}

	public enum Consummables
	{
		Potion_Random,
		Scroll_random,
		Stones,
		Arrows,
		Heart,
		Mana_Charm,
		Food_Random
	}

	/// <summary>
	/// empty is 0, so an unset shortcut field reads as empty.
	/// </summary>
	public enum ShortcutType
	{
		empty,
		scroll,
		potion,
		food,
		rune
	}

	/// <summary>
	/// Six states, 0 to 5. Crawler is 0 and is the default.
	/// </summary>
	public enum GameState
	{
		Crawler,
		Inventory,
		Menu,
		Editor,
		Reading,
		GameOver
	}

	public enum Dungeons
	{
		Royal_Crypt,
		DanhGa_Dungeon,
		KalTu_Pyramid,
		Laimos_Stronghold,
		Astral_Plane
	}

	/// <summary>
	/// Twelve skill names, from ATHLETICS as 0 to ACROBATICS as 11.
	/// </summary>
	public enum SkillsToLevel
	{
		ATHLETICS,
		ARCHERY,
		LOGIC,
		PIETY,
		HERBALISM,
		ARCANISM,
		ALCHEMY,
		VITALITY,
		MARKSMANSHIP,
		SOLDIERING,
		LUCK,
		ACROBATICS
	}

	/// <summary>
	/// Permanent is 0 and is the default, and AutoSave is 1.
	/// </summary>
	public enum typeDeath
	{
		Permanent,
		AutoSave
	}
}
