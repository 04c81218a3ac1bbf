/*
 * Enemy shot that plays its fire sound when created and gets its damage from the shooter through
 * SetDamage. When it hits something other than the boss, a tower minion or another energy ball, it
 * spawns an impact effect and removes itself.
 */
using UnityEngine;

public class Enemy_projectile : MonoBehaviour
{
    public int damage;
	public GameObject ImpactEffet;

    public AudioClip FireSFX;

    private void Awake() {
        GameObject SFXManager = GameObject.Find("SFXManager");
        SFXManager.GetComponent<SoundManager>().PlaySFX(FireSFX);
    }

    public void SetDamage(int character_damage)
    {
        damage = character_damage;
    }

    void OnCollisionEnter2D (Collision2D collision)
    {
        // Names include the (Clone) suffix that Instantiate adds, so only spawned copies are
        // excluded, not objects placed in the scene.
        if (collision.collider.gameObject.name!="Boss_John(Clone)" 
            && collision.collider.gameObject.name!="TowerMinion(Clone)" 
            && collision.collider.gameObject.name!="Energyball(Clone)")
        {
            Instantiate(ImpactEffet, transform.position, transform.rotation);

            Destroy(gameObject);
        }
    }
}
