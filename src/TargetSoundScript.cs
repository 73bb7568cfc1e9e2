/*
 * Keeps one persistent AudioSource at volume 0.01 and plays a random clip from hurtClip on each
 * PlayHurtEffect call, nothing when the array is empty.
 */
using UnityEngine;

public class TargetSoundScript : MonoBehaviour {

    public AudioClip[] hurtClip;

    private AudioSource AS;

    public static TargetSoundScript instance;

    private float volume = 0.01f;

    private void Awake()
    {
        // A copy from a scene loaded again removes itself and leaves the first one playing.
        if (instance != null)
        {
            Remove();
            return;
        }

        // instance is set before the AudioSource check, so it points to this object even when it
        // is about to be removed for having no AudioSource.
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
            AS.PlayOneShot(hurtClip[Random.Range(0, hurtClip.Length)]);
        }
    }
}
