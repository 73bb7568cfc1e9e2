/*
 * Sets this object's Text to the txt entry whose language matches LanguageChooserScript.lang. Each
 * entry is written as language/text: "en/Play" shows "Play" when lang is "en". The component
 * removes itself when setup is missing, when nothing matches, or once text is applied.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageScript : MonoBehaviour
{
    [TextArea] public string[] txt;
    int txtIndex;

    string lang;
    string[] txtSplit;

    Text txtUI;

    void Awake()
    {
        lang = LanguageChooserScript.lang;

        if (GetComponent<Text>())
                {
                    txtUI = GetComponent<Text>();
                }

                if (txt.Length == 0 || lang == null || !txtUI)
                {
                    Destroy(this);
                }
                else
                {
                    bool changed = false;

                    for (int i = 0; i < txt.Length; i++)
                    {
                        // Only the first two parts are used, so text after a second '/' is dropped
                        // and "en/a/b" shows "a".
                        txtSplit = txt[i].Split('/');

                        if (txtSplit.Length > 1)
                        {
                            for (int j = 0; j < txtSplit.Length; j++)
                            {
                                if (txtSplit[0] == lang && txtSplit[1] != null)
                                {
                                    txtIndex = i;
                                    changed = true;
                                    changeTxtUI(txtSplit[1]);
                                }
                            }
                        }

                    }

                    if (!changed)
                    {
                    Destroy(this);
                }
            }
        }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so the loop in Awake keeps running and a later
    /// matching entry overwrites this text.
    /// </summary>
    void changeTxtUI(string t)
    {
        txtUI.text = t;

        Destroy(this);
    }
}
