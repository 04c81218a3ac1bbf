/*
 * Spawns enemy projectiles from fire points. Shoot uses only the first point and Shoot_blast uses
 * one per point. Each shot gets a summon effect, this component's damage and an impulse along its
 * point's up axis.
 */
using UnityEngine;

public class Boss_energyball : MonoBehaviour
{
    public Transform[] FirePoint;
    public GameObject AttackPrefab;
    public GameObject SummonEffectPrefab;

    public int damage;
	public float Speed;

    public void Shoot()
	{
		Vector3 spawnPosition = FirePoint[0].position;

        Instantiate(SummonEffectPrefab, spawnPosition, FirePoint[0].rotation);

        GameObject bullet = Instantiate(AttackPrefab, spawnPosition, FirePoint[0].rotation);

        bullet.GetComponent<Enemy_projectile>().SetDamage(damage);

        // The impulse is applied once, so Speed sets the shot's starting velocity divided by its
        // mass, and the shot is not pushed again.
        bullet.GetComponent<Rigidbody2D>().AddForce(FirePoint[0].up * Speed, ForceMode2D.Impulse);
	}

    public void Shoot_blast()
    {
        // Launches one projectile per fire point, so four points give four shots in a single call.
        for(int i=0; i!=FirePoint.Length; i++)
        {
            Vector3 spawnPosition = FirePoint[i].position;

            Instantiate(SummonEffectPrefab, spawnPosition, FirePoint[i].rotation);

            GameObject bullet = Instantiate(AttackPrefab, spawnPosition, FirePoint[i].rotation);

            bullet.GetComponent<Enemy_projectile>().SetDamage(damage);

            bullet.GetComponent<Rigidbody2D>().AddForce(FirePoint[i].up * Speed, ForceMode2D.Impulse);
        }
    }
}
