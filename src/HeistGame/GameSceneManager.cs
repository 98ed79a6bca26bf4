using UnityEngine;
using UnityEngine.SceneManagement;

namespace HeistGame
{
    /// <summary>
    /// Loads the game's scenes; it lives across scene loads.
    /// </summary>
    public class GameSceneManager : MonoBehaviour
    {
        public static GameSceneManager instance;

        void Awake()
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        public void LoadSceneAsync(string sceneName)
        {
            SceneManager.LoadSceneAsync(sceneName);
        }
    }
}
