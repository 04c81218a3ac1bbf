/*
 * Each frame, turns this object so its up axis points at the protagonist, which Awake finds under
 * the Player object.
 */
using UnityEngine;

public class Boss_aiming : MonoBehaviour
{
    private GameObject Protagonist;

    private void Awake() {
        GameObject player = GameObject.Find("Player");
        Protagonist = player.transform.Find("Protagonist").gameObject;
    }
    
    private void Update()
    {
        if(Protagonist == null)
        {
            return;
        }
        // LookRotation with forward fixed on the Z axis keeps the turn in the 2D plane and sets up
        // along the direction to the target.
        transform.rotation = Quaternion.LookRotation(Vector3.forward, Protagonist.transform.position - transform.position);
    }
}
