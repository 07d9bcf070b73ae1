using System.Linq;
using UnityEngine;
using Xunit;

public class LevelStartTests
{
    [Fact]
    public void StoryLevelStartsFromTheSavedLevel()
    {
        var gm = Game.Start(("mode", 0), ("CurrentLevel", 4));

        Assert.Equal("LEVEL: 5", gm.levelnotext.text);
        var level = gm.Levels.transform.GetChild(4);
        Assert.True(level.gameObject.activeSelf);
        float time = level.GetComponent<LevelStats>().time;
        Assert.InRange(TimerUI.instance.myTime, time - 2 * Engine.Frame, time);
        var starts = Enumerable.Range(0, gm.playerPosition.transform.childCount).Select(i => gm.playerPosition.transform.GetChild(i).position);
        Assert.Contains(gm.robotPlayer.transform.position, starts);
        Assert.Equal(gm.totalXP.ToString(), UIManager.instance.pointsText.text);
        Assert.Equal(1, gm.healthbar.fillAmount);
    }

    [Fact]
    public void FreeModeShowsTheFreeBarAndSendsEnemiesToSpawnPoints()
    {
        var gm = Game.Start(("mode", 4));

        Assert.Equal("FREE MODE ", gm.levelnotext.text);
        Assert.False(gm.levelbar.activeSelf);
        Assert.True(gm.freemodebar.activeSelf);
        Engine.Run(2.1f);
        var points = Enumerable.Range(0, gm.spawnPoints.childCount).Select(i => gm.spawnPoints.GetChild(i).position).ToList();
        Assert.Equal(gm.spawnedEnemy.Length, Game.Clones().Length);
        Assert.All(Game.Clones(), enemy => Assert.Contains(enemy.transform.position, points));
    }
}
