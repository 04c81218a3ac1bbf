/*
 * Breaks a box on its first sword hit: it swaps to the destroyed sprite, disables its collider,
 * rolls for at most one item drop and plays a sound through the SFXManager object.
 */
using UnityEngine;

[System.Serializable]


public class droppableItem {
    public GameObject Item;
    public float chance;
}

public class BoxDestruction : MonoBehaviour
{
    

    private bool destructable = true;
    public bool destroyed = false;
    public droppableItem[] items;
    [SerializeField] private Sprite destroyedVersion;

    //----------SFX-------------
    public AudioClip DestructionSound;


    void OnCollisionEnter2D(Collision2D collision) 
    {
        Debug.Log(name + " got hit by " + collision.collider.gameObject.name);
        
        if (destructable && !destroyed && collision.collider.gameObject.name == "sword(Clone)"){
            
            // Setting destroyed and turning off the collider keep later hits from breaking the box
            // or dropping items again.
            destroyed = true;
            GetComponent<SpriteRenderer>().sprite = destroyedVersion;
            GetComponent<BoxCollider2D>().enabled = false; // weird idea but works
            SpawnItem();
            //------------SFX--------------
            GameObject.Find("SFXManager").GetComponent<SoundManager>().PlaySound(DestructionSound);
        }
    }
    
    
    private void SpawnItem()
    {
        // Each entry gets a fresh 0–100 roll in array order, and the first success spawns and
        // returns. With chances 50 then 30, the second item drops 0.5 × 0.3 = 15% of the time.
        foreach (droppableItem i in items)
        {
            float randomIndex = Random.Range(0f, 100f);
            if (i.chance > randomIndex)
            {
                Instantiate(i.Item, transform.position, Quaternion.identity);
                    
                return;
            }
        }
    }

}
