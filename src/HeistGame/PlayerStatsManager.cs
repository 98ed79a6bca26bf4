using UnityEngine;

namespace HeistGame
{
    /// <summary>
    /// Holds the player's stats across scene loads. SaveDBData keeps them in PlayerPrefs, and the
    /// next run reads them back when it wakes.
    /// </summary>
    public class PlayerStatsManager : MonoBehaviour
    {
        public static PlayerStatsManager instance;

        public PlayerStats playerStats = new PlayerStats();

        private const string playerStatsKey = "PlayerStats";

        void Awake()
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            string savedStats = PlayerPrefs.GetString(playerStatsKey);
            if (savedStats != "")
            {
                playerStats = JsonUtility.FromJson<PlayerStats>(savedStats);
            }
        }

        public void SaveDBData()
        {
            PlayerPrefs.SetString(playerStatsKey, JsonUtility.ToJson(playerStats));
            PlayerPrefs.Save();
        }
    }
}
