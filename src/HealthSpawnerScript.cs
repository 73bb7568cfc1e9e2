/*
 * Spawns bonus pickups at random child spawn points while a session runs, and tracks them so they
 * can be removed together. PlayHSS resets the tracking list and restarts the spawn coroutine;
 * StopHSS destroys the tracked pickups and stops it. The list has to be created by PlayHSS before
 * Spawn adds to it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HealthSpawnerScript : MonoBehaviour {

    public static HealthSpawnerScript instance;
    private Coroutine spawnCoroutine;

    private List<Transform> spawners = new List<Transform>();

    public GameObject healthDonnors, arrowsModifier;

    private float x, z;
    private int index;

    private List<GameObject> healthBonusList;

    private void Awake()
    {
        // instance is set on every Awake, so the latest spawner to wake replaces any earlier one.
        instance = this;

        if(transform.childCount > 0)
        {
            // Set spawners
            for (int i = transform.childCount, j = 0; j < i; j++)
            {
                spawners.Add(transform.GetChild(j));
            }
        }
        else
        {
            // delete
            Destroy(gameObject);
        }
        
    }

    public void PlayHSS()
    {
        InitHealthBonus();
        // Stopping after the list is reset ensures a previous coroutine ends, so two spawn loops
        // never run at once.
        StopHSS();
        spawnCoroutine = StartCoroutine(Spawn());
    }

    public void StopHSS()
    {
        DeleteAllHealthBonus();
        if (spawnCoroutine != null)
        {
            StopCoroutine(spawnCoroutine);
        }
    }

    // First spawn function
    IEnumerator Spawn()
    {
        yield return new WaitForSeconds(10.0f);

        while (true)
        {
            // Random.Range(0, 7) yields 0..6, so about one spawn in seven is a health bonus and
            // the rest are arrow modifiers.
            InstantiateCharge(Random.Range(0,7) == 0 ? healthDonnors : arrowsModifier);

            yield return new WaitForSeconds(Random.Range(5.0f, 15.0f));
        }
    }

    private void InstantiateCharge(GameObject obj)
    {
         if (obj == null || spawners.Count == 0)
        {
            return;
        }

        index = Random.Range(0, spawners.Count);

        healthBonusList.Add(Instantiate(obj, spawners[index].position, spawners[index].rotation));
    }

    private void InitHealthBonus()
    {
        DeleteAllHealthBonus();

        healthBonusList = new List<GameObject>();
    }

    private void DeleteAllHealthBonus()
    {
        if (healthBonusList != null)
        {
            int i = healthBonusList.Count;

            if (i > 0)
            {
                for (int j = 0; j < i; j++)
                {
                    // Pickups already destroyed compare false here and are skipped; the list is
                    // not cleared, so entries stay until InitHealthBonus replaces it.
                    if (healthBonusList[j])
                    {
                        Destroy(healthBonusList[j]);
                    }
                }
            }
        }
    }
}
