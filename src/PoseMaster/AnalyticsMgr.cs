/*
 * Analytics events of the game: level_scene carries the level, its rate, clicks, seconds played
 * and hints.
 */
using Firebase.Analytics;

namespace PoseMaster
{
    public static class AnalyticsMgr
    {
        public static void LogLevelScene(string eventName, string level, int rate, int countClick, int timePlay, int countHint)
        {
            FirebaseAnalytics.LogEvent(eventName, new Parameter("level", level), new Parameter("rate", rate),
                new Parameter("click", countClick), new Parameter("time_play", timePlay), new Parameter("hint", countHint));
        }
    }
}
