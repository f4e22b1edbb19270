// Stand-in for Steamworks.NET's SteamUserStats: leaderboards, stats and achievements of the local user. They hold
// what the code uploads and sets in this run, in memory, and nothing else.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
	public static class SteamUserStats
	{
		static readonly List<string> leaderboards = new List<string>();
		// The scores of each leaderboard, by user.
		static readonly Dictionary<ulong, Dictionary<ulong, int>> scores = new Dictionary<ulong, Dictionary<ulong, int>>();
		static readonly List<LeaderboardEntry_t[]> downloads = new List<LeaderboardEntry_t[]>();
		static readonly Dictionary<string, int> stats = new Dictionary<string, int>();
		static readonly Dictionary<string, bool> achievements = new Dictionary<string, bool>();
		static readonly List<string> achievementsToStore = new List<string>();

		internal static void Clear()
		{
			leaderboards.Clear();
			scores.Clear();
			downloads.Clear();
			stats.Clear();
			achievements.Clear();
			achievementsToStore.Clear();
		}

		// Any name gives a board, empty until a score is uploaded to it.
		public static SteamAPICall_t FindLeaderboard(string pchLeaderboardName)
		{
			if (!leaderboards.Contains(pchLeaderboardName)) leaderboards.Add(pchLeaderboardName);
			var board = new SteamLeaderboard_t((ulong)leaderboards.IndexOf(pchLeaderboardName) + 1);
			return SteamAPI.Call(new LeaderboardFindResult_t { m_hSteamLeaderboard = board });
		}

		// KeepBest (the only method used) keeps the higher of the stored and the new score.
		public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
		{
			if (hSteamLeaderboard.m_SteamLeaderboard > 0 && hSteamLeaderboard.m_SteamLeaderboard <= (ulong)leaderboards.Count)
			{
				if (!scores.TryGetValue(hSteamLeaderboard.m_SteamLeaderboard, out var board))
					scores[hSteamLeaderboard.m_SteamLeaderboard] = board = new Dictionary<ulong, int>();
				ulong user = SteamUser.GetSteamID().m_SteamID;
				if (!board.TryGetValue(user, out int old) || nScore > old) board[user] = nScore;
			}
			return SteamAPI.Call(new LeaderboardScoreUploaded_t());
		}

		// The entries ranked nRangeStart..nRangeEnd (ranks count from 1; 0 is taken as 1), best score first.
		public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardDataRequest eLeaderboardDataRequest, int nRangeStart, int nRangeEnd)
		{
			scores.TryGetValue(hSteamLeaderboard.m_SteamLeaderboard, out var board);
			int first = Math.Max(1, nRangeStart);
			var entries = (board ?? new Dictionary<ulong, int>()).OrderByDescending(e => e.Value)
				.Where((e, i) => i + 1 >= first && i + 1 <= nRangeEnd)
				.Select(e => new LeaderboardEntry_t { m_steamIDUser = new CSteamID(e.Key), m_nScore = e.Value }).ToArray();
			downloads.Add(entries);
			return SteamAPI.Call(new LeaderboardScoresDownloaded_t
			{
				m_hSteamLeaderboard = hSteamLeaderboard,
				m_hSteamLeaderboardEntries = new SteamLeaderboardEntries_t((ulong)downloads.Count),
				m_cEntryCount = entries.Length
			});
		}

		public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t hSteamLeaderboardEntries, int index, out LeaderboardEntry_t pLeaderboardEntry, int[] pDetails, int cDetailsMax)
		{
			pLeaderboardEntry = default;
			ulong n = hSteamLeaderboardEntries.m_SteamLeaderboardEntries;
			if (n == 0 || n > (ulong)downloads.Count || index < 0 || index >= downloads[(int)n - 1].Length) return false;
			pLeaderboardEntry = downloads[(int)n - 1][index];
			return true;
		}

		// The stats of the local user arrive with a UserStatsReceived_t notice.
		public static bool RequestCurrentStats()
		{
			if (!SteamAPI.Initialized) return false;
			Callback<UserStatsReceived_t>.Post(new UserStatsReceived_t { m_nGameID = (ulong)new CGameID(SteamUtils.GetAppID()), m_eResult = EResult.k_EResultOK });
			return true;
		}

		public static bool SetStat(string pchName, int nData)
		{
			stats[pchName] = nData;
			return true;
		}

		// False, and 0, for a stat never set.
		public static bool GetStat(string pchName, out int pData)
		{
			return stats.TryGetValue(pchName, out pData);
		}

		public static bool SetAchievement(string pchName)
		{
			if (!achievements.TryGetValue(pchName, out bool had) || !had) achievementsToStore.Add(pchName);
			achievements[pchName] = true;
			return true;
		}

		// False for an achievement never set.
		public static bool GetAchievement(string pchName, out bool pbAchieved)
		{
			return achievements.TryGetValue(pchName, out pbAchieved);
		}

		// No display names nor descriptions are known.
		public static string GetAchievementDisplayAttribute(string pchName, string pchKey)
		{
			return "";
		}

		// Notices UserStatsStored_t, and UserAchievementStored_t for each achievement set since the last store.
		public static bool StoreStats()
		{
			if (!SteamAPI.Initialized) return false;
			ulong game = (ulong)new CGameID(SteamUtils.GetAppID());
			Callback<UserStatsStored_t>.Post(new UserStatsStored_t { m_nGameID = game, m_eResult = EResult.k_EResultOK });
			foreach (string name in achievementsToStore)
				Callback<UserAchievementStored_t>.Post(new UserAchievementStored_t());
			achievementsToStore.Clear();
			return true;
		}
	}
}
