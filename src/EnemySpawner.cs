/*
 * Spawns the configured waves in order from the spawner's position, as one coroutine started at
 * scene start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public EnemyWave[] waves;

    public float timeBeforeFirstWave = 25f;

    public float timeBetweenWaves;

    [System.Serializable]
    public class EnemyWave
    {
        public int enemyAmount;
        public GameObject enemyPrefab;
        public float timeBetweenEnemies;
    }

    void Start()
    {
       StartCoroutine(spawnWaves());
    }

    private IEnumerator spawnWaves()
    {
        yield return new WaitForSeconds(timeBeforeFirstWave);

        // Each wave spawns its enemies with timeBetweenEnemies between them, then waits
        // timeBetweenWaves, including after the last wave. A wave with enemyAmount 0 goes straight
        // to that wait.
        for (int i = 0; i < waves.Length; i++)
        {
            for (int j = 0; j < waves[i].enemyAmount; j++)
            {
                Instantiate(waves[i].enemyPrefab, transform.position, Quaternion.identity);
                yield return new WaitForSeconds(waves[i].timeBetweenEnemies);
            }
            yield return new WaitForSeconds(timeBetweenWaves);
        }
    }
}
