/*
 * Flags shared by the pieces: while a pose is being changed or the move tutorial runs, the pieces
 * take no drag.
 */
namespace IxneLixKingsEng24h
{
    public static class Game
    {
        public static bool hasChangePos;
        public static bool hasMoveTutorial;
    }
}
