/*
 * Builds enemy prefabs in code (energy balls, turrets and the John boss) and checks the combat
 * rules: the protagonist's hit window and death, healing and maximum health, experience and
 * level-ups, turret fire rate, the boss's attacks and defeat, and what energy balls ignore.
 * Helpers return prefabs that the tests instantiate. The boss builder reuses the turret and energy
 * ball builders, so their settings carry into the boss fight.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests : GameTest
{
    /// <summary>
    /// The default of 30 damage is what the first hits use: 100 starting health minus 30 gives the
    /// 70 asserted below.
    /// </summary>
    static GameObject Energyball(int damage = 30)
    {
        var prefab = Host.Prefab("Energyball", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Enemy_projectile));
        prefab.GetComponent<Enemy_projectile>().ImpactEffet = Prefabs.EffectPrefab("Impact");
        prefab.GetComponent<Enemy_projectile>().damage = damage;
        return prefab;
    }

    [Fact]
    public void EnergyballsHurtWithAnInvulnerabilityWindowUntilDeath()
    {
        Spawn();
        Host.Frame();
        var health = Protagonist.GetComponent<Manage_Health>();
        var anim = Protagonist.GetComponent<Animator>();
        var bar = GameObject.Find("Healthbar").GetComponent<Slider>();
        // Touching a plain rock first shows that only the projectile causes damage, not any
        // contact.
        Host.Touch(Protagonist, Solid("Rock"));
        Host.Touch(Protagonist, Object.Instantiate(Energyball()));
        Assert.Equal(70, health.CurrentHealth);
        Assert.Equal(70, bar.value);
        Assert.True(anim.GetBool("Damaged"));
        // A hit inside the window after a hit is ignored, so the second ball at 0.5 s does
        // nothing.
        Host.Run(0.5f);
        Host.Touch(Protagonist, Object.Instantiate(Energyball()));
        Assert.Equal(70, health.CurrentHealth);
        // With timeScale 0 a full second passes without using up the window, so the third ball is
        // still ignored; 0.6 s more of scaled time opens it again.
        Time.timeScale = 0;
        Host.Run(1);
        Time.timeScale = 1;
        Host.Touch(Protagonist, Object.Instantiate(Energyball()));
        Assert.Equal(70, health.CurrentHealth);
        Host.Run(0.6f);
        Host.Touch(Protagonist, Object.Instantiate(Energyball(80)));
        // 70 minus 80 gives -10, so health is not clamped at zero, and the hit sets isDead.
        Assert.Equal(-10, health.CurrentHealth);
        Assert.True(anim.GetBool("isDead"));
        // After death no further hit lands, even once the hit window would have ended.
        Host.Run(1.1f);
        Host.Touch(Protagonist, Object.Instantiate(Energyball()));
        Assert.Equal(-10, health.CurrentHealth);
    }

    [Fact]
    public void HealingStopsAtTheMaximumAndABiggerMaximumRefills()
    {
        Spawn();
        Host.Frame();
        var health = Protagonist.GetComponent<Manage_Health>();
        // 100 - 50 + 70 stops at 100; then 50 plus a maximum raised by 20 gives 120, so raising
        // the maximum refills health to the new maximum and resizes the bar.
        health.TakeDamage(50);
        health.HealDamage(70);
        Assert.Equal(100, health.CurrentHealth);
        health.TakeDamage(50);
        health.IncreaseMaxHealth(20);
        Assert.Equal(120, health.CurrentHealth);
        Assert.Equal(120, GameObject.Find("Healthbar").GetComponent<Slider>().maxValue);
    }

    [Fact]
    public void ExperienceFillsTheBarAndGivesSeveralLevelsAtOnce()
    {
        Spawn();
        Host.Frame();
        var experience = Protagonist.GetComponent<Manage_Experience>();
        var bar = GameObject.Find("Experiencebar").GetComponent<Slider>();
        // The bar shows the raw experience value.
        experience.GiveExperience(50);
        Assert.Equal(50, bar.value);
        // 300 in total, ending at level 2 with 100 left, means 200 went into two level-ups from a
        // single call. Each level raised sword damage and maximum health and spawned its own
        // LevelUpEffect.
        experience.GiveExperience(250);
        Assert.Equal((2, 100, 144, 2), (experience.level, experience.experience, experience.exp_needed, experience.skill_points));
        Assert.Equal(20, Protagonist.GetComponent<SwordAttack>().damage);
        Assert.Equal(140, Protagonist.GetComponent<Manage_Health>().MaxHealth);
        Assert.Equal(2, Collect("LevelUpEffect(Clone)").Count);
        Assert.Equal((100f, 144f), (bar.value, bar.maxValue));
    }

    static GameObject Turret()
    {
        // The turret fires through a single FirePoint child, using the default energy ball
        // overridden to 15 damage and speed 4.
        var prefab = Host.Prefab("TowerMinion", typeof(BoxCollider2D), typeof(Animator), typeof(TowerMinion_behavior), typeof(Tower_energyball));
        var turret = prefab.GetComponent<TowerMinion_behavior>();
        turret.anim = prefab.GetComponent<Animator>();
        turret.DamageEffect = Prefabs.EffectPrefab("DamageEffect");
        turret.MaxHealthPoints = 30;
        turret.AttackCooldown = 0.3f;
        var gun = prefab.GetComponent<Tower_energyball>();
        gun.FirePoint = new[] { Prefabs.Child(prefab, "FirePoint").transform };
        gun.AttackPrefab = Energyball();
        gun.damage = 15;
        gun.Speed = 4;
        return prefab;
    }

    [Fact]
    public void ATurretFiresOncePerCooldownAndDiesToSwords()
    {
        Spawn();
        var turret = Object.Instantiate(Turret());
        var anim = turret.GetComponent<Animator>();
        // The test plays the Animator states itself; isFiring is expected once one 0.3 s cooldown
        // has passed while idle.
        anim.Play("idle");
        Host.Frame(0.3f);
        Assert.True(anim.GetBool("isFiring"));
        var ball = Collect("Energyball(Clone)").Single();
        Assert.Equal(15, ball.GetComponent<Enemy_projectile>().damage);
        Assert.Equal(4f, ball.GetComponent<Rigidbody2D>().velocity.y);
        // In the firing state the first ball is gone and no new one appears. Back in idle, the
        // next ball needs a full cooldown counted from then: none at 0.3 s, one at 0.4 s.
        anim.Play("firing");
        Host.Run(1);
        Assert.Empty(Collect("Energyball(Clone)"));
        anim.Play("idle");
        Host.Run(0.3f);
        Assert.Empty(Collect("Energyball(Clone)"));
        Host.Run(0.1f);
        Assert.Single(Collect("Energyball(Clone)"));

        // 30 health minus 20 leaves 10 and spawns a DamageEffect; the second sword kills at -10,
        // and a third hit after death leaves health at -10.
        Host.Touch(turret, Sword(20));
        Assert.Equal(10, turret.GetComponent<TowerMinion_behavior>().CurrentHealth);
        Assert.True(GameObject.Find("DamageEffect(Clone)"));
        Host.Touch(turret, Sword(20));
        Assert.True(anim.GetBool("isDead"));
        Host.Touch(turret, Sword(20));
        Assert.Equal(-10, turret.GetComponent<TowerMinion_behavior>().CurrentHealth);
    }

    static GameObject Boss()
    {
        var prefab = Host.Prefab("Boss_John", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(Animator), typeof(John_Boss_behavior), typeof(Boss_energyball));
        var boss = prefab.GetComponent<John_Boss_behavior>();
        boss.anim = prefab.GetComponent<Animator>();
        boss.rb = prefab.GetComponent<Rigidbody2D>();
        (boss.WalkingSpeed, boss.Speed, boss.MaxHealthPoints, boss.AttackCooldown, boss.FireDuration, boss.EXP) = (1, 2, 100, 0.1f, 0.2f, 40);
        (boss.movement, boss.smallEnergyBallAmount, boss.bigEnergyBallAmount) = (new[] { 1, 2, 3, 4 }, 3, 5);
        // The boss builds its own health bar from this prefab under the player's UI, where the
        // fight test finds BossHealth(Clone).
        var bar = Host.Prefab("BossHealth", typeof(RectTransform), typeof(Slider), typeof(Healthbar));
        bar.GetComponent<Healthbar>().slider = bar.GetComponent<Slider>();
        boss.bossHealthPrefab = bar;
        boss.TowerMinionPrefab = Turret();
        boss.Theme = Prefabs.Clip("BossTheme");
        boss.ThemeAfterWin = Prefabs.Clip("Victory");
        // The four fire points hang under an Aim child that turns toward the protagonist.
        var aim = Prefabs.Child(prefab, "Aim", typeof(Boss_aiming));
        var gun = prefab.GetComponent<Boss_energyball>();
        gun.FirePoint = Enumerable.Range(0, 4).Select(i => Prefabs.Child(aim, "FirePoint" + i).transform).ToArray();
        (gun.AttackPrefab, gun.SummonEffectPrefab, gun.damage, gun.Speed) = (Energyball(), Prefabs.EffectPrefab("Summon"), 25, 5);
        return prefab;
    }

    /// <summary>
    /// Steps the boss's animator by hand. It waits up to 100 frames for the boss to raise the given
    /// bool, then clears the bool and plays the next state, so the loop below cannot hang if the
    /// bool never comes.
    /// </summary>
    static void Await(Animator anim, string trigger, string state)
    {
        for (int i = 0; i < 100 && !anim.GetBool(trigger); i++)
            Host.Frame();
        anim.SetBool(trigger, false);
        anim.Play(state);
    }

    [Fact]
    public void TheBossFightsWithFourAttacksAndSwordsBeatIt()
    {
        var player = Spawn(new FirstQuest());
        // The protagonist is placed at x 3 so the aim check has a nonzero x direction to compare.
        Protagonist.transform.position = new Vector3(3, 0, 0);
        var exit = Prefabs.Child(Solid("Doors"), "DungeonExit", typeof(BoxCollider2D), typeof(DungeonExit));
        var boss = Object.Instantiate(Boss(), new Vector3(0, 5, 0), Quaternion.identity);
        var anim = boss.GetComponent<Animator>();
        // Creating the boss already adds its health bar, switches the music to the boss theme and
        // changes the quest objective, with no frame run.
        var health = player.transform.Find("UI").Find("BossHealth(Clone)").GetComponent<Slider>();
        Assert.Equal((100f, 100f), (health.value, health.maxValue));
        Assert.Equal("BossTheme", GameObject.Find("MusicManager").GetComponent<AudioSource>().clip.name);
        Assert.Equal("Kill John to save your own life", player.GetComponent<QuestHolder>().activeQuest.getObjective());

        anim.Play("Idle");
        Host.Frame();
        // On its first idle frame the boss walks down from y 5.
        Assert.Equal(4.96f, boss.transform.position.y, 3);
        Host.Frame();
        var aim = boss.transform.Find("Aim");
        Assert.Equal((Protagonist.transform.position - aim.position).normalized.x, aim.up.x, 3);

        // Each cycle records the pair (energy ball count, turret count) left by one attack. It
        // stops once four different pairs are seen or after 80 cycles, and it destroys what was
        // spawned so counts don't carry over.
        var seen = new System.Collections.Generic.HashSet<(int, int)>();
        for (int cycle = 0; cycle < 80 && seen.Count < 4; cycle++)
        {
            Await(anim, "isCasting", "firing");
            Await(anim, "isRecovering", "recovery");
            Host.Frame();
            var balls = Collect("Energyball(Clone)");
            var turrets = Collect("TowerMinion(Clone)");
            Assert.All(balls, b => Assert.Equal(25, b.GetComponent<Enemy_projectile>().damage));
            Assert.False(boss.GetComponent<John_Boss_behavior>().isCasting);
            seen.Add((balls.Count, turrets.Count));
            if (turrets.Count > 0)
                Assert.Equal(new[] { 5f, -5f }, turrets.Select(t => t.transform.position.x - boss.transform.position.x));
            foreach (var g in balls.Concat(turrets))
                Object.Destroy(g);
            anim.Play("Idle");
        }
        // The four attacks leave two turrets, 3 balls, 5 balls and 20 balls.
        Assert.Equal(new[] { (0, 2), (3, 0), (5, 0), (20, 0) }, seen.OrderBy(s => s.Item1));

        // An existing save file must be deleted by the win, which is checked at the end.
        File.WriteAllText(SavePath, "{}");
        // 100 - 60 = 40 on the bar. The second hit kills, and one frame later the victory music,
        // the next objective, the 40 experience from the boss's EXP, the opened dungeon exit and
        // the removal of boss and bar are all in place.
        Host.Touch(boss, Sword(60));
        Assert.Equal(40f, health.value);
        Host.Touch(boss, Sword(60));
        Host.Frame();
        Assert.Equal("Victory", GameObject.Find("MusicManager").GetComponent<AudioSource>().clip.name);
        Assert.Equal("Leave the Dungeon and go on an adventure!", player.GetComponent<QuestHolder>().activeQuest.getObjective());
        Assert.Equal(40, Protagonist.GetComponent<Manage_Experience>().experience);
        Assert.True(exit.GetComponent<BoxCollider2D>().isTrigger);
        Assert.False(boss || health);
        Assert.False(File.Exists(SavePath));
    }

    [Fact]
    public void EnergyballsPassThroughTheBossTurretsAndEachOther()
    {
        Spawn();
        var ball = Object.Instantiate(Energyball());
        // Touching the boss, a turret or another ball, found by those clone names, leaves the ball
        // alive.
        foreach (var name in new[] { "Boss_John(Clone)", "TowerMinion(Clone)", "Energyball(Clone)" })
            Host.Touch(ball, Solid(name));
        Host.Frame();
        Assert.True(ball);
        // Only the wall destroys the ball, and it leaves an Impact effect.
        Host.Touch(ball, Solid("Wall", "Wall"));
        Host.Frame();
        Assert.False(ball);
        Assert.True(GameObject.Find("Impact(Clone)"));
    }
}
