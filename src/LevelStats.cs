using UnityEngine;

/// <summary>
/// Sits on each child of GameManager.Levels and holds that level's settings.
/// </summary>
public class LevelStats : MonoBehaviour
{
    // The level's time in seconds. StartLevel hands it to TimerUI.
    public float time;
}
