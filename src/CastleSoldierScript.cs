/*
 * Spawns soldiers at numbered spawn points under a "Spawner" child and tracks them so they can all
 * be removed at once. The EnemyCounter found among its children chooses the spawn point. Awake
 * sets the static instance and gathers the children named "0", "1" and so on. It destroys the
 * whole object when none are found, including when the "Spawner" child or the counter is absent.
 */
using System.Collections.Generic;
using UnityEngine;

public class CastleSoldierScript : MonoBehaviour
{
    public static CastleSoldierScript instance;

    private EnemyCounter EC;

    public GameObject soldier;
    private Transform spawner;
    private List<Transform> spawners = new List<Transform>();

    private List<EnemyHealthScript> soldierList;

    private void Awake()
    {
        instance = this;

         if(transform.Find("Spawner") && GetComponentInChildren<EnemyCounter>())
        {
            EC = GetComponentInChildren<EnemyCounter>();
            spawner = transform.Find("Spawner");
            spawners.Clear();
            //collect the spawner children into the list
            for (int i = 0; i < spawner.childCount; i++)
            {
                // Names are looked up from "0" to childCount minus one, so with children named "0"
                // and "2" only "0" is added.
                if (spawner.transform.Find(i.ToString()))
                {
                    spawners.Add(spawner.transform.Find(i.ToString()));
                }
            }
        }
        //destroy the object if there are no spawners
        if(spawners.Count <= 0)
        {
            Destroy(gameObject);
        }
    }

    public void SpawnSoldier(int health, int damage, int armor)
    {
        // The counter's index is used directly on spawners, so every index the counter can return
        // (up to its child count minus one) must exist in that list.
        int i = EC.GetChoosenIndex();
        GameObject g = Instantiate(soldier, spawners[i].position, spawners[i].rotation);
        if(g.GetComponent<EnemyHealthScript>() && g.GetComponent<EnemyMovementScript>())
        {
            g.GetComponent<EnemyHealthScript>().armor = armor;
            g.GetComponent<EnemyHealthScript>().hp = health;
            g.GetComponent<EnemyMovementScript>().damage = damage;
            g.GetComponent<EnemyHealthScript>().Init();
            // soldierList is only created in DeleteAllSoldiers, so that must run before the first
            // soldier is added.
            soldierList.Add(g.GetComponent<EnemyHealthScript>());
        }
    }

    public void DeleteAllSoldiers()
    {
        if (soldierList != null)
        {
            int i = soldierList.Count;
            if (i > 0)
            {
                for (int x = 0; x < i; x++)
                {
                    if (soldierList[x] && soldierList[x].gameObject)
                    {
                        soldierList[x].Die(false, true);
                    }
                }
            }
        }
        // A new list replaces the old one rather than clearing it, and this also creates the list
        // on the first call.
        soldierList = new List<EnemyHealthScript>();
    }
}
