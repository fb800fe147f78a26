// Scenes of the game
public enum Scenes
{
    GamePlay
}
