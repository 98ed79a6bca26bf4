using UnityEngine;

namespace HeistGame
{
    /// <summary>
    /// One per heist level: holds the level's spawner, fader and loading panel, and starts the
    /// spawner when the level starts.
    /// </summary>
    public class HesitGameSetter : MonoBehaviour
    {
        public static HesitGameSetter instance;

        public EnemySpawner enemySpawner;
        public Fader fader;
        public GameObject LoadingPanel;

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            enemySpawner.StartSpawner();
        }
    }
}
