using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using HeistGame;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts clean (no objects, empty PlayerPrefs, time scale 1, the scripts' statics
/// cleared) and builds its scenes through the example, as the program does; the log is captured.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        (HeistManager.instance, PlayerStatsManager.instance, EXPManager.instance, GameSceneManager.instance) = (null, null, null, null);
        (HesitGameSetter.instance, GameplayMechanics.instance, Greyman.OffScreenIndicator.instance) = (null, null, null);
        ConsoliAdsPlugin.SSShown = false;
        BleedBehavior.BloodAmount = BleedBehavior.minBloodAmount = 0;
        Console.SetOut(log);
    }

    protected string Log { get { return log.ToString(); } }

    protected int Count(string text)
    {
        return Log.Split(text).Length - 1;
    }

    protected static T Find<T>() where T : Component
    {
        return Object.FindObjectsOfType<T>()[0];
    }

    /// <summary>
    /// The heist level, with the managers that the safe house leaves (an Easy heist). Unless the
    /// player is hittable, the enemies' rays pass through it and no one shoots.
    /// </summary>
    private protected static PlayerArmoredHealth Heist(bool hittable = true)
    {
        Example.Load("safeHouse");
        Example.Load(Example.heistLevel);
        Find<PlayerArmoredHealth>().GetComponent<CapsuleCollider>().enabled = hittable;
        return Find<PlayerArmoredHealth>();
    }

    /// <summary>A swat at (0, 0, z); the default yaw faces the player at the origin from +z.</summary>
    private protected static EnemyAI Enemy(float z, float yaw = 180)
    {
        var enemy = (GameObject)Object.Instantiate(Find<EnemySpawner>().swat, new Vector3(0, 0, z), Quaternion.Euler(0, yaw, 0));
        return enemy.GetComponent<EnemyAI>();
    }

    protected static List<GameObject> Population(EnemySpawner spawner)
    {
        return (List<GameObject>)typeof(EnemySpawner).GetField("Population", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spawner);
    }

    /// <summary>A new run: everything but the saved PlayerPrefs is gone, and the safe house loads.</summary>
    protected static PlayerStats NextRun()
    {
        Engine.Reset();
        Example.Load("safeHouse");
        return PlayerStatsManager.instance.playerStats;
    }
}
