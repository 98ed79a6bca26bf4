// The program's start. No engine runs here, so this does the engine's part: it loads each scene by
// building its objects in code, with the game's scripts and the values the scene would hold, and
// runs the stand-in engine's frames until the heist is over.
using System;
using System.Linq;
using HeistGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Example
{
    /// <summary>
    /// Serves both as the scene that the heist map's button loads and as the name Build matches, so
    /// changing it here moves both together.
    /// </summary>
    public const string heistLevel = "heistLevel";

    public static void Main()
    {
        // Load runs one frame after asking for the scene, so the landing screen below has been
        // built and has woken before it is read.
        Load("safeHouse");
        // Index 0 throws if no landing screen is live; Build adds exactly one, in the safe house.
        LandingScreenPlayerStats landing = Object.FindObjectsOfType<LandingScreenPlayerStats>()[0];
        // Sprites print their names through Object.ToString, and a null sprite adds nothing to the
        // string.
        Console.WriteLine("Landing screen: avatar " + landing.Character.sprite + ", offshore account " + landing.offshoreAccount.text + ", "
            + landing.LevelText.text + ", " + landing.XPText.text + ", accuracy " + landing.accuracyPercentage.text + ", success " + landing.successPercentage.text);

        // The heist map's button.
        GameSceneManager.instance.LoadSceneAsync(heistLevel);
        // Makes the loading-panel line print once, on the first frame the panel is seen active.
        bool loadingShown = false;
        // Game second of the next health report: it starts at 0 and steps by 1, so at time scale 1
        // the first frame (about 0.017 s) reports, then the first frame at or past 1 s, then 2 s,
        // and so on.
        float report = 0;
        // Ends when a scene whose name begins with mission is active, or after 120 s of game time,
        // which at time scale 1 and 1/60 s a frame is 7200 frames.
        while (!SceneManager.GetActiveScene().name.StartsWith("mission") && Time.time < 120f)
        {
            Engine.Frame();
            // Null until the heist level is built; the implicit bool test below also counts a
            // destroyed player as absent.
            PlayerArmoredHealth player = Object.FindObjectsOfType<PlayerArmoredHealth>().FirstOrDefault();
            if (player && Time.time >= report)
            {
                report += 1;
                Console.WriteLine("[" + Time.time.ToString("0") + " s] player health " + player.health.ToString("0") + ", armor " + player.Armor.ToString("0")
                    + "; enemies at " + string.Join(", ", Object.FindObjectsOfType<EnemyAI>().Select(e => e.distanceFromTarget.ToString("0.0") + " m")));
            }
            // The panel starts inactive (see Panel), so this fires only once something turns it
            // on.
            if (!loadingShown && HesitGameSetter.instance && HesitGameSetter.instance.LoadingPanel.activeSelf)
            {
                loadingShown = true;
                Console.WriteLine("Loading panel shown");
            }
        }
        Engine.Frame();
    }

    /// <summary>Loads a scene, which Build fills, and runs its first frame.</summary>
    public static void Load(string scene)
    {
        // Removing first keeps exactly one subscription however often Load runs; C# ignores
        // removing a handler that is not there, and without this every later scene would be built
        // once per earlier Load.
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
        SceneManager.LoadScene(scene);
        // Engine.Frame calls SceneManager.LoadPending before anything else, so the requested scene
        // is taken up in this frame.
        Engine.Frame();
    }

    /// <summary>Builds the scene that was loaded, as the engine would from its scene file.</summary>
    public static void Build(Scene scene, LoadSceneMode mode)
    {
        // Added before the name test, so a scene with any other name gets only this object.
        Add<ConsoliAdsPlugin>("ConsoliAds");
        if (scene.name == "safeHouse")
        {
            Add<PlayerStatsManager>("PlayerStatsManager");
            // Set before Awake, overriding the field's 1000.
            Add<EXPManager>("EXPManager", m => m.LevelUpXP = 600);
            Add<HeistManager>("HeistManager", m => m.currentHeist = new CrewHeist { difficulty = Difficulty.Easy, CrewMemebersRequired = 2 });
            Add<GameSceneManager>("GameSceneManager");
            Add<RandomBGMusicPlayer>("BGMusic", m => m.audioClips = Blank<AudioClip>("theme1", "theme2", "theme3"));
            Add<LandingScreenPlayerStats>("LandingScreen", l =>
            {
                l.Character = Add<Image>("Avatar");
                l.characterAvatars = Blank<Sprite>("avatar0", "avatar1", "avatar2");
                l.offshoreAccount = Add<Text>("OffshoreAccount");
                l.LevelText = Add<Text>("Level");
                l.XPText = Add<Text>("XP");
                l.XPCircle = Add<Image>("XPCircle");
                l.successPercentage = Add<Text>("SuccessRate");
                l.successCircle = Add<Image>("SuccessCircle");
                l.accuracyPercentage = Add<Text>("Accuracy");
                l.accuracyCircle = Add<Image>("AccuracyCircle");
            });
        }
        else if (scene.name == heistLevel)
        {
            Add<PlayerArmoredHealth>("Player", p =>
            {
                p.tag = "Player";
                p.gameObject.AddComponent<CapsuleCollider>();
                p.Armor = 100;
                p.healthUI = Add<Image>("HealthBar");
                p.armorUI = Add<Image>("ArmorBar");
                p.hitSounds = Blank<AudioClip>("hit1", "hit2");
                p.deathSound = Blank<AudioClip>("playerDeath")[0];
            });
            Add<Greyman.OffScreenIndicator>("OffScreenIndicator");
            Add<HesitGameSetter>("HesitGameSetter", h =>
            {
                // The spawner's own Add finishes inside this setup, so the spawner wakes before
                // HesitGameSetter, whose Start then calls StartSpawner on an already awake
                // spawner.
                h.enemySpawner = Add<EnemySpawner>("EnemySpawner", s =>
                {
                    // Prefabs are assets and never live; only copies made by Instantiate wake and
                    // run.
                    s.swat = Enemy("swat");
                    s.cop = Enemy("cop");
                    s.spawnPoints = new[] { Point(20, 0, 0), Point(-15, 0, 15), Point(0, 0, -25) };
                    s.maxPopulation = 3;
                });
                // Fader requires an Image, so AddComponent puts one on the Fader's object first.
                h.fader = Add<Fader>("Fader");
                h.LoadingPanel = Panel("LoadingPanel");
            });
            Add<GameplayMechanics>("GameplayMechanics", g => g.pausePanel = Panel("PausePanel"));
            Add<CivilianAI>("Civilian", c =>
            {
                c.transform.position = new Vector3(3, 0, 3);
                c.isAffraid = true;
                c.randomEscapePoints = new[] { Point(30, 0, 30).gameObject, Point(-30, 0, 30).gameObject };
                c.afraidSounds = Blank<AudioClip>("scream1", "scream2");
            });
        }
    }

    /// <summary>A GameObject with T, its fields set by setup before it wakes, as a scene's values are.</summary>
    public static T Add<T>(string name, Action<T> setup = null) where T : Component
    {
        // The object is made inactive before the component goes on, so AddComponent does not wake
        // it; Awake and OnEnable come at SetActive(true), after setup has filled the fields.
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        T component = gameObject.AddComponent<T>();
        setup?.Invoke(component);
        gameObject.SetActive(true);
        return component;
    }

    /// <summary>An enemy prefab: a muzzle child for its shots and flash, and a visible child that asks for its off-screen indicator.</summary>
    static GameObject Enemy(string name)
    {
        GameObject enemy = Engine.Prefab(name);
        GameObject muzzle = new GameObject("Muzzle");
        // Each child is parented before it gets components: under an asset it is not live, so
        // AddComponent wakes nothing in the prefab.
        muzzle.transform.parent = enemy.transform;
        muzzle.transform.localPosition = new Vector3(0, 0, 0.3f);
        GameObject body = new GameObject("Body");
        body.transform.parent = enemy.transform;
        body.AddComponent<Renderer>();
        body.AddComponent<OffScreenIndicatorTrigger>();
        enemy.AddComponent<OffScreenIndicatorDestroy>();
        EnemyAI ai = enemy.AddComponent<EnemyAI>();
        // One child serves both as the origin of shots and as the flash.
        ai.shootingPosition = muzzle;
        ai.muzzleFlash = muzzle;
        ai.fireSound = Blank<AudioClip>(name + "Fire")[0];
        ai.deathSound = Blank<AudioClip>(name + "Death")[0];
        return enemy;
    }

    static Transform Point(float x, float y, float z)
    {
        var point = new GameObject("Point");
        point.transform.position = new Vector3(x, y, z);
        return point.transform;
    }

    static GameObject Panel(string name)
    {
        var panel = new GameObject(name);
        // Inactive from creation and with no scripts, so turning it off sends no messages.
        panel.SetActive(false);
        return panel;
    }

    /// <summary>Missing art: blank placeholders with names.</summary>
    public static T[] Blank<T>(params string[] names) where T : Object, new()
    {
        return names.Select(n => new T { name = n }).ToArray();
    }
}
