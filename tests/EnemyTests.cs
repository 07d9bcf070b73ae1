/*
 * Checks where and from which pools enemies spawn. The first wave uses distinct spawn points, and
 * each later call adds one enemy at a point not yet taken. Advanced mode takes its own pool,
 * flying enemies appear at the car spawn points, and robot enemies are not made while the player
 * flies.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void FirstWaveTakesDistinctSpawnPointsAndEachLaterWaveAddsOne()
    {
        var gm = Game.Start();

        gm.SpawnEnemy();
        var wave = Game.Clones();
        Assert.Equal(gm.alwaysActiveEnemies, wave.Length);
        var points = wave.Select(enemy => enemy.GetComponent<SpawnLocation>().index).ToList();
        Assert.Equal(wave.Length, points.Distinct().Count());
        Assert.All(wave, enemy => Assert.Equal(gm.spawnPoints.GetChild(enemy.GetComponent<SpawnLocation>().index).position, enemy.transform.position));
        // Each enemy in the wave is a clone of one of the prefabs in gm.enemies.
        Assert.All(wave, enemy => Assert.Contains(gm.enemies, prefab => enemy.name == prefab.name + "(Clone)"));

        gm.SpawnEnemy();
        var added = Game.Clones().Except(wave).Single();
        // The added enemy takes a spawn point that the first wave did not use.
        Assert.DoesNotContain(added.GetComponent<SpawnLocation>().index, points);
    }

    [Theory]
    [InlineData(0, "Advancedmode_enemies_1")]
    [InlineData(1, "Advancedmode_enemies_2")]
    [InlineData(2, "Advancedmode_enemies_3")]
    public void AdvancedModeTakesItsOwnPool(int advanced, string pool)
    {
        // Mode 3 with advanced set to 0, 1 or 2 should draw enemies from pool 1, 2 or 3.
        var gm = Game.Start(("mode", 3), ("advanced", advanced));

        gm.SpawnEnemy();
        Assert.Equal(gm.alwaysActiveEnemies, Game.Clones().Length);
        Game.AssertClonesOf(pool);
    }

    [Fact]
    public void SingleSpawnsFlyingEnemiesAndRobotEnemies()
    {
        var gm = Game.Start();

        gm.SpawnEnemyOnce(0);
        gm.SpawnEnemyOnce(0);
        // Two calls with index 0 leave only one clone, so the second call makes nothing.
        var once = Game.Clones().Single();
        Assert.Equal(gm.spawnPoints.GetChild(once.GetComponent<SpawnLocation>().index).position, once.transform.position);

        gm.SpawnEnemyCarAi();
        var flying = Game.Clones().Except(new[] { once }).Single();
        Assert.Contains(gm.FlyingEnemy, prefab => flying.name == prefab.name + "(Clone)");
        Assert.Contains(gm.CarSpawnAi, point => point.transform.position.Equals(flying.transform.position));

        var place = new Vector3(5, 0, 7);
        gm.SpawnRobotEnemy(place);
        var made = Game.Clones().Where(c => c.transform.position.Equals(place)).Select(c => c.name).ToList();
        // The robot enemy and its spawn effect are both placed at the given point.
        Assert.Equal(2, made.Count);
        Assert.Contains("enemyspawnparticle(Clone)", made);

        // No robot enemies while the player flies.
        int before = Game.Clones().Length;
        // Transformation(2) puts the player in a flying form, in which no robot enemies are made.
        gm.Transformation(2);
        gm.SpawnRobotEnemy(place);
        Assert.Equal(before, Game.Clones().Length);
    }
}
