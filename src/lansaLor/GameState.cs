/*
 * Lists four game states: gameplay, paused, failed and completed.
 */
namespace lansaLor
{
    public enum GameState
    {
        Gameplay,
        Paused,
        Failed,
        Completed
    }
}
