/*
 * Holds the play state, reachable through the instance that last ran Awake.
 */
using UnityEngine;

public class GameEvent : MonoBehaviour
{
    public static GameEvent Instance;
    public GameState GameStatus;

    void Awake () {
        Instance = this;
    }
}
