namespace TELNODOR
{
	/// <summary>
	/// Index of a floating text in GameData.ShowInfo, in the order LoadResources fills it: the
	/// level-up text comes first.
	/// </summary>
	public enum ShowParticles
	{
		Levelup
	}
}
