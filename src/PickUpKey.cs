using UnityEngine;

/// <summary>
/// Key pickup; picking it up counts as one finished quest objective.
/// </summary>
public class PickUpKey : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        // falls das protagonist object mit dem schluessel colloidiert
        if (collision.name == "Protagonist") 
        {
            // The quest component sits on the "Player" parent, not on the protagonist itself.
            GameObject.Find("Player").GetComponent<QuestHolder>().finishedObjective();
            
            /*
             * gleiche idee wie bei den einzelmuenzen coinPickUp script
             * destroy gameObject schluessel
             */
            
            Destroy(gameObject);
        }
    }
}
