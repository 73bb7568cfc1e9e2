using UnityEngine;

/// <summary>
/// Plays a random arrow clip at a fixed volume of 0.025 and persists across scenes.
/// </summary>
public class ArrowSoundScript : MonoBehaviour {

    public AudioClip[] arrowClip;

    private AudioSource AS;

    public static ArrowSoundScript instance;

    private float volume = 0.025f;

    private void Awake()
    {
        // A copy from a scene loaded again removes itself and leaves the first one playing.
        if (instance != null)
        {
            Remove();
            return;
        }

        // The first copy takes instance, even one removed below for lacking an AudioSource.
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

    public void PlayEffect()
    {
        if (arrowClip.Length > 0)
        {
            AS.PlayOneShot(arrowClip[Random.Range(0, arrowClip.Length)]);
        }
    }
}
