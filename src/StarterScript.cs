/*
 * LaunchCount starts a countdown by setting the Animator's "start" flag when a spawner exists;
 * LaunchSpawner clears that flag and launches the spawner, and it needs an Animator on the object.
 */
using UnityEngine;

public class StarterScript : MonoBehaviour
{
    public static StarterScript instance;
    private Animator anim;

    private void Awake()
    {
        instance = this;
    }

    public void LaunchCount()
    {
        if(SpawnerScript.instance && GetComponent<Animator>())
        {
            GetComponent<Animator>().SetBool("start", true);
        }
    }

    public void LaunchSpawner()
    {
        GetComponent<Animator>().SetBool("start", false);
        if (SpawnerScript.instance)
        {
            SpawnerScript.instance.LaunchSpawn();
        }
    }
}
