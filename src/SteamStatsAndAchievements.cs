/*
 * Connects the game to Steam for one global leaderboard, the local and top-ten players' avatars,
 * and achievements and stats mirrored from counters kept in Main. On start it initialises the
 * Steam API and looks up the leaderboard asynchronously. A coroutine then uploads the score from
 * the first entry of Main.ListDeathStats, downloads the top entries and loads the local player's
 * avatar, spacing these steps with fixed waits. The download handler fills Main's top-player
 * arrays and turns each ready avatar into a sprite. Separately, Update requests the user's stats,
 * waits for OnUserStatsReceived to mark them valid, then each frame unlocks any achievement whose
 * Main.achievUnlock flag is set and stores stats when flagged. Leaderboard state is static and
 * shared, while stats state belongs to the instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Steamworks;

class SteamStatsAndAchievements : MonoBehaviour
{
    /// <summary>
    /// Cached by Instance; it stays null until Instance is first read while a component exists in
    /// the loaded scene.
    /// </summary>
    private static SteamStatsAndAchievements _instance;

    /// <summary>
    /// Lazily finds the component in the loaded scene and caches it; it returns null when none
    /// exists and searches again on the next read while the cache is null.
    /// </summary>
    public static SteamStatsAndAchievements Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SteamStatsAndAchievements>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Start runs after OnEnable, so the CallResult created at the end here replaces the one
    /// OnEnable made; both are bound to this instance's download handler.
    /// </summary>
    void Start()
    {
        // Keeps this object, its coroutines and its callback registrations alive across scene
        // loads.
        DontDestroyOnLoad(gameObject);

        // The upload coroutine and Main.isOnSteam depend on SteamAPI.Init succeeding, but
        // InitBoard below runs either way.
        if (SteamAPI.Init())
        {
            StartCoroutine("UploadAllScores");

            Main.isOnSteam = true;
        }

        // Starts the asynchronous leaderboard lookup; s_initialized stays false until
        // OnLeaderboardFindResult runs, so uploads and downloads are refused until then.
        InitBoard();

        // The static field's initializer has no handler, and GetBestScore calls Set with only a
        // handle, so downloads reach OnLeaderboardScoresDownloaded only because of this binding.
        LeaderboardScoresDownloaded = CallResult<LeaderboardScoresDownloaded_t>.Create(OnLeaderboardScoresDownloaded);
    }

    /// <summary>
    /// Issues the lookup for s_leaderboardName and routes its completion through m_findResult to
    /// OnLeaderboardFindResult, which stores the handle the other leaderboard calls need.
    /// </summary>
    public static void InitBoard()
    {
        SteamAPICall_t handle = SteamUserStats.FindLeaderboard(s_leaderboardName);
        m_findResult.Set(handle, OnLeaderboardFindResult);
    }

    /// <summary>
    /// KeepBest makes Steam keep whichever of the stored and the new score ranks better under the
    /// leaderboard's sort order, so a worse run never replaces a better one.
    /// </summary>
    public static void UpdateScore(int score)
    {
        // s_initialized is set only by OnLeaderboardFindResult; before that s_currentLeaderboard
        // holds no found leaderboard, so the call is skipped with a log message instead of sent.
        if (!s_initialized)
        {
            Debug.Log("Can't upload to the leaderboard because isn't loadded yet");
            return;
        }

        // The null details array with a count of 0 uploads the bare score with no extra detail
        // values.
        SteamAPICall_t handle = SteamUserStats.UploadLeaderboardScore(s_currentLeaderboard,
            ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, score, null, 0);
        m_uploadResult.Set(handle, OnLeaderboardUploadResult);
    }

    /// <summary>
    /// Requests the global entries in the range 0 to 10; nothing is returned here, and the entries
    /// arrive later in OnLeaderboardScoresDownloaded through the handler bound in Start or
    /// OnEnable.
    /// </summary>
    public static void GetBestScore()
    {
        if (!s_initialized)
        {
            Debug.Log("Can't download the entry because isn't loadded yet");
            return;
        }

        SteamAPICall_t handle = SteamUserStats.DownloadLeaderboardEntries(s_currentLeaderboard,
            ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal, 0, 10);
        LeaderboardScoresDownloaded.Set(handle);

    }

    /// <summary>
    /// FindLeaderboard looks the leaderboard up by this exact string, so it must match the name
    /// configured for the app on Steam.
    /// </summary>
    static string s_leaderboardName = "bestrogue";
    /// <summary>
    /// Filled by OnLeaderboardFindResult and passed to every upload and download.
    /// </summary>
    static SteamLeaderboard_t s_currentLeaderboard;
    /// <summary>
    /// Handle to the most recently downloaded entry set, read one entry at a time with
    /// GetDownloadedLeaderboardEntry.
    /// </summary>
    static SteamLeaderboardEntries_t m_SteamLeaderboardEntries;
    /// <summary>
    /// Gate for UpdateScore and GetBestScore; UploadAllScores clears it before re-running the
    /// lookup.
    /// </summary>
    static bool s_initialized = false;
    /// <summary>
    /// Each CallResult tracks an outstanding Steam call and dispatches its completion to a handler;
    /// these are static so the static methods above can use them.
    /// </summary>
    static CallResult<LeaderboardFindResult_t> m_findResult = new CallResult<LeaderboardFindResult_t>();
    static CallResult<LeaderboardScoreUploaded_t> m_uploadResult = new CallResult<LeaderboardScoreUploaded_t>();
    /// <summary>
    /// Rebound to an instance handler in Start and OnEnable, so the last component to run either of
    /// those receives all leaderboard downloads.
    /// </summary>
    static CallResult<LeaderboardScoresDownloaded_t> LeaderboardScoresDownloaded = new CallResult<LeaderboardScoresDownloaded_t>();
    ELeaderboardDataRequest myRequest;
    int currentNumi = 0;
    private const ELeaderboardUploadScoreMethod s_leaderboardMethod =
        ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest;

    /// <summary>
    /// Runs when the lookup completes; from then on UpdateScore and GetBestScore send their
    /// requests.
    /// </summary>
    static void OnLeaderboardFindResult(LeaderboardFindResult_t pCallback, bool failure)
    {
        s_currentLeaderboard = pCallback.m_hSteamLeaderboard;
        s_initialized = true;
    }

    static void OnLeaderboardUploadResult(LeaderboardScoreUploaded_t pCallback, bool failure)
    {
    }

    /// <summary>
    /// Copies each returned entry into slot i of Main.topPlayersScore, idTopPlayer and
    /// Main.topPlayersName, then loads avatars. With 4 entries returned, slots 0 to 3 are
    /// overwritten and slots 4 to 9 keep whatever they held before.
    /// </summary>
    void OnLeaderboardScoresDownloaded(LeaderboardScoresDownloaded_t pCallback, bool bIOFailure)
    {
        m_SteamLeaderboardEntries = pCallback.m_hSteamLeaderboardEntries;
        bool ret = false;

        // Scratch buffer with one slot per rank; GetDownloadedLeaderboardEntry fills slot i in
        // place through its out argument.
        LeaderboardEntry_t[] leadboard = new LeaderboardEntry_t[10];

        for (int i = 0; i < pCallback.m_cEntryCount; i++)
        {
            ret = SteamUserStats.GetDownloadedLeaderboardEntry(m_SteamLeaderboardEntries, i, out leadboard[i], null, 0);

            Main.topPlayersScore[i] = leadboard[i].m_nScore;
            idTopPlayer[i] = leadboard[i].m_steamIDUser;
            // LeaderboardEntry_t carries no name, so each name is looked up by the entry's Steam
            // ID.
            Main.topPlayersName[i] = SteamFriends.GetFriendPersonaName(idTopPlayer[i]);
        }

        // FetchTOP10Avatar walks all ten idTopPlayer slots, not only the ones filled by this
        // download.
        FetchTOP10Avatar();
    }

    ///
    /// Fetch steam score and update it
    ///

    IEnumerator UploadAllScores()
    {
        // Clearing the gate before InitBoard re-issues the lookup means UpdateScore and
        // GetBestScore are refused until that new lookup completes.
        s_initialized = false;
        InitBoard();
        // The steps are spaced by fixed one-second waits rather than by their results; if the
        // lookup has not completed in time, UpdateScore and GetBestScore log and return without
        // sending.
        yield return new WaitForSeconds(1.0f);
        UploadScore();
        yield return new WaitForSeconds(1.0f);
        GetBestScore();
        yield return new WaitForSeconds(1.0f);

        // AssignBestScore issues a second leaderboard download and starts the local avatar fetch.
        AssignBestScore();

        yield return new WaitForSeconds(0.5f);
        yield break;
    }

    /// <summary>
    /// Requests the leaderboard download, starts the coroutine that loads the local player's name
    /// and avatar, then calls SaveGame.PlayerPref; the download and avatar complete later, after
    /// this method has returned.
    /// </summary>
    public void AssignBestScore()
    {
        GetBestScore();
        StartCoroutine(FetchAvatar());

        SaveGame.PlayerPref();
    }

    IEnumerator WaitEntries()
    {
        LeaderboardEntry_t[] leadboard = new LeaderboardEntry_t[10];
        bool ret = false;
        ELeaderboardDataRequest myRequest = new ELeaderboardDataRequest();
        int currentNumi = 0;

        while (currentNumi < 10)
        {
            ret = SteamUserStats.GetDownloadedLeaderboardEntry(m_SteamLeaderboardEntries, currentNumi, out leadboard[currentNumi], null, 0);

            SteamUserStats.DownloadLeaderboardEntries(s_currentLeaderboard, myRequest, 0, 9);

            if (ret)
            {
                yield return null;
            }

            Main.topPlayersScore[currentNumi] = leadboard[currentNumi].m_nScore;
            idTopPlayer[currentNumi] = leadboard[currentNumi].m_steamIDUser;
            Main.topPlayersName[currentNumi] = SteamFriends.GetFriendPersonaName(idTopPlayer[currentNumi]);

            currentNumi++;

            yield return new WaitForSeconds(0.01f);
        }


        FetchTOP10Avatar();
    }

    /// <summary>
    /// Takes the score from the first element of Main.ListDeathStats, stores it as an int in
    /// Main.scoreTotal and uploads it, so the list must hold at least one element.
    /// </summary>
    void UploadScore()
    {
        Main.scoreTotal = (int)Main.ListDeathStats[0].Score;

        UpdateScore(Main.scoreTotal);
    }
    ///
    /// FETCH AVATAR FOR BEST PLAYER
    ///
    private Steamworks.CSteamID idBestPlayer;
    /// <summary>
    /// The Callback objects are held in fields so their registrations last as long as this
    /// component.
    /// </summary>
    protected Callback<Steamworks.UserStatsReceived_t> m_UserStatsReceived;
    protected Callback<Steamworks.UserStatsStored_t> m_UserStatsStored;
    protected Callback<Steamworks.UserAchievementStored_t> m_UserAchievementStored;

    /// <summary>
    /// Steam IDs of the downloaded entries by rank slot, written by OnLeaderboardScoresDownloaded
    /// and read by FetchTOP10Avatar.
    /// </summary>
    private CSteamID[] idTopPlayer = new CSteamID[10];
    /// <summary>
    /// Scratch image handle shared by the avatar loaders; each loader assigns it right before
    /// reading it, so a value left by another loader is never used.
    /// </summary>
    private int avatarInt;
    /// <summary>
    /// Avatar dimensions written by SteamUtils.GetImageSize, reused by every loader.
    /// </summary>
    private uint width, height;
    /// <summary>
    /// Each load creates a new texture; this field holds only the latest, and earlier textures
    /// remain referenced by the sprites made from them.
    /// </summary>
    private Texture2D downloadedAvatar;
    /// <summary>
    /// Sprite rectangle of 184 by 184 pixels from the texture's origin, the size of Steam's large
    /// avatars; the pivot below centres the sprite.
    /// </summary>
    Rect rect = new Rect(0, 0, 184, 184);
    Vector2 pivot = new Vector2(0.5f, 0.5f);
    static CallResult<LeaderboardFindResult_t>.APIDispatchDelegate fr = null;
    static CallResult<LeaderboardScoreUploaded_t>.APIDispatchDelegate fs = null;
    /// <summary>
    /// Waits frame by frame while Steam reports -1 for the local user's large avatar. For a handle
    /// above zero it stores the persona name and turns the RGBA image into Main.personaImage; a
    /// handle of 0 leaves both untouched.
    /// </summary>
    IEnumerator FetchAvatar()
    {
        avatarInt = SteamFriends.GetLargeFriendAvatar(SteamUser.GetSteamID());

        while (avatarInt == -1)
        {
            yield return null;
            avatarInt = SteamFriends.GetLargeFriendAvatar(SteamUser.GetSteamID());
        }

        if (avatarInt > 0)
        {
            Main.personaName = SteamFriends.GetPersonaName();

            SteamUtils.GetImageSize(avatarInt, out width, out height);
            if (width > 0 && height > 0)
            {
                // Four bytes per pixel: a 184 by 184 avatar needs 184 × 184 × 4 = 135,424 bytes.
                // The product is computed as uint and cast to int for GetImageRGBA.
                byte[] image = new byte[width * height * 4];
                SteamUtils.GetImageRGBA(avatarInt, image, (int)(width * height * 4));
                downloadedAvatar = new Texture2D((int)width, (int)height, TextureFormat.RGBA32, false);
                // The buffer matches the RGBA32 byte layout for this size, which
                // LoadRawTextureData requires; Apply uploads it before the sprite is created from
                // the texture.
                downloadedAvatar.LoadRawTextureData(image);
                downloadedAvatar.Apply();
                Main.personaImage = Sprite.Create(downloadedAvatar, rect, pivot);
            }
        }
    }

    void FetchBestAvatar()
    {
        avatarInt = SteamFriends.GetLargeFriendAvatar(idBestPlayer);

        if (avatarInt > 0)
        {
            SteamUtils.GetImageSize(avatarInt, out width, out height);
            if (width > 0 && height > 0)
            {
                byte[] image = new byte[width * height * 4];
                SteamUtils.GetImageRGBA(avatarInt, image, (int)(width * height * 4));
                downloadedAvatar = new Texture2D((int)width, (int)height, TextureFormat.RGBA32, false);
                downloadedAvatar.LoadRawTextureData(image);
                downloadedAvatar.Apply();
                Main.bestPlayerImage = Sprite.Create(downloadedAvatar, rect, pivot);
            }
        }
    }

    /// <summary>
    /// Converts each ready avatar into a sprite in Main.topPlayersImage[i]. Unlike FetchAvatar it
    /// does not wait, so a slot whose handle is not above zero keeps its previous sprite.
    /// </summary>
    void FetchTOP10Avatar()
    {
        for (int i = 0; i < 10; i++)
        {
            avatarInt = SteamFriends.GetLargeFriendAvatar(idTopPlayer[i]);

            if (avatarInt > 0)
            {
                SteamUtils.GetImageSize(avatarInt, out width, out height);
                if (width > 0 && height > 0)
                {
                    byte[] image = new byte[width * height * 4];
                    SteamUtils.GetImageRGBA(avatarInt, image, (int)(width * height * 4));
                    downloadedAvatar = new Texture2D((int)width, (int)height, TextureFormat.RGBA32, false);
                    downloadedAvatar.LoadRawTextureData(image);
                    downloadedAvatar.Apply();
                    Main.topPlayersImage[i] = Sprite.Create(downloadedAvatar, rect, pivot);
                }
            }
        }
    }
    //AVATAR
    private enum Achievement : int
    {
        /// <summary>
        /// Each member name is passed through ToString() as the Steam achievement API name, so it
        /// must match the app's configuration exactly; its position is also the Main.achievUnlock
        /// index Update tests, from feralhunter at 0 to mobhunter at 21.
        /// </summary>
        feralhunter,
        undeadbanisher,
        vampirekiller,
        poisonouscatcher,
        magicdestroyer,
        elementalwrath,
        dragonslayer,
        thekiller,
        thescoremonger,
        cashcow,
        thehungry,
        deadornot,
        thecaster,
        heroofcyndaria,
        legendofcyndaria,
        veteranofcyndaria,
        thenovice,
        junglebreacher,
        desertcrawler,
        mountainhustler,
        astralvoyager,
        mobhunter
    };
    /// <summary>
    /// One entry per enum member. The names and descriptions here are defaults that
    /// OnUserStatsReceived replaces with Steam's display attributes for every achievement it reads
    /// successfully.
    /// </summary>
    private Achievement_t[] m_Achievements = new Achievement_t[]
    {
        //UNLOCKABLE
        new Achievement_t(Achievement.feralhunter, "Feral Hunter", "Kill 100 Feral monsters."),
        new Achievement_t(Achievement.undeadbanisher, "Undead Banisher", "Kill 100 Undead monsters."),
        new Achievement_t(Achievement.vampirekiller, "Vampire Killer", "Kill 100 Drain monsters."),
        new Achievement_t(Achievement.poisonouscatcher, "Poisonous Catcher", "Kill 100 Poisonous monsters."),
        new Achievement_t(Achievement.magicdestroyer, "Magic Destroyer", "Kill 100 Magic monsters."),
        new Achievement_t(Achievement.elementalwrath, "Elemental Wrath", "Kill 100 Elemental monsters."),
        new Achievement_t(Achievement.dragonslayer, "Dragon Slayer", "Kill 10 Dragons."),
        new Achievement_t(Achievement.thekiller, "The Killer", "Kill 1000 monsters."),
        new Achievement_t(Achievement.thescoremonger, "The Scoremonger", "Totalize 1000 score points."),
        new Achievement_t(Achievement.cashcow, "Cashcow", "Totalize 1000 Gold in one run."),
        new Achievement_t(Achievement.thehungry, "The Hungry", "Reach starvation point."),
        new Achievement_t(Achievement.deadornot, "Dead or not", "Die 50 times."),
        new Achievement_t(Achievement.thecaster, "The Caster", "Cast 50 spells in one run."),
        new Achievement_t(Achievement.heroofcyndaria, "Hero of Cyndaria", "Finish the game once."),
        new Achievement_t(Achievement.legendofcyndaria, "Legend of Cyndaria", "Finish the game on hard mode."),
        new Achievement_t(Achievement.veteranofcyndaria, "Veteran of Cyndaria", "Unlock Veteran mode."),
        new Achievement_t(Achievement.thenovice, "The Novice", "Reach Floor3 dungeon."),
        new Achievement_t(Achievement.junglebreacher, "Jungle Breacher", "Reach Danh Ga jungle."),
        new Achievement_t(Achievement.desertcrawler, "Desert Crawler", "Reach Kal'Tu desert."),
        new Achievement_t(Achievement.mountainhustler, "Mountain Hustler", "Reach the Fire mountain."),
        new Achievement_t(Achievement.astralvoyager, "Astral Voyager", "Reach the Astral plane."),
        new Achievement_t(Achievement.mobhunter, "Mob Hunter", "Complete the Bestiary.")
    };

    /// <summary>
    /// Mutable record per achievement; its fields let GetAchievement write m_bAchieved directly as
    /// an out argument.
    /// </summary>
    private class Achievement_t
    {
        public Achievement m_eAchievementID;
        public string m_strName;
        public string m_strDescription;
        /// <summary>
        /// True once unlocked here or reported by Steam; Update skips achieved entries, so
        /// SetAchievement is not sent again for them.
        /// </summary>
        public bool m_bAchieved;

        ///<summary>
        /// Creates an Achievement. You must also mirror the data provided here in https://partner.steamgames.com/apps/achievements/yourappid
        ///</summary>
        // <param name="achievement">The "API Name Progress Stat" used to uniquely identify the achievement.</param>
        // <param name="name">The "Display Name" that will be shown to players in game and on the Steam Community.</param>
        // <param name="desc">The "Description" that will be shown to players in game and on the Steam Community.</param>
        public Achievement_t(Achievement achievementID, string name, string desc)
        {
            m_eAchievementID = achievementID;
            m_strName = name;
            m_strDescription = desc;
            // Every achievement starts as not achieved until Steam's stats arrive.
            m_bAchieved = false;
        }
    }

    // Our GameID
    private CGameID m_GameID;

    // Did we get the stats from Steam?
    private bool m_bRequestedStats;
    /// <summary>
    /// Set only by OnUserStatsReceived on a successful result; until then Update does no
    /// achievement work and OnGameStateChange ignores calls.
    /// </summary>
    private bool m_bStatsValid;

    // Should we store stats this frame?
    private bool m_bStoreStats;

    // Stats
    private int m_stat_feralkill;
    /// <summary>
    /// Each stat field is loaded from Steam in OnUserStatsReceived, overwritten from
    /// Main.achievNumi in OnGameStateChange and sent by name in Update.
    /// </summary>
    private int m_stat_undeadkill;
    private int m_stat_drainkill;
    private int m_stat_poisonkill;
    private int m_stat_magickill;
    private int m_stat_elementKill;
    private int m_stat_dragonkill;
    private int m_stat_mobkill;
    private int m_stat_totalcash;
    private int m_stat_death;
    private int m_stat_totalcast;
    private int m_stat_totalscore;
    private int m_stat_totalid;

    /// <summary>
    /// Runs before Start and again whenever the component is re-enabled; when SteamManager is not
    /// initialized nothing is registered, and Update then does nothing either.
    /// </summary>
    void OnEnable()
    {
        if (!SteamManager.Initialized)
        {
            return;
        }

        // Cache the GameID for use in the Callbacks
        m_GameID = new CGameID(SteamUtils.GetAppID());

        // Callbacks
        m_UserStatsReceived = Callback<Steamworks.UserStatsReceived_t>.Create(OnUserStatsReceived);
        m_UserStatsStored = Callback<Steamworks.UserStatsStored_t>.Create(OnUserStatsStored);
        m_UserAchievementStored = Callback<Steamworks.UserAchievementStored_t>.Create(OnAchievementStored);
        // Same binding as in Start; repeating it here keeps leaderboard downloads routed to this
        // instance after a re-enable.
        LeaderboardScoresDownloaded = CallResult<LeaderboardScoresDownloaded_t>.Create(OnLeaderboardScoresDownloaded);

        // These need to be reset to get the stats upon an Assembly reload in the Editor.
        m_bRequestedStats = false;
        m_bStatsValid = false;
    }

    /// <summary>
    /// Each frame: request the user's stats until the request is accepted, then, once
    /// OnUserStatsReceived has validated them, unlock pending achievements and push the stats when
    /// m_bStoreStats is set.
    /// </summary>
    private void Update()
    {
        if (!SteamManager.Initialized)
            return;


        if (!m_bRequestedStats)
        {
            // Is Steam Loaded? if no, can't get stats, done
            if (!SteamManager.Initialized)
            {
                m_bRequestedStats = true;
                return;
            }

            // If yes, request our stats
            bool bSuccess = SteamUserStats.RequestCurrentStats();

            // This function should only return false if we weren't logged in, and we already checked that.
            // But handle it being false again anyway, just ask again later.
            m_bRequestedStats = bSuccess;
        }

        // The flags in m_Achievements reflect Steam only after OnUserStatsReceived, so evaluation
        // waits for it.
        if (!m_bStatsValid)
            return;

        // Evaluate achievements
        foreach (Achievement_t achievement in m_Achievements)
        {
            // Achieved entries are skipped, so the checks below only ever unlock new ones.
            if (achievement.m_bAchieved)
                continue;

            // Each case tests the Main.achievUnlock slot equal to the member's enum position. For
            // example, once Main.achievUnlock[6] is true and dragonslayer is not achieved,
            // UnlockAchievement sends "dragonslayer" and the store block below runs later in this
            // same frame.
            switch (achievement.m_eAchievementID)
            {
                //
                //UNLOCKABLE
                //
                case Achievement.feralhunter:
                    if (Main.achievUnlock[0])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.undeadbanisher:
                    if (Main.achievUnlock[1])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.vampirekiller:
                    if (Main.achievUnlock[2])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.poisonouscatcher:
                    if (Main.achievUnlock[3])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.magicdestroyer:
                    if (Main.achievUnlock[4])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.elementalwrath:
                    if (Main.achievUnlock[5])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.dragonslayer:
                    if (Main.achievUnlock[6])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.thekiller:
                    if (Main.achievUnlock[7])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.thescoremonger:
                    if (Main.achievUnlock[8])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.cashcow:
                    if (Main.achievUnlock[9])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.thehungry:
                    if (Main.achievUnlock[10])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.deadornot:
                    if (Main.achievUnlock[11])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.thecaster:
                    if (Main.achievUnlock[12])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.heroofcyndaria:
                    if (Main.achievUnlock[13])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.legendofcyndaria:
                    if (Main.achievUnlock[14])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.veteranofcyndaria:
                    if (Main.achievUnlock[15])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.thenovice:
                    if (Main.achievUnlock[16])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.junglebreacher:
                    if (Main.achievUnlock[17])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.desertcrawler:
                    if (Main.achievUnlock[18])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.mountainhustler:
                    if (Main.achievUnlock[19])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.astralvoyager:
                    if (Main.achievUnlock[20])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
                case Achievement.mobhunter:
                    if (Main.achievUnlock[21])
                    {
                        UnlockAchievement(achievement);
                    }
                    break;
            }
        }

        //Store stats in the Steam database if necessary
        if (m_bStoreStats)
        {
            // already set any achievements in UnlockAchievement

            // set stats

            SteamUserStats.SetStat("feralkill", m_stat_feralkill);
            // Stat names must match those defined on Steam; the values sent are whatever the
            // fields hold, either loaded from Steam or copied by OnGameStateChange, so an
            // achievement unlock also re-sends them.
            SteamUserStats.SetStat("undeadkill", m_stat_undeadkill);
            SteamUserStats.SetStat("drainkill", m_stat_drainkill);
            SteamUserStats.SetStat("poisonkill", m_stat_poisonkill);
            SteamUserStats.SetStat("magickill", m_stat_magickill);
            SteamUserStats.SetStat("elementKill", m_stat_elementKill);
            SteamUserStats.SetStat("dragonkill", m_stat_dragonkill);
            SteamUserStats.SetStat("mobkill", m_stat_mobkill);
            SteamUserStats.SetStat("totalcash", m_stat_totalcash);
            SteamUserStats.SetStat("death", m_stat_death);
            SteamUserStats.SetStat("totalcast", m_stat_totalcast);
            SteamUserStats.SetStat("totalscore", m_stat_totalscore);
            SteamUserStats.SetStat("totalid", m_stat_totalid);

            // StoreStats sends the stats set above together with any achievements set this frame;
            // on a false return the whole block runs again next frame.
            bool bSuccess = SteamUserStats.StoreStats();
            m_bStoreStats = !bSuccess; // set flag if it failed
        }
    }

    //-----------------------------------------------------------------------------
    // Purpose: Copy the game's counters into the stats and flag them for storing
    //-----------------------------------------------------------------------------
    public void OnGameStateChange()
    {
        // A call made before stats are valid is dropped rather than queued, so its counters are
        // stored only when a later call arrives.
        if (!m_bStatsValid)
            return;

        // Get Achievement Stats
        m_stat_feralkill = Main.achievNumi[0];
        // Main.achievNumi indices 0 to 12 map in order onto the thirteen stats, for example 7 to
        // mobkill, 8 to totalcash and 12 to totalid.
        m_stat_undeadkill = Main.achievNumi[1];
        m_stat_drainkill = Main.achievNumi[2];
        m_stat_poisonkill = Main.achievNumi[3];
        m_stat_magickill = Main.achievNumi[4];
        m_stat_elementKill = Main.achievNumi[5];
        m_stat_dragonkill = Main.achievNumi[6];
        m_stat_mobkill = Main.achievNumi[7];
        m_stat_totalcash = Main.achievNumi[8];
        m_stat_death = Main.achievNumi[9];
        m_stat_totalcast = Main.achievNumi[10];
        m_stat_totalscore = Main.achievNumi[11];
        m_stat_totalid = Main.achievNumi[12];

        // Collected all stats, update
        // m_bStoreStats is checked every Update(), set it to true to trigger the update.
        m_bStoreStats = true;
    }

    /// <summary>
    /// Marks the entry locally first so Update's loop skips it from then on, then sets it on Steam
    /// by its enum name; the unlock is persisted when Update's StoreStats succeeds.
    /// </summary>
    private void UnlockAchievement(Achievement_t achievement)
    {
        achievement.m_bAchieved = true;

        // mark it down
        SteamUserStats.SetAchievement(achievement.m_eAchievementID.ToString());

        // Store stats right_ away to save achievement unlock status.
        m_bStoreStats = true;
    }

    //-----------------------------------------------------------------------------
    // Purpose: We have stats data from Steam. It is authoritative, so update
    //			our data with those results now.
    //-----------------------------------------------------------------------------
    private void OnUserStatsReceived(UserStatsReceived_t pCallback)
    {
        if (!SteamManager.Initialized)
            return;
        // we may get callbacks for other games' stats arriving, ignore them
        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            // Only a successful result marks the stats valid and loads them; any other result
            // changes nothing.
            if (EResult.k_EResultOK == pCallback.m_eResult)
            {
                m_bStatsValid = true;

                // load achievements
                foreach (Achievement_t ach in m_Achievements)
                {
                    // GetAchievement writes the achieved state straight into the entry; on success
                    // its name and description are replaced with Steam's display attributes.
                    bool ret = SteamUserStats.GetAchievement(ach.m_eAchievementID.ToString(), out ach.m_bAchieved);
                    if (ret)
                    {
                        ach.m_strName = SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "name");
                        ach.m_strDescription = SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "desc");
                    }
                }

                // load stats
                SteamUserStats.GetStat("feralkill", out m_stat_feralkill);
                // Reloading overwrites the local stat values with Steam's, which OnUserStatsStored
                // relies on after Steam has reverted rejected values.
                SteamUserStats.GetStat("undeadkill", out m_stat_undeadkill);
                SteamUserStats.GetStat("drainkill", out m_stat_drainkill);
                SteamUserStats.GetStat("poisonkill", out m_stat_poisonkill);
                SteamUserStats.GetStat("magickill", out m_stat_magickill);
                SteamUserStats.GetStat("elementKill", out m_stat_elementKill);
                SteamUserStats.GetStat("dragonkill", out m_stat_dragonkill);
                SteamUserStats.GetStat("mobkill", out m_stat_mobkill);
                SteamUserStats.GetStat("totalcash", out m_stat_totalcash);
                SteamUserStats.GetStat("death", out m_stat_death);
                SteamUserStats.GetStat("totalcast", out m_stat_totalcast);
                SteamUserStats.GetStat("totalscore", out m_stat_totalscore);
                SteamUserStats.GetStat("totalid", out m_stat_totalid);
            }
        }
    }

    //-----------------------------------------------------------------------------
    // Purpose: Our stats data was stored!
    //-----------------------------------------------------------------------------
    private void OnUserStatsStored(UserStatsStored_t pCallback)
    {
        // we may get callbacks for other games' stats arriving, ignore them
        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            // Only InvalidParam triggers a reload; other results, including success, are ignored
            // here.
            if (EResult.k_EResultInvalidParam == pCallback.m_eResult)
            {
                // One or more stats we set broke a constraint. They've been reverted,
                // and we should re-iterate the values now to keep in sync.
                // Fake up a callback here so that we re-load the values.
                UserStatsReceived_t callback = new UserStatsReceived_t();
                callback.m_eResult = EResult.k_EResultOK;
                callback.m_nGameID = (ulong)m_GameID;
                // The synthesized callback carries this game's ID and an OK result, so it passes
                // both checks in OnUserStatsReceived and reloads every achievement and stat.
                OnUserStatsReceived(callback);
            }
        }
    }

    //-----------------------------------------------------------------------------
    // Purpose: An achievement was stored
    //-----------------------------------------------------------------------------
    private void OnAchievementStored(UserAchievementStored_t pCallback)
    {
    }

}
