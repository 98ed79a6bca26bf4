using UnityEngine;

namespace HeistGame
{
    /// <summary>
    /// The player's level and XP, as PlayerStatsManager keeps them, and the XP that a level needs.
    /// </summary>
    public class EXPManager : MonoBehaviour
    {
        public static EXPManager instance;

        public int LevelUpXP = 1000;

        public int CurrentLevel
        {
            get { return PlayerStatsManager.instance.playerStats.LVL_Current; }
        }

        public int CurrentXP
        {
            get { return PlayerStatsManager.instance.playerStats.XP_Current; }
        }

        void Awake()
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
