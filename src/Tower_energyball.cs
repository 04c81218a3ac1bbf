/*
 * Spawns one enemy projectile at the first fire point, gives it this component's damage and
 * launches it with a Speed impulse along that point's up axis.
 */
using UnityEngine;

public class Tower_energyball : MonoBehaviour
{
    public Transform[] FirePoint;
    public GameObject AttackPrefab;

    public int damage;
	public float Speed;

    public void Shoot()
	{
		Vector3 spawnPosition = FirePoint[0].position;

        GameObject bullet = Instantiate(AttackPrefab, spawnPosition, FirePoint[0].rotation);

        bullet.GetComponent<Enemy_projectile>().SetDamage(damage);

        bullet.GetComponent<Rigidbody2D>().AddForce(FirePoint[0].up * Speed, ForceMode2D.Impulse);	
    }
}
