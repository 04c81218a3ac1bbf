using UnityEngine;

public class UseHealtPotion : MonoBehaviour
{
    public int healAmount = 20;

    /// <summary>
    /// Two heals per potion: the first swaps to the used sprite, the second removes the potion.
    /// </summary>
    private int uses = 2;
    [SerializeField] private Sprite usedState;
    
    private GameObject player;
    
    void OnTriggerEnter2D(Collider2D collision) 
    {
        if (collision.name == "Protagonist") // namen reicht schon so lange es 1x ist kann man auch so 
        {
            use(collision.gameObject);
        }
    }

    void use(GameObject protagonist)
    {    
            
        Manage_Health destination = protagonist.GetComponent<Manage_Health>();
        
        //wenn leben voll -> return
        if (destination.CurrentHealth == destination.MaxHealth)
        {
            return;
        }

        //heal amount gegeben
        destination.HealDamage(healAmount);
        uses -= 1;
        
        //anzahl an benutzungen checken 
        if (uses == 1)
        {
            GetComponent<SpriteRenderer>().sprite = usedState; // bild wechsel auf anderes bild (leer)
        }
        else
        {
            // Reached when uses drops to 0.
            Destroy(gameObject);
        }
        
        
    }

}
