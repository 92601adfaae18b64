/*
 * Per-level saved values (time remaining, time counted, time played, clicks) under keys of their
 * own, the level's name for analytics, and the level to load for the current one.
 */
namespace PoseMaster
{
    public static class LevelMgr
    {
        public static string GetKeyTimeRemain(int level) => "TIME_REMAIN_" + level;
        public static string GetKeyTimeCount(int level) => "TIME_COUNT_" + level;
        public static string GetKeyTimePlayer(int level) => "TIME_PLAYER_" + level;
        public static string GetKeyCountClick(int level) => "COUNT_CLICK_" + level;

        // Analytics counts levels from 1.
        public static string GetKeyLevelByLevelCurrent(int level) => "level_" + (level + 1);

        // Each level loads its own prefab.
        public static int GetLevelByLevelCurrent(int level) => level;
    }
}
