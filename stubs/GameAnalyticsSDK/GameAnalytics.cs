// Stand-in for the GameAnalytics SDK: prints each event that it would send.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            Engine.Print("GameAnalytics: design " + eventName);
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03)
        {
            Engine.Print("GameAnalytics: progression " + progressionStatus + " " + progression01 + ":" + progression02 + ":" + progression03);
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score)
        {
            NewProgressionEvent(progressionStatus, progression01, progression02, progression03 + " score " + score);
        }
    }
}

namespace GameAnalyticsSDK.Setup
{
    // Stand-in for the SDK's settings asset; nothing in the game reads it.
    public class Settings
    {
    }
}
