/*
 * Spawns enemy waves at spawn points gathered from the "Simple" and "Sky" children. LaunchSpawn
 * clears earlier enemies and starts two coroutines. One sends a wave of base enemies every few
 * seconds, and the other grows the wave size and the per-enemy hp and damage bonus every 30
 * seconds. Special enemies come in separate groups when the death count reported by ScoreScript
 * hits a multiple of their deathCount. Every spawned enemy with both scripts is kept in enemyList
 * so that StopSpawn, or FixedUpdate while spawning is off, can remove it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnerScript : MonoBehaviour
{
    public bool spawnOnce;
    private int spawnCount;
    public static SpawnerScript instance = null;
    public bool canSpawn;
    private Transform[] spawners;
    private Transform[] skySpawners;

    private bool dontSpawn;

    private Coroutine spawnCoroutine;
    private Coroutine dSSCoroutine;
    private Coroutine incrementSizeCoroutine;

    public GameObject baseEnemy;
    private int randSpawnerNumber;
    private List<EnemyHealthScript> enemyList;

    [Header("Special Enemies")]
    public GameObject[] specialEnemies;
    [Range(1,1000)]
    public int[] deathCount;
    public bool[] fromSky;
    private int[] specialEnemiesSizePerWave;
    private int baseEnemySizePerWave;

    private int waveCount;

    public void SwitchSpawnStatus()
    {
        // Toggling only blocks or allows later LaunchSpawn calls; spawning that is already running
        // goes on.
        dontSpawn = !dontSpawn;
    }

    private void Awake()
    {
        instance = this;
        if (transform.Find("Simple") && transform.Find("Simple").childCount > 0)
        {
            spawners = new Transform[transform.Find("Simple").childCount];
            for (int i = 0; i < spawners.Length; i++)
            {
                spawners[i] = transform.Find("Simple").GetChild(i);
            }
        }
        if (transform.Find("Sky") && transform.Find("Sky").childCount > 0)
        {
            skySpawners = new Transform[transform.Find("Sky").childCount];
            for (int i = 0; i < skySpawners.Length; i++)
            {
                skySpawners[i] = transform.Find("Sky").GetChild(i);
            }
        }
    }

    public void LaunchSpawn()
    {
        if(dontSpawn)
        {
            return;
        }
        StopSpawn();
        canSpawn = true;
        // StartCoroutine runs each coroutine up to its first yield at once. So the increment adds
        // one to the size and sets waveCount to 1, and Spawn makes its first enemy, all before the
        // level-based size below is set.
        incrementSizeCoroutine = StartCoroutine( IncrementBaseEnemySizePerWave());
        spawnCoroutine = StartCoroutine(Spawn());
        if(TargetHealthScript.instance)
        {
            //set base enemy size per wave based on level
            baseEnemySizePerWave = 5 + TargetHealthScript.instance.GetLevel() / 2;

            //set special enemies to 1 size
            specialEnemiesSizePerWave = new int[specialEnemies.Length];
            for (int i = 0; i < specialEnemiesSizePerWave.Length; i++)
            {
                specialEnemiesSizePerWave[i] = 1;
            }    
            TargetHealthScript.instance.ShowSlider(true);
            TargetHealthScript.instance.ShowArmor(true);
        }
    }


    public void StopSpawn()
    {
        // waveCount returns to zero and the listed enemies are destroyed, so each launch starts
        // from base stats.
        waveCount = 0;
        canSpawn = false;
        if(spawnCoroutine != null)
        {
            StopCoroutine(spawnCoroutine);
        }
        if (incrementSizeCoroutine != null)
        {
            StopCoroutine(incrementSizeCoroutine);
        }
        DeleteAllEnemies();
    }

    private void DeleteAllEnemies()
    {
        if (enemyList != null)
        {
            int i = enemyList.Count;
            if (i > 0)
            {
                for (int x = 0; x < i; x++)
                {
                    if (enemyList[x])
                    {
                        enemyList[x].Die(false);
                    }
                }
            }
        }
        enemyList = new List<EnemyHealthScript>();
    }

    private IEnumerator Spawn()
    {
        // The loop checks canSpawn each step, and each new wave's coroutine takes the handle, so
        // StopSpawn stops the wave that is running.
        if (canSpawn && !TargetHealthScript.instance.isDead)
        {
            for (int i = 0; i < baseEnemySizePerWave; i++)
            {
                if (canSpawn)
                {
                    randSpawnerNumber = Random.Range(0, spawners.Length);
                    GameObject g = Instantiate(baseEnemy, spawners[randSpawnerNumber].position, spawners[randSpawnerNumber].rotation);
                    spawnCount++;
                    if (g.GetComponent<EnemyHealthScript>() && g.GetComponent<EnemyMovementScript>())
                    {
                        // The bonus is waveCount, which grows with time rather than per wave: an
                        // enemy spawned between 60 and 90 seconds after launch gets +3 hp and +3
                        // damage.
                        g.GetComponent<EnemyHealthScript>().hp += waveCount;
                        g.GetComponent<EnemyMovementScript>().damage += waveCount;
                        enemyList.Add(g.GetComponent<EnemyHealthScript>());
                    }
                }
                yield return new WaitForSeconds(0.25f);
            }
            // Enemies in a wave appear 0.25 seconds apart; 4 seconds after the last one a new
            // Spawn coroutine starts the next wave, and the chain ends once canSpawn is false or
            // the target is dead.
            yield return new WaitForSeconds(4);
            spawnCoroutine = StartCoroutine(Spawn());
        }
    }

    public void CheckSpawnSpecialEnemies(int value)
    {
        // The three inspector arrays must be the same non-zero length, or no special enemies
        // spawn.
        if(specialEnemies.Length != deathCount.Length || specialEnemies.Length != fromSky.Length || specialEnemies.Length <= 0)
        {
            return;
        }
        for (int i = 0; i < specialEnemies.Length; i++)
        {
            // With a deathCount of 20, a group spawns every 20 deaths, and every 200 deaths the
            // group first grows by one (up to 5), so death 200 spawns 2.
            if(value % deathCount[i] == 0)
            {
                if(value % (deathCount[i] * 10) == 0)
                {
                    if(specialEnemiesSizePerWave[i] < 5)
                    {
                        specialEnemiesSizePerWave[i]++;
                    }
                }
                StartCoroutine(SpawnSpecialEnemy(i));
            }
        }
    }

    private IEnumerator SpawnSpecialEnemy(int index)
    {
        for (int i = 0; i < specialEnemiesSizePerWave[index]; i++)
        {
            if (canSpawn)
            {
                // fromSky picks the sky or ground spawn list for the random draw as well as for
                // the position and rotation.
                randSpawnerNumber = Random.Range(0, fromSky[index] ? skySpawners.Length : spawners.Length);
                GameObject g = Instantiate(specialEnemies[index], fromSky[index] ? skySpawners[randSpawnerNumber].position : spawners[randSpawnerNumber].position, fromSky[index] ? skySpawners[randSpawnerNumber].rotation : spawners[randSpawnerNumber].rotation);
                if (g.GetComponent<EnemyHealthScript>() && g.GetComponent<EnemyMovementScript>())
                {
                    g.GetComponent<EnemyHealthScript>().hp += waveCount;
                    g.GetComponent<EnemyMovementScript>().damage += waveCount;
                    enemyList.Add(g.GetComponent<EnemyHealthScript>());
                }
            }
            yield return new WaitForSeconds(0.25f);
        }
    }

    private IEnumerator IncrementBaseEnemySizePerWave()
    {
        // Adds one enemy per wave and one point of bonus every 30 seconds, starting at launch.
        while (canSpawn)
        {
            baseEnemySizePerWave += 1;
            waveCount++;
            yield return new WaitForSeconds(30);
        }
    }

    private void FixedUpdate()
    {
        // While spawning is off, every physics step destroys whatever enemies are listed and
        // starts an empty list.
        if(!canSpawn && enemyList != null)
        {
            DeleteAllEnemies();
        }
    }
}
