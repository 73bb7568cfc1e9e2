/*
 * Keeps one persistent AudioSource for bonus sounds and plays the clip chosen by index from
 * arrowClip.
 */
using UnityEngine;

public class BonusSoundScript : MonoBehaviour {

    public AudioClip[] arrowClip;

    private AudioSource AS;

    public static BonusSoundScript instance;

    private float volume = 0.5f;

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

    public void PlayEffect(int index)
    {
        if (arrowClip.Length > index)
        {
            // Index 0 plays at the base 0.5 and every other index at 1.0; the volume is set on
            // each call because all clips share this one AudioSource.
            AS.volume = index == 0 ? volume : volume * 2;
            AS.PlayOneShot(arrowClip[index]);
        }
    }
}
