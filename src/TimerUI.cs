using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the level's time down on the level bar. When it runs out the level is lost, as on death.
/// </summary>
public class TimerUI : MonoBehaviour
{
    public static TimerUI instance;

    // Seconds left, set by GameManager.StartLevel from the level's LevelStats.
    public float myTime;

    public Text timeText;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Update()
    {
        if (myTime > 0 && !GameManager.instance.gameOver)
        {
            myTime -= Time.deltaTime;
            if (myTime <= 0)
            {
                myTime = 0;
                GameManager.instance.gameOver = true;
                UIManager.instance.LoseDelay();
            }
            // Shown as minutes:seconds, for example 125 seconds as "02:05".
            timeText.text = string.Format("{0:00}:{1:00}", (int)myTime / 60, (int)myTime % 60);
        }
    }
}
