using UnityEngine;
using Xunit;

public class PickupTests : GameTest
{
    [Fact]
    public void CoinGoesIntoThePurse()
    {
        Object.Instantiate(Prefabs.SoundManagerPrefab("SFXManager")).name = "SFXManager";
        var protagonist = new GameObject("Protagonist", typeof(BoxCollider2D), typeof(Purse));
        var coin = new GameObject("Coin", typeof(BoxCollider2D), typeof(PickUpCoins));
        coin.GetComponent<BoxCollider2D>().isTrigger = true;
        coin.GetComponent<PickUpCoins>().coinsMin = 3;
        coin.GetComponent<PickUpCoins>().coinsMax = 6;

        Host.Touch(protagonist, coin);
        Host.Frame();

        Assert.InRange(protagonist.GetComponent<Purse>().getCoin(), 3, 5);
        Assert.False(coin);
    }
}
