/*
 * Keeps one persistent AudioSource at a fixed volume of 0.005 and plays a random clip from
 * hurtClip on each PlayHurtEffect call.
 */
using UnityEngine;

public class EnemySoundScript : MonoBehaviour {

    public AudioClip[] hurtClip;

    private AudioSource AS;

    public static EnemySoundScript instance;

    private float volume = 0.005f;

    private void Awake()
    {
        // A copy from a scene loaded again removes itself and leaves the first one playing.
        if (instance != null)
        {
            Remove();
            return;
        }

        instance = this;

        DontDestroyOnLoad(gameObject);

        if (!GetComponent<AudioSource>())
        {
            Remove();
        }
        else
        {
            AS = GetComponent<AudioSource>();
            AS.loop = false;
            AS.volume = volume;
        }
    }

    private void Remove()
    {
        Destroy(gameObject);
    }

    public void PlayHurtEffect()
    {
        if (hurtClip.Length > 0)
        {
            // Random.Range with int bounds excludes the upper one, so any index from 0 to Length -
            // 1 can be picked; an empty array plays nothing.
            AS.PlayOneShot(hurtClip[Random.Range(0, hurtClip.Length)]);
        }
    }
}
