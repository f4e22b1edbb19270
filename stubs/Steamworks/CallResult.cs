// Stand-in for Steamworks.NET's CallResult<T> and Callback<T>: the handlers that receive the answer to one call and
// the notices of a kind. Both are delivered by SteamAPI.RunCallbacks (SteamManager calls it every frame).
using System.Linq;

namespace Steamworks
{
	public sealed class CallResult<T>
	{
		public delegate void APIDispatchDelegate(T param, bool bIOFailure);

		APIDispatchDelegate m_Func;
		ulong m_hAPICall;

		public CallResult(APIDispatchDelegate func = null)
		{
			m_Func = func;
		}

		public static CallResult<T> Create(APIDispatchDelegate func = null)
		{
			return new CallResult<T>(func);
		}

		// Waits for the answer to hAPICall (instead of any call set before), for func if given, else the handler it has.
		public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
		{
			if (func != null) m_Func = func;
			ulong handle = m_hAPICall = hAPICall.m_SteamAPICall;
			SteamAPI.Dispatch(() =>
			{
				if (m_hAPICall != handle || !SteamAPI.TakeResult(handle, out object result)) return;
				m_hAPICall = 0;
				m_Func?.Invoke((T)result, false);
			});
		}
	}

	public sealed class Callback<T>
	{
		public delegate void DispatchDelegate(T param);

		readonly DispatchDelegate m_Func;

		Callback(DispatchDelegate func)
		{
			m_Func = func;
		}

		public static Callback<T> Create(DispatchDelegate func)
		{
			var callback = new Callback<T>(func);
			SteamAPI.callbacks.Add(callback);
			return callback;
		}

		// Sends a notice to every handler of its kind, at the next RunCallbacks.
		internal static void Post(T param)
		{
			SteamAPI.Dispatch(() =>
			{
				foreach (var callback in SteamAPI.callbacks.OfType<Callback<T>>().ToArray()) callback.m_Func(param);
			});
		}
	}
}
