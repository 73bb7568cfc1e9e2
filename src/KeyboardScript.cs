/*
 * Opens the touch keyboard on handheld devices when ShowKeyboard is called, and copies its text
 * into this object's InputField once the keyboard reports done. The changed flag limits that copy
 * to once per finished session and clears when a session is not yet done.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyboardScript : MonoBehaviour
{
    private InputField inputField;

    bool mobile;
    TouchScreenKeyboard keyboard;
    bool changed;

    void Awake()
    {
        if (GetComponent<InputField>())
        {
            inputField = GetComponent<InputField>();
        }

        // Compares the enum's name, so only DeviceType.Handheld counts as mobile.
        mobile = SystemInfo.deviceType.ToString() == "Handheld";
    }

    public void ShowKeyboard()
    {
        // A new keyboard opens only when none exists or the last one is no longer active, so a
        // call while one is showing does nothing.
        if (mobile && (keyboard == null || !keyboard.active))
        {
            keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, false, false, false);
        }
    }

    void Update()
    {
        if(keyboard != null && keyboard.done && inputField && !changed)
        {
            changed = true;
            inputField.text = keyboard.text;
        }

        if (keyboard != null && !keyboard.done && changed)
        {
            changed = false;
        }
    }
}
