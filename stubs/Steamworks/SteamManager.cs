// Stand-in for Steamworks.NET's SteamManager script: the object, made on first use and kept across scene loads, that
// starts the Steam API and delivers its answers every frame.
using Steamworks;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
	static SteamManager s_instance;
	bool m_bInitialized;

	static SteamManager Instance => s_instance != null ? s_instance : new GameObject("SteamManager").AddComponent<SteamManager>();

	public static bool Initialized => Instance.m_bInitialized;

	void Awake()
	{
		if (s_instance != null)
		{
			Destroy(gameObject);
			return;
		}
		s_instance = this;
		DontDestroyOnLoad(gameObject);
		m_bInitialized = SteamAPI.Init();
	}

	void Update()
	{
		SteamAPI.RunCallbacks();
	}

	void OnDestroy()
	{
		if (s_instance != this) return;
		s_instance = null;
		SteamAPI.Shutdown();
	}
}
