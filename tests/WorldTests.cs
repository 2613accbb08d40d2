/*
 * Tests for the game's moving objects, props and menus, run against the engine through the Play
 * helpers. Each test starts a new run with Play.Scene or Play.Level, so the static GameConstants
 * values and Host state left by an earlier test are reset first. The tests build small object
 * trees with At and the helper factories, then advance time with Host.Step for a single frame or
 * Host.Run for a span of seconds. They then assert positions, velocities, animator flags, active
 * states and logged output. Time values are chosen to fall just before or just after an expected
 * delay, so each test shows both the waiting state and the change.
 */
using System.Linq;
using CnControls;
using UnityEngine;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// Compares vectors with a tolerance of 0.001 and puts both values in the failure message, so
    /// rounding from rotations and per-frame steps does not fail a test.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);

    /// <summary>
    /// Creates a tagged object on the y = 0 plane, so the distances in the tests are simple x/z
    /// values.
    /// </summary>
    static GameObject At(string name, float x, float z, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, 0, z);
        return g;
    }

    /// <summary>
    /// Builds a bullet at the origin with a yaw of 90 degrees, so its forward starts as +x, and
    /// sets both movement and rotation in the same space.
    /// </summary>
    static Bullet Projectile(Vector3 move, Vector3 turn, Space space, bool unscaled = false)
    {
        var bullet = At("Bullet", 0, 0).AddComponent<Bullet>();
        bullet.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        bullet.moveUnitsPerSecond.value = move;
        bullet.moveUnitsPerSecond.space = bullet.rotateDegreesPerSecond.space = space;
        bullet.rotateDegreesPerSecond.value = turn;
        bullet.ignoreTimescale = unscaled;
        return bullet;
    }

    /// <summary>
    /// Both bullets move 10 units per second along z and roll 90 degrees per second about z. In
    /// Self space, z is the bullet's own forward (+x), so after one second it sits at (10,0,0) and
    /// the roll leaves forward unchanged. In World space, it moves to (0,0,10), and the roll about
    /// world z turns forward from +x to +y.
    /// </summary>
    [Fact]
    public void BulletsMoveAndTurnPerSecondInTheirOwnOrTheWorldsSpace()
    {
        Play.Scene("Test");
        var forward = new Vector3(0, 0, 10);
        var roll = new Vector3(0, 0, 90);
        Bullet[] bullets = { Projectile(forward, roll, Space.Self), Projectile(forward, roll, Space.World) };
        Host.Run(1f);
        Near(new Vector3(10, 0, 0), bullets[0].transform.position);
        Near(new Vector3(1, 0, 0), bullets[0].transform.forward);
        Near(new Vector3(0, 0, 10), bullets[1].transform.position);
        Near(new Vector3(0, 1, 0), bullets[1].transform.forward);
    }

    [Fact]
    public void ABulletThatIgnoresTheTimescaleKeepsItsSpeedInSlowMotion()
    {
        Play.Scene("Test");
        // The timescale is set before the bullets exist. A scaled bullet then covers 10 × 0.25 =
        // 2.5 units in one second, while the unscaled one covers the full 10.
        Time.timeScale = 0.25f;
        Bullet[] bullets = { Projectile(new Vector3(10, 0, 0), Vector3.zero, Space.World, true), Projectile(new Vector3(10, 0, 0), Vector3.zero, Space.World) };
        // One step runs the bullets' first frame, and the positions are then zeroed, so the
        // one-second run measures only the motion that follows.
        Host.Step();
        foreach (Bullet b in bullets) b.transform.position = Vector3.zero;
        Host.Run(1f);
        Near(new Vector3(10, 0, 0), bullets[0].transform.position);
        Near(new Vector3(2.5f, 0, 0), bullets[1].transform.position);
    }

    [Fact]
    public void AProjectileHitsOnlyWhatItsTagAimsAt()
    {
        Play.Scene("GamePlay");
        var gpm = Play.Find<GamePlayManager>();
        GameObject enemy = GameObject.FindGameObjectWithTag("Enemy"), wall = At("Wall", 0, 0);
        wall.AddComponent<Collider>();
        // Pairs each shot tag with a target that is not its mark: "bullet1" and "missile1" at the
        // enemy, "bullet" and "missile" at the player, and a plain "bullet" at an untagged wall.
        // The test expects every shot to survive and both health values to stay at 100.
        var shots = new[] { Play.Shot("bullet1", enemy), Play.Shot("missile1", enemy), Play.Shot("bullet", gpm.player), Play.Shot("missile", gpm.player), Play.Shot("bullet", wall) };
        Host.Step();
        Assert.True(shots.All(s => s != null));
        Assert.Equal(100, enemy.GetComponent<EnemyCar>().health);
        Assert.Equal(100, gpm.player.GetComponent<PlayerHealth>().health);
    }

    /// <summary>
    /// Gives the missile every part the test inspects. The explosion child starts inactive with its
    /// audio disabled, so activation, sound and unparenting on a hit can each be seen.
    /// </summary>
    static HomingMissile Missile()
    {
        var missile = At("Missile", 0, 0).AddComponent<HomingMissile>();
        missile.homingMissile = missile.gameObject.AddComponent<Rigidbody>();
        missile.missileMod = At("Body", 0, 0);
        missile.SmokePrefab = missile.gameObject.AddComponent<ParticleSystem>();
        missile.explosion = At("Explosion", 0, 0);
        missile.explosion.transform.parent = missile.transform;
        missile.explosion.AddComponent<AudioSource>().enabled = false;
        missile.explosion.SetActive(false);
        return missile;
    }

    [Fact]
    public void AHomingMissileSteersToTheNearestEnemyInRangeAndExplodesOnIt()
    {
        Play.Scene("Test");
        // The enemy at distance 20 beats the one at 30, and the one at 101 counts as out of range,
        // so the first frame must pick the near enemy.
        GameObject near = At("Near", 20, 0, "Enemy");
        At("Further", 0, 30, "Enemy");
        At("OutOfRange", 0, -101, "Enemy");
        var missile = Missile();
        Host.Step();
        Assert.Same(near.transform, missile.target);
        // The launch velocity is 100 along the missile's starting forward (+z). After one frame,
        // forward has turned 20 degrees toward the enemy on +x: sin 20° ≈ 0.342 and cos 20° ≈
        // 0.940. After a further 0.1 s it points straight at the enemy.
        Near(new Vector3(0, 0, 100), missile.homingMissile.velocity);
        Near(new Vector3(0.34202f, 0, 0.93969f), missile.transform.forward);
        Host.Run(0.1f);
        Near(new Vector3(1, 0, 0), missile.transform.forward);

        // A collision with an untagged crate must not set off the explosion. Only the targeted
        // enemy does.
        missile.gameObject.SendMessage("OnCollisionEnter", new Collision(At("Crate", 0, 0)));
        Assert.False(missile.explosion.activeSelf);
        missile.gameObject.SendMessage("OnCollisionEnter", new Collision(near));
        AudioSource sound = missile.explosion.GetComponent<AudioSource>();
        // On the hit, the explosion turns on with sound playing, is detached from the missile and
        // the smoke stops emitting.
        Assert.True(missile.explosion.activeSelf && sound.enabled && sound.isPlaying && missile.explosion.transform.parent == null && missile.SmokePrefab.emissionRate == 0);
        // About three seconds after the hit, the explosion and the body are gone but the missile
        // object still exists. It is removed within two more seconds.
        Host.Run(3.02f);
        Assert.True(missile.explosion == null && missile.missileMod == null && missile != null);
        Host.Run(2f);
        Assert.True(missile == null);
    }

    [Fact]
    public void AMissileWithNoEnemyInRangeFliesOnAndExplodesAtTheFinish()
    {
        Play.Scene("Test");
        // The only enemy sits at distance 101, so no target is found and the missile targets its
        // own transform. A collision with an object tagged "Finish" still sets off the explosion.
        At("Far", 0, 101, "Enemy");
        var missile = Missile();
        Host.Step();
        Assert.Same(missile.transform, missile.target);
        missile.gameObject.SendMessage("OnCollisionEnter", new Collision(At("Wall", 0, 0, "Finish")));
        Assert.True(missile.explosion.activeSelf);
        Host.Run(5f);
        Assert.True(missile == null);
    }

    [Fact]
    public void AGrenadePushesWhatIsInItsRadiusAndLeavesEnemiesStill()
    {
        Play.Scene("Test");
        var grenade = At("Grenade", 0, 0).AddComponent<Grenade>();
        grenade.explosionEffect = At("Effect", 0, 0, "Effect");
        // The crate at distance 3 is inside the blast, the crate at 8 is outside it, and the enemy
        // is kinematic so the blast must leave it unmoved.
        Rigidbody[] bodies = { At("Crate", 0, 3).AddComponent<Rigidbody>(), At("FarCrate", 0, 8).AddComponent<Rigidbody>(), At("Enemy", 3, 0, "Enemy").AddComponent<Rigidbody>() };
        foreach (Rigidbody b in bodies) b.gameObject.AddComponent<Collider>();
        bodies[2].isKinematic = true;
        // The fuse runs out between 2.98 and 3.02 seconds, when the grenade object is destroyed.
        Host.Run(2.98f);
        Assert.True(grenade != null);
        Host.Run(0.04f);
        Assert.True(grenade == null);
        // The expected push works out to 700 × (1 − 3/5) × 0.02 = 5.6 along +z. The force falls
        // off with the crate's distance of 3, and the far crate gets no push at all.
        Near(new Vector3(0, 0, 700 * (1 - 3 / 5f) * 0.02f), bodies[0].velocity);
        Near(Vector3.zero, bodies[1].velocity);
        Assert.True(bodies[2].isKinematic);
        // The spawned effect is counted alongside the assigned one. After two more seconds only
        // one object tagged "Effect" remains.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Effect").Length);
        Host.Run(2f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Effect"));
    }

    /// <summary>
    /// Loads the gameplay scene at the given level and wires a truck. Its next destination starts
    /// inactive, so the test can see it being turned on.
    /// </summary>
    static GarbageTruck Truck(int level)
    {
        Play.Level(level);
        var truck = At("Truck", 0, 0).AddComponent<GarbageTruck>();
        truck.gameObject.AddComponent<Animator>();
        truck.gpm = Play.Find<GamePlayManager>();
        truck.trashCan = At("TrashCan", 0, 0);
        truck.hooks = At("Hooks", 0, 0);
        truck.garbage = At("Garbage", 0, 0);
        truck.nextDestination = At("NextDestination", 0, 0);
        truck.nextDestination.SetActive(false);
        return truck;
    }

    [Fact]
    public void TheGarbageTruckPicksUpDropsAndReturnsToCompleteLevelOne()
    {
        var truck = Truck(1);
        var animator = truck.GetComponent<Animator>();
        // Picking up reparents the trash can onto the hooks and sets isPick. About 7 s later
        // isDrop is set, and 7 s after that the camera fade has reached 1.
        truck.pickUpGarbage();
        Assert.Same(truck.hooks.transform, truck.trashCan.transform.parent);
        Assert.True(animator.GetBool("isPick"));
        Host.Run(7.02f);
        Assert.True(animator.GetBool("isDrop"));
        Host.Run(7f);
        Assert.Equal(1f, iTween.cameraFade);
        Host.Run(1.3f);
        // After the fade, the can is back under the truck and both the can and the garbage are
        // hidden. About 1.5 s later the level-complete panel shows.
        Assert.True(truck.trashCan.transform.parent == truck.transform && !truck.trashCan.activeSelf && !truck.garbage.activeSelf);
        Host.Run(1.5f);
        Assert.True(truck.gpm.levelCompletePanel.activeSelf);
    }

    [Fact]
    public void FromLevelFourTheFirstReturnOpensTheNextDestinationAndTheSecondCompletes()
    {
        // From level four, the first return only opens the next destination and marks the first
        // objective cleared. Even two seconds later the level is not complete. The second return
        // completes it within about 1.5 s.
        var truck = Truck(4);
        truck.returnToGame();
        Assert.True(truck.nextDestination.activeSelf && GameConstants.firstObjectiveCleared);
        Host.Run(2f);
        Assert.False(truck.gpm.levelCompletePanel.activeSelf);
        truck.returnToGame();
        Host.Run(1.52f);
        Assert.True(truck.gpm.levelCompletePanel.activeSelf);
    }

    [Fact]
    public void AnEnemyHitCostsThreeSecondsOfTheTimerWhichFailsTheLevelAtZero()
    {
        var truck = Truck(2);
        Timer timer = truck.gpm.time;
        timer.timeLeft = 4f;
        // A collision with an untagged wall leaves the timer alone. An enemy hit takes 3 seconds
        // off, so 4 becomes 1.
        truck.gameObject.SendMessage("OnCollisionEnter", new Collision(At("Wall", 0, 0)));
        truck.gameObject.SendMessage("OnCollisionEnter", new Collision(At("Enemy", 0, 0, "Enemy")));
        Assert.Equal(1f, timer.timeLeft);
        // With one second left, the level is not failed at 0.98 s but has failed by 1.04 s, with
        // the timer clamped to exactly 0.
        timer.gameObject.SetActive(true);
        Host.Run(0.98f);
        Assert.False(GameConstants.isLevelFail);
        Host.Run(0.06f);
        Assert.True(timer.timeLeft == 0 && truck.gpm.levelFailPanel.activeSelf);
    }

    /// <summary>
    /// Makes a two-waypoint path from the children A (0,0,10) and B (10,0,10), with a walker at the
    /// origin moving 10 units per second.
    /// </summary>
    static MyWayPoint Walker(bool reverse)
    {
        var path = At("Path", 0, 0);
        At("A", 0, 10).transform.parent = path.transform;
        At("B", 10, 10).transform.parent = path.transform;
        var walker = At("Walker", 0, 0).AddComponent<MyWayPoint>();
        walker.path = path;
        walker.speed = 10;
        walker.minDistance = 0.5f;
        walker.reverse = reverse;
        return walker;
    }

    [Fact]
    public void AWalkerFollowsItsPathAndStopsAtTheEnd()
    {
        Play.Scene("Test");
        var walker = Walker(false);
        // At 10 units per second, half a second covers 5 units toward A. By 2 s the walker is
        // heading mostly along +x toward B.
        Host.Run(0.5f);
        Near(new Vector3(0, 0, 5), walker.transform.position);
        Host.Run(1.5f);
        Near(new Vector3(10, 0, 0.4f).normalized, walker.transform.forward);
        Host.Run(0.5f);
        // Past the last waypoint, a non-reversed walker stops, resets its index to 0 and then
        // stays where it is.
        Assert.True(!walker.go && walker.num == 0);
        Vector3 end = walker.transform.position;
        Host.Run(0.5f);
        Near(end, walker.transform.position);
    }

    [Fact]
    public void AReversedWalkerLoopsAndARandomOnePicksAnyWaypoint()
    {
        Play.Scene("Test");
        var walker = Walker(true);
        // A reversed walker placed on B moves its index back to 0. Placed on A, it turns around to
        // index 1 and keeps going.
        walker.transform.position = new Vector3(10, 0, 10);
        Host.Step();
        Assert.Equal(0, walker.num);
        walker.transform.position = new Vector3(0, 0, 10);
        Host.Step();
        Assert.True(walker.go && walker.num == 1);

        // The seed makes the random picks repeatable. The waypoints array only needs a length of
        // two for random picks to range over both indices.
        Random.InitState(7);
        walker.rand = true;
        walker.waypoints = new GameObject[2];
        // Each pick moves the walker onto its current waypoint and steps once, so it chooses a new
        // one. Select is lazy, so these 20 steps run only when the assertion enumerates picked.
        var picked = Enumerable.Range(0, 20).Select(i => { walker.transform.position = walker.path.transform.GetChild(walker.num).position; Host.Step(); return walker.num; });
        Assert.Equal(new[] { 0, 1 }, picked.Distinct().OrderBy(n => n));
    }

    [Fact]
    public void PropsFaceLiftAndBlink()
    {
        Play.Scene("GamePlay");
        var looker = At("Looker", 0, 0).AddComponent<MyLookAt>();
        looker.target = At("Target", 10, 0).transform;
        var pole = At("Pole", 0, 0, "pole").AddComponent<AnimationSet>();
        pole.animator = pole.gameObject.AddComponent<Animator>();
        var lights = At("Lights", 0, 0).AddComponent<BackLightsEffect>();
        lights.firstLights = new[] { At("Red", 0, 0).AddComponent<Light>() };
        lights.secondLights = new[] { At("Blue", 0, 0).AddComponent<Light>() };
        Host.Step();
        // The looker turns to face its target at x = 10, so its forward becomes +x.
        Near(new Vector3(1, 0, 0), looker.transform.forward);
        // The player entering the pole's trigger sets goUp. By 4 s goBack is set, and by 8 s it is
        // cleared again.
        pole.gameObject.SendMessage("OnTriggerEnter", Play.Find<GamePlayManager>().player.GetComponent<Collider>());
        Assert.True(pole.animator.GetBool("goUp"));
        Host.Run(0.5f);
        // Half a second in, the back lights have switched: the first set is hidden and the second
        // set is shown.
        Assert.True(!lights.firstLights[0].gameObject.activeSelf && lights.secondLights[0].gameObject.activeSelf);
        Host.Run(3.5f);
        Assert.True(pole.animator.GetBool("goBack"));
        Host.Run(4f);
        Assert.False(pole.animator.GetBool("goBack"));
    }

    [Fact]
    public void HandsReachForTheirTargets()
    {
        Play.Scene("Test");
        var arms = At("Arms", 0, 0);
        var animator = arms.AddComponent<Animator>();
        var right = arms.AddComponent<IKHandling>();
        right.IKTarget = At("Wheel", 1, 2).transform;
        right.IKWeight = 0.5f;
        arms.AddComponent<IKHandling2>().IKTarget = At("Gun", 3, 4).transform;
        Host.Step();
        // The IK callback is sent by hand after the first frame. Each hand goal must then sit on
        // its own target, and the right hand must use its 0.5 weight.
        arms.SendMessage("OnAnimatorIK");
        Near(new Vector3(1, 0, 2), animator.GetIKPosition(AvatarIKGoal.RightHand));
        Near(new Vector3(3, 0, 4), animator.GetIKPosition(AvatarIKGoal.LeftHand));
        Assert.Equal(0.5f, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
    }

    [Fact]
    public void MenuPropsLogKeepTheMusicAndOpenTheStoreLinks()
    {
        Play.Scene("MainMenu");
        GameObject music = GameObject.FindGameObjectWithTag("Music");
        var screen = At("Screen", 0, 0);
        screen.AddComponent<MyTest>();
        Host.Step();
        screen.SetActive(false);
        screen.SetActive(true);
        // MyTest logs on each enable and disable, so a disable followed by an enable adds exactly
        // two more lines after the first enable.
        Assert.Equal(new[] { "Screen Enabled", "Screen Disabled", "Screen Enabled" }, Host.log.Where(l => l.StartsWith("Screen ")));
        var marketing = Play.Find<Marketing>();
        Assert.Same(marketing.icons[2], marketing.buttons[2].GetComponent<UnityEngine.UI.Image>().sprite);
        // Link 3 opens the store page built from links[2]. Link 4 opens nothing, so exactly one
        // URL is recorded.
        marketing.marketingLink(3);
        marketing.marketingLink(4);
        Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=" + marketing.links[2] }, Host.openedUrls);

        // After switching to character selection, exactly one music object must exist, and it must
        // be the one from the menu.
        Play.Find<MainMenu>().toCharacterSelection();
        Host.Run(0.1f);
        Assert.Same(music, GameObject.FindGameObjectsWithTag("Music").Single());
    }

    [Fact]
    public void TheJoystickWalksTheGoatAndItsMovesGiveControlBackInTime()
    {
        Play.Scene("GamePlay");
        var car = At("GoatCar", 0, 0);
        Rigidbody body = car.AddComponent<Rigidbody>();
        var controller = car.AddComponent<RCC_CarControllerV3>();
        var loader = car.AddComponent<AnimationLoader>();
        loader.goat = At("Goat", 0, 0);
        loader.goat.transform.parent = car.transform;
        Animation clips = loader.goat.AddComponent<Animation>();
        loader.runbutton = At("RunButton", 0, 0);
        loader.gpm = Play.Find<GamePlayManager>();
        // Forward input plays the walk clip, frees the body, shows the run button and sets max
        // speed to 50. Backward input plays the same clip at speed −1. Zero input returns to idle,
        // freezes the body and hides the run button.
        CnInputManager.SetAxis("Vertical", 0.5f);
        Host.Step();
        Assert.True(clips.IsPlaying("Horse_Walk") && !body.isKinematic && loader.runbutton.activeSelf && controller.maxspeed == 50f);
        CnInputManager.SetAxis("Vertical", -0.5f);
        Host.Step();
        Assert.Equal(-1f, clips["Horse_Walk"].speed);
        CnInputManager.SetAxis("Vertical", 0f);
        Host.Step();
        Assert.True(clips.IsPlaying("Horse_Idle") && body.isKinematic && !loader.runbutton.activeSelf);

        // Running switches to the run clip and raises max speed to 80. The howl is still playing
        // at 2.7 s, the ram attack is playing at 0.7 s, and by 0.8 s the goat is back to idle.
        loader.run();
        Assert.True(clips.IsPlaying("Horse_Run") && controller.maxspeed == 80f);
        loader.Howl();
        Host.Run(2.7f);
        Assert.True(clips.IsPlaying("howl"));
        Host.Run(0.1f);
        loader.attacking();
        Host.Run(0.7f);
        Assert.True(clips.IsPlaying("ramAttack"));
        Host.Run(0.1f);
        Assert.True(clips.IsPlaying("Horse_Idle"));

        loader.levelcomplete();
        Assert.True(loader.gpm.levelCompletePanel.activeSelf);
    }

    [Fact]
    public void TheCoolDownZoneClosesTheDoorFillsInTenSecondsAndOpensIt()
    {
        Play.Scene("GamePlay");
        var gpm = Play.Find<GamePlayManager>();
        var zone = At("CoolDown", 0, 0, "cooldown").AddComponent<CoolDown>();
        zone.gpm = gpm;
        zone.doorAnim = At("Door", 0, 0);
        Animator door = zone.doorAnim.AddComponent<Animator>();
        zone.doorCam = At("DoorCamera", 0, 0);
        zone.doorCam.SetActive(false);
        Collider player = gpm.player.GetComponent<Collider>();
        // Entering the zone closes the door and turns on the door camera.
        zone.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.True(door.GetBool("closeDoor") && zone.doorCam.activeSelf);
        var fill = gpm.loadingBar.GetComponent<UnityEngine.UI.Image>();
        // The stay message is sent once per frame. Frame 498 checks that the radial bar is still
        // shown and almost full, and by frame 501 the bar is hidden and the camera fade is at 1.
        for (int frame = 1; frame <= 501; frame++)
        {
            Host.Step();
            zone.gameObject.SendMessage("OnTriggerStay", player);
            if (frame == 498) Assert.True(gpm.radialProgressBar.activeSelf && fill.fillAmount > 0.99f);
        }
        Assert.True(!gpm.radialProgressBar.activeSelf && iTween.cameraFade == 1f);
        // Shortly after, the door reopens and the door camera is turned off.
        Host.Run(3.22f);
        Assert.False(door.GetBool("closeDoor") || zone.doorCam.activeSelf);
    }
}
