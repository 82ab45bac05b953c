/*
 * Shares the level, line angle and static control stop through the last-awakened instance.
 */
using UnityEngine;

public class mainscript : MonoBehaviour
{
    public static mainscript Instance;
    public static bool StopControl;
    public int currentLevel;
    public float lowerLineAngle;

    void Awake () {
        Instance = this;
    }
}
