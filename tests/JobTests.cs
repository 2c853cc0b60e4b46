// One test a job of ../shared/jobs.md, through the level that the start builds.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test starts with Play.Load, then drives the level with Play.Do commands or simulated
/// seconds from Engine.Run and asserts on the scene; times below add up the Run calls since the
/// load.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Read again on every use, so after a level restart it gives whatever GameManager.instance
    /// holds at that moment.
    /// </summary>
    static GameManager gm => GameManager.instance;

    [Fact]
    public void AudioManagerPlaysEachCategoryFromItsOwnClips()
    {
        Play.Load();
        AudioManager audio = Object.FindObjectOfType<AudioManager>();
        // The arrays follow the AudioCategory values 0 to 3, so the category cast from the loop
        // index must draw from the array at that index.
        AudioClip[][] clips = { audio.blasts, audio.explosions, audio.pops, audio.cracks };
        for (int category = 0; category < 4; category++)
        {
            audio.playCategoryAtPos((AudioCategory)category, new Vector3(category, 2f, 3f));
            // [^1] takes the last AudioSource found, read as the one this call just made; the x
            // check, where x equals the category number, ties it to that call.
            AudioSource played = Object.FindObjectsOfType<AudioSource>()[^1];
            Assert.Contains(played.clip, clips[category]);
            Assert.Equal(category, played.transform.position.x);
        }
    }

    [Fact]
    public void MenusOpenTheirScenesAndQuit()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        // Scene 0 is the menu: Instructions opens scene 1, Back returns to 0 and Play opens 2.
        Play.Load(0);
        Play.Do("press Instructions");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Play.Do("press Back");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Play.Do("press Play");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Play.Load(0);
        Play.Do("press Quit");
        Assert.True(quit);
    }

    [Fact]
    public void WavesSpawnEnemiesThatWalkThePath()
    {
        Play.Load();
        Assert.All(Object.FindObjectsOfType<PathNode>(), node => Assert.False(node.GetComponent<Renderer>().enabled));
        // The first enemy is expected between 9.9 and 10.1 seconds after the load, and the second
        // by 12.1.
        Engine.Run(9.9f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Engine.Run(0.2f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Engine.Run(2f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
        // At 25.0 seconds in all, about 15 after it spawned, the first enemy is expected near z 14
        // with x between 3 and 5.
        Engine.Run(12.9f);
        Vector3 first = GameObject.FindGameObjectsWithTag("Enemy")[0].transform.position;
        Assert.Equal(14f, first.z, 0.1f);
        Assert.InRange(first.x, 3f, 5f);
    }

    [Fact]
    public void AnEnemyThroughCostsALifeAndTheLastRestartsTheLevel()
    {
        Play.Load();
        Engine.Run(10.1f);
        GameObject first = GameObject.FindGameObjectWithTag("Enemy");
        // At 34.0 seconds the first enemy is below z 5 and has not yet cost a life; by 36.0 it is
        // gone and lives are down from 15 to 14.
        Engine.Run(23.9f);
        Assert.True(first.transform.position.z < 5f);
        Assert.Equal(15, EconomyManager.instance.lives);
        Engine.Run(2f);
        Assert.True(first == null);
        Assert.Equal(14, EconomyManager.instance.lives);
        Assert.Equal("Money: $300\nLives: 14", Play.Find<Text>("Money Text").text);
        EconomyManager before = EconomyManager.instance;
        // With lives forced to 1, the next enemy through restarts the level by 38.1 seconds: a new
        // EconomyManager with 300 money and 15 lives, the 50 set here not carried over.
        before.money = 50;
        before.lives = 1;
        Engine.Run(2.1f);
        Assert.NotEqual(before, EconomyManager.instance);
        Assert.Equal(300, EconomyManager.instance.money);
        Assert.Equal(15, EconomyManager.instance.lives);
    }

    [Fact]
    public void KillsPay()
    {
        Play.Load();
        // Play.Enemy's enemy starts at 50 health: 20 damage leaves 30, and 30 more kills it,
        // raising money from 300 to 325.
        Enemy enemy = Play.Enemy(new Vector3(0f, 0.5f, 20f));
        enemy.TakeDamage(20f);
        Engine.Step();
        Assert.Equal(30f, enemy.health);
        enemy.TakeDamage(30f);
        Engine.Step();
        // Compared with == rather than Assert.Null, since a destroyed UnityEngine.Object can still
        // be a live C# reference that only the overloaded == reports as null.
        Assert.True(enemy == null);
        Assert.Equal(325, EconomyManager.instance.money);
    }

    [Fact]
    public void ATurretThatIsOnShootsTheNearestEnemy()
    {
        Play.Load();
        Enemy enemy = Play.Enemy(new Vector3(0f, 0.5f, 20f));
        Play.Do("key E");
        Engine.Run(3f);
        Transform barrel = Object.FindObjectOfType<TurretScript>().transform;
        // A negative dot product means the TurretScript object's forward axis points away from the
        // enemy; the base must share its yaw within 15 degrees either way.
        Assert.True(Vector3.Dot(barrel.forward, enemy.transform.position - barrel.position) < 0f);
        float yaw = barrel.rotation.eulerAngles.y;
        Assert.InRange(Object.FindObjectOfType<TurretBaseScript>().transform.rotation.eulerAngles.y, yaw - 15f, yaw + 15f);
        // After three seconds exactly one bullet exists, a blast clip has played and the enemy has
        // lost 10 of its 50 health.
        Assert.Equal(1, Play.Count("Bullet(Clone)"));
        Assert.Contains(Object.FindObjectOfType<AudioSource>().clip, Object.FindObjectOfType<AudioManager>().blasts);
        Assert.Equal(40f, enemy.health);
    }

    [Fact]
    public void BulletsFlyPushHurtAndGo()
    {
        Play.Load();
        Enemy enemy = Play.Enemy(new Vector3(6f, 1f, 10f));
        GameObject bullet = Object.Instantiate(Object.FindObjectOfType<TurretScript>().bulletPrefab, new Vector3(6f, 1f, 2f), Quaternion.identity);
        bullet.GetComponentInChildren<BulletScript>().defaultVelocity = 0.5f;
        Engine.Run(1f);
        // After one second the crate has been pushed toward positive z and the enemy has lost 10
        // health; by 10.5 seconds the bullet is gone.
        Assert.True(Play.Find<Rigidbody>("Crate").velocity.z > 0f);
        Assert.Equal(40f, enemy.health);
        Engine.Run(9.5f);
        Assert.True(bullet == null);
    }

    [Fact]
    public void ArrowsStickAndHurt()
    {
        Play.Load();
        Enemy enemy = Play.Enemy(new Vector3(0f, 0.5f, 20f));
        GameObject arrow = Object.Instantiate(Object.FindObjectOfType<TurretScript>().arrowPrefab, new Vector3(0f, 0.5f, 15f), Quaternion.identity);
        // Within half a second the arrow is gone, a Static Arrow hangs under the enemy and 15 of
        // its 50 health is lost; the stuck arrow is gone by 20.5 seconds.
        Engine.Run(0.5f);
        Assert.True(arrow == null);
        Assert.Equal(35f, enemy.health);
        Assert.Equal(enemy.transform, GameObject.Find("Static Arrow(Clone)").transform.parent);
        Engine.Run(20f);
        Assert.Null(GameObject.Find("Static Arrow(Clone)"));
    }

    [Fact]
    public void RocketsExplodePushAndHurt()
    {
        Play.Load();
        Enemy enemy = Play.Enemy(new Vector3(6f, 1f, 8f));
        // A 180 degree turn about y points the rocket's forward axis along negative z, from z 12
        // toward the enemy at z 8.
        Object.Instantiate(Object.FindObjectOfType<TurretScript>().rocketPrefab, new Vector3(6f, 1f, 12f), Quaternion.Euler(0f, 180f, 0f));
        Engine.Run(1f);
        // The blast takes 30 of 50 health, pushes the crate toward negative z and leaves one
        // Explosion in place of the rocket, which is gone by 6 seconds.
        Assert.Equal(20f, enemy.health);
        Assert.True(Play.Find<Rigidbody>("Crate").velocity.z < 0f);
        Assert.Equal(0, Play.Count("Rocket(Clone)"));
        Assert.Equal(1, Play.Count("Explosion(Clone)"));
        Engine.Run(5f);
        Assert.Equal(0, Play.Count("Explosion(Clone)"));
    }

    [Fact]
    public void ThePlayerWalksSprintsJumpsAndFallsBackToTheStart()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Play.Load();
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        // One second of walking is expected to cover about 12 units of z from the start at z 0;
        // half a second of sprint then adds about 12 more, twice the walking rate.
        Play.Do("move 0 1", "wait 1", "move 0 0");
        Assert.Equal(12f, player.position.z, 0.5f);
        Play.Do("hold LeftShift", "move 0 1", "wait 0.5", "move 0 0", "release LeftShift");
        Assert.Equal(24f, player.position.z, 0.7f);
        // Holding Space lifts the player above y 1.5 within 0.2 seconds, and by 0.5 it is back at
        // standing height 1.
        Play.Do("hold Space", "wait 0.2");
        Assert.True(player.position.y > 1.5f);
        Play.Do("wait 0.3", "release Space");
        Assert.Equal(1f, player.position.y, 0.01f);
        Play.Do("key Space");
        Assert.InRange(player.position.y, 1f, 2f);
        // Four seconds of moving sideways takes the player off the ground; the fall destroys it
        // and a new Player appears at z 0.
        Play.Do("move 1 0", "wait 4", "move 0 0");
        Assert.True(player == null);
        Assert.Equal(0f, GameObject.FindGameObjectWithTag("Player").transform.position.z);
        Play.Do("key Escape");
        Assert.True(quit);
    }

    [Fact]
    public void TheMouseTurnsTheBodyTiltsTheCameraAndSwaysTheItem()
    {
        Play.Load();
        // Look numbers scale by 5 degrees: 18 turns the body to yaw 90 and -3 tilts the camera to
        // pitch 15.
        Play.Do("look 18 -3");
        Assert.Equal(90f, GameObject.FindGameObjectWithTag("Player").transform.rotation.eulerAngles.y, 0.1f);
        Assert.Equal(15f, Camera.main.transform.localRotation.eulerAngles.x, 0.1f);
        // Another -40 would reach 15 + 200 = 215, so the pitch is held at 90.
        Play.Do("look 0 -40");
        Assert.Equal(90f, Camera.main.transform.localRotation.eulerAngles.x, 0.1f);
        // One frame of Mouse X at 3 must move the Weapons object below local x 0.4; the axis is
        // reset so later steps are not affected.
        Input.SetAxis("Mouse X", 3f);
        Engine.Step();
        Input.SetAxis("Mouse X", 0f);
        Assert.True(GameObject.Find("Weapons").transform.localPosition.x < 0.4f);
    }

    [Fact]
    public void TheScrollWheelPicksTheHeldItem()
    {
        Play.Load();
        // One downward scroll selects index 1, the Boomerang: it is shown, the Turret Tool hidden,
        // its name printed, slot 2 yellow and slot 1 white.
        Play.Do("scroll -1");
        Assert.Equal(1, gm.selectedWeapon);
        Assert.NotNull(GameObject.Find("Boomerang"));
        Assert.Null(GameObject.Find("Turret Tool"));
        Assert.Equal("Boomerang", Play.Find<Text>("Selected Item").text);
        Assert.Equal(Color.yellow, Play.Find<Image>("Slot 2").color);
        Assert.Equal(Color.white, Play.Find<Image>("Slot 1").color);
    }

    [Fact]
    public void ETurnsTheTurretLookedAtOnAndOff()
    {
        Play.Load();
        TurretScript turret = Object.FindObjectOfType<TurretScript>();
        Play.Do("key E");
        Assert.True(turret.turretIsOn);
        Play.Do("key E");
        Assert.False(turret.turretIsOn);
    }

    [Fact]
    public void TheTurretToolReadsAndChangesATurret()
    {
        Play.Load();
        TurretScript turret = Object.FindObjectOfType<TurretScript>();
        // A left click reads the turret's ammo, fire type and health; a right click opens the
        // change screen.
        Play.Do("click 0");
        Assert.Equal("Ammo Type: BULLET\nFire Type: SINGLE_SHOT\nHealth: Unknown", Play.Find<Text>("Scanner Read Info").text);
        Play.Do("click 1");
        Assert.Equal("Change Stats", Play.Find<Text>("Scanner Header").text);
        // Alpha2 and Alpha5 set arrow ammo, with the arrow prefab as projectile, and
        // shot-and-burst fire; after Alpha3 and Alpha6, the final Alpha1 and Alpha4 leave bullet
        // and single shot.
        Play.Do("key Alpha2", "key Alpha5");
        Assert.Equal(ProjectileType.ARROW, turret.projectileType);
        Assert.Equal(turret.arrowPrefab, turret.projectile);
        Assert.Equal(TurretType.SHOT_AND_BURST, turret.turretType);
        Play.Do("key Alpha3", "key Alpha6", "key Alpha1", "key Alpha4");
        Assert.Equal(ProjectileType.BULLET, turret.projectileType);
        Assert.Equal(TurretType.SINGLE_SHOT, turret.turretType);
    }

    [Fact]
    public void TheTargetingGunMarksAndClearsEveryTurretsTarget()
    {
        Play.Load();
        // Two scrolls pick index 2 and a look of 9 turns 45 degrees toward the crate; a left click
        // makes it the turret's mainTarget and a right click clears it.
        Play.Do("scroll -1", "scroll -1", "look 9 0", "click 0");
        Assert.Equal(GameObject.Find("Crate").transform, Object.FindObjectOfType<TurretScript>().mainTarget);
        Play.Do("click 1");
        Assert.Null(Object.FindObjectOfType<TurretScript>().mainTarget);
    }

    [Fact]
    public void TheBuildToolPlacesATurretOnAPlot()
    {
        Play.Load();
        // Three scrolls pick index 3 and a look of -4 tilts the camera 20 degrees down onto the
        // second BuildPlot, which turns yellow and shows a hologram; looking back undoes both.
        Play.Do("scroll -1", "scroll -1", "scroll -1", "look 0 -4");
        Renderer plot = GameObject.FindGameObjectsWithTag("BuildPlot")[1].GetComponent<Renderer>();
        Assert.Equal(Color.yellow, plot.material.color);
        Assert.NotNull(GameObject.Find("Turret Hologram(Clone)"));
        Play.Do("look 0 4");
        Assert.Equal(Color.white, plot.material.color);
        Assert.Null(GameObject.Find("Turret Hologram(Clone)"));
        // Placing costs 150 of the starting 300 and removes the plot; positions are compared as
        // text rounded to two decimals, so smaller float error is ignored.
        Play.Do("look 0 -4", "click 0");
        Assert.True(plot == null);
        Assert.Equal(150, EconomyManager.instance.money);
        Assert.Equal(new Vector3(0f, 0.05f, 4f).ToString(), GameObject.Find("Turret(Clone)").transform.position.ToString());
    }

    [Fact]
    public void TheBoomerangHitsAndComesBack()
    {
        Play.Load();
        // Thrown 45 degrees off toward the crate, the boomerang pushes it and within 6 seconds is
        // back, with no Boomerang(Clone) left and boomerangThrown false.
        Play.Do("scroll -1", "look 9 0", "click 0", "wait 6");
        Assert.True(Play.Find<Rigidbody>("Crate").velocity.magnitude > 0f);
        Assert.Equal(0, Play.Count("Boomerang(Clone)"));
        Assert.False(gm.boomerangThrown);
        // An enemy at (3, 1.5, 3) is expected to die from the second throw, raising money from 300
        // to 325.
        Play.Enemy(new Vector3(3f, 1.5f, 3f));
        Play.Do("click 0", "wait 6");
        Assert.Equal(325, EconomyManager.instance.money);
    }

    [Fact]
    public void TheVoidDestroysWhatFallsIn()
    {
        Play.Load();
        // An enemy placed at y -55 must be gone within 0.1 seconds.
        Enemy enemy = Play.Enemy(new Vector3(0f, -55f, 0f));
        Engine.Run(0.1f);
        Assert.True(enemy == null);
    }

    [Fact]
    public void SignsFaceTheCamera()
    {
        Play.Load();
        Play.Do("move 1 0", "wait 1", "move 0 0", "wait 0.2");
        Transform sign = GameObject.Find("Sign").transform;
        // The sign must face the camera within about 2.6 degrees, since 0.999 is that angle's
        // cosine.
        Assert.True(Vector3.Dot(sign.forward, (Camera.main.transform.position - sign.position).normalized) > 0.999f);
    }

    [Fact]
    public void YAndUPutTheBorderOnAndOff()
    {
        Play.Load();
        Renderer cube = Play.Find<Renderer>("Test Cube");
        // Y puts the Border material on the test cube and U the No Border one.
        Play.Do("key Y");
        Assert.Equal("Border", cube.material.name);
        Play.Do("key U");
        Assert.Equal("No Border", cube.material.name);
    }
}
