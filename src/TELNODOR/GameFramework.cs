/*
 * More plain enums: attack kinds and elements, gender, class, monster kinds and difficulty, food,
 * animation states, actor types, skill ranks and skills. None sets explicit values, so members
 * count from zero in order.
 */
using System;
namespace TELNODOR
{
	public enum attackType
	{
		Melee,
		Ranged,
		Rune
	}

	public enum typeGender
	{
		Male,
		Female
	}

	public enum typeClass
	{
		Warrior,
		Archer,
		Priest,
		Mage,
		Thief
	}

	/// <summary>
	/// Creature kinds take 0 to 10, the zone kinds 11 to 15, and Trap is 16.
	/// </summary>
	public enum typeMob
	{
		Feral,
		Poisonous,
		Elemental,
		Magical,
		Undead,
		Vampiric,
		Mimic,
		Cube,
		Dragon,
		Demon,
		Human,
		FogZone,
		PoisonZone,
		FireZone,
		VoidZone,
		IceStormZone,
		Trap
	}

	/// <summary>
	/// Nightmare, as 3, is the one member beyond the three shared with MonsterStrength.
	/// </summary>
	public enum MonsterDiff
	{
		Standard,
		Tough,
		Wimpy,
		Nightmare
	}

	public enum Food
	{
		Berrie,
		Mushroom,
		Cheese,
		Bread,
		Fish,
		Chicken,
		Steak
	}

	/// <summary>
	/// CastRune1 to CastRune4 are 6 to 9, while Skills lists Rune1 to Rune4 as 4 to 7, so the two
	/// enums do not match by int.
	/// </summary>
	public enum AnimState
	{
		Idle,
		Walk,
		Attack,
		Die,
		AttackRanged,
		AttackThrown,
		CastRune1,
		CastRune2,
		CastRune3,
		CastRune4,
		Search,
		Sleep
	}

	public enum ActorType
	{
		Monster,
		Hero,
		NPC,
		Projectile,
		GiantMonster,
		EpicMonster,
		Boss,
		ForceWall,
		ZoneEffect,
		Trap
	}

	public enum attackElement
	{
		Basic,
		Magic,
		Fire,
		Water,
		Earth,
		Electricity,
		Void,
		Poison,
		Divine,
		Chaos,
		Wind,
		Nature,
		Death
	}

	/// <summary>
	/// Eleven ranks, from Neophyte as 0 to ArchMaster as 10.
	/// </summary>
	public enum SkillLevel
	{
		Neophyte,
		Novice,
		Apprentice,
		Journeyman,
		Craftsman,
		Artisan,
		Adept,
		Expert,
		Veteran,
		Master,
		ArchMaster
	}

	public enum Skills
	{
		Melee1H,
		Melee2H,
		Ranged,
		Thrown,
		Rune1,
		Rune2,
		Rune3,
		Rune4,
		Appraise
	}
}
