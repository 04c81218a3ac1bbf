/*
 * Plays a firing sound when spawned. On its first collision it spawns an impact effect, plays the
 * impact sound only against objects tagged Wall, and destroys itself.
 */
using UnityEngine;

public class SwordBullet : MonoBehaviour
{
    public GameObject ImpactEffet;

    public AudioClip FireSFX;
    public AudioClip ImpactSFX;

    public int damage;

    void Awake()
    {
        // Expects an object named SFXManager with a SoundManager.
        var SFXmanager = GameObject.Find("SFXManager");
        SFXmanager.GetComponent<SoundManager>().PlaySFX(FireSFX);
    }

    public void SetDamage(int character_damage)
    {
        damage = character_damage;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        Instantiate(ImpactEffet, transform.position, transform.rotation);

        var SFXmanager = GameObject.Find("SFXManager");
        if(collision.transform.tag == "Wall")
        {
            var sound_manager = SFXmanager.GetComponent<SoundManager>();
            sound_manager.PlaySFX(ImpactSFX);
        }

        Destroy(gameObject);
    }
}
