/*
 * Runs the boss fight. Awake attaches a boss health bar to the player's UI, starts the boss theme
 * and advances the active quest. Each frame the boss walks by a scripted direction list while idle
 * and runs one randomly chosen attack through the animator's firing and recovery states. Sword
 * hits lower its health. At zero it changes the music, finishes the quest objective, grants
 * experience, opens the dungeon exit and destroys itself and its bar. The attack methods share
 * timing fields and reset them in recovery, which also moves on to the next movement step.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

public class John_Boss_behavior : MonoBehaviour
{
    [Header("Stats")]
    public float WalkingSpeed;
    public float Speed;
    public int MaxHealthPoints;
    public int CurrentHealth;
    public float AttackCooldown;
    public float FireDuration;

    public int EXP;

    [Header("Behavior variables")]
    //those are variables to contole the correct behavoir in each state
    public bool isCasting = false;

    /// <summary>
    /// Moves forward once per finished attack and wraps back to 3 when it passes the end of
    /// movement.
    /// </summary>
    private int movement_iterator = 0;
    /// <summary>
    /// Any value other than 1 to 4 leaves the boss standing still for that step.
    /// </summary>
    public int[] movement; //  1 -> down
                           //  2 -> up
                           //  3 -> left
                           //  4 -> right
    public int smallEnergyBallAmount;
    /// <summary>
    /// Shared by the big volley and the blast wave as their shot count.
    /// </summary>
    public int bigEnergyBallAmount;

    [Header("References")]
    public Animator anim;
    public Rigidbody2D rb;
    public GameObject Protagonist;
    public GameObject PlayerUI;

    public GameObject bossHealthPrefab;
    private GameObject HealthbarObject;
    public Healthbar bossHealth;

    public GameObject TowerMinionPrefab;

    //themes
    public AudioClip Theme;
    public AudioClip ThemeAfterWin;

    /// <summary>
    /// Counts down every frame. A new attack starts when it reaches zero and no cast is running.
    /// </summary>
    private float CurrentCooldown;
    /// <summary>
    /// Remaining firing time. It runs down only while the animator is in the firing state.
    /// </summary>
    private float CurrentFireDuration;
    /// <summary>
    /// Set once the volley's full shot count is out, so no extra shots go out before recovery.
    /// </summary>
    private bool fired = false;
    private int shotsFired = 0;
    /// <summary>
    /// Zero means no attack is running; 1 to 4 pick which attack method UpdateAttack calls each
    /// frame.
    /// </summary>
    private int randomAttack = 0;

    private void Awake()
    {
        GameObject player = GameObject.Find("Player");
        if(player!=null)
        {
            //get player script
            Protagonist = player.transform.Find("Protagonist").gameObject;

            //get references
            PlayerUI = player.transform.Find("UI").gameObject;
            HealthbarObject = Instantiate(bossHealthPrefab);
            // Passing false keeps the prefab's local layout instead of its world position when it
            // is placed under the UI.
            HealthbarObject.transform.SetParent(PlayerUI.transform, false);
            bossHealth = HealthbarObject.GetComponent<Healthbar>();

            //set the correct starting stats of the boss
            bossHealth.SetMaxHealth(MaxHealthPoints);
            CurrentHealth = MaxHealthPoints;

            CurrentCooldown = AttackCooldown;
            CurrentFireDuration = FireDuration;

            shotsFired = 0;
            randomAttack = 0;
            movement_iterator = 0;

            GameObject MusicManager = GameObject.Find("MusicManager");
            MusicManager.GetComponent<SoundManager>().PlaySound(Theme);
        }

        // Sets the active quest's milestone count to 2 and then reports an objective as finished.
        QuestHolder questHolder = player.GetComponent<QuestHolder>();
        questHolder.activeQuest.achievedMilestones = 2;
        questHolder.finishedObjective();
    }

    /// <summary>
    /// Only objects named sword(Clone) do damage, read from their SwordBullet. Health may drop
    /// below zero, and death is handled in Update.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log(this.name + " got hit by " + collision.collider.gameObject.name);

        if (collision.collider.gameObject.name == "sword(Clone)")
        {
            GameObject sword = collision.collider.gameObject;
            CurrentHealth -= sword.GetComponent<SwordBullet>().damage;

            // Update health bar
            bossHealth.SetHealth(CurrentHealth);
        }
    }

    void OnDestroy()
    {
        // The file is deleted whenever this object is destroyed, which includes defeat and
        // unloading the scene.
        string datapath = Application.dataPath + "/SaveJohn.txt";

        if(System.IO.File.Exists(datapath))
        {
            System.IO.File.Delete(datapath);
        }
    }

    private void Update()
    {
        // Movement and attack still run in the frame where health has reached zero, before the
        // death check.
        UpdateMovement();
        UpdateAttack();

        // Destroy takes effect at the end of the frame, so this block runs once and Update stops
        // after it.
        if (CurrentHealth <= 0)
        {
            GameObject MusicManager = GameObject.Find("MusicManager");
            // Stops the music source directly so the boss theme ends before the victory theme is
            // passed in.
            MusicManager.GetComponent<AudioSource>().Stop();
            MusicManager.GetComponent<SoundManager>().PlaySound(ThemeAfterWin);

            GameObject player = GameObject.Find("Player");
            QuestHolder questHolder = player.GetComponent<QuestHolder>();
            questHolder.finishedObjective();

            Protagonist.GetComponent<Manage_Experience>().GiveExperience(EXP);

            GameObject Doors = GameObject.Find("Doors");
            GameObject ExitDoor = Doors.transform.Find("DungeonExit").gameObject;
            BoxCollider2D colider = ExitDoor.GetComponent<BoxCollider2D>();
            // A trigger collider no longer blocks bodies, so the player can walk through the exit
            // door.
            colider.isTrigger = true;

            Destroy(HealthbarObject);
            Destroy(gameObject);
        }
    }

    private void UpdateMovement()
    {
        // The boss moves only while the base layer is in Idle, so it stands still during casting
        // and recovery.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
        {
            // From step 1 on, Speed is set to WalkingSpeed and never set back; step 0 uses Speed
            // as set in the inspector.
            if(movement_iterator==1)
            {
                if(Speed!=WalkingSpeed)
                    Speed = WalkingSpeed;
            }
            // Past the end, the index jumps to 3, so steps 3 onward repeat. With six entries the
            // order is 0,1,2,3,4,5,3,4,5 and so on. The list needs at least four entries for index
            // 3 to exist.
            if(movement_iterator>=movement.Length)
            {
                movement_iterator = 3;
            }

            if(movement[movement_iterator]==1)
            {
                // Scaling by deltaTime makes Speed a distance in units per second.
                transform.position += Vector3.down * Speed * Time.deltaTime;
            }
            else if(movement[movement_iterator]==2)
            {
                transform.position += Vector3.up * Speed * Time.deltaTime;
            }
            else if(movement[movement_iterator]==3)
            {
                transform.position += Vector3.left * Speed * Time.deltaTime;
            }
            else if(movement[movement_iterator]==4)
            {
                transform.position += Vector3.right * Speed * Time.deltaTime;
            }
        }
    }

    private void UpdateAttack()
    {
        // The cooldown keeps falling during a cast and is set back to AttackCooldown only in
        // recovery.
        CurrentCooldown -= Time.deltaTime;

        if (CurrentCooldown <= 0 && isCasting==false)
        {
            isCasting = true;
            anim.SetTrigger("isCasting");
            // The integer overload leaves out the upper bound.
            randomAttack = UnityEngine.Random.Range(1, 5); //choose value from 1 to 4
        }
        // The chosen method runs every frame until its recovery branch sets randomAttack back to
        // 0.
        if(randomAttack == 1)
            SmallEnergyballVolley();
        if(randomAttack == 2)
            BigEnergyballVolley();
        if(randomAttack == 3)
            BigEnergyBlastWave();
        if(randomAttack == 4)
            SummonMinion();
    }

    private void SmallEnergyballVolley()
    {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("firing"))
        {
            // The fire time is split into equal slots. With FireDuration 2 and 4 shots, interval
            // is 0.5.
            float interval = FireDuration / (smallEnergyBallAmount);

            // A shot goes out once the remaining time is no more than the time still owed. In the
            // example, shots fire at remaining times of 2, 1.5, 1 and 0.5, at most one per frame.
            // Shots still unfired when the timer runs out are dropped.
            if(fired == false && interval * (smallEnergyBallAmount - shotsFired) >= CurrentFireDuration)
            {
                GetComponent<Boss_energyball>().Shoot();
                shotsFired++;

                if(shotsFired==smallEnergyBallAmount)
                    fired = true;
            }

            CurrentFireDuration -= Time.deltaTime;
            // When firing time runs out, the recovery trigger is set and the timer is refilled for
            // the next attack.
            if (CurrentFireDuration <= 0)
            {
                anim.SetTrigger("isRecovering");
                CurrentFireDuration = FireDuration;
            }
        }
        // Recovery resets the shared attack state and restarts the cooldown. Because randomAttack
        // becomes 0, this runs only on the first recovery frame, which moves movement forward one
        // step.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("recovery"))
        {
            fired = false;
            CurrentCooldown = AttackCooldown;
            shotsFired = 0;

            isCasting = false;
            randomAttack = 0;

            movement_iterator++;
        }
    }

    /// <summary>
    /// Uses the same timing as the small volley, but with bigEnergyBallAmount shots.
    /// </summary>
    private void BigEnergyballVolley()
    {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("firing"))
        {
            float interval = FireDuration / bigEnergyBallAmount;

            if(fired == false && interval * (bigEnergyBallAmount - shotsFired) >= CurrentFireDuration)
            {
                GetComponent<Boss_energyball>().Shoot();
                shotsFired++;

                if(shotsFired==bigEnergyBallAmount)
                    fired = true;
            }

            CurrentFireDuration -= Time.deltaTime;
            if (CurrentFireDuration <= 0)
            {
                anim.SetTrigger("isRecovering");
                CurrentFireDuration = FireDuration;
            }
        }
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("recovery"))
        {
            fired = false;
            CurrentCooldown = AttackCooldown;
            shotsFired = 0;

            isCasting = false;
            randomAttack = 0;

            movement_iterator++;
        }
    }

    /// <summary>
    /// Uses the same timing, but each shot is a full blast. With 3 shots and 8 fire points, that is
    /// 24 projectiles.
    /// </summary>
    private void BigEnergyBlastWave()
    {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("firing"))
        {
            float interval = FireDuration / bigEnergyBallAmount;

            if(fired == false && interval * (bigEnergyBallAmount - shotsFired) >= CurrentFireDuration)
            {
                GetComponent<Boss_energyball>().Shoot_blast();
                shotsFired++;

                if(shotsFired==bigEnergyBallAmount)
                    fired = true;
            }

            CurrentFireDuration -= Time.deltaTime;
            if (CurrentFireDuration <= 0)
            {
                anim.SetTrigger("isRecovering");
                CurrentFireDuration = FireDuration;
            }
        }
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("recovery"))
        {
            fired = false;
            CurrentCooldown = AttackCooldown;
            shotsFired = 0;

            isCasting = false;
            randomAttack = 0;
            movement_iterator++;
        }
    }

    /// <summary>
    /// On the firing frame, spawns one tower minion 5 units to the right and one 5 units to the
    /// left, then triggers recovery at once.
    /// </summary>
    private void SummonMinion()
    {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("firing"))
        {
            //spawn tower minion
            //right side
            Vector3 spawnPosition = transform.position;
            spawnPosition.x += 5;
            Instantiate(TowerMinionPrefab, spawnPosition, transform.rotation);

            //left side
            spawnPosition.x -= 10;
            // x was already shifted by +5, so subtracting 10 puts this one 5 units to the left of
            // the boss.
            Instantiate(TowerMinionPrefab, spawnPosition, transform.rotation);

            anim.SetTrigger("isRecovering");
        }
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("recovery"))
        {
            fired = false;
            CurrentCooldown = AttackCooldown;
            shotsFired = 0;

            isCasting = false;
            randomAttack = 0;

            movement_iterator++;
        }
    }
}
