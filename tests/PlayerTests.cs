/*
 * Covers the protagonist's own behaviours and the world objects it touches: walking and facing,
 * sword throwing with its cooldown, breakable boxes and barriers, pickups, the purse, and effects
 * that remove themselves. Most tests spawn the player and build the other object in code with only
 * the components it needs. Input and contacts are driven through Host.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void WalkingMovesTheBodyWhileAKeyIsHeld()
    {
        Spawn();
        var anim = Protagonist.GetComponent<Animator>();
        var walking = Protagonist.GetComponent<Walking>();
        Host.Press(KeyCode.W);
        Host.Frame();
        // One frame of W sets running and up movement, and 11 frames of movement put the body at y
        // 1. After release the flags clear and the body ends at y 1.1.
        Assert.True(anim.GetBool("isRunning") && walking.UpMovement && !walking.DownMovement);
        Frames(10);
        Assert.Equal(1f, Protagonist.transform.position.y, 3);
        Host.Release(KeyCode.W);
        Frames(3);
        Assert.False(anim.GetBool("isRunning") || walking.UpMovement);
        Assert.Equal(1.1f, Protagonist.transform.position.y, 3);
    }

    [Fact]
    public void NoWalkingInADialogueOrAfterDeathAndNoDrift()
    {
        Spawn();
        var anim = Protagonist.GetComponent<Animator>();
        // dialogue_block keeps walking from starting at all.
        Protagonist.GetComponent<Walking>().dialogue_block = true;
        Host.Press(KeyCode.D);
        Frames(5);
        Assert.False(anim.GetBool("isRunning"));
        Protagonist.GetComponent<Walking>().dialogue_block = false;
        // With isDead set, the running flag still follows the held D key, but the body does not
        // move and the velocity of 3 set by hand does not carry it.
        anim.SetBool("isDead", true);
        Protagonist.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
        Frames(5);
        Assert.True(anim.GetBool("isRunning"));
        Assert.Equal(0f, Protagonist.transform.position.x, 3);
    }

    [Fact]
    public void MoveRigidBodyMovesOnlyWhileRunning()
    {
        var body = new GameObject("Body", typeof(Animator), typeof(Rigidbody2D), typeof(MoveRigidBody));
        var move = body.GetComponent<MoveRigidBody>();
        move.anim = body.GetComponent<Animator>();
        move.rb = body.GetComponent<Rigidbody2D>();
        move.Speed = 5;
        // Holding A does nothing until isRunning is set; after that, 5 frames at speed 5 move the
        // body 0.5 to the left.
        Host.Press(KeyCode.A);
        Frames(5);
        Assert.Equal(0f, body.transform.position.x);
        move.anim.SetBool("isRunning", true);
        Frames(5);
        Assert.Equal(-0.5f, body.transform.position.x, 3);
    }

    [Fact]
    public void FacingSwapsTheAnimationSetUnlessPaused()
    {
        Spawn();
        var anim = Protagonist.GetComponent<Animator>();
        // The facing key picks the controller: A gives Facing2 and S gives Facing0, and nothing
        // changes while paused.
        Tap(KeyCode.A);
        Assert.Equal("Facing2", anim.runtimeAnimatorController.name);
        Tap(KeyCode.S);
        Assert.Equal("Facing0", anim.runtimeAnimatorController.name);
        PauseMenu.paused = true;
        Tap(KeyCode.W);
        Assert.Equal("Facing0", anim.runtimeAnimatorController.name);
    }

    [Fact]
    public void ASwordIsThrownAlongTheAimOncePerCooldown()
    {
        Spawn();
        // Pointing the mouse to the right turns the Aim child's up axis to x 1 within 0.5 s.
        Host.MoveMouse(new Vector3(5, 0, 0));
        Host.Run(0.5f);
        Assert.Equal(1f, Protagonist.transform.Find("Aim").up.x, 3);
        Tap(KeyCode.Mouse0);
        var sword = GameObject.Find("sword(Clone)");
        // A new sword does 10 damage, flies at 10 along the aim and spawns a SwordSummon effect.
        Assert.Equal(10, sword.GetComponent<SwordBullet>().damage);
        Assert.Equal(10f, sword.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.True(GameObject.Find("SwordSummon(Clone)"));
        // Renaming it lets the later Find calls see only newly thrown swords.
        sword.name = "thrown";
        Host.Run(0.2f);
        // 0.2 s after a throw the cooldown still blocks a second one.
        Tap(KeyCode.Mouse0);
        Assert.False(GameObject.Find("sword(Clone)"));

        Host.Run(0.5f);
        // Once the cooldown has passed, being paused or in a dialogue still prevents a throw;
        // clearing both allows it.
        PauseMenu.paused = true;
        Tap(KeyCode.Mouse0);
        PauseMenu.paused = false;
        Protagonist.GetComponent<SwordAttack>().dialogue_block = true;
        Tap(KeyCode.Mouse0);
        Assert.False(GameObject.Find("sword(Clone)"));
        Protagonist.GetComponent<SwordAttack>().dialogue_block = false;
        Tap(KeyCode.Mouse0);
        Assert.True(GameObject.Find("sword(Clone)"));

        // The first sword is destroyed by the wall and leaves an impact effect.
        Host.Touch(sword, Solid("Wall", "Wall"));
        Host.Frame();
        Assert.False(sword);
        Assert.True(GameObject.Find("SwordImpact(Clone)"));
    }

    static GameObject Box(GameObject item, float chance)
    {
        // The KeyBoxes tag and the SpawnKey component are what the key chance test relies on; the
        // broken sprite goes into destroyedVersion, set by name through Prefabs.Set.
        var box = new GameObject("Box", typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(BoxDestruction), typeof(SpawnKey));
        box.tag = "KeyBoxes";
        box.transform.position = new Vector3(2, 3, 0);
        box.GetComponent<BoxDestruction>().items = new[] { new droppableItem { Item = item, chance = chance } };
        Prefabs.Set(box.GetComponent<BoxDestruction>(), "destroyedVersion", new Sprite { name = "Broken" });
        return box;
    }

    [Fact]
    public void ASwordBreaksABoxOnceAndItDropsAnItem()
    {
        Spawn();
        var box = Box(Host.Prefab("Coin"), 100);
        // A rock hit leaves the box whole. A sword breaks it, swaps the sprite, disables its
        // collider and spawning, and drops the item at the box's position.
        Host.Touch(box, Solid("Rock"));
        Assert.False(box.GetComponent<BoxDestruction>().destroyed);
        Host.Touch(box, Sword());
        Host.Frame();
        Assert.True(box.GetComponent<BoxDestruction>().destroyed);
        Assert.False(box.GetComponent<SpawnKey>().canSpawn);
        Assert.Equal("Broken", box.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(box.GetComponent<BoxCollider2D>().enabled);
        var coin = GameObject.Find("Coin(Clone)");
        Assert.Equal(new Vector3(2, 3, 0).ToString(), coin.transform.position.ToString());
        coin.name = "first";
        // A second sword hit on a broken box drops nothing more.
        Host.Touch(box, Sword());
        Assert.False(GameObject.Find("Coin(Clone)"));
    }

    [Fact]
    public void BrokenKeyBoxesRaiseTheKeyChanceUntilAKeyExists()
    {
        var quest = Spawn(new FirstQuest()).GetComponent<QuestHolder>();
        // One finished objective moves the quest to the stage where breaking key boxes raises the
        // key chance.
        quest.finishedObjective();
        var key = Host.Prefab("Key");
        var boxes = new[] { Box(key, 0), Box(key, 0), Box(key, 0) };
        Host.Frame();
        // Breaking one box raises the key chance of every box from 0 to 6.25, the broken box
        // included.
        Host.Touch(boxes[0], Sword());
        Frames(2);
        Assert.All(boxes, b => Assert.Equal(6.25f, b.GetComponent<BoxDestruction>().items[0].chance));
        // Once any key exists, the next break sets every chance back to 0 and disables spawning on
        // all boxes.
        Object.Instantiate(key);
        Host.Touch(boxes[1], Sword());
        Frames(2);
        Assert.All(boxes, b => Assert.Equal(0f, b.GetComponent<BoxDestruction>().items[0].chance));
        Assert.All(boxes, b => Assert.False(b.GetComponent<SpawnKey>().canSpawn));
    }

    [Fact]
    public void ABarrierBreaksOnItsThirdHit()
    {
        Spawn();
        var barrier = new GameObject("Barrier", typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Barrier_behavior));
        var behavior = barrier.GetComponent<Barrier_behavior>();
        behavior.damaged = new Sprite { name = "damaged" };
        behavior.badlydamaged = new Sprite { name = "badly" };
        // Each of the first two hits swaps the sprite, and the third destroys the barrier.
        Host.Touch(barrier, Sword());
        Assert.Equal("damaged", barrier.GetComponent<SpriteRenderer>().sprite.name);
        Host.Touch(barrier, Sword());
        Assert.Equal("badly", barrier.GetComponent<SpriteRenderer>().sprite.name);
        Host.Touch(barrier, Sword());
        Host.Frame();
        Assert.False(barrier);
    }

    static GameObject Pickup<T>() where T : Component
    {
        // Pickups are trigger colliders named after their behaviour type.
        var pickup = new GameObject(typeof(T).Name, typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(T));
        pickup.GetComponent<BoxCollider2D>().isTrigger = true;
        return pickup;
    }

    [Fact]
    public void ACoinGoesIntoThePurse()
    {
        Spawn();
        var coin = Pickup<PickUpCoins>();
        coin.GetComponent<PickUpCoins>().coinsMin = 3;
        coin.GetComponent<PickUpCoins>().coinsMax = 6;
        Host.Touch(Protagonist, coin);
        Host.Frame();
        // The amount lies between coinsMin and coinsMax, both included, and the coin removes
        // itself.
        Assert.InRange(Protagonist.GetComponent<Purse>().getCoin(), 3, 6);
        Assert.False(coin);
    }

    [Fact]
    public void ThePurseRefusesToSpendMoreThanItHolds()
    {
        var purse = new GameObject("Protagonist", typeof(Purse)).GetComponent<Purse>();
        purse.giveCoin(4);
        // A spend larger than the balance fails and changes nothing; spending exactly the balance
        // succeeds and leaves 0.
        Assert.False(purse.spendCoin(5));
        Assert.Equal(4, purse.getCoin());
        Assert.True(purse.spendCoin(4));
        Assert.Equal(0, purse.getCoin());
    }

    [Fact]
    public void APotionHealsTwiceButNotAtFullHealth()
    {
        Spawn();
        Host.Frame();
        var health = Protagonist.GetComponent<Manage_Health>();
        var potion = Pickup<UseHealtPotion>();
        Prefabs.Set(potion.GetComponent<UseHealtPotion>(), "usedState", new Sprite { name = "used" });
        // At full health the potion does nothing. After 30 damage it heals 20 up to 90 and shows
        // the used sprite, and a second use stops at 100 and removes the potion.
        Host.Touch(Protagonist, potion);
        Assert.Null(potion.GetComponent<SpriteRenderer>().sprite);
        health.TakeDamage(30);
        Host.Touch(Protagonist, potion);
        Assert.Equal(90, health.CurrentHealth);
        Assert.Equal("used", potion.GetComponent<SpriteRenderer>().sprite.name);
        Host.Touch(Protagonist, potion);
        Host.Frame();
        Assert.Equal(100, health.CurrentHealth);
        Assert.False(potion);
    }

    [Fact]
    public void TheKeyIsAnObjectiveForTheProtagonistOnly()
    {
        var quest = Spawn(new FirstQuest()).GetComponent<QuestHolder>();
        quest.finishedObjective();
        var key = Pickup<PickUpKey>();
        // A sword touching the key leaves it in place; the protagonist collects it, raising the
        // milestones from 1 to 2.
        Host.Touch(Sword(), key);
        Host.Frame();
        Assert.True(key);
        Host.Touch(Protagonist, key);
        Host.Frame();
        Assert.Equal(2, quest.activeQuest.achievedMilestones);
        Assert.False(key);
    }

    [Fact]
    public void EffectsRemoveThemselves()
    {
        var timed = Object.Instantiate(Prefabs.EffectPrefab("Smoke"));
        var played = new GameObject("Flash", typeof(Animator));
        var controller = new RuntimeAnimatorController();
        // The animated effect is removed when its 0.5 s state ends; the timed one is still there
        // at 4 s and gone by 5.1 s.
        controller.lengths["flash"] = 0.5f;
        controller.behaviours["flash"] = new DestroyEffectOnExit();
        played.GetComponent<Animator>().runtimeAnimatorController = controller;
        played.GetComponent<Animator>().Play("flash");
        Host.Run(0.4f);
        Assert.True(played);
        Host.Run(0.2f);
        Assert.False(played);
        Host.Run(3.4f);
        Assert.True(timed);
        Host.Run(1.1f);
        Assert.False(timed);
    }

    [Fact]
    public void AFollowingEffectKeepsToTheProtagonistUntilItIsGone()
    {
        var player = Spawn();
        // LooseGame is removed so that destroying the protagonist below tests only the effect.
        Object.Destroy(player.GetComponent<LooseGame>());
        var effect = Object.Instantiate(Prefabs.EffectPrefab("Glow"));
        effect.AddComponent<MoveEffect>();
        var protagonist = Protagonist;
        protagonist.transform.position = new Vector3(3, 4, -1);
        Frames(2);
        Assert.Equal(protagonist.transform.position.ToString(), effect.transform.position.ToString());
        // With the protagonist gone, the effect stays alive at its last position.
        Object.Destroy(protagonist);
        Frames(2);
        Assert.True(effect);
        Assert.Equal(new Vector3(3, 4, -1).ToString(), effect.transform.position.ToString());
    }
}
