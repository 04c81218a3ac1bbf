/*
 * A stationary tower enemy. When its cooldown runs out it fires one shot through Tower_energyball,
 * then waits for the animator to return to idle before restarting the cooldown. Sword hits lower
 * its health and spawn a damage effect; at zero they trigger the death animation and stop further
 * hits and shots.
 */
using UnityEngine;

public class TowerMinion_behavior : MonoBehaviour
{
    public Animator anim;
    public GameObject DamageEffect;

    [Header("Stats")]
    public int MaxHealthPoints;
    public int CurrentHealth;
    public float AttackCooldown;
    public float CurrentCooldown;
    private bool isFiring=false;
    private bool isDead=false;

    private void Awake() 
    {
        CurrentHealth = MaxHealthPoints;
        CurrentCooldown = AttackCooldown;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log(this.name + " got hit by " + collision.collider.gameObject.name);

        // isDead stops hits during the death animation from running the trigger again.
        if (collision.collider.gameObject.name == "sword(Clone)" && isDead==false)
        {
            GameObject sword = collision.collider.gameObject;
            CurrentHealth -= sword.GetComponent<SwordBullet>().damage;

            if(CurrentHealth <= 0)
            {
                anim.SetTrigger("isDead");
                isDead=true;
            }
            else
            {
                Instantiate(DamageEffect, transform.position, transform.rotation);
            }
        }
    }

    private void Update() 
    {
        UpdateAttack();  
    }

    private void UpdateAttack()
    {
        CurrentCooldown -= Time.deltaTime;

        // The shot is fired on the same frame the trigger is set, not at a point in the animation.
        if (CurrentCooldown <= 0 && isFiring==false && isDead==false)
        {
            isFiring = true;
            anim.SetTrigger("isFiring");
            gameObject.GetComponent<Tower_energyball>().Shoot();
        }
        else if(isFiring==true)
        {
            // The cooldown restarts only once the animator reports idle again, so each cycle lasts
            // at least the firing animation plus AttackCooldown.
            if(anim.GetCurrentAnimatorStateInfo(0).IsName("idle") ) 
            {
                CurrentCooldown = AttackCooldown;
                isFiring=false;
            }
        }
    }
}
