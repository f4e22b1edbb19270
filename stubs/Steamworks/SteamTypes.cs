// Stand-in for Steamworks.NET's handles, ids, enums and callback structs that SteamStatsAndAchievements uses.
namespace Steamworks
{
	public enum EResult
	{
		k_EResultOK = 1,
		k_EResultInvalidParam = 8
	}

	public enum ELeaderboardUploadScoreMethod
	{
		k_ELeaderboardUploadScoreMethodKeepBest = 1
	}

	public enum ELeaderboardDataRequest
	{
		k_ELeaderboardDataRequestGlobal = 0
	}

	public struct SteamAPICall_t
	{
		public ulong m_SteamAPICall;
		public SteamAPICall_t(ulong value) { m_SteamAPICall = value; }
	}

	public struct SteamLeaderboard_t
	{
		public ulong m_SteamLeaderboard;
		public SteamLeaderboard_t(ulong value) { m_SteamLeaderboard = value; }
	}

	public struct SteamLeaderboardEntries_t
	{
		public ulong m_SteamLeaderboardEntries;
		public SteamLeaderboardEntries_t(ulong value) { m_SteamLeaderboardEntries = value; }
	}

	public struct AppId_t
	{
		public uint m_AppId;
		public AppId_t(uint value) { m_AppId = value; }
	}

	public struct CSteamID
	{
		public ulong m_SteamID;
		public CSteamID(ulong value) { m_SteamID = value; }
	}

	public struct CGameID
	{
		public ulong m_GameID;
		public CGameID(AppId_t appId) { m_GameID = appId.m_AppId; }
		public static explicit operator ulong(CGameID id) => id.m_GameID;
	}

	/// <summary>
	/// Only user and score; Steamworks.NET's entry also has the global rank, detail count and UGC
	/// handle.
	/// </summary>
	public struct LeaderboardEntry_t
	{
		public CSteamID m_steamIDUser;
		public int m_nScore;
	}

	/// <summary>
	/// Lacks the m_bLeaderboardFound flag of Steamworks.NET's struct.
	/// </summary>
	public struct LeaderboardFindResult_t
	{
		public SteamLeaderboard_t m_hSteamLeaderboard;
	}

	// The scripts read nothing of it.
	public struct LeaderboardScoreUploaded_t
	{
	}

	public struct LeaderboardScoresDownloaded_t
	{
		public SteamLeaderboard_t m_hSteamLeaderboard;
		public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries;
		public int m_cEntryCount;
	}

	/// <summary>
	/// Lacks the m_steamIDUser of Steamworks.NET's struct.
	/// </summary>
	public struct UserStatsReceived_t
	{
		public ulong m_nGameID;
		public EResult m_eResult;
	}

	public struct UserStatsStored_t
	{
		public ulong m_nGameID;
		public EResult m_eResult;
	}

	// The scripts read nothing of it.
	public struct UserAchievementStored_t
	{
	}
}
