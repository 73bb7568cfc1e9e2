/*
 * Keeps one persistent AudioSource at volume 0.2 and plays one of three fixed clips for mouse
 * down, mouse up and a finished level.
 */
using UnityEngine;

public class UISoundEffectScript : MonoBehaviour {

    public AudioClip mouseDownClip, mouseUpClip, levelFinishedClip;

    private AudioSource AS;

    public static UISoundEffectScript instance;

    private float volume = 0.2f;

    private void Awake()
    {
        // A copy from a scene loaded again removes itself and leaves the first one playing.
        if (instance != null)
        {
            Remove();
            return;
        }

        // The first copy keeps instance and survives scene loads through DontDestroyOnLoad, and
        // callers reach the sounds through that instance.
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

    public void PlayMouseDownEffect()
    {
        AS.PlayOneShot(mouseDownClip);
    }

    public void PlayMouseUpEffect()
    {
        AS.PlayOneShot(mouseUpClip);
    }

    public void PlayLevelFinishedEffect()
    {
        AS.PlayOneShot(levelFinishedClip);
    }
}
