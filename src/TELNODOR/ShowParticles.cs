namespace TELNODOR
{
	/// <summary>
	/// Index of each floating combat text in GameData.ShowInfo, in the order LoadResources fills
	/// it. Left and right variants sit side by side.
	/// </summary>
	public enum ShowParticles
	{
		Levelup,
		Crit,
		Evade,
		Miss,
		DamageLeft,
		DamageRight,
		DamageCritLeft,
		DamageCritRight,
		DamagePoison,
		DamageFire,
		SkillUp,
		DamageRetri,
		DamageBleed,
		DamageArmor,
		Scared,
		DamageMLeft,
		DamageMRight,
		DamageMCritLeft,
		DamageMCritRight
	}
}
