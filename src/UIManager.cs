using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the level's points, the missile launch control and the level-failed screen.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    // The points text sits on the level-failed panel, so its counter runs when the panel is shown.
    public Text pointsText;
    public GameObject missileLaunch;
    public GameObject levelFailedPanel;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void ShowLevelPoints()
    {
        pointsText.text = GameManager.instance.totalXP.ToString();
    }

    public void MissileLaunch(bool show)
    {
        missileLaunch.SetActive(show);
    }

    /// <summary>
    /// Invoked 2.5 seconds after death, and at once when the level's time runs out.
    /// </summary>
    public void LoseDelay()
    {
        levelFailedPanel.SetActive(true);
        GameManager.instance.levelfailedsound.SetActive(true);
    }
}
