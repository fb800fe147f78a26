// Game modes the user can be in
public enum GameMode
{
}
