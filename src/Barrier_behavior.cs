/*
 * Counts sword hits on a barrier, swapping to a more damaged sprite as health drops and removing
 * the object when health reaches zero.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class Barrier_behavior : MonoBehaviour
{
    
    
    public int MaxHealth = 3;
    public int CurrentHealth;
    
    public Sprite damaged;
    public Sprite badlydamaged; 
    

    void Awake()
    {
        CurrentHealth = MaxHealth;
    }
    
    
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Only instantiated sword copies count, since Unity appends "(Clone)" to an instantiated
        // object's name.
        if (collision.collider.gameObject.name == "sword(Clone)")
        {
            CurrentHealth -= 1;

            // The sprite steps use the fixed values 2 and 1, which line up with the default
            // MaxHealth of 3.
            if (CurrentHealth == 2)
            {
                GetComponent<SpriteRenderer>().sprite = damaged;
            }
            if (CurrentHealth == 1)
            {
                GetComponent<SpriteRenderer>().sprite = badlydamaged;
            }
            if (CurrentHealth == 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
