// The start's scenes, built in code where Unity would load scene files: 0 the main menu, 1 the
// instructions, 2 the level. Placeholders stand for the art: blank clips, plain materials, no meshes.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Shown on the instructions scene; the command names here have to match the cases in
    /// Program.Do, whose error messages point the user to this text.
    /// </summary>
    public const string Instructions =
        "Controls: move H V walks (W/S, A/D), hold LeftShift sprints, key Space jumps, look X Y turns, " +
        "scroll N picks the held item, click 0 uses it, click 1 its second action, key E turns a turret on or off, " +
        "keys Alpha1-Alpha6 set a clicked turret's ammo and fire type, key Y / key U put the border on the test cube or take it off, key Escape quits.\n" +
        "Commands: press NAME, key NAME, hold NAME, release NAME, click 0|1, scroll N, look X Y, move H V, wait SECONDS, show.";

    public static void Register()
    {
        // Cleared first so a second call does not add the scenes twice; the order of the Adds
        // gives the build indices 0, 1 and 2 that Engine.Load indexes.
        Engine.scenes.Clear();
        Engine.scenes.Add(MainMenu);
        Engine.scenes.Add(InstructionsScene);
        Engine.scenes.Add(Level);
    }

    /// <summary>
    /// The parent is set before localPosition, so position is relative to the parent; with no
    /// parent it is a world position.
    /// </summary>
    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.localPosition = position;
        return made;
    }

    /// <summary>
    /// Each painted object gets a material named after itself, so show lists it by that name with
    /// its colour.
    /// </summary>
    static GameObject Paint(GameObject target)
    {
        target.AddComponent<Renderer>().sharedMaterial = new Material { name = target.name };
        return target;
    }

    /// <summary>
    /// trigger is true for the projectiles and the void, and false for solid boxes such as the
    /// ground, enemies, turret and plots.
    /// </summary>
    static GameObject Box(string name, Vector3 position, Vector3 size, Transform parent = null, bool trigger = false)
    {
        GameObject box = Paint(Make(name, position, parent));
        BoxCollider collider = box.AddComponent<BoxCollider>();
        collider.size = size;
        collider.isTrigger = trigger;
        return box;
    }

    static Text Label(string name, string text, Transform parent = null)
    {
        Text label = Make(name, Vector3.zero, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The button's object carries the given name, which is what press NAME looks up.
    /// </summary>
    static void MenuButton(string name, UnityAction call)
    {
        Make(name, Vector3.zero).AddComponent<Button>().onClick.AddListener(call);
    }

    static AudioClip[] Clips(string name)
    {
        // 44100 samples at 44100 Hz make a clip exactly one second long.
        return new[] { AudioClip.Create(name, 44100, 1, 44100, false) };
    }

    static void MainMenu()
    {
        // The menu buttons below call methods of this one MainMenuScript instance.
        MainMenuScript menu = Make("Main Menu", Vector3.zero).AddComponent<MainMenuScript>();
        Label("Title", "Main menu: press Play, press Instructions or press Quit");
        MenuButton("Play", menu.PlayGame);
        MenuButton("Instructions", menu.LoadInstructions);
        MenuButton("Quit", menu.QuitGame);
    }

    static void InstructionsScene()
    {
        MainMenuScript menu = Make("Main Menu", Vector3.zero).AddComponent<MainMenuScript>();
        Label("Instructions", Instructions + "\npress Back returns to the main menu");
        MenuButton("Back", menu.LoadMainMenu);
    }

    static void Level()
    {
        // Prefabs wait under an inactive holder, so they never wake; their clones do.
        Transform prefabs = Make("Prefabs", Vector3.zero).transform;
        prefabs.gameObject.SetActive(false);
        GameObject explosion = Paint(Make("Explosion", Vector3.zero, prefabs));
        GameObject hologram = Paint(Make("Turret Hologram", Vector3.zero, prefabs));
        GameObject staticArrow = Paint(Make("Static Arrow", Vector3.zero, prefabs));
        staticArrow.AddComponent<StaticArrow>();
        GameObject arrow = Box("Arrow", Vector3.zero, new Vector3(0.1f, 0.1f, 0.5f), prefabs, true);
        arrow.AddComponent<Rigidbody>();
        ArrowScript arrowScript = arrow.AddComponent<ArrowScript>();
        // Instantiate remaps only references to objects inside the copied hierarchy; the static
        // arrow lies outside the arrow, so every clone still points at this same prefab.
        arrowScript.staticArrow = staticArrow;
        // At the default of 1 unit a second an arrow falls short of every enemy.
        arrowScript.velocity = 30f;
        GameObject rocket = Box("Rocket", Vector3.zero, Vector3.one * 0.3f, prefabs, true);
        rocket.AddComponent<RocketScript>();
        // BulletScript moves itself and destroys its parent, this root.
        GameObject bullet = Make("Bullet", Vector3.zero, prefabs);
        Box("Bullet", Vector3.zero, Vector3.one * 0.2f, bullet.transform, true).AddComponent<BulletScript>();
        GameObject boomerang = Box("Boomerang", Vector3.zero, Vector3.one * 0.5f, prefabs, true);
        boomerang.AddComponent<Boomerang>();
        GameObject enemy = Box("Enemy", Vector3.zero, Vector3.one, prefabs);
        enemy.tag = "Enemy";
        enemy.AddComponent<Enemy>().speed = 2f;

        GameObject turret = Box("Turret", Vector3.zero, new Vector3(1f, 2f, 1f), prefabs);
        turret.tag = "Turret";
        // A collider 2 units tall centred 1 up spans y 0 to 2 from the turret's origin, so a
        // turret placed at y 0 stands on the ground instead of half inside it.
        turret.GetComponent<BoxCollider>().center = new Vector3(0f, 1f, 0f);
        GameObject barrel = Paint(Make("Barrel", new Vector3(0f, 1.5f, 0f), turret.transform));
        // The base points at the barrel; both lie inside the turret, so each clone's base is given
        // the clone's own barrel.
        Paint(Make("Base", new Vector3(0f, 0.5f, 0f), turret.transform)).AddComponent<TurretBaseScript>().turretBarrel = barrel.transform;
        // TurretScript turns the barrel's forward away from its target, so the muzzle sits and faces
        // back along the barrel, outside the turret's collider.
        Transform muzzle = Make("Muzzle", new Vector3(0f, 0f, -1f), barrel.transform).transform;
        muzzle.localRotation = Quaternion.Euler(0f, 180f, 0f);
        TurretScript turretScript = barrel.AddComponent<TurretScript>();
        turretScript.bulletPrefab = bullet;
        turretScript.arrowPrefab = arrow;
        turretScript.rocketPrefab = rocket;
        // The muzzle is inside the turret and is remapped to each clone's own, while the three
        // projectile prefabs are not, so every turret shoots clones of these same prefabs.
        turretScript.projectileSummonTransform = muzzle;
        // A bullet moved 10 units a frame, more than an enemy's width, would tunnel through it.
        turretScript.projectileSpeed = 1f;

        // The explosion and hologram prefabs stay under the inactive holder, so show never lists
        // them; only their clones appear.
        GameManager gameManager = Make("Game Manager", Vector3.zero).AddComponent<GameManager>();
        gameManager.explosionParticleOB = explosion;
        gameManager.turretHologramPrefab = hologram;
        AudioManager audioManager = Make("Audio Manager", Vector3.zero).AddComponent<AudioManager>();
        audioManager.blasts = Clips("Blast");
        audioManager.explosions = Clips("Explosion");
        audioManager.pops = Clips("Pop");
        audioManager.cracks = Clips("Crack");
        Make("Economy Manager", Vector3.zero).AddComponent<EconomyManager>().moneyText = Label("Money Text", "");

        GameObject path = Make("Path", Vector3.zero);
        path.tag = "Path";
        // Node heights of 0.5 put a 1-unit enemy's centre half a unit above the ground's top at y
        // 0; the route runs along x 0 from z 30 to z 14, across to x 12, then back to z 2.
        Vector3[] nodes = { new Vector3(0f, 0.5f, 30f), new Vector3(0f, 0.5f, 14f), new Vector3(12f, 0.5f, 14f), new Vector3(12f, 0.5f, 2f) };
        for (int i = 0; i < nodes.Length; i++)
        {
            Paint(Make("Node " + i, nodes[i], path.transform)).AddComponent<PathNode>();
        }
        EnemySpawner spawner = Make("Enemy Spawner", new Vector3(0f, 0.5f, 40f)).AddComponent<EnemySpawner>();
        spawner.timeBeforeFirstWave = 10f;
        spawner.timeBetweenWaves = 10f;
        spawner.waves = new[]
        {
            new EnemySpawner.EnemyWave { enemyAmount = 3, enemyPrefab = enemy, timeBetweenEnemies = 2f },
            new EnemySpawner.EnemyWave { enemyAmount = 5, enemyPrefab = enemy, timeBetweenEnemies = 1f }
        };

        // Layer 10, the ground's, on which ArrowScript leaves its static arrows unparented.
        Box("Ground", new Vector3(0f, -0.5f, 15f), new Vector3(60f, 1f, 80f)).layer = 10;
        // A 2000 by 2000 trigger spanning y -70 to -50, far below the ground, in the way of
        // anything that drops off the ground's edge.
        Box("The Void", new Vector3(0f, -60f, 0f), new Vector3(2000f, 20f, 2000f), null, true).AddComponent<TheVoid>();
        // A turret already in place at start; the rename drops the (Clone) suffix that Instantiate
        // adds.
        Object.Instantiate(turret, new Vector3(0f, 0f, 10f), Quaternion.identity).name = "Turret";
        // x of -4, 0 and 4 gives three 2 by 2 plots in a row at z 4, with 2-unit gaps between
        // them.
        for (int x = -4; x <= 4; x += 4)
        {
            GameObject plot = Box("Build Plot", new Vector3(x, 0.05f, 4f), new Vector3(2f, 0.1f, 2f));
            plot.tag = "BuildPlot";
            plot.AddComponent<BuildPlot>();
        }
        Paint(Make("Sign", new Vector3(-3f, 2f, 15f))).AddComponent<FaceCamera>();
        CubeTest cube = Box("Test Cube", new Vector3(-6f, 1f, 6f), new Vector3(2f, 2f, 2f)).AddComponent<CubeTest>();
        cube.borderMat = new Material { name = "Border" };
        cube.noBorderMat = new Material { name = "No Border" };
        // The cube starts without a border; this replaces the material Paint gave it, which was
        // named Test Cube.
        cube.GetComponent<Renderer>().sharedMaterial = cube.noBorderMat;
        // Kept off gravity: the stand-in has no collision response, so it would sink through the ground.
        Box("Crate", new Vector3(6f, 1f, 6f), new Vector3(2f, 2f, 2f)).AddComponent<Rigidbody>().useGravity = false;

        GameObject player = Paint(Make("Player", new Vector3(0f, 1f, 0f)));
        player.tag = "Player";
        playerMovementScript movement = player.AddComponent<playerMovementScript>();
        movement.controller = player.AddComponent<CharacterController>();
        // One unit below the player's centre at y 1, so the ground check sits at y 0, on the
        // ground's top face.
        movement.groundCheck = Make("Ground Check", new Vector3(0f, -1f, 0f), player.transform).transform;
        // Only the bit for layer 10, value 1024, is set, and the ground is the one object put on
        // that layer.
        movement.canJumpOnLayer = 1 << 10;
        player.AddComponent<BetterJump>();
        // 0.6 above the player's centre; the MainCamera tag is what Camera.main searches for.
        GameObject eye = Make("Main Camera", new Vector3(0f, 0.6f, 0f), player.transform);
        eye.tag = "MainCamera";
        eye.AddComponent<Camera>();
        eye.AddComponent<mouseLook>().playerBody = player.transform;
        eye.AddComponent<Interaction>().interactFrom = eye;
        // A child of the camera, so the held items keep this offset in front of it as it turns.
        Transform weapons = Make("Weapons", new Vector3(0.4f, -0.3f, 0.6f), eye.transform).transform;
        weapons.gameObject.AddComponent<weaponSwitching>();
        weapons.gameObject.AddComponent<Weapon_Sway>();
        // Five items sit under Weapons, in this order: Turret Tool, Boomerang, Targeting Gun,
        // Build Tool and Gun.
        ObjectScanner scanner = Paint(Make("Turret Tool", Vector3.zero, weapons)).AddComponent<ObjectScanner>();
        scanner.interactFrom = eye;
        scanner.headerText = Label("Scanner Header", "", scanner.transform);
        scanner.scannerReadInfo = Label("Scanner Read Info", "", scanner.transform);
        // The list of ammo and fire types for keys 1 to 6 is made hidden and only its object is
        // handed over.
        scanner.scannerSetInfo = Label("Scanner Set Info", "1 Bullet, 2 Arrow, 3 Rocket, 4 Single Shot, 5 Shot and Burst, 6 Burst", scanner.transform).gameObject;
        scanner.scannerSetInfo.SetActive(false);
        BoomerangController thrower = Paint(Make("Boomerang", Vector3.zero, weapons)).AddComponent<BoomerangController>();
        thrower.gameObject.AddComponent<Animator>();
        thrower.interactFrom = eye;
        thrower.boomerangPrefab = boomerang;
        Paint(Make("Targeting Gun", Vector3.zero, weapons)).AddComponent<TargetingGun>().interactFrom = eye;
        BuildTool buildTool = Paint(Make("Build Tool", Vector3.zero, weapons)).AddComponent<BuildTool>();
        // The build tool gets the inactive turret prefab itself, the same one the turret placed
        // above was cloned from.
        buildTool.turretPrefab = turret;
        buildTool.interactFrom = eye;
        Paint(Make("Gun", Vector3.zero, weapons));
        Hotbar hotbar = Make("Hotbar", Vector3.zero).AddComponent<Hotbar>();
        hotbar.selectedColour = Color.yellow;
        hotbar.selectedObjectName = Label("Selected Item", "");
        // Five slots, one for each item under Weapons.
        for (int i = 1; i <= 5; i++)
        {
            Make("Slot " + i, Vector3.zero, hotbar.transform).AddComponent<Image>();
        }
    }
}
