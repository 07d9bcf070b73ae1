/*
 * Each test starts the game from chosen saved preferences through Game.Start, then checks the
 * scene after its first frame or after stepping the engine clock with Engine.Run. The tests cover
 * the story level, free mode, the vehicle modes picked by "mode" and "air", and the enemy delay
 * from the sixth level on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelStartTests
{
    [Fact]
    public void StoryLevelStartsFromTheSavedLevel()
    {
        // The saved level is zero-based: 4 shows as "LEVEL: 5" and selects the child at index 4 of
        // Levels.
        var gm = Game.Start(("mode", 0), ("CurrentLevel", 4));

        Assert.Equal("LEVEL: 5", gm.levelnotext.text);
        var level = gm.Levels.transform.GetChild(4);
        Assert.True(level.gameObject.activeSelf);
        float time = level.GetComponent<LevelStats>().time;
        // The timer may already have counted down, so up to two frame lengths below the level's
        // time are accepted.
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
        // One clone is expected for each entry of spawnedEnemy, each standing on a spawn point.
        Assert.Equal(gm.spawnedEnemy.Length, Game.Clones().Length);
        Assert.All(Game.Clones(), enemy => Assert.Contains(enemy.transform.position, points));
    }

    [Theory]
    [InlineData(1, 0, "tankRobotPlayer", "MacRobotCanvas")]
    [InlineData(2, 0, "heliplayer", "heli_canvas")]
    [InlineData(2, 1, "jetPlayer", "jet_Canvas")]
    [InlineData(2, 2, "spaceshipPlayer", "spaceshipCanvas")]
    public void VehicleModesStartInTheirFormWithoutTransformButtons(int mode, int air, string form, string canvas)
    {
        var gm = Game.Start(("mode", mode), ("air", air));

        // Game.Field reads the named public GameManager field by reflection, so each form and
        // canvas name in the data must match a field exactly.
        Assert.Same(Game.Field(form), gm.activePlayer);
        Assert.Same(gm.activePlayer, gm.bl_MiniMap.m_Target);
        Assert.True(Game.Field(form).activeSelf);
        Assert.True(Game.Field(canvas).activeSelf);
        Assert.False(gm.robotPlayer.activeSelf);
        Assert.False(gm.mainCamera.activeSelf);
        Assert.All(gm.transformBtn, button => Assert.False(button.activeSelf));
    }

    [Theory]
    [InlineData(0, "CurrentLevel", "enemies")]
    [InlineData(2, "CurrentLevel_Air", "FlyingEnemy")]
    public void FromLevelSixEnemiesComeTwoSecondsAfterStart(int mode, string levelKey, string pool)
    {
        var gm = Game.Start(("mode", mode), (levelKey, 5));

        Assert.False(UIManager.instance.missileLaunch.activeSelf);
        // A saved level of 5 is the sixth level; 1.9 and then 0.2 seconds bracket the two-second
        // mark: no clone yet, then clones from the pool.
        Engine.Run(1.9f);
        Assert.Empty(Game.Clones());
        Engine.Run(0.2f);
        Game.AssertClonesOf(pool);
    }
}
