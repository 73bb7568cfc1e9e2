/*
 * Level-scene controller reached through a static instance: Awake shows the loading and blank
 * panels, finds the pause UI and level label among its children and a SpawnerScript under its
 * parent, and loads the Base scene if any of them is missing. StartLevel then shows the level
 * number for two seconds before hiding the loading overlay, and WaitAndGo clears the blank panel
 * half a second later. Pause and Continue freeze and resume time and swap the pause panel and
 * button.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public static GameController instance;
    public GameObject loadingPanel;
    public GameObject blank;
    SpawnerScript spawnerScript;
    Text levelName;
    Canvas canvas;
    GameObject pausePanel;
    GameObject pauseButton;

    void Awake()
    {
        ChangeObjectStatus(loadingPanel, true);
        ChangeObjectStatus(blank, true);

        if (GetComponent<Canvas>())
        {
            canvas = GetComponent<Canvas>();
        }

        // Set before the checks below, so instance points here even when Awake then switches to
        // Base.
        instance = this;

        // Pause and Continue use these two objects without checking them, so the level only starts
        // when they exist.
        if (transform.Find("Level Name") && transform.parent && transform.Find("Pause Panel") && transform.Find("Pause Button"))
        {
            pausePanel = transform.Find("Pause Panel").gameObject;
            pauseButton = transform.Find("Pause Button").gameObject;

            pausePanel.SetActive(false);
            pauseButton.SetActive(true);

            // start main game
            if (transform.Find("Level Name").GetComponent<Text>() && transform.parent.GetComponentInChildren<SpawnerScript>())
            {
                spawnerScript = transform.parent.GetComponentInChildren<SpawnerScript>();

                levelName = transform.Find("Level Name").GetComponent<Text>();

                // change text if the level is int value, if not, we put "-"
                int val = 0;

                // Scene names are zero-based numbers: a scene named 4 shows level 5, and any
                // non-numeric name shows a dash.
                if (int.TryParse(SceneManager.GetActiveScene().name, out val))
                {
                    levelName.text = (val + 1).ToString();
                }
                else {
                    levelName.text = "-";
                }

                StartCoroutine(StartLevel());
            }
            else {
                SceneManager.LoadScene("Base");
            }
        }
        else {
            SceneManager.LoadScene("Base");
        }
    }

    public IEnumerator StartLevel()
    {
        yield return new WaitForSeconds(1);

        ChangeObjectStatus(loadingPanel, false);

        // retain the light
        if (LoadingScript.instance)
        {
            LoadingScript.instance.ShowLoading();
        }

        // change level text obviously
        ChangeObjectStatus(levelName.gameObject, true);

        yield return new WaitForSeconds(2);

        ChangeObjectStatus(levelName.gameObject, false);

        if (LoadingScript.instance)
        {
            LoadingScript.instance.HideLoading(this.ToString());
        }

        StartCoroutine(WaitAndGo());
    }

    IEnumerator WaitAndGo()
    {
        yield return new WaitForSeconds(.5f);

        ChangeObjectStatus(blank, false);
    }

    public void Pause()
    {
        // A time scale of zero halts physics and WaitForSeconds coroutines until Continue sets it
        // back to 1.
        Time.timeScale = 0;
        pausePanel.SetActive(true);
        pauseButton.SetActive(false);
    }

    public void Continue()
    {
        Time.timeScale = 1;
        pausePanel.SetActive(false);
        pauseButton.SetActive(true);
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

    /// <summary>
    /// Skips null objects, so unassigned panels such as loadingPanel or blank are simply left
    /// alone.
    /// </summary>
    public void ChangeObjectStatus(GameObject obj, bool active = false)
    {
        if (obj)
        {
            obj.SetActive(active);
        }
    }
}
