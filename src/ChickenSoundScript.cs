/*
 * Keeps one persistent AudioSource that plays either a random chicken clip or a random explosion
 * clip from its two arrays.
 */
using UnityEngine;

public class ChickenSoundScript : MonoBehaviour {

    public AudioClip[] chickenClip, explodeClip;

    private AudioSource AS;

    public static ChickenSoundScript instance;

    private float volume = 0.05f;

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
        }
    }

    private void Remove()
    {
        Destroy(gameObject);
    }

    public void PlayChickenEffect()
    {
        if (chickenClip.Length > 0)
        {
            // Volume is set on every play since both kinds share the source: chicken clips at 0.05
            // × 4 = 0.2, explosions at 0.05. Awake sets none, so the AudioSource's own setting
            // holds until the first play.
            AS.volume = volume * 4;
            AS.PlayOneShot(chickenClip[Random.Range(0, chickenClip.Length)]);
        }
    }

    public void PlayExplosionEffect()
    {
        if (explodeClip.Length > 0)
        {
            AS.volume = volume;
            AS.PlayOneShot(explodeClip[Random.Range(0, explodeClip.Length)]);
        }
    }
}
