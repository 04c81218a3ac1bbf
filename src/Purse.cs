/*
 * Keeps a coin count. spendCoin deducts only when enough coins are held and reports whether it
 * did, while giveCoin adds with no limit check.
 */
using UnityEngine;

public class Purse : MonoBehaviour
{
    [SerializeField] private int coinAmount;
  

    public int getCoin() {
        return coinAmount;
    }

    public bool spendCoin(int amount) {
        // Spending exactly the amount held is allowed and leaves zero.
        if(amount > coinAmount) {
            Debug.Log("Cannot spend more money than you own");
            return false;
        }
        coinAmount -= amount;

        Debug.Log("Spent " + amount + " coins. Has " + coinAmount + "coins left.");
        return true;
    }

    public void giveCoin(int amount) {
        coinAmount += amount;
        
        Debug.Log("Got " + amount + " coins. Has now " + coinAmount + "coins.");
    }
    
}
