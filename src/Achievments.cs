using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Playables;
using UnityEngine.PostProcessing;
using Cinemachine;
/// <summary>
/// Survives scene loads and forwards the int flags below to Steam achievements. UnlockAchievement
/// sets a flag, and Update here sends each one once stats are valid.
/// </summary>
public class Achievments : MonoBehaviour
{
    /// <summary>
    /// Each flag matches the ID in its trailing comment. Only the value 1 unlocks, and any other
    /// value is ignored.
    /// </summary>
    public int ElectroUpgrade;   //ELECTRO
    public int AntiBomb;         //BOMB
    public int Vagonetka;        //VAGON
    public int Trendy;           //CLOTH
    public int DisturbingIdeas;  //TV
    public int Nuts;             //GAIKI
    public int ElectroCharge30;  //CHARGE
    public int Mechanism;        //MECHANISM
    public int HazardRobot;      //HAZARD
    public int FirstDeath;       //DEATH
    public int Snails;           //SNAIL
    public int BaseMonster;      //MONSTER
    public int WorldHazard;      //WORLDHAZARD
    public int DeadWorld;        //DEADWORLD
    public int Labyrinth;        //LABYRINTH
    public int Finalle;          //FINALLE
    public int BadFinalle;       //BADFINALLE
    public int Lony;             //LONY
    /// <summary>
    /// Local record of one achievement. m_bAchieved keeps Update from sending it again.
    /// </summary>
    private class Achievement_t
    {
        public Achievement m_eAchievementID;
        public string m_strName;
        public string m_strDescription;
        public bool m_bAchieved;


        /// <summary>
        /// Creates an Achievement
        /// </summary>

        public Achievement_t(Achievement achievementID, string name, string desc)
        {
            m_eAchievementID = achievementID;
            m_strName = name;
            m_strDescription = desc;
            m_bAchieved = false;
        }
    }
    public static Achievments instance;

    /// <summary>
    /// Each enum name, through ToString, is the API name given to Steam and must match the one
    /// registered there. Names and descriptions are defaults, overwritten by Steam's display
    /// attributes when stats arrive. Update matches entries by ID, so order does not matter.
    /// </summary>
    private Achievement_t[] m_Achievements = new Achievement_t[]
    {
        new Achievement_t(Achievement.ACH_ELECTRO, "Charge", "Find the charge upgrade"),
        new Achievement_t(Achievement.ACH_BOMB, "Flegma-demolition", "Use anti-flegma bombs 5 times"),
        new Achievement_t(Achievement.ACH_VAGON, "The last train", "Repair the train station"),
        new Achievement_t(Achievement.ACH_CLOTH, "Trendy", "Find all outfit pieces in the game"),
        new Achievement_t(Achievement.ACH_TV, "Disturbing ideas", "Meet a tall dude"),
        new Achievement_t(Achievement.ACH_GAIKI, "Are you nuts?", "Find all nuts in the game"),
        new Achievement_t(Achievement.ACH_CHARGE, "Electro", "Use charge 30 times throughout the game"),
        new Achievement_t(Achievement.ACH_MECHANISM, "The mechanism", "Find the mechanism"),
        new Achievement_t(Achievement.ACH_HAZARD, "Flegma is here", "Get a strong contagion of the robot"),
        new Achievement_t(Achievement.ACH_DEATH, "First blood", "Die for the first time"),
        new Achievement_t(Achievement.ACH_SNAIL, "Tips masters", "Unlock all snail's tips "),
        new Achievement_t(Achievement.ACH_MONSTER, "The monster", "Kill the flegma-monster in the basement"),
        new Achievement_t(Achievement.ACH_WORLDHAZARD, "The dying world", "Get a strong contagion of the world"),
        new Achievement_t(Achievement.ACH_DEADWORLD, "This is the end", "Make the world die of flegm"),
        new Achievement_t(Achievement.ACH_LABYRINTH, "Unconsciousness", "Go into your unconsciousness"),
        new Achievement_t(Achievement.ACH_FINALLE, "The new idea was born", "Complete the game"),
        new Achievement_t(Achievement.ACH_BADFINALLE, "The idea is dead", "Complete the game"),
        new Achievement_t(Achievement.ACH_LONY, "Same universe?", "Find Lony"),
    };

    // Our GameID
    private Steamworks.CGameID m_GameID;

    // Did we get the stats from Steam?
    private bool m_bRequestedStats;
    /// <summary>
    /// Stays false until Steam answers this game's stat request with OK. Nothing is sent before
    /// then.
    /// </summary>
    private bool m_bStatsValid;

    // Should we store stats this frame?
    private bool m_bStoreStats;


    // Current Stat details
    private float m_flGameFeetTraveled;
    private float m_ulTickCountGameStart;
    private double m_flGameDurationSeconds;

    void Awake()
    {
        instance = this;
        // DontDestroyOnLoad keeps the whole GameObject across loads and works only on a root
        // object.
        DontDestroyOnLoad(transform);
    }
    private void OnEnable()
    {
        // Without Steam, no callbacks are registered. Flags can still be set, but nothing is sent.
        if (!SteamManager.Initialized)
            return;


        // Cache the GameID for use in the Callbacks
        m_GameID = new Steamworks.CGameID(Steamworks.SteamUtils.GetAppID());

        // These are called if Stats where downloaded from Steam or if Stats are uploaded to Steam respectively
        m_UserStatsReceived = Steamworks.Callback<Steamworks.UserStatsReceived_t>.Create(OnUserStatsReceived);
        m_UserStatsStored = Steamworks.Callback<Steamworks.UserStatsStored_t>.Create(OnUserStatsStored);

        // Achievement callback
        m_UserAchievementStored = Steamworks.Callback<Steamworks.UserAchievementStored_t>.Create(OnAchievementStored);

        // Request user stats	
        m_bRequestedStats = false;
        // Resetting both makes every enable request stats again and hold unlocks until the reply
        // arrives.
        m_bStatsValid = false;
    }

    /// <summary>
    /// The callback objects are kept in fields so they stay registered and are not collected.
    /// </summary>
    protected Steamworks.Callback<Steamworks.UserStatsReceived_t> m_UserStatsReceived;
    protected Steamworks.Callback<Steamworks.UserStatsStored_t> m_UserStatsStored;
    protected Steamworks.Callback<Steamworks.UserAchievementStored_t> m_UserAchievementStored;

 
    void Update()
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

            // If yes, request our current stats
            bool bSuccess = Steamworks.SteamUserStats.RequestCurrentStats();

            // This function should only return false if we weren't logged in, and we already checked that.
            // But handle it being false again anyway, just ask again later.
            m_bRequestedStats = bSuccess;
        }

        // Flags set before stats arrive stay at 1 and are sent on the first valid frame.
        if (!m_bStatsValid)
            return;

        // Checks every achievement each frame and skips ones already marked, either locally or
        // from Steam's reply.
        foreach (Achievement_t achievement in m_Achievements)
        {
            if (achievement.m_bAchieved)
                continue;


            // An ID missing from this switch can never unlock.
            switch (achievement.m_eAchievementID)
            {
                case Achievement.ACH_ELECTRO:
                    if (ElectroUpgrade == 1)
                    { UnlockAchievement(achievement); }
                    break;
                case Achievement.ACH_BOMB:
                    if (AntiBomb == 1)
                    { UnlockAchievement(achievement); }
                    break;
                case Achievement.ACH_VAGON:
                    if (Vagonetka == 1)
                    { UnlockAchievement(achievement); }
                    break;
                case Achievement.ACH_CLOTH:
                    if (Trendy == 1)
                    { UnlockAchievement(achievement); }
                    break;
                case Achievement.ACH_TV:
                    if (DisturbingIdeas == 1)
                    { UnlockAchievement(achievement); }
                    break;
                case Achievement.ACH_GAIKI:
                    if (Nuts == 1)
                    { UnlockAchievement(achievement); }
                    break;
                case Achievement.ACH_CHARGE:
                    if (ElectroCharge30 == 1)
                    { UnlockAchievement(achievement); }
                    break;
                case Achievement.ACH_MECHANISM:
                    if (Mechanism == 1)
                    { UnlockAchievement(achievement); }
                    break;
                case Achievement.ACH_HAZARD:
                    if (HazardRobot == 1)
                    { UnlockAchievement(achievement); }
                    break;
                case Achievement.ACH_DEATH:
                    if (FirstDeath == 1)
                    { UnlockAchievement(achievement); }
                    break;
                case Achievement.ACH_SNAIL:
                    if (Snails == 1)
                    { UnlockAchievement(achievement); }
                    break;
                case Achievement.ACH_MONSTER:
                    if (BaseMonster == 1)
                    { UnlockAchievement(achievement); }
                    break;
                case Achievement.ACH_WORLDHAZARD:
                    if (WorldHazard == 1)
                    { UnlockAchievement(achievement); }
                    break;
                case Achievement.ACH_DEADWORLD:
                    if (DeadWorld == 1)
                    { UnlockAchievement(achievement); }
                    break;
                case Achievement.ACH_LABYRINTH:
                    if (Labyrinth == 1)
                    { UnlockAchievement(achievement); }
                    break;
                case Achievement.ACH_FINALLE:
                    if (Finalle == 1)
                    { UnlockAchievement(achievement); }
                    break;
                case Achievement.ACH_BADFINALLE:
                    if (BadFinalle == 1)
                    { UnlockAchievement(achievement); }
                    break;
                case Achievement.ACH_LONY:
                    if (Lony == 1)
                    { UnlockAchievement(achievement); }
                    break;
            }
        }


        //
        // Store stats in the Steam database if necessary
        //
        if (m_bStoreStats)
        {
            // already set any achievements in UnlockAchievement

            bool bSuccess = Steamworks.SteamUserStats.StoreStats();
            // If this failed, we never sent anything to the server, try
            // again later.
            m_bStoreStats = !bSuccess;
        }
    }

    //-----------------------------------------------------------------------------
    // Purpose: Unlock an Achievement
    //-----------------------------------------------------------------------------
    private void UnlockAchievement(Achievement_t achievement)
    {
        // Marked before the server confirms, so SetAchievement is not repeated. A failed
        // StoreStats is retried on later frames through m_bStoreStats.
        achievement.m_bAchieved = true;

        // mark it down
        Steamworks.SteamUserStats.SetAchievement(achievement.m_eAchievementID.ToString());

        // Store stats end of frame
        m_bStoreStats = true;
    }


    //-----------------------------------------------------------------------------
    // Purpose: We have stats data from Steam. It is authoritative, so update
    //			our data with those results now.
    //-----------------------------------------------------------------------------

    private void OnUserStatsReceived(Steamworks.UserStatsReceived_t pCallback)
	{
		if (!SteamManager.Initialized)
			return;
		
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID)
		{
			if (Steamworks.EResult.k_EResultOK == pCallback.m_eResult)
			{
				Debug.Log("Received stats and achievements from Steam\n");

				m_bStatsValid = true;

				// load achievements
				foreach (Achievement_t ach in m_Achievements)
				{
					// GetAchievement writes Steam's unlock state straight into m_bAchieved, so
					// achievements already unlocked on the account are not set again.
					bool ret = Steamworks.SteamUserStats.GetAchievement(ach.m_eAchievementID.ToString(), out ach.m_bAchieved);
					if (ret)
					{
						ach.m_strName = Steamworks.SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "name");
						ach.m_strDescription = Steamworks.SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "desc");
					}
					else
					{
						Debug.LogWarning("SteamUserStats.GetAchievement failed for Achievement " + ach.m_eAchievementID + "\nIs it registered in the Steam Partner site?");
					}
				}
			}
			else
			{
				Debug.Log("RequestStats - failed, " + pCallback.m_eResult);
			}
		}
	}

    //-----------------------------------------------------------------------------
    // Purpose: Our stats data was stored!
    //-----------------------------------------------------------------------------

    private void OnUserStatsStored(Steamworks.UserStatsStored_t pCallback)
    {
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID)
		{
			if (Steamworks.EResult.k_EResultOK == pCallback.m_eResult)
			{
				Debug.Log("StoreStats - success");
			}
			else if (Steamworks.EResult.k_EResultInvalidParam == pCallback.m_eResult)
			{
				// One or more stats we set broke a constraint. They've been reverted,
				// and we should re-iterate the values now to keep in sync.
				Debug.Log("StoreStats - some failed to validate");
				// Fake up a callback here so that we re-load the values.
				Steamworks.UserStatsReceived_t callback = new Steamworks.UserStatsReceived_t();
				callback.m_eResult = Steamworks.EResult.k_EResultOK;
				// The synthetic callback must carry this game's ID, or the handler ignores it.
				callback.m_nGameID = (ulong)m_GameID;
				OnUserStatsReceived(callback);
			}
			else
			{
				Debug.Log("StoreStats - failed, " + pCallback.m_eResult);
			}
		}
    }

    //-----------------------------------------------------------------------------
    // Purpose: An achievement was stored
    //-----------------------------------------------------------------------------
    private void OnAchievementStored(Steamworks.UserAchievementStored_t pCallback)
    {
        // We may get callbacks for other games' stats arriving, ignore them
        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            // An m_nMaxProgress of 0 marks a full unlock, and a non-zero value is a progress
            // notice.
            if (0 == pCallback.m_nMaxProgress)
            {
                Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");
            }
            else
            {
                Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")");
            }
        }
    }


}
