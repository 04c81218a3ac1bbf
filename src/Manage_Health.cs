using UnityEngine;
using UnityEngine.UI;

public class Manage_Health : MonoBehaviour
{
    //health variables
    public int MaxHealth;
    public int CurrentHealth;

    //animation variables
    public Animator anim;

    //health bar variables
    public Healthbar healthbar;

    //check for death
    private bool isDead = false;

    //updates health at the beginning of the game
    void Start()
    {
        CurrentHealth = MaxHealth;
        healthbar.SetMaxHealth(MaxHealth);
    }

    //invulnerability after damage taken
    public float damageInvulnerabilityCooldown;
    /// <summary>
    /// Seconds of invulnerability left; zero or less means the next hit lands.
    /// </summary>
    private float currentInvulnerabilityCooldown;

    //update damageInvulnerability
    public void Update()
    {
        // The timer keeps running down until it is below zero, so it never stalls at exactly zero.
        if (currentInvulnerabilityCooldown >= 0.0f)
        {
            // Scaled time, so the cooldown freezes while the game is paused.
            currentInvulnerabilityCooldown -= Time.deltaTime;
        }
    }

    //calls a damage function useing the name of the projectile
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Only projectiles with this exact clone name hurt, and only while alive and out of the
        // invulnerability window.
        if (collision.collider.gameObject.name == "Energyball(Clone)" 
            && isDead == false 
            && currentInvulnerabilityCooldown <= 0.0f)
        {
            TakeDamage(collision.collider.GetComponent<Enemy_projectile>().damage);
            // Restarting the window after the hit gives the brief immunity between consecutive
            // energyballs.
            currentInvulnerabilityCooldown = damageInvulnerabilityCooldown;
        }
    }

    //damage function
    public void TakeDamage(int damage)
    {
        // Health may go below zero; the bar and death check take it as is.
        CurrentHealth -= damage;

        // Update health bar
        healthbar.SetHealth(CurrentHealth);

        // Death sets the bool once and isDead then blocks further collision damage, so the death
        // animation is not retriggered by hits.
        if (CurrentHealth <= 0)
        {
            anim.SetBool("isDead", true);
            isDead = true;
        }
        else
        {
            anim.SetTrigger("Damaged");
        }
    }

    //healing function
    public void HealDamage(int heal)
    {
        CurrentHealth += heal;
        // Healing is capped at MaxHealth, e.g. 90 + 30 with max 100 gives 100.
        if (CurrentHealth > MaxHealth)
        {
            CurrentHealth = MaxHealth;
        }
        // Update health bar
        healthbar.SetHealth(CurrentHealth);
    }

    public void IncreaseMaxHealth(int bonus)
    {
        MaxHealth += bonus;
        // Raising the maximum also refills health fully, not just by the bonus.
        CurrentHealth = MaxHealth;
        healthbar.SetMaxHealth(MaxHealth);
    }
}
