/// <summary>
/// The states of EnemyAI, which its animator follows.
/// </summary>
public enum EnemyBehavior
{
    IDLE,
    WALK,
    RUN,
    HIT,
    DEAD,
    SHOOT
}
