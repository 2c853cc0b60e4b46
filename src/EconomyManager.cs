/*
 * Single scene-wide holder of money and lives, reached through the static instance. It refreshes
 * the money and lives label twice a second and reloads the scene when lives run out.
 */
using UnityEngine;
using UnityEngine.UI;

public class EconomyManager : MonoBehaviour
{
    public static EconomyManager instance;

    public int money = 300;
    public int lives = 15;

    public Text moneyText;

    public int enemiesLetThrough;

    private void Awake()
    {
        // A destroyed previous instance compares equal to null under Unity's overloaded ==, so
        // after a scene reload the new manager registers normally.
        if(instance != null)
        {
            Debug.LogError("More than 1 EconomyManager in scene!");
            return;
        }

        instance = this;

        // Invoked by method name, so renaming UpdateMoneyText stops the refresh silently.
        InvokeRepeating("UpdateMoneyText", 0f, 0.5f);
    }

    private void UpdateMoneyText()
    {
        moneyText.text = "Money: $" + money.ToString() + "\nLives: " + lives.ToString();
    }

    public void letEnemyThrough()
    {
        lives -= 1;
        enemiesLetThrough++;
        // With lives at 1, one leak brings them to 0 and reloads the scene.
        if(lives <= 0)
        {
            GameManager.instance.ReloadScene();
        }
    }

}
