// Stand-in for Steamworks.NET and its SteamManager: a running Steam client with a signed-in user.
// Stats requests and stores answer through the registered callbacks once a frame; the user's
// achievements, as Steam keeps them on its side, are stored in the data folder and outlive a restart.
using System;
using System.Collections.Generic;
using System.IO;

namespace Steamworks
{
    public enum EResult
    {
        k_EResultOK = 1,
        k_EResultInvalidParam = 8
    }

    public struct AppId_t
    {
        internal uint value;
    }

    public struct CGameID
    {
        readonly ulong id;

        public CGameID(AppId_t appId)
        {
            id = appId.value;
        }

        public static explicit operator ulong(CGameID gameId)
        {
            return gameId.id;
        }
    }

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

    public struct UserAchievementStored_t
    {
        public ulong m_nGameID;
        public string m_rgchAchievementName;
        public uint m_nCurProgress;
        public uint m_nMaxProgress;
    }

    public static class SteamUtils
    {
        /// <summary>
        /// Fixed here; real Steamworks reports the ID of the app that is running.
        /// </summary>
        internal const uint AppId = 480;

        public static AppId_t GetAppID()
        {
            return new AppId_t { value = AppId };
        }
    }

    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        internal static readonly List<DispatchDelegate> handlers = new List<DispatchDelegate>();

        public static Callback<T> Create(DispatchDelegate func)
        {
            handlers.Add(func);
            return new Callback<T>();
        }
    }

    internal static class SteamAPI
    {
        static readonly List<Action> queue = new List<Action>();

        internal static void Post<T>(T param)
        {
            queue.Add(() =>
            {
                foreach (Callback<T>.DispatchDelegate handler in Callback<T>.handlers.ToArray())
                {
                    handler(param);
                }
            });
        }

        /// <summary>Delivers what was posted since the last frame.</summary>
        internal static void RunCallbacks()
        {
            Action[] due = queue.ToArray();
            queue.Clear();
            foreach (Action call in due)
            {
                call();
            }
        }

        internal static void Reset()
        {
            queue.Clear();
            Callback<UserStatsReceived_t>.handlers.Clear();
            Callback<UserStatsStored_t>.handlers.Clear();
            Callback<UserAchievementStored_t>.handlers.Clear();
            SteamUserStats.achieved.Clear();
            if (File.Exists(SteamUserStats.FilePath))
            {
                SteamUserStats.achieved.AddRange(File.ReadAllLines(SteamUserStats.FilePath));
            }
        }
    }

    public static class SteamUserStats
    {
        internal static readonly List<string> achieved = new List<string>();

        internal static string FilePath { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "SteamAchievements.txt"); } }

        public static bool RequestCurrentStats()
        {
            SteamAPI.Post(new UserStatsReceived_t { m_nGameID = SteamUtils.AppId, m_eResult = EResult.k_EResultOK });
            return true;
        }

        /// <summary>
        /// Takes any name, even an unknown or already set one, and always returns true; Steamworks
        /// returns false for a name it does not know.
        /// </summary>
        public static bool SetAchievement(string pchName)
        {
            achieved.Add(pchName);
            return true;
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = achieved.Contains(pchName);
            return true;
        }

        /// <summary>
        /// Always empty here, whereas Steamworks gives the named attribute, such as the display
        /// name or description.
        /// </summary>
        public static string GetAchievementDisplayAttribute(string pchName, string pchKey)
        {
            return "";
        }

        public static bool StoreStats()
        {
            File.WriteAllLines(FilePath, achieved);
            SteamAPI.Post(new UserStatsStored_t { m_nGameID = SteamUtils.AppId, m_eResult = EResult.k_EResultOK });
            return true;
        }
    }
}

public sealed class SteamManager : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Always true here; the usual SteamManager reports whether Steam started.
    /// </summary>
    public static bool Initialized { get { return true; } }
}
