/*
 * Checks the timing of damage and loss. A hit shows the warning for 2 seconds. Death brings up the
 * failed panel and its sound 2.5 seconds later, and the points counter then reaches totalXP. When
 * the level timer runs out, the level is lost at once.
 */
using UnityEngine;
using Xunit;

public class DamageTests
{
    [Fact]
    public void HitShowsTheWarningForTwoSecondsAndLowersTheHealthBar()
    {
        var gm = Game.Start();

        gm.ReducePlayerHealth(40);
        Assert.True(gm.warning.gameObject.activeSelf);
        // Health 100 minus 40 leaves 60 of 100, so the bar is 0.6, compared to 3 decimal places.
        Assert.Equal(0.6f, gm.healthbar.fillAmount, 3);
        Assert.False(gm.gameOver);
        Engine.Run(1.9f);
        Assert.True(gm.warning.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.False(gm.warning.gameObject.activeSelf);
    }

    [Fact]
    public void DeathShowsTheLevelFailedScreenTwoAndAHalfSecondsLater()
    {
        var gm = Game.Start();
        var panel = UIManager.instance.levelFailedPanel;

        gm.ReducePlayerHealth(100);
        Assert.True(gm.gameOver);
        Engine.Run(2.4f);
        Assert.False(panel.activeSelf);
        // The panel's delay of 2.5 seconds falls between 2.4 and 2.6 seconds.
        string sounds = Game.Output(() => Engine.Run(0.2f));
        Assert.True(panel.activeSelf);
        Assert.True(gm.levelfailedsound.activeSelf);
        Assert.Contains("AudioSource.Play levelfailed", sounds);
        Assert.InRange(int.Parse(UIManager.instance.pointsText.text), 0, gm.totalXP - 1);
        Engine.Run(0.6f);
        // Within 0.6 more seconds the counter settles on totalXP, which is 250 in this scene.
        Assert.Equal(gm.totalXP.ToString(), UIManager.instance.pointsText.text);
    }

    [Fact]
    public void TimerCountsTheLevelTimeDownAndLosesTheLevelWhenOut()
    {
        PlayerPrefs.DeleteAll();
        Scene.Load();
        var gm = GameManager.instance;
        // The first level's time is changed after loading but before any frame runs.
        gm.Levels.transform.GetChild(0).GetComponent<LevelStats>().time = 62.5f;

        Engine.Run(1);
        // 62.5 minus 1 leaves 61.5 seconds, cut to 61, which shows as 01:01.
        Assert.Equal("01:01", TimerUI.instance.timeText.text);
        Engine.Run(61);
        Assert.False(gm.gameOver);
        // After 62 seconds, 0.5 is left, so the time runs out within these 0.6 seconds.
        Engine.Run(0.6f);
        Assert.True(gm.gameOver);
        Assert.Equal("00:00", TimerUI.instance.timeText.text);
        Assert.True(UIManager.instance.levelFailedPanel.activeSelf);
    }
}
