/// <summary>
/// The two values GameEvent.GameStatus can hold.
/// </summary>
public enum GameState
{
    Playing,
    Pause
}
