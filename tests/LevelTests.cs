/*
 * Checks level behaviour in the heist: a frightened civilian's escape, and the player's armor,
 * health, regeneration and blood. It also covers the player's death, pausing, and the
 * heist-complete fade into the next scene. Each test advances game time and then reads the
 * objects, the log and the active scene.
 */
using System.Linq;
using HeistGame;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void FrightenedCivilianRunsToAnEscapePointCriesAndIsRemoved()
    {
        Heist(false);
        CivilianAI civilian = Find<CivilianAI>();
        // This is the distance to the nearest escape point at the start; after 2.1 seconds it must
        // be more than 3 smaller.
        float nearest = civilian.randomEscapePoints.Min(p => Vector3.Distance(p.transform.position, civilian.transform.position));
        Engine.Run(2.1f);
        Assert.True(civilian.randomEscapePoints.Min(p => Vector3.Distance(p.transform.position, civilian.transform.position)) < nearest - 3);
        Assert.InRange(civilian.GetComponent<NavMeshAgent>().speed, 4f, 5f);
        Assert.InRange(civilian.GetComponent<Animator>().GetFloat("Speed"), 0.9f, 1f);
        Assert.Matches("Speaking\\s+Civilian plays scream[12]", Log);
        // The civilian still exists at about 14.9 seconds and is gone by 17.2.
        Engine.Run(12.8f);
        Assert.True(civilian);
        Engine.Run(2.3f);
        Assert.False(civilian);
    }

    [Fact]
    public void ArmorTakesHitsBeforeHealthBothRegenerateToTheirStartAndBarsAndBloodFollow()
    {
        PlayerArmoredHealth player = Heist(false);
        player.TakeDamage(30);
        Assert.Equal(70, player.Armor);
        Assert.Equal(100, player.health);
        Assert.Equal(0.7f, player.armorUI.fillAmount, 4);
        Assert.Equal(0.9f, BleedBehavior.BloodAmount, 4);
        // 80 is more than the 70 armor left, so armor drops to 0 and health loses the full 80,
        // from 100 to 20. Blood rises by 1 more, to 1.9.
        player.TakeDamage(80);
        Assert.Equal(0, player.Armor);
        Assert.Equal(20, player.health);
        Assert.Equal(0.2f, player.healthUI.fillAmount, 4);
        Assert.Equal(1.9f, BleedBehavior.BloodAmount, 4);
        Assert.Equal(0.4f, BleedBehavior.minBloodAmount, 4);
        Assert.Matches("Player plays hit1\\s+Player plays hit2", Log);
        // Both regenerate about 5 a second (health 20 to 30, armor 0 to 10 in 2 seconds) and stop
        // at their starting 100.
        Engine.Run(2);
        Assert.InRange(player.health, 29.9f, 30.1f);
        Assert.InRange(player.Armor, 9.9f, 10.1f);
        Engine.Run(20);
        Assert.Equal(100, player.health);
        Assert.Equal(100, player.Armor);
    }

    [Fact]
    public void PlayerDeathStopsEveryEnemyAndRunsTheDeathRoutine()
    {
        PlayerArmoredHealth player = Heist();
        EnemyAI enemy = Enemy(50);
        Engine.Frame();
        // 300 is beyond the health left, and health is asserted to stop at 0.
        player.TakeDamage(300);
        Assert.True(player.isDead);
        Assert.Equal(0, player.health);
        Assert.False(enemy.AIActive);
        Assert.Contains("Fading out", Log);
        Assert.Contains("Player plays playerDeath", Log);
        Engine.Run(2.1f);
        Assert.Equal("missionFailed", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PauseStopsGameTimeAndShowsThePanelResumeUndoesBoth()
    {
        Heist();
        GameplayMechanics mechanics = GameplayMechanics.instance;
        mechanics.PauseGame();
        float pausedAt = Time.time;
        Engine.Run(1);
        Assert.Equal(pausedAt, Time.time);
        Assert.True(mechanics.pausePanel.activeSelf);
        mechanics.ResumeGame();
        Assert.Equal(1, Time.timeScale);
        Assert.False(mechanics.pausePanel.activeSelf);
        // With no pause panel, PauseGame must leave the time scale at 1.
        mechanics.pausePanel = null;
        mechanics.PauseGame();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void HeistCompleteFadesShowsLoadingAndLoadsMissionComplete()
    {
        Heist();
        HesitGameSetter setter = HesitGameSetter.instance;
        GameplayMechanics.instance.HeistComplete();
        // The fade is nearly full at 0.9 seconds and the loading panel shows by 1.1. At 1.9 the
        // fader is fading back while the scene is still the heist level, and the scene changes by
        // 2.1.
        Engine.Run(0.9f);
        Assert.InRange(setter.fader.GetComponent<Image>().color.a, 0.85f, 0.95f);
        Assert.False(setter.LoadingPanel.activeSelf);
        Engine.Run(0.2f);
        Assert.True(setter.LoadingPanel.activeSelf);
        Engine.Run(0.8f);
        Assert.InRange(setter.fader.GetComponent<Image>().color.a, 0.05f, 0.3f);
        Assert.Equal(Example.heistLevel, SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal("missionComplete", SceneManager.GetActiveScene().name);
    }
}
