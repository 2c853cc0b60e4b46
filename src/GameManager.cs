/*
 * Scene-wide shared state reached through the static instance or FindObjectOfType. It holds the
 * selected weapon index, the boomerang throw flags, the weapon-switch lock, the scanned turret and
 * the prefabs the other tools need. It also spawns short-lived explosion effects and reloads or
 * quits the game.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public bool boomerangUnlocked = true;
    public bool boomerangThrown = false;

    public int selectedWeapon = 0;

    public GameObject explosionParticleOB;
    public bool canSwitch = true;

    public GameObject selectedTurret;
    public GameObject objectToHighlight;

    public GameObject turretTarget;

    public GameObject turretHologramPrefab;


    private void Awake()
    {
        // A duplicate logs an error and leaves the existing instance in place.
        if(instance != null)
        {
            Debug.LogError("More than 1 GameManager in scene!");
            return;
        }
        instance = this;
    }

    public void SpawnExplosionParticle(Vector3 pos)
    {
        GameObject explosion = Instantiate(explosionParticleOB, pos, Quaternion.identity);
        // Each explosion effect is removed after 5 seconds.
        Destroy(explosion, 5f);
    }

    public void ReloadScene()
    {
        // Reloads the active scene by build index, which resets all scene state.
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    public void QuitApplication()
    {
        Application.Quit();
    }
}
