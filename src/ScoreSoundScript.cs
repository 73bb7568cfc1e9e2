/*
 * Keeps one persistent AudioSource at volume 0.3 and plays a random clip from pointEarnedClip on
 * each PlayPointEarnedEffect call.
 */
using UnityEngine;

public class ScoreSoundScript : MonoBehaviour {

    public AudioClip[] pointEarnedClip;

    private AudioSource AS;

    public static ScoreSoundScript instance;

    private float volume = 0.3f;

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

    public void PlayPointEarnedEffect()
    {
        if (pointEarnedClip.Length > 0)
        {
            // The int overload of Random.Range excludes its upper bound, so every clip index
            // 0..Length - 1 can be chosen; with no clips nothing plays.
            AS.PlayOneShot(pointEarnedClip[Random.Range(0, pointEarnedClip.Length)]);
        }
    }
}
