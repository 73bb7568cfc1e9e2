/*
 * Splash scene that waits for the loading overlay, hides it, shows the scene for four seconds,
 * then shows the overlay again and loads the next scene in build order.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EntranceScript : MonoBehaviour
{
    void Awake()
    {
        Input.backButtonLeavesApp = true;

        StartCoroutine(WaitTime());
    }

    IEnumerator WaitTime()
    {
        // Yielding a plain object rather than a yield instruction just waits one frame, giving
        // LoadingScript a frame to appear.
        yield return LoadingScript.instance;

        if (LoadingScript.instance)
        {
            LoadingScript.instance.HideLoading(this.ToString());
        }

        yield return new WaitForSeconds(4);

        StartCoroutine(OpenNextScene());
    }

    IEnumerator OpenNextScene()
    {
        if (LoadingScript.instance)
        {
            LoadingScript.instance.ShowLoading();
        }

        yield return new WaitForSeconds(2);

        // retain it to make sure, because we dont want to remove it yet later on
        if (LoadingScript.instance)
        {
            LoadingScript.instance.ShowLoading();
        }

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
