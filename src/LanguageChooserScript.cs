using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LanguageChooserScript : MonoBehaviour
{
    // global variable because it will be used in opeing location for each language
    public static string lang;

    void Awake()
    {
        // Without a LoadingScript the intro is skipped, and ChangeLang loads the next scene without it.
        if (LoadingScript.instance)
        {
            StartCoroutine(StartLanguageSelector());
        }
    }

    IEnumerator StartLanguageSelector()
    {
        LoadingScript.instance.ShowLoading();

        yield return new WaitForSeconds(.25f);

        LoadingScript.instance.HideLoading(this.ToString());
    }

    /// <summary>
    /// Stores the language statically so later scenes can read it; it persists across scene loads.
    /// </summary>
    public void ChangeLang(string language)
    {
        lang = language;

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

        // Loads the next scene in build order after 2 s of loading screen.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void PlayMouseDownEffect()
    {
        if (UISoundEffectScript.instance)
        {
            UISoundEffectScript.instance.PlayMouseDownEffect();
        }
    }

    public void PlayMouseUpEffect()
    {
        if (UISoundEffectScript.instance)
        {
            UISoundEffectScript.instance.PlayMouseUpEffect();
        }
    }
}
