// States of the current game
public enum GameState
{
    None,
    GameWin,
    GameLoose,
    GamePaused,
    GameResumed
}
