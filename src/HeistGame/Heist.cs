namespace HeistGame
{
    public enum Difficulty
    {
        Easy,
        Medium,
        Hard,
        Brutal
    }

    /// <summary>
    /// A heist to play. EnemyAI scales its health and damage by the difficulty.
    /// </summary>
    [System.Serializable]
    public class Heist
    {
        public Difficulty difficulty;
    }
}
