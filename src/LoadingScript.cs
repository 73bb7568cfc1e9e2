/*
 * Keeps one loading panel, reachable anywhere through the static instance and kept across scene
 * loads, that other code shows or hides; hiding also passes the caller's text to the log when a
 * log exists.
 */
using UnityEngine;

public class LoadingScript : MonoBehaviour
{
    public static LoadingScript instance;

    public GameObject loadingPanel;

    private void Awake()
    {
        // The first one lives through scene loads; later copies remove themselves.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void ShowLoading()
    {
        ChangeObjectStatus(loadingPanel, true);
    }

    public void HideLoading(string caller)
    {
        ChangeObjectStatus(loadingPanel, false);
        // Logs who hid the loading screen.
        if (LogTextScript.instance)
        {
            LogTextScript.instance.ChangeText(caller);
        }
    }

    /// <summary>
    /// An unassigned panel is skipped, so hiding then only logs; leaving out the flag hides the
    /// panel.
    /// </summary>
    private void ChangeObjectStatus(GameObject obj, bool active = false)
    {
        if (obj)
        {
            obj.SetActive(active);
        }
    }
}
