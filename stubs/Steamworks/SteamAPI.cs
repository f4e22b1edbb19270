// Stand-in for Steamworks.NET's SteamAPI: the link to a Steam client that signs in a local user. The answers to
// calls and the notices wait for the next RunCallbacks, as they would come from the client.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	public static class SteamAPI
	{
		static bool initialized;
		static ulong lastCall;
		static readonly Dictionary<ulong, object> results = new Dictionary<ulong, object>();
		static List<Action> pending = new List<Action>();
		internal static readonly List<object> callbacks = new List<object>();

		internal static bool Initialized => initialized;

		public static bool Init()
		{
			initialized = true;
			return true;
		}

		// Forgets the session: the calls and handlers waiting, and what was set and uploaded.
		public static void Shutdown()
		{
			initialized = false;
			results.Clear();
			pending.Clear();
			callbacks.Clear();
			SteamUserStats.Clear();
		}

		// Delivers what came in since the last time; what the handlers start now comes in next time.
		public static void RunCallbacks()
		{
			var now = pending;
			pending = new List<Action>();
			foreach (var deliver in now) deliver();
		}

		// A call whose answer is ready: the handle that a CallResult waits on.
		internal static SteamAPICall_t Call(object result)
		{
			results[++lastCall] = result;
			return new SteamAPICall_t(lastCall);
		}

		internal static bool TakeResult(ulong handle, out object result)
		{
			return results.Remove(handle, out result);
		}

		internal static void Dispatch(Action deliver)
		{
			pending.Add(deliver);
		}
	}
}
