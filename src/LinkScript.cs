/*
 * Opens the URL set in the inspector half a second after Redirect is called. On WebGL it opens a
 * new browser tab; elsewhere it uses Application.OpenURL. It also forwards button sounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LinkScript : MonoBehaviour
{
    [TextArea]
    public string url;
    private Text txt;

    private void Awake()
    {
        if(GetComponent<Text>())
        {
            txt = GetComponent<Text>();
        }
    }

    public void Redirect()
    {
        // An empty URL starts nothing.
        if(url.Length > 0)
        {
            StartCoroutine(RedirectAfter());
        }
    }

    IEnumerator RedirectAfter()
    {
        yield return new WaitForSeconds(0.5f);
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            // Backslashes are escaped before quotes so that the backslashes added for quotes are
            // not doubled; a"b becomes a\"b inside the script string.
            string safeUrl = url.Replace("\\", "\\\\").Replace("\"", "\\\"");
            Application.ExternalEval("window.open(\"" + safeUrl + "\",\"_blank\")");
        }
        else
        {
            Application.OpenURL(url);
        }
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
