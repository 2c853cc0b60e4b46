// The rules that the jobs rest on.
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class RuleTests
{
    /// <summary>
    /// Stops the spawner's coroutines so that the enemies placed by the test are the only ones
    /// present.
    /// </summary>
    static TurretScript Turret()
    {
        Play.Load();
        Object.FindObjectOfType<EnemySpawner>().StopAllCoroutines();
        return Object.FindObjectOfType<TurretScript>();
    }

    [Fact]
    public void ATurretFiresOnlyWhenOnAndTheNearestEnemyIsStrictlyInRange()
    {
        TurretScript turret = Turret();
        // Health of 1000 keeps every test enemy alive, so bullets are counted and no kills get in
        // the way.
        Enemy far = Play.Enemy(new Vector3(0f, 1.5f, 20f), 1000f);
        Engine.Run(3f);
        Assert.Equal(0, Play.Count("Bullet(Clone)"));
        turret.turretIsOn = true;
        // This enemy is nearer than the far one, so it is the turret's target; firing nothing
        // shows the far enemy is not picked instead.
        Enemy near = Play.Enemy(new Vector3(0f, 1.5f, 10f + turret.minRange), 1000f);
        Engine.Run(3f);
        Assert.Equal(0, Play.Count("Bullet(Clone)"));
        // Removes both enemies so the one at maxRange is the only possible target.
        Object.Destroy(near.gameObject);
        Object.Destroy(far.gameObject);
        Play.Enemy(new Vector3(0f, 1.5f, 10f + turret.maxRange), 1000f);
        Engine.Run(3f);
        Assert.Equal(0, Play.Count("Bullet(Clone)"));
    }

    [Fact]
    public void ShotAndBurstFiresThreeSingleShotsThenABurstOfThree()
    {
        TurretScript turret = Turret();
        turret.turretType = TurretType.SHOT_AND_BURST;
        turret.turretIsOn = true;
        Play.Enemy(new Vector3(0f, 1.5f, 20f), 1000f);
        // After 7 seconds exactly three single shots are expected; 1.4 seconds more must add one
        // burst of three, for six in all.
        Engine.Run(7f);
        Assert.Equal(3, Play.Count("Bullet(Clone)"));
        Engine.Run(1.4f);
        Assert.Equal(6, Play.Count("Bullet(Clone)"));
    }

    [Fact]
    public void TheScannersKeysChangeNothingUntilATurretIsClicked()
    {
        TurretScript turret = Turret();
        // No turret is selected, so none of these clicks or number keys may change its projectile
        // or turret type.
        Play.Do("click 1", "key Alpha3", "key Alpha6", "click 1", "click 0", "click 1", "click 1", "key Alpha2");
        Assert.Equal(ProjectileType.BULLET, turret.projectileType);
        Assert.Equal(TurretType.SINGLE_SHOT, turret.turretType);
    }

    [Fact]
    public void TheBuildToolWithTooLittleMoneyPlacesNothing()
    {
        Play.Load();
        EconomyManager.instance.money = 149;
        // The scrolls pick the build tool and the look aims at a plot; with only 149 money the
        // click must spend nothing and use up none of the three plots.
        Play.Do("scroll -1", "scroll -1", "scroll -1", "look 0 -4", "click 0");
        Assert.Equal(149, EconomyManager.instance.money);
        Assert.Null(GameObject.Find("Turret(Clone)"));
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("BuildPlot").Length);
    }

    [Fact]
    public void TheScrollWheelWrapsBothWaysAndWaitsATenthOfASecond()
    {
        Play.Load();
        // One step up wraps from 0 to 4, and one step down wraps from 4 back to 0.
        Play.Do("scroll 1");
        Assert.Equal(4, GameManager.instance.selectedWeapon);
        Play.Do("scroll -1");
        Assert.Equal(0, GameManager.instance.selectedWeapon);
        // Holding the wheel for 0.08 s, less than the tenth of a second wait, gives exactly one
        // step, from 0 to 1.
        Input.SetAxis("Mouse ScrollWheel", -1f);
        Engine.Run(0.08f);
        Input.SetAxis("Mouse ScrollWheel", 0f);
        Assert.Equal(1, GameManager.instance.selectedWeapon);
    }
}
