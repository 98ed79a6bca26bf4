/*
 * Regeneration is capped at the health and armor values read at Start. Damage also feeds
 * BleedBehavior's blood values and two fill images, and on death every EnemyAI stops.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// While the player lives, health and armor regenerate each frame up to their starting values,
/// and armor absorbs hits before health does.
/// </summary>
[RequireComponent(typeof(AudioSource))]
class PlayerArmoredHealth : HealthScript
{
    [Header("Armor")]
    public float Armor;
    private float maxHealth;
    private float maxArmor;

    public Image healthUI;
    public Image armorUI;

    private AudioSource m_audioSource;
    public AudioClip deathSound;

    int hitAudioIndex = 0;
    public AudioClip[] hitSounds;

    private void Start()
    {
        maxHealth = health;
        maxArmor = Armor;
        m_audioSource = GetComponent<AudioSource>();
    }

    private void Update()
    {
        if (isDead)
        {
            return;
        }

        // Overwrites the serialized recoverSpeed every frame, so regeneration is always 5 per
        // second: 40 of 100 health refills in 12 s.
        recoverSpeed = 5f;
        health += recoverSpeed * Time.deltaTime;
        if (health > maxHealth)
        {
            health = maxHealth;
        }

        Armor += recoverSpeed * Time.deltaTime;
        if (Armor > maxArmor)
        {
            Armor = maxArmor;
        }
        // Sets the resting blood level: with maxBloodIndication 0.5, health 60 of 100 gives 0.5 ×
        // 40 / 100 = 0.2.
        BleedBehavior.minBloodAmount = maxBloodIndication * (maxHealth - health) / maxHealth;
    }

    void FixedUpdate()
    {
        UpdateUI();
    }

    [SerializeField] private float damageBloodAmount = 3f;
    [SerializeField] private float maxBloodIndication = 0.5f;
    [SerializeField] private float recoverSpeed = 1f;
    public override void TakeDamage(int damage)
    {
        if (isDead)
        {
            return;
        }

        // Adds blood scaled by damage relative to current health: 3 × 7 / 70 = 0.3, clamped to
        // 0–1.
        BleedBehavior.BloodAmount += Mathf.Clamp01(damageBloodAmount * damage / health);

        // Health takes the full hit once armor reaches zero, not just the overflow: armor 4 and
        // damage 7 leave armor 0 and health down by 7.
        Armor -= damage;
        if (Armor <= 0)
        {
            health -= damage;
            Armor = 0;
        }

        if (health <= 0)
        {
            health = 0;
            isDead = true;
            Die();
        }

        BleedBehavior.minBloodAmount = maxBloodIndication * (maxHealth - health) / maxHealth;

        // Alternates hit sounds 0 and 1, so hitSounds needs at least two clips.
        if (hitAudioIndex == 0)
        {
            m_audioSource.PlayOneShot(hitSounds[hitAudioIndex]);
            hitAudioIndex = 1;
        }
        else
        {
            m_audioSource.PlayOneShot(hitSounds[hitAudioIndex]);
            hitAudioIndex = 0;
        }

        UpdateUI();
    }

    public void UpdateUI()
    {
        if (healthUI)
        {
            healthUI.fillAmount = health / maxHealth;
        }
        if (armorUI)
        {
            armorUI.fillAmount = Armor / maxArmor;
        }
    }

    void Die()
    {
        GameplayMechanics.instance.PlayerDeath();
        EnemyAI[] enemies = FindObjectsOfType<EnemyAI>();
        foreach (EnemyAI enemy in enemies)
        {
            enemy.AIActive = false;
        }

        m_audioSource.PlayOneShot(deathSound);
    }
}
