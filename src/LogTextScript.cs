/*
 * Appends non-empty messages to a Text, each after " / ", and its Awake destroys the whole
 * GameObject at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogTextScript : MonoBehaviour
{
    public static LogTextScript instance;

    public Text text;

    private void Awake()
    {
        Destroy(gameObject);
    }

    public void ChangeText(string txt)
    {
        if (text && txt != "")
        {
            text.text += " / " + txt;
        }
    }
}
