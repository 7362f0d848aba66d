// Stand-in for Steamworks.NET's Steam API (namespace Steamworks): Steam is a platform service and
// is not rebuilt; no Steam client runs here. Achievements set are recorded so a test can read
// them. Not the package.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUtils
    {
        public static bool IsSteamRunningOnSteamDeck()
        {
            return false;
        }
    }

    public static class SteamUserStats
    {
        /// <summary>
        /// Stand-in only: the achievement ids set, in the order they were set.
        /// </summary>
        public static readonly List<string> AchievementsSet = new List<string>();

        public static bool SetAchievement(string pchName)
        {
            AchievementsSet.Add(pchName);
            return true;
        }

        public static bool StoreStats()
        {
            return true;
        }
    }
}
