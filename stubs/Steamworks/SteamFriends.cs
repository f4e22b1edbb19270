// Stand-in for Steamworks.NET's SteamUser, SteamFriends and SteamUtils: the signed-in local user (named after the
// account of this machine), with a blank avatar; nobody else is known.
using System;

namespace Steamworks
{
	public static class SteamUser
	{
		static readonly CSteamID localUser = new CSteamID(76561197960265729UL);

		public static CSteamID GetSteamID()
		{
			return localUser;
		}
	}

	public static class SteamFriends
	{
		public static string GetPersonaName()
		{
			return Environment.UserName;
		}

		// "" for a user who isn't known.
		public static string GetFriendPersonaName(CSteamID steamIDFriend)
		{
			return steamIDFriend.m_SteamID == SteamUser.GetSteamID().m_SteamID ? GetPersonaName() : "";
		}

		// The image handle of the user's avatar (1, the blank one), 0 if there is none.
		public static int GetLargeFriendAvatar(CSteamID steamIDFriend)
		{
			return steamIDFriend.m_SteamID == SteamUser.GetSteamID().m_SteamID ? SteamUtils.BlankAvatar : 0;
		}
	}

	public static class SteamUtils
	{
		internal const int BlankAvatar = 1;
		const uint AvatarSize = 184;

		public static AppId_t GetAppID()
		{
			return new AppId_t(480);
		}

		public static bool GetImageSize(int iImage, out uint pnWidth, out uint pnHeight)
		{
			pnWidth = pnHeight = iImage == BlankAvatar ? AvatarSize : 0;
			return iImage == BlankAvatar;
		}

		// Fills the buffer with the image's pixels, RGBA: all clear for the blank avatar.
		public static bool GetImageRGBA(int iImage, byte[] pubDest, int nDestBufferSize)
		{
			if (iImage != BlankAvatar || nDestBufferSize < AvatarSize * AvatarSize * 4) return false;
			Array.Clear(pubDest, 0, (int)(AvatarSize * AvatarSize * 4));
			return true;
		}
	}
}
