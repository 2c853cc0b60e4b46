// Loads the start's own scenes and plays them through its typed commands.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>
    /// Zeroes both movement axes so input left over from an earlier test cannot move anything, then
    /// loads the scene by build index (2 unless given) and steps the engine once, because a scene
    /// loaded this way is only in place after the next frame.
    /// </summary>
    public static void Load(int scene = 2)
    {
        Input.SetAxis("Horizontal", 0f);
        Input.SetAxis("Vertical", 0f);
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>
    /// Runs the commands through Program.Do one at a time, in the order given.
    /// </summary>
    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Do(command);
        }
    }

    /// <summary>
    /// Throws if no object has that name, since GameObject.Find then returns null.
    /// </summary>
    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    // An enemy from the level's own prefab, standing still.
    public static Enemy Enemy(Vector3 at, float health = 50f)
    {
        // Copies the first wave's prefab from the level's spawner, so the enemy is built the way
        // the level builds its own.
        GameObject prefab = Object.FindObjectOfType<EnemySpawner>().waves[0].enemyPrefab;
        Enemy enemy = Object.Instantiate(prefab, at, Quaternion.identity).GetComponent<Enemy>();
        enemy.speed = 0f;
        enemy.health = health;
        return enemy;
    }

    /// <summary>
    /// Matches names exactly, so clones must be counted under names such as "Bullet(Clone)".
    /// </summary>
    public static int Count(string name) => System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == name).Length;
}
