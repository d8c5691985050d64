/*
 * These tests drive the combat parts of the game through the Play helpers: the gun store, enemy
 * fire and health, player attacks, level end on the last enemy, auto-aim, flying energy and
 * carried pickups. Each test starts a level by number, often runs Story to begin play, then
 * advances simulated time with Wait. Touch and Hit bring two named objects into contact, and Tap
 * calls a UI handler. The checks look at active objects, animator values, bar fills, label text,
 * PlayerPrefs and Preferences. Timings are pinned from both sides, with a false check just before
 * a moment and a true check just after it.
 */
using System.Linq;
using ControlFreak2;
using UnityEngine;
using Xunit;
using static Play;

public class CombatTests
{
    [Fact]
    public void GunStoreSellsAGunAndPlayKeepsTheChosenOne()
    {
        Level(2);
        Story();
        Touch("Player", "GunPanel");
        // The store opens between 0.4 and 0.6 seconds after the player touches GunPanel; the check
        // at 0.4 seconds fixes the lower bound.
        Wait(0.4f);
        Assert.False(On("GunStore"));
        Wait(0.2f);
        Assert.True(On("GunStore") && On("gunSelectionCam") && !On("mainCam") && !On("mainPanel"));
        var store = S<GunSelection>();
        Tap(store.RightClick);
        Assert.True(On("Gun1") && !On("Gun0") && On("PurchaseBox1"));
        Tap(() => store.PurchaseCar(1));
        Assert.True(On("Nomoney") && PlayerPrefs.GetInt("Gun1") == 0);
        // 100 coins is exactly the price of gun 1, as the check that Coins falls to 0 after the
        // purchase shows.
        Preferences.Instance.Coins = 100;
        Tap(() => store.PurchaseCar(1));
        Assert.Equal(0, Preferences.Instance.Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("Gun1"));
        Assert.True(On("play") && !On("PurchaseBox1"));
        // The video reward adds 10 to the 0 coins left after buying.
        Tap(store.WatchVideo);
        Assert.Equal(10, Preferences.Instance.Coins);
        // Five HitPoint touches kill Enemy2_1, and the kill adds another 10 coins, bringing the
        // total from 10 to 20.
        for (int i = 0; i < 5; i++)
        {
            Touch("HitPoint", "Enemy2_1");
        }
        Assert.Equal(20, Preferences.Instance.Coins);

        // PlayClick keeps only the chosen gun and destroys the others, sets the rifle pose, and
        // switches back from the store camera to the main camera and panel.
        Tap(store.PlayClick);
        Assert.True(On("Gun1") && O("Gun0") == null && O("Gun2") == null);
        Assert.True(Anim("Player", "rifle") && On("mainCam") && On("mainPanel") && !On("GunStore"));
    }

    [Fact]
    public void BrowsingStopsAtBothEndsOfTheGuns()
    {
        Level(2);
        Touch("Player", "GunPanel");
        Wait(0.6f);
        var store = S<GunSelection>();
        // LeftCLick at Gun0 stays there and hides the Left arrow, and two RightClicks reach Gun2,
        // the last gun, which hides Right.
        Tap(store.LeftCLick);
        Assert.True(On("Gun0") && !On("Left"));
        Tap(store.RightClick);
        Tap(store.RightClick);
        Assert.True(On("Gun2") && !On("Right"));
    }

    [Fact]
    public void EnemyFiresInRangeEveryShootDelayAndIdlesOutOfRange()
    {
        Level(2);
        // The first enemy bullet appears between 3.4 and 3.6 seconds into the level, and the next
        // one comes within 1.5 seconds after that, giving a count of 2 at 5.1 seconds.
        Wait(2f);
        Wait(1.4f);
        Assert.Equal(0, Count("enemyBullet(Clone)"));
        Wait(0.2f);
        Assert.Equal(1, Count("enemyBullet(Clone)"));
        var enemy = O("Enemy2_1");
        // Rotations are compared through their printed form rather than as exact floats.
        Assert.Equal(Quaternion.LookRotation(Vector3.back).ToString(), enemy.transform.rotation.ToString());
        Assert.True(Anim("Enemy2_1", "walk") && !Anim("Enemy2_1", "Attack"));
        Assert.Equal(O("Player").transform.position, enemy.GetComponent<UnityEngine.AI.NavMeshAgent>().destination);
        Wait(1.5f);
        Assert.Equal(2, Count("enemyBullet(Clone)"));

        // Five units ahead on z is inside the enemy's attack range, so it switches to Attack.
        // Moving the player 100 units further sends it back to idle, and after that it fires no
        // more.
        O("Player").transform.position = enemy.transform.position + new Vector3(0, 0, 5);
        Wait(1.6f);
        Assert.True(Anim("Enemy2_1", "Attack"));
        O("Player").transform.position += new Vector3(0, 0, 100);
        Wait(3f);
        Assert.Equal(AICont.EnemyState.idle, enemy.GetComponent<AICont>().currentState);
        var fired = Count("enemyBullet(Clone)");
        Wait(3f);
        // The check uses <= rather than == so that bullets removed during the wait don't fail it.
        Assert.True(Count("enemyBullet(Clone)") <= fired);
    }

    [Fact]
    public void EachHitTakesTenAndTheEleventhKills()
    {
        Level(2);
        Preferences.Instance.Coins = 15;
        // Waiting 3.6 seconds first makes sure an enemy bullet exists for the first Hit.
        Wait(3.6f);
        // Each bullet hit lowers the bar by a tenth, so ten hits empty it. The 1.6-second pause
        // leaves time for a fresh bullet before the next hit. An empty bar alone doesn't end the
        // game; the hitplayer touch that follows does.
        for (int i = 0; i < 10; i++)
        {
            Hit("enemyBullet(Clone)", "Player");
            Wait(1.6f);
        }
        Assert.Equal(0f, Fill("playerhealthBAr"), 3);
        Assert.False(On("levelFail"));
        Touch("hitplayer", "Player");
        Assert.True(On("levelFail") && On("HitParticle") && Time.timeScale == 0);
        Assert.True(Anim("Player", "die"));
        // The fail panel shows the 15 coins set at the start.
        Assert.Equal("15", Text("_FailScore"));
    }

    [Fact]
    public void EnemyBulletIsRemovedByABuildingButNotByAnEnemy()
    {
        Level(2);
        Wait(3.6f);
        // The wall is built here with a collider so that Hit has an object tagged building to
        // strike. A hit on another enemy keeps the bullet, and the player's bar stays full.
        var wall = new GameObject("wall") { tag = "building" };
        wall.AddComponent<BoxCollider>();
        Hit("enemyBullet(Clone)", "Enemy2_2");
        Assert.Equal(1, Count("enemyBullet(Clone)"));
        Hit("enemyBullet(Clone)", "wall");
        Assert.Equal(0, Count("enemyBullet(Clone)"));
        Assert.Equal(1f, Fill("playerhealthBAr"));
    }

    [Fact]
    public void PlayerAttacksDealTheirDamage()
    {
        Level(2);
        Story();
        var health = O("Enemy2_1").GetComponent<EnemyHealth>();
        Tap(S<bulletScript>().PlayerShoot);
        Assert.True(On("shootpart"));
        var bullet = O("heroBullet(Clone)");
        // Within half a second the hero bullet has moved to positive z and the muzzle effect has
        // turned off.
        Wait(0.5f);
        Assert.True(bullet.transform.position.z > 0 && !On("shootpart"));
        // A hero bullet leaves Enemy2_1 at 80 and is destroyed. HitPoint and EnemyHit then take 40
        // between them, and a ParticleDestroy hit leaves Enemy2_2 at 80 and removes the particle
        // object.
        Hit("heroBullet(Clone)", "Enemy2_1");
        Assert.Equal(80f, health.MaxHealth);
        Assert.Null(O("heroBullet(Clone)"));
        Touch("HitPoint", "Enemy2_1");
        Touch("EnemyHit", "Enemy2_1");
        Assert.Equal(40f, health.MaxHealth);
        Assert.True(Anim("Enemy2_1", "ribhit") && On("hitPark2_1"));
        Hit("ParticleDestroy", "Enemy2_2");
        Assert.Equal(80f, O("Enemy2_2").GetComponent<EnemyHealth>().MaxHealth);
        Assert.Null(O("ParticleDestroy"));

        // With the Heli tag, the same HitPoint touch takes 100 from 80, and health goes below zero
        // to -20.
        O("Enemy2_2").tag = "Heli";
        Touch("HitPoint", "Enemy2_2");
        Assert.Equal(-20f, O("Enemy2_2").GetComponent<EnemyHealth>().MaxHealth);
    }

    [Fact]
    public void WaterButtonShowsTheSprayWhileHeldAndLevelFourSwings()
    {
        Level(4);
        var level = S<levelManager>();
        // TEsting and TEstingup act as the press and release of the water button.
        Tap(level.TEsting);
        Assert.True(On("waterPart"));
        Tap(level.TEstingup);
        Assert.False(On("waterPart"));
        Tap(level.OnAttack);
        Assert.True(Anim("Player", "attack"));
        // The attack swing is only set on level 4; on level 3, OnAttack leaves it off.
        Level(3);
        Tap(S<levelManager>().OnAttack);
        Assert.False(Anim("Player", "attack"));
    }

    [Fact]
    public void LastEnemyOnAGunLevelDropsTheGunAndShowsTheHint()
    {
        Level(2);
        Story();
        for (int i = 0; i < 5; i++)
        {
            Touch("HitPoint", "Enemy2_1");
        }
        // The first kill pays 10, and right away it disables the enemy's box collider and removes
        // its AICont, while the object itself stays.
        Assert.Equal(10, Preferences.Instance.Coins);
        Assert.False(O("Enemy2_1").GetComponent<BoxCollider>().enabled);
        Assert.Null(O("Enemy2_1").GetComponent<AICont>());
        // Enemy2_2 is the last enemy, so its kill brings the count to 2/2. The gun is unparented
        // and destroyed within about 2 seconds and the aim script is removed. The hints clear
        // within about 3 seconds, and the first enemy's body is gone by about 6.
        Touch("HitPoint", "Enemy2_2");
        Touch("ParticleDestroy", "Enemy2_2");
        Assert.Equal(20, Preferences.Instance.Coins);
        Assert.Equal(2, GameManagers.Instance.enemyDie);
        Wait(0.1f);
        Assert.Equal("2/2", Text("count"));
        Assert.True(On("stickHint") && On("particle2") && !Anim("Player", "rifle"));
        Assert.Null(O("Gun0").transform.parent);
        Assert.Null(O("playerChild").GetComponent<LookAtEnemy>());
        Wait(2f);
        Assert.Null(O("Gun0"));
        Wait(1f);
        Assert.False(On("stickHint") || On("hitPark2_1"));
        Wait(3f);
        Assert.Null(O("Enemy2_1"));
    }

    [Fact]
    public void LastEnemyOnAFightLevelShowsTheCompletePanelFiveSecondsLater()
    {
        Level(4);
        Story();
        // The complete panel appears between 4.9 and 5.1 seconds after the second kill, and it
        // shows 20 coins, two kills at 10 each.
        Touch("ParticleDestroy", "Enemy4_1");
        Touch("ParticleDestroy", "Enemy4_2");
        Assert.False(On("CFCanvas"));
        Wait(4.9f);
        Assert.False(On("LevelComplete"));
        Wait(0.2f);
        Assert.True(On("LevelComplete"));
        Assert.Equal("20", Text("_scoreCoin"));
    }

    [Fact]
    public void AutoAimFacesAnEnemyInRangeAndFiresOneShotAtATime()
    {
        Level(2);
        Story();
        // Contact with playerChild's trigger puts Enemy2_2 in range, and within one short wait the
        // aim faces it.
        Touch("playerChild", "Enemy2_2");
        Wait(0.02f);
        var aim = O("playerChild").transform;
        Assert.Equal(Quaternion.LookRotation(O("Enemy2_2").transform.position - aim.position).ToString(), aim.rotation.ToString());
        // One bullet is fired within 1.52 seconds and the next within 1.6 more. Once the enemy is
        // 100 units away, no new bullets appear.
        Wait(1.5f);
        Assert.Equal(1, Count("heroBullet(Clone)"));
        Wait(1.6f);
        Assert.Equal(2, Count("heroBullet(Clone)"));

        O("Enemy2_2").transform.position += new Vector3(0, 0, 100);
        Wait(3f);
        Assert.Equal(2, Count("heroBullet(Clone)"));
    }

    [Fact]
    public void FlyingDrainsEnergyLandsAtZeroAndRefillsOnTheGround()
    {
        Level(3);
        var body = O("Player").GetComponent<Rigidbody>();
        // Pressing Fly starts flight: the Fly animation plays and gravity turns off.
        Press("Fly");
        Assert.True(Anim("Player", "Fly") && !body.useGravity && On("findParticle") == false);
        // Fifteen seconds of flight leave half the energy bar, so a full bar lasts about 30
        // seconds.
        Wait(15f);
        Assert.Equal(0.5f, Fill("TimeBar"), 2);
        Assert.True(On("flyParticle"));
        // Vertical input moves the flying player along +z only, by more than 2 units a second.
        CF2Input.SetAxis("Vertical", 1);
        var start = O("Player").transform.position;
        Wait(0.5f);
        Assert.True(O("Player").transform.position.z > start.z + 1 && O("Player").transform.position.x == start.x);
        CF2Input.SetAxis("Vertical", 0);
        // At about 30.1 seconds of flight the energy is spent: the player lands, the effect stops
        // and gravity returns.
        Wait(15.1f);
        Assert.False(Anim("Player", "Fly") || On("flyParticle"));
        Assert.True(body.useGravity);
        // Ten seconds on the ground refill between 0.3 and 0.4 of an empty bar.
        Wait(10f);
        Assert.InRange(Fill("TimeBar"), 0.3f, 0.4f);

        // Two presses in a row turn flight on and off again.
        Press("Fly");
        Press("Fly");
        Assert.False(Anim("Player", "Fly"));
    }

    [Fact]
    public void PickUpIsCarriedToTheLevelsPlace()
    {
        Level(3);
        Wait(0.1f);
        // Touching pickUp swaps the fly button for the pick-up button and disables BasicBehaviour
        // until the carry ends.
        Touch("Player", "pickUp");
        Assert.True(On("pickUpButton") && !On("flyBtn") && !On("pickUp") && !S<BasicBehaviour>().enabled);
        Tap(S<FlyBehaviour>().OnPickUp);
        Assert.True(Anim("Player", "Pick"));
        // Within a second the object is parented to IronCenter3, its animator is turned off, and
        // the fly button and normal movement return.
        Wait(1f);
        Assert.Equal(O("IronCenter3").transform, O("PicablObject").transform.parent);
        Assert.False(O("PicablObject").GetComponent<Animator>().enabled);
        Assert.True(On("endParticle3") && On("flyBtn") && !On("pickUpButton") && S<BasicBehaviour>().enabled);
    }
}
