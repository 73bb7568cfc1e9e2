/*
 * Drives the menu and game flow. It switches UI panels and ground objects between the menu, play,
 * pause and castle screens, and moves the camera by pointing cameraPosition at a new transform,
 * which FixedUpdate eases the camera toward. Play starts the round's singletons. Restart and
 * BackToMainMenu stop spawners, soldiers and the target first. Restart then waits half a second
 * behind the loading screen before it calls Play. Other scripts reach this controller through the
 * static instance set in Awake. Object, text and image writes go through helpers that skip
 * unassigned fields.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so a later MainMenuController would replace it.
    /// </summary>
    public static MainMenuController instance;

    [Header("CAMERA POSITION")]
    public Transform playCameraPosition;
    public Transform baseCameraPosition;
    public Transform castleCameraPosition;

    [Header("OBJECT")]
    public GameObject mainMenuPanelObject;
    public GameObject creditsPanelObject;
    public GameObject castleCanvasObject;
    public GameObject pausePanelObject;
    public GameObject pauseButtonObject;
    public GameObject playGroundObject;
    public GameObject mainGroundObject;

    [Header("CREDITS SCRIPT")]
    public CreditsScript CS;

    [Header("CASTLE PRICE")]
    public GameObject castlePricePanel;
    public Text castlePriceText;
    public Text highScoreText;
    int score;

    [Header("USE CASTLE BUTTON")]
    public GameObject useCastleButton;
    public Image useCastleButtonImage;
    public Text useCastleButtonText;
    /// <summary>
    /// Colours use the 0 to 1 range: (0, 1, 0.58) for a "use" label and (0, 0.58, 1) for any other
    /// label, chosen in ChangeUseButtonText.
    /// </summary>
    Color useButtonColor = new Color(0f / 255f, 255f / 255f, 0.58f, 255f / 255f);
    Color unlockButtonColor = new Color(0f / 255f, 0.58f, 255f / 255f, 255f / 255f);

    [Header("CHANGE CASTLE")]
    public GameObject changeCastlePanel;

    /// <summary>
    /// Target pose that FixedUpdate eases baseCamera toward. Each screen change points it at one of
    /// the three camera transforms, and it stays as it was when that transform is unassigned.
    /// </summary>
    Transform cameraPosition;

    [Header("CAMERA")]
    public Transform baseCamera;

    [Header("TARGET")]
    public TargetHealthScript THS;

    [Header("BUTTON")]
    public GameObject settingButton;
    public GameObject openCastleButton;
    public GameObject closeCastleButton;
    public GameObject showAdsButton;

    [Header("ADS")]
    public GameObject adsErrorPanel;

    Coroutine forceCloseAdsCoroutine;

    void Awake()
    {
        instance = this;

        // CustomStart covers the first 0.1 s with the loading screen.
        StartCoroutine(CustomStart());

        // Passing false puts the scene in menu state without an ad. The lines below then show
        // credits and hide the castle panel, its close button and the use button.
        BackToMainMenu(false);
        ChangeObjectStatus(creditsPanelObject, true);
        ChangeObjectStatus(closeCastleButton);
        ChangeObjectStatus(changeCastlePanel);
        ChangeObjectStatus(useCastleButton);
    }

    IEnumerator CustomStart()
    {
        ChangeLoadingStatus(true);

        yield return new WaitForSeconds(0.1f);

        ChangeLoadingStatus();
    }

    /// <summary>
    /// Does nothing without a CreditsScript. Otherwise it hides the main menu and hands over to the
    /// credits, and CloseCredits brings the menu back.
    /// </summary>
    public void OpenCredits()
    {
        if (!CS)
        {
            return;
        }
        else
        {
            ChangeObjectStatus(mainMenuPanelObject);
            CS.StartCredits();
        }
    }

    public void CloseCredits()
    {
        ChangeObjectStatus(mainMenuPanelObject, true);
    }

    /// <summary>
    /// With timeScale 0, FixedUpdate stops being called and scaled WaitForSeconds coroutines stall.
    /// The camera easing and timed coroutines resume only after Unpause sets it back to 1.
    /// </summary>
    public void Pause()
    {
        Time.timeScale = 0;
        ChangeObjectStatus(pauseButtonObject);
        ChangeObjectStatus(pausePanelObject, true);
    }

    public void Unpause()
    {
        Time.timeScale = 1;
        ChangeObjectStatus(pauseButtonObject, true);
        ChangeObjectStatus(pausePanelObject);
    }

    public void Restart()
    {
        if (HealthSpawnerScript.instance)
        {
            HealthSpawnerScript.instance.StopHSS();
        }

        ChangeLoadingStatus(true);
        ChangeObjectStatus(castleCanvasObject);
        ChangeObjectStatus(pauseButtonObject);
        ChangeObjectStatus(pausePanelObject);
        // Time scale must be 1 before RePlay starts, because its WaitForSeconds uses scaled time
        // and would never finish from a paused state.
        Time.timeScale = 1;
        if (SpawnerScript.instance)
        {
            SpawnerScript.instance.StopSpawn();
        }
        if (CastleSoldierScript.instance)
        {
            CastleSoldierScript.instance.DeleteAllSoldiers();
        }
        if (TargetHealthScript.instance)
        {
            TargetHealthScript.instance.StopTHS();
        }

        StartCoroutine(RePlay());

        if (AdsScript.instance)
        {
            AdsScript.instance.ShowAds();
        }
    }

    /// <summary>
    /// Hides the loading screen and starts a new round through Play after 0.5 s of scaled time.
    /// </summary>
    IEnumerator RePlay()
    {
        yield return new WaitForSeconds(0.5f);
        ChangeLoadingStatus();
        Play();
    }

    /// <summary>
    /// showAds defaults to true, and Awake passes false. The time scale is reset to 1 in case the
    /// game was paused.
    /// </summary>
    public void BackToMainMenu(bool showAds = true)
    {
        if (AdsScript.instance && showAds)
        {
            AdsScript.instance.ShowAds();
        }
        if (HealthSpawnerScript.instance)
        {
            HealthSpawnerScript.instance.StopHSS();
        }

        Time.timeScale = 1;
        if (baseCameraPosition)
        {
            cameraPosition = baseCameraPosition;
        }
        ChangeObjectStatus(mainMenuPanelObject, true);
        ChangeObjectStatus(castleCanvasObject);
        ChangeObjectStatus(playGroundObject);
        ChangeObjectStatus(mainGroundObject, true);
        ChangeObjectStatus(pauseButtonObject);
        ChangeObjectStatus(pausePanelObject);
        if (SpawnerScript.instance)
        {
            SpawnerScript.instance.StopSpawn();
        }
        if (CastleSoldierScript.instance)
        {
            CastleSoldierScript.instance.DeleteAllSoldiers();
        }
        if (TargetHealthScript.instance)
        {
            TargetHealthScript.instance.StopTHS();
        }
    }

    /// <summary>
    /// Resets the score first, swaps to the play camera and ground, then starts the count, target,
    /// health spawner and opening talk in that order.
    /// </summary>
    public void Play()
    {
        if (ScoreScript.instance)
        {
            ScoreScript.instance.ResetScore();
        }

        if (playCameraPosition)
        {
            cameraPosition = playCameraPosition;
        }
        ChangeObjectStatus(mainMenuPanelObject);
        ChangeObjectStatus(castleCanvasObject, true);
        ChangeObjectStatus(playGroundObject, true);
        ChangeObjectStatus(mainGroundObject);
        ChangeObjectStatus(pauseButtonObject, true);
        ChangeObjectStatus(pausePanelObject);
        if (StarterScript.instance)
        {
            StarterScript.instance.LaunchCount();
        }
        if (TargetHealthScript.instance)
        {
            TargetHealthScript.instance.PlayTHS();
        }
        if (HealthSpawnerScript.instance)
        {
            HealthSpawnerScript.instance.PlayHSS();
        }
        if (TalkScript.instance)
        {
            TalkScript.instance.talkType = TalkScript.TalkType.debut;
            TalkScript.instance.ChooseTalk();
        }
    }

    /// <summary>
    /// Shows the loading screen when active is true and otherwise hides it, passing this
    /// component's ToString() text to HideLoading.
    /// </summary>
    void ChangeLoadingStatus(bool active = false)
    {
        if (!LoadingScript.instance)
        {
            return;
        }
        if (active)
        {
            LoadingScript.instance.ShowLoading();
        }
        else
        {
            LoadingScript.instance.HideLoading(ToString());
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

    /// <summary>
    /// Cloning is needed because InvariantCulture's own NumberFormat is read-only. The "#,0"
    /// pattern groups thousands with a dot, so 1234567 becomes "1.234.567" and 0 becomes "0".
    /// </summary>
    string FormatPoints(int points)
    {
        System.Globalization.NumberFormatInfo nf = (System.Globalization.NumberFormatInfo)System.Globalization.CultureInfo.InvariantCulture.NumberFormat.Clone();
        nf.NumberGroupSeparator = ".";
        return points.ToString("#,0", nf);
    }

    public void ChangePriceText(int price)
    {
        // Prices of zero or below show "..." instead of a number.
        ChangeText(castlePriceText, price > 0 ? FormatPoints(price) : "...");
    }

    public void ChangeUseButtonText(string txt = "use")
    {
        ChangeText(useCastleButtonText, txt);
        // Any label other than "use" gets the unlock colour.
        ChangeColor(useCastleButtonImage, txt == "use" ? useButtonColor : unlockButtonColor);
    }

    public void OpenCastlePanel()
    {
        if (castleCameraPosition)
        {
            cameraPosition = castleCameraPosition;
        }
        ChangeObjectStatus(mainMenuPanelObject);
        ChangeObjectStatus(changeCastlePanel, true);
        ChangeObjectStatus(closeCastleButton, true);
        // The score falls back to 0 without a ScoreScript. Scores below 2 take the singular, as in
        // "1 point" and "2 points".
        score = ScoreScript.instance ? ScoreScript.instance.GetScore() : 0;
        ChangeText(highScoreText, FormatPoints(score) + (score < 2 ? " point" : " points"));
        if (TargetHealthScript.instance)
        {
            TargetHealthScript.instance.ChangeCastleInfo(false);
        }
    }

    public void CloseCastlePanel()
    {
        if (baseCameraPosition)
        {
            cameraPosition = baseCameraPosition;
        }
        ChangeObjectStatus(mainMenuPanelObject, true);
        ChangeObjectStatus(changeCastlePanel);
        ChangeObjectStatus(closeCastleButton);
        ChangeObjectStatus(useCastleButton);
    }

    IEnumerator ForceCloseAds()
    {
        yield return new WaitForSeconds(60);

        if (LoadingScript.instance)
        {
            LoadingScript.instance.HideLoading(this.ToString());
        }
    }

    /// <summary>
    /// Both paths hide the loading screen. With error set, it also shows the ads error panel for 3
    /// seconds. THS.ChangeCastleInfo(false) runs either way.
    /// </summary>
    public void CloseAds(bool error = false)
    {
        if (error)
        {
            if (LoadingScript.instance)
            {
                LoadingScript.instance.HideLoading(ToString());
            }
            StartCoroutine(CloseAdsError());
        }
        else
        {
            if (LoadingScript.instance)
            {
                LoadingScript.instance.HideLoading(ToString());
            }
        }

        if (THS)
        {
            THS.ChangeCastleInfo(false);
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the panel stays up until time resumes if the game is
    /// paused.
    /// </summary>
    IEnumerator CloseAdsError()
    {
        ChangeObjectStatus(adsErrorPanel, true);

        yield return new WaitForSeconds(3);

        ChangeObjectStatus(adsErrorPanel);
    }

    /// <summary>
    /// Each physics step covers 4 × deltaTime of the remaining gap. Inside FixedUpdate, deltaTime
    /// is the fixed step, so the default 0.02 s closes 8% per step and the camera eases in.
    /// </summary>
    void FixedUpdate()
    {
        baseCamera.position = Vector3.Lerp(baseCamera.position, cameraPosition.position, 4f * Time.deltaTime);
        baseCamera.rotation = Quaternion.Lerp(baseCamera.rotation, cameraPosition.rotation, 4f * Time.deltaTime);
    }

    /// <summary>
    /// Null targets are skipped. Because active defaults to false, a one-argument call hides the
    /// object.
    /// </summary>
    public void ChangeObjectStatus(GameObject obj, bool active = false)
    {
        if (obj)
        {
            obj.SetActive(active);
        }
    }

    void ChangeText(Text txt, string text)
    {
        if (txt)
        {
            txt.text = text;
        }
    }

    void ChangeColor(Image img, Color c)
    {
        if (img)
        {
            img.color = c;
        }
    }

    /// <summary>
    /// Shows the loading screen and quits after 0.5 s of scaled time. Application.Quit has no
    /// effect in the editor.
    /// </summary>
    public void Quit()
    {
        ChangeLoadingStatus(true);
        StartCoroutine(QuitCoroutine());
    }

    IEnumerator QuitCoroutine()
    {
        yield return new WaitForSeconds(0.5f);

        Application.Quit();
    }
}
