/*
 * Fires a sword projectile on left click when the game is not paused, blocked or cooling down,
 * passing on the current damage and launching it along the fire point's up direction.
 */
using UnityEngine;

public class SwordAttack : MonoBehaviour
{
    public int damage;

    public float AttackCooldown;

    public Transform FirePoint;
    public GameObject SwordPrefab;
    public GameObject SummonEffectPrefab;
    public float Speed;

    public bool dialogue_block = false;

    private float CurrentAttackCooldown;


    void Awake()
    {
        // Starting at the full cooldown means the first shot is available only after
        // AttackCooldown seconds.
        CurrentAttackCooldown = AttackCooldown;
    }

    void Update()
    {
        // Returning before the decrement freezes the cooldown while dialogue blocks attacks.
        if(dialogue_block) 
            return;

        CurrentAttackCooldown -= Time.deltaTime;
        if(Input.GetKeyDown(KeyCode.Mouse0) && !PauseMenu.paused && CurrentAttackCooldown <= 0)
        {
            CurrentAttackCooldown = AttackCooldown;
            Shoot();
        }
    }

    void Shoot() 
    {
        Vector3 pos = FirePoint.position;
        Instantiate(SummonEffectPrefab, pos, FirePoint.rotation);
        var sword = Instantiate(SwordPrefab, pos, FirePoint.rotation);
        sword.GetComponent<SwordBullet>().SetDamage(damage);
        sword.GetComponent<Rigidbody2D>().AddForce(FirePoint.up * Speed, ForceMode2D.Impulse);
    }
}
