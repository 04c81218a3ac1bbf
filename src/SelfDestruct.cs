/*
 * Removes its object five seconds after Start runs.
 */
using UnityEngine;

public class SelfDestruct : MonoBehaviour
{
    
    void Start()
    {
        Destroy(gameObject, 5);
    }
}
