using UnityEngine;

/// <summary>
/// Coin pickup that adds a random amount to the protagonist's Purse and then removes itself.
/// </summary>
public class PickUpCoins : MonoBehaviour
{
    //max und min an munzen, die pro einzelmuenze gedroppt werden
    public int coinsMin;
    public int coinsMax;
    public AudioClip SFX;
    

    void OnTriggerEnter2D(Collider2D collision)
    {
        // falls das protagonist object mit der munze colloidiert
        if (collision.name == "Protagonist") 
        {
            // The collider must carry a Purse and a "SFXManager" object must exist in the scene.
            GameObject.Find("SFXManager").GetComponent<SoundManager>().PlaySFX(SFX);
            //random int zwischen min und max wird erstellt, welcher dann der Anzahl der erhaltenen munzen entspricht
            int receivedcoins = Random.Range(coinsMin, coinsMax + 1);
            
            //player bekommt so viele Munzen wie aus random int hervorgeht
            collision.GetComponent<Purse>().giveCoin(receivedcoins);
               
            //die Munze wird destroyed, bleibt nicht nach aufheben auf der Erde liegen ;)
            Destroy(gameObject);
        }
    }
}
