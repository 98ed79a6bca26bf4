/*
 * Drives swat enemies and the enemy spawner through the heist level. Each test loads the level
 * with Heist, then places a swat with Enemy or spawns one, and advances game time with
 * Engine.Frame or Engine.Run. It then checks the enemy's state, its agent and animator values, the
 * captured log, or the stats that NextRun reads back. Heist leaves an Easy heist, and Heist(false)
 * keeps the player out of the enemies' rays.
 */
using System.Linq;
using HeistGame;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using Object = UnityEngine.Object;

public class EnemyTests : GameTest
{
    [Fact]
    public void EnemyRunsAtThePlayerAndTurnsToFaceItInsideWalkingDistance()
    {
        Heist();
        // The near swat starts at z = -3 with the default yaw of 180, so it faces away from the
        // player at the origin and has to turn to +z.
        EnemyAI far = Enemy(20), near = Enemy(-3);
        Engine.Run(1);
        Assert.Equal(EnemyBehavior.RUN, far.enemyState);
        Assert.InRange(far.distanceFromTarget, 14f, 16.5f);
        Assert.InRange(far.GetComponent<Animator>().GetFloat("Speed"), 0.8f, 0.9f);
        Assert.InRange(near.transform.forward.z, 0.99f, 1f);
    }

    /// <summary>
    /// Each row gives the distance, the state, the target agent speed, the target Speed parameter
    /// and InPosition. At 0.9 the enemy stops in position; at 150 it idles with its speed left at
    /// 3.5.
    /// </summary>
    [Theory]
    [InlineData(150, EnemyBehavior.IDLE, 3.5f, 0f, false)]
    [InlineData(50, EnemyBehavior.RUN, 5f, 1f, false)]
    [InlineData(3, EnemyBehavior.WALK, 2f, 0.5f, false)]
    [InlineData(0.9f, EnemyBehavior.IDLE, 0f, 0f, true)]
    public void EnemyDistanceBandsEaseSpeedAndAnimator(float distance, EnemyBehavior state, float speed, float animatorSpeed, bool inPosition)
    {
        Heist();
        EnemyAI enemy = Enemy(distance);
        Engine.Frame();
        // One frame moves each value 2 × step of the way from its start (speed 3.5, Speed 0)
        // toward the row's target, so in the RUN row the expected speed is 3.5 + 1.5 × ease.
        float ease = 2f * Engine.step;
        Assert.Equal(state, enemy.enemyState);
        Assert.Equal(3.5f + (speed - 3.5f) * ease, enemy.GetComponent<NavMeshAgent>().speed, 4);
        Assert.Equal(animatorSpeed * ease, enemy.GetComponent<Animator>().GetFloat("Speed"), 4);
        Assert.Equal(inPosition, enemy.GetComponent<Animator>().GetBool("InPosition"));
    }

    [Fact]
    public void EnemyShootsThePlayerInSightAtMostFireRateTimesASecond()
    {
        PlayerArmoredHealth player = Heist();
        EnemyAI enemy = Enemy(10);
        Engine.Frame();
        Assert.True(enemy.muzzleFlash.activeSelf);
        // An Easy shot does 3 damage and armor takes it first, so one shot leaves armor at 97.
        Assert.InRange(player.Armor, 97f, 97.1f);
        Assert.Contains("swat(Clone) plays swatFire", Log);
        Engine.Run(1);
        Assert.InRange(Count("Shooting"), 12, 16);
        int shots = Count("Shooting");
        // The enemy's ray now misses the player, so the shot count must not grow.
        player.GetComponent<CapsuleCollider>().enabled = false;
        Engine.Run(1);
        Assert.Equal(shots, Count("Shooting"));
        // 100 exceeds the 60 health an Easy enemy has, so the enemy dies, and no shots come back
        // once the collider is on again.
        enemy.TakeDamage(100);
        Engine.Frame();
        player.GetComponent<CapsuleCollider>().enabled = true;
        Engine.Run(1);
        Assert.Equal(shots, Count("Shooting"));
    }

    [Theory]
    [InlineData(Difficulty.Easy, 60, 3f)]
    [InlineData(Difficulty.Medium, 80, 5f)]
    [InlineData(Difficulty.Hard, 100, 5f)]
    [InlineData(Difficulty.Brutal, 120, 7f)]
    public void DifficultySetsEnemyHealthAndDamage(Difficulty difficulty, int health, float damage)
    {
        Heist();
        HeistManager.instance.currentHeist.difficulty = difficulty;
        EnemyAI enemy = Enemy(50);
        Engine.Frame();
        Assert.Equal(health, enemy.health);
        Assert.Equal(damage, enemy.damage);
    }

    [Fact]
    public void WithoutHeistManagerEnemyKeepsItsHealthAndDamage()
    {
        // Without the safe house there is no HeistManager, so the prefab's 100 health and 3.5
        // damage stay.
        Example.Load(Example.heistLevel);
        EnemyAI enemy = Enemy(50);
        Engine.Frame();
        Assert.Equal(100, enemy.health);
        Assert.Equal(3.5f, enemy.damage);
    }

    [Fact]
    public void HitsPlayAlternatingReactionsAndAreCountedAndSaved()
    {
        Heist();
        EnemyAI enemy = Enemy(50);
        Animator animator = enemy.GetComponent<Animator>();
        Engine.Frame();
        enemy.TakeDamage(10);
        Assert.Equal(50, enemy.health);
        Engine.Frame();
        Assert.True(animator.GetBool("Hit"));
        Assert.Equal(1, animator.GetFloat("HitID"));
        // Hit is cleared by hand so that the second hit must set it again; HitID alternates, 1
        // then 0.
        animator.SetBool("Hit", false);
        enemy.TakeDamage(10);
        Engine.Frame();
        Assert.True(animator.GetBool("Hit"));
        Assert.Equal(0, animator.GetFloat("HitID"));
        // NextRun reads the saved PlayerPrefs, so a count of 2 shows both hits were counted and
        // saved.
        Assert.Equal(2, NextRun().bulletHits);
    }

    [Fact]
    public void DeadEnemyIsCountedLeavesThePopulationSinksAndIsDestroyed()
    {
        Heist(false);
        EnemySpawner spawner = Find<EnemySpawner>();
        // The enemy is spawned through the spawner so that it joins the spawner's population.
        spawner.Spawn(spawner.swat, 0);
        EnemyAI enemy = Find<EnemyAI>();
        Engine.Frame();
        Assert.True(Greyman.OffScreenIndicator.instance.indicators.ContainsKey(enemy.transform));
        enemy.TakeDamage(100);
        Engine.Frame();
        Assert.Contains("swat(Clone) plays swatDeath", Log);
        Assert.Equal(1, PlayerStatsManager.instance.playerStats.Kills);
        Assert.Empty(Population(spawner));
        Assert.Empty(Greyman.OffScreenIndicator.instance.indicators);
        Assert.False(enemy.GetComponent<NavMeshAgent>().enabled);
        Engine.Frame();
        Assert.False(enemy.GetComponent<CapsuleCollider>().enabled);
        Assert.Equal(EnemyBehavior.DEAD, enemy.enemyState);
        // After death the AI stays active until about 5 seconds and is off and sunk below ground
        // by 6. The object is destroyed between about 14.7 and 15.2 seconds.
        Engine.Run(4.8f);
        Assert.True(enemy.AIActive);
        Engine.Run(1.2f);
        Assert.False(enemy.AIActive);
        Assert.True(enemy.transform.position.y < 0);
        Engine.Run(8.7f);
        Assert.True(enemy);
        Engine.Run(0.5f);
        Assert.False(enemy);
        Assert.Equal(1, NextRun().Kills);
    }

    [Fact]
    public void SpawnerSpawnsSwatsEveryFiveSecondsAndKeepsThePopulation()
    {
        Heist(false);
        EnemySpawner spawner = Find<EnemySpawner>();
        Engine.Run(9.9f);
        Assert.Empty(Object.FindObjectsOfType<EnemyAI>());
        Engine.Run(0.2f);
        EnemyAI swat = Find<EnemyAI>();
        Assert.Equal("swat(Clone)", swat.name);
        Assert.Contains(spawner.spawnPoints, p => Vector3.Distance(p.position, swat.transform.position) < 0.5f);
        Engine.Run(5f);
        Assert.Equal(2, Population(spawner).Count);
        spawner.SpawnMultiple(spawner.cop, 3);
        Assert.Equal(3, Object.FindObjectsOfType<EnemyAI>().Count(e => e.name == "cop(Clone)"));
        spawner.RemoveEnemyFromPopulation(swat.gameObject);
        // Two swats plus three cops make five; removing a swat leaves four.
        Assert.Equal(4, Population(spawner).Count);
    }

    [Fact]
    public void SpawnerWaitsItsOwnDelayAndStopsAtMaxPopulation()
    {
        Heist(false);
        EnemySpawner level = Find<EnemySpawner>();
        EnemySpawner spawner = Example.Add<EnemySpawner>("Spawner", s =>
        {
            s.swat = level.swat;
            s.spawnPoints = level.spawnPoints;
            s.delayBetweenSpawns = 1;
            s.maxPopulation = 2;
        });
        spawner.StartSpawner();
        Engine.Run(6.1f);
        Assert.Single(Population(spawner));
        // Thirty seconds at a 1-second delay would allow many more spawns, so a count of 2 shows
        // maxPopulation capping them.
        Engine.Run(30);
        Assert.Equal(2, Population(spawner).Count);
    }
}
