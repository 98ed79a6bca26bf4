/*
 * Serializable set of player counters and ratios; EnemyAI adds to Kills and bulletHits here and
 * then saves.
 */
using UnityEngine;

namespace HeistGame
{
    [System.Serializable]
    public class PlayerStats
    {
        public int bulletsFired;
        public int bulletHits;
        public int XP_Current;
        public int LVL_Current;
        public int Kills;
        public int heistAttempts;
        public int heistFails;
        public int heistCompletes;
        public int civilliansKilled;
        public float Accuracy;
        public float HeistSuccessRate;


        public int offShoreAccount;
    }
}
