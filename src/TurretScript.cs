/*
 * Runs one automatic turret. Every half second UpdateTarget picks the nearest object tagged
 * enemyTag and allows firing only when that object lies strictly between minRange and maxRange,
 * while a mainTarget marked by the player takes over where the turret aims. While firing is
 * allowed, Update turns the turret toward the target; otherwise it turns back to world forward.
 * Update starts one firing coroutine whenever none is waiting. The coroutines share the
 * waitingForShot flag, and ShotAndBurst also keeps a count in shot. projectileType chooses which
 * prefab is spawned, with random spread and an optional speed override.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum TurretType
{
    SINGLE_SHOT, SHOT_AND_BURST, BURST
}

public enum ProjectileType
{
    BULLET, ARROW, ROCKET
}

public class TurretScript : MonoBehaviour
{
    [Header("Sets the type/fire type of turrets")]
    public TurretType turretType = TurretType.SINGLE_SHOT;

    [Header("Sets the type of projectile fired")]
    public ProjectileType projectileType = ProjectileType.BULLET;

    [Header("How fast the turret rotates")]
    public float rotationSpeed = 5f; //how fast the turret rotates
    /// <summary>
    /// Derived in Start as rotationSpeed / 5 and used as the per-second Lerp factor; later
    /// inspector changes to rotationSpeed are not reapplied.
    /// </summary>
    private float actualRotSpeed; //how fast the turret rotates - Modified for Unity interaction; DON'T CHANGE

    [Header("How many seconds per shot/burst")]
    public float shootSpeed = 2f;
    [Header("What the turret will shoot at")]
    public Transform target; //the person the turret will aim at
    [HideInInspector]
    public Transform mainTarget; //The object that the turret will target, set by TargetingGun script
    [HideInInspector]
    public Vector3 vec3target; //destination target, shoot at a position not an object
    [HideInInspector]
    public GameObject projectile; //object being shot

    public GameObject bulletPrefab;
    public GameObject arrowPrefab;
    public GameObject rocketPrefab;

    [Header("Sets speed of projectile. Leave 0 for projectile's default speed")]
    public float projectileSpeed = 10f;
    /// <summary>
    /// True from the start of a firing coroutine until it finishes or Update stops it, so Update
    /// never starts a second one in the meantime.
    /// </summary>
    private bool waitingForShot;

    [Header("Where to shoot projectiles from")]
    public Transform projectileSummonTransform;

    /// <summary>
    /// Enemies count only at a distance strictly between minRange and maxRange, so 2 &lt; d &lt; 50
    /// with the defaults.
    /// </summary>
    public float maxRange = 50f;
    public float minRange = 2f;

    public bool turretIsOn = false;
    public string enemyTag = "Enemy";

    /// <summary>
    /// Set only by UpdateTarget; it controls both turning toward the target and firing.
    /// </summary>
    bool canShoot = false;

    private AudioManager audioMG;
    /// <summary>
    /// Number of single shots ShotAndBurst has fired so far; after three it fires a burst and
    /// resets to 0.
    /// </summary>
    private int shot;
    private GameManager gm;
    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();

        // Found by the GameObject name "Audio Manager", so the scene needs an object with exactly
        // that name and an AudioManager component.
        audioMG = GameObject.Find("Audio Manager").GetComponent<AudioManager>();

        //to keep the numbers more reasonable around here
        actualRotSpeed = rotationSpeed / 5f;
        // With no target assigned, falls back to the main camera so that vec3target below has a
        // position.
        if (target == null)
        {
            Debug.Log("WARNING: The target of " + transform.parent.name + " hasn't been assigned! Targeting main camera.");
            target = Camera.main.transform;
        }
        // Fills projectile before the first shot.
        UpdateAmmoType();
        vec3target = target.position;
        // Rescans for enemies twice a second rather than every frame.
        InvokeRepeating("UpdateTarget", 0f, 0.5f);
    }

    void UpdateTarget()
    {
        //find all enemies we want to shoot
        GameObject[] enemies = GameObject.FindGameObjectsWithTag(enemyTag);

        //set default values
        float closestDist = Mathf.Infinity;
        GameObject closestEnemy = null;
        //Go through all the enemies we found
        foreach(GameObject e in enemies)
        {
            // The comparison is strict, so when two enemies are at the same distance the one
            // earlier in the array is kept.
            float dist = Vector3.Distance(transform.position, e.transform.position);
            if(dist < closestDist)
            {
                closestDist = dist;
                closestEnemy = e;
            }
        }

        //if we have an enemy and its within range, then set that as the target
        //otherwise set the target to null
        if (closestEnemy != null && (closestDist < maxRange && closestDist > minRange))
        {
            // Only the nearest enemy is checked against the range; if it is closer than minRange,
            // no farther enemy is tried. For example, with enemies at 1.5 and 10, the turret stops
            // shooting.
            target = closestEnemy.transform;
            canShoot = true;
        }
        else
        {
            target = null;
            canShoot = false;
        }

        // Applied after the range check, so a marked target replaces the nearest enemy for aiming
        // while canShoot still reflects that enemy.
        if (mainTarget != null)
        {
            target = mainTarget;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (turretIsOn && canShoot)
        {

            // target is null again if the tracked object was destroyed since the last scan; the
            // camera is used until the next UpdateTarget.
            if (target == null)
            {
                target = Camera.main.transform;
            }

            // The vector from the target to the turret, used as the new forward direction.
            Vector3 direction = transform.position - target.position;
            // Moves only a fraction of the way each frame. With the default rotationSpeed of 5,
            // actualRotSpeed is 1, which gives about 0.017 at 60 fps, so the turn eases out over
            // time.
            transform.forward = Vector3.Lerp(transform.forward, direction, actualRotSpeed * Time.deltaTime);
            //if didn't wait for shot, then start a coroutine to shoot
            if (!waitingForShot)
            {
                // Each coroutine sets waitingForShot before its first wait, and StartCoroutine
                // runs it up to that wait at once, so the next frame already sees the flag.
                Shoot();
            }
        }
        else
        {
            // Without a shootable target, the turret eases back toward world forward.
            transform.forward = Vector3.Lerp(transform.forward, Vector3.forward, actualRotSpeed * Time.deltaTime);
            // Cancels any shot in progress. Clearing waitingForShot means firing restarts with a
            // full wait, while shot keeps its count.
            StopAllCoroutines();
            waitingForShot = false;
        }
    }

    private void OnValidate()
    {
        // Runs when inspector values change in the editor, keeping projectile in step with
        // projectileType.
        UpdateAmmoType();
    }

    public void ChangeAmmoType(ProjectileType type)
    {
        // Maps the argument onto projectileType one case at a time; any other value leaves
        // projectileType unchanged, and UpdateAmmoType still runs.
        if (type == ProjectileType.BULLET)
            projectileType = ProjectileType.BULLET;
        else if (type == ProjectileType.ARROW)
            projectileType = ProjectileType.ARROW;
        else if (type == ProjectileType.ROCKET)
            projectileType = ProjectileType.ROCKET;
        UpdateAmmoType();
    }

    public void UpdateAmmoType()
    {
        if (projectileType == ProjectileType.BULLET)
        {
            projectile = bulletPrefab;
            return;
        }
        else if (projectileType == ProjectileType.ARROW)
        {
            projectile = arrowPrefab;
            return;
        }
        else if (projectileType == ProjectileType.ROCKET)
        {
            projectile = rocketPrefab;
            return;
        }
    }

    /// <summary>
    /// Picks the coroutine that matches turretType; Update calls this only when no coroutine is
    /// waiting.
    /// </summary>
    public void Shoot()
    {
        if(turretType == TurretType.SINGLE_SHOT)
            StartCoroutine(SingleShot());
        else if(turretType == TurretType.SHOT_AND_BURST)
            StartCoroutine(ShotAndBurst());
        else if(turretType == TurretType.BURST)
            StartCoroutine(Burst());
    }

    IEnumerator SingleShot()
    {
        //waits for the next shot until the loading time has ended
        waitingForShot = true;
        // The delay comes before the shot, so the first shot after a target is acquired fires
        // shootSpeed seconds later, 2 s by default.
        yield return new WaitForSeconds(shootSpeed);

        //remove accuracy
        Quaternion holder = projectileSummonTransform.rotation;
        Vector3 eulerAngles = holder.eulerAngles;
        // Adds up to ±2 degrees on each axis to the muzzle rotation for a little spread.
        eulerAngles.x += Random.Range(-2F, 2F);
        eulerAngles.y += Random.Range(-2F, 2F);
        eulerAngles.z += Random.Range(-2F, 2F);
        holder = Quaternion.Euler(eulerAngles);
        //grabs projectile into the world
        GameObject g = Instantiate(projectile, projectileSummonTransform.position, holder);

        //adjusts speed if applicable
        if (projectileSpeed > 0 && g.GetComponentInChildren<BulletScript>() != null)
        {
            // A projectileSpeed of 0 or less keeps the prefab's own defaultVelocity; projectiles
            // without a BulletScript are left alone.
            g.GetComponentInChildren<BulletScript>().defaultVelocity = projectileSpeed;
        }

        audioMG.playCategoryAtPos(AudioCategory.BLASTS, transform.position);

        //continue
        waitingForShot = false;
    }

    IEnumerator ShotAndBurst()
    {
        waitingForShot = true;
        // Fires three single shots, one per call, each after a full shootSpeed delay; the fourth
        // call fires the burst instead.
        if (shot < 3)
        {
            yield return new WaitForSeconds(shootSpeed);

            //remove accuracy
            Quaternion holder = projectileSummonTransform.rotation;
            Vector3 eulerAngles = holder.eulerAngles;
            eulerAngles.x += Random.Range(-2F, 2F);
            eulerAngles.y += Random.Range(-2F, 2F);
            eulerAngles.z += Random.Range(-2F, 2F);
            holder = Quaternion.Euler(eulerAngles);
            //grabs projectile into the world
            GameObject g = Instantiate(projectile, projectileSummonTransform.position, holder);

            //adjusts speed if applicable
            if (projectileSpeed > 0 && g.GetComponentInChildren<BulletScript>() != null)
            {
                g.GetComponentInChildren<BulletScript>().defaultVelocity = projectileSpeed;
            }

            audioMG.playCategoryAtPos(AudioCategory.BLASTS, transform.position);

            //continue
            shot++;
        }
        else
        {
            // Burst timing is half of shootSpeed before the first round, then shootSpeed / 6 after
            // each of three rounds. With the default of 2 that is 1 s + 3 × 0.33 s = 2 s.
            yield return new WaitForSeconds(shootSpeed / 2);

            for (int i = 0; i < 3; i++)
            {
                //remove accuracy
                Quaternion holder = projectileSummonTransform.rotation;
                Vector3 eulerAngles = holder.eulerAngles;
                // Burst rounds spread three times wider than single shots, ±6 degrees per axis.
                eulerAngles.x += Random.Range(-6F, 6F);
                eulerAngles.y += Random.Range(-6F, 6F);
                eulerAngles.z += Random.Range(-6F, 6F);
                holder = Quaternion.Euler(eulerAngles);
                //grabs projectile into the world
                GameObject g = Instantiate(projectile, projectileSummonTransform.position, holder);

                //adjusts speed if applicable
                if (projectileSpeed > 0 && g.GetComponentInChildren<BulletScript>() != null)
                {
                    g.GetComponentInChildren<BulletScript>().defaultVelocity = projectileSpeed;
                }

                audioMG.playCategoryAtPos(AudioCategory.BLASTS, transform.position);

                yield return new WaitForSeconds(shootSpeed / 6);
            }
            // Restarts the cycle of three single shots.
            shot = 0;
        }

        // Reached after either branch, which lets Update start the next call.
        waitingForShot = false;
    }

    IEnumerator Burst()
    {
        
        waitingForShot = true;
        // Same timing as the burst in ShotAndBurst, so with the defaults a whole burst takes about
        // as long as one single shot.
        yield return new WaitForSeconds(shootSpeed / 2);

        for (int i = 0; i < 3; i++)
        {

            //remove accuracy
            Quaternion holder = projectileSummonTransform.rotation;
            Vector3 eulerAngles = holder.eulerAngles;
            eulerAngles.x += Random.Range(-6F, 6F);
            eulerAngles.y += Random.Range(-6F, 6F);
            eulerAngles.z += Random.Range(-6F, 6F);
            holder = Quaternion.Euler(eulerAngles);
            //grabs projectile into the world
            GameObject g = Instantiate(projectile, projectileSummonTransform.position, holder);
            //adjusts speed if applicable
            if (projectileSpeed > 0 && g.GetComponentInChildren<BulletScript>() != null)
            {
                g.GetComponentInChildren<BulletScript>().defaultVelocity = projectileSpeed;
            }

            audioMG.playCategoryAtPos(AudioCategory.BLASTS, transform.position);

            yield return new WaitForSeconds(shootSpeed / 6);
        }

        waitingForShot = false;
    }
}
