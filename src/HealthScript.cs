using UnityEngine;

/// <summary>
/// Plain health that hits take away; PlayerArmoredHealth puts armor in front of it.
/// </summary>
public class HealthScript : MonoBehaviour
{
    public float health = 100;
    public bool isDead;

    public virtual void TakeDamage(int damage)
    {
        if (isDead)
        {
            return;
        }

        health -= damage;
        if (health <= 0)
        {
            health = 0;
            isDead = true;
        }
    }
}
