/*
 * Plays background music that fades in and, with several clips, switches to a randomly chosen
 * different track near the end of each one. waitTrack fires ten seconds before a clip ends,
 * stopTrack raises decreaseVolume so Update fades the volume out, and once it reads zero playTrack
 * starts the next clip, which Update fades back in.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Persistent music player with fades. The first one keeps playing; a copy in a scene loaded again
/// removes itself.
/// </summary>
public class SoundtrackScript : MonoBehaviour {

    public AudioClip[] audioClip;

    private AudioSource AS;
    private float volume = 0.5f;
    /// <summary>
    /// Starting at -1 makes the first findNewTrack call always succeed, since no valid index equals
    /// -1.
    /// </summary>
    private int oldTrack = -1;
    private int currentTrack;
    private bool decreaseVolume;

    private static SoundtrackScript instance;

    private void Awake()
    {
        if (instance != null)
        {
            Remove();
            return;
        }

        instance = this;

        DontDestroyOnLoad(gameObject);

        // The component removes itself when it has no AudioSource, no clips or any null clip, so
        // every index later read from audioClip holds a clip.
        if (!GetComponent<AudioSource>() || audioClip.Length <= 0)
        {
            Remove();
        }
        else
        {
            for (int i = 0; i < audioClip.Length; i++)
            {
                if (!audioClip[i])
                {
                    Remove();
                    return;
                }
            }

            AS = GetComponent<AudioSource>();
            AS.loop = true;
            AS.volume = 0;

            if (audioClip.Length == 1)
            {
                // One track to play
                AS.clip = audioClip[0];
                AS.Play();
            }
            else
            {
                findNewTrack();
                playTrack();
            }
        }
    }

    private void Remove()
    {
        Destroy(gameObject);
    }

    private bool findNewTrack()
    {
        // Returns false when the random pick repeats the last track; e.g. with 3 clips and track 1
        // playing, a pick of 1 means no change yet.
        currentTrack = Random.Range(0, audioClip.Length);
        if (oldTrack != currentTrack)
        {
            oldTrack = currentTrack;
            return true;
        }
        else
        {
            return false;
        }
    }

    private void playTrack()
    {
        AS.clip = audioClip[currentTrack];
        AS.Play();
        // For a 120-second clip the switch check comes at 110 seconds.
        StartCoroutine(waitTrack(audioClip[currentTrack].length - 10));
    }

    IEnumerator waitTrack(float t)
    {
        yield return new WaitForSeconds(t);
        if (findNewTrack())
        {
            // On stope la boucle
            StartCoroutine(stopTrack());
        }
        else
        {
            // If the pick repeats, the same delay is waited again while the looping clip keeps
            // playing.
            StartCoroutine(waitTrack(t));
        }
    }

    IEnumerator stopTrack()
    {
        decreaseVolume = true;

        bool wait = true;
        while (wait)
        {
            if (AS.volume == 0)
            {
                // The track is ended
                wait = false;
                // Stops the pending waitTrack chain and this coroutine before playTrack, so the
                // new clip's waitTrack is the only one left running.
                StopAllCoroutines();
                decreaseVolume = false;

                // play new one
                playTrack();
            }
            yield return new WaitForSeconds(0);
        }
    }

    private void Update()
    {
        if (AS.volume < volume && !decreaseVolume)
        {
            // The fade runs per frame, not per second: from 0 to 0.5 at 0.00075 takes about 667
            // frames, and the fade-out at 0.001 about 500 frames.
            AS.volume += 0.00075f;
            AS.volume = AS.volume > volume ? volume : AS.volume;
        }

        if (decreaseVolume)
        {
            AS.volume = AS.volume < 0 ? 0 : AS.volume - 0.001f;
        }
    }

}
