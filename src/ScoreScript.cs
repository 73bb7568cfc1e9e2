/*
 * Keeps the score and a combo multiplier, animates their text and runs the end-of-level panel.
 * Each ChangeScore adds the value times the multiplier, raises the multiplier and passes a kill
 * count to the spawner. Once a second passes without scoring, FixedUpdate starts cutting the
 * multiplier back. EndLevel shows the panel, where a displayed score counts up to the real one,
 * revealing rank objects as it passes their thresholds in scoreGauge before the buttons appear.
 * The best score is kept in PlayerPrefs under "score".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreScript : MonoBehaviour
{
    public static ScoreScript instance;

    //Score Properties
    public Text scoreTxt;
    private int scoreFontSize = 22;

    private int score;
    private int countdeath;

    //multiple Score Properties
    public Text multipleTxt;
    private int multiple = 1;
    private int multipleFontSize = 12;

    //Reset Time
    private float resetTime;

    //Game Over Panel
    public GameObject gameOverPanel;
    public Text levelScoreText;
    public Text nextRankText;

    private bool endLevel;

    private float fakeScore;

    private int currentRank;

    public GameObject RestartButtonObject;
    public GameObject BackButtonObject;

    public GameObject[] ranksObject = new GameObject[12];
    public GameObject[] mainRanksObject = new GameObject[12];
    public int[] scoreGauge = new int[12];

    private int pfScore;

    private void Awake()
    {
        instance = this;
        ChangeObjectStatus(gameOverPanel, false);
        ChangeText(scoreTxt, "0");
        ChangeText(multipleTxt, "x1");
    }

    public void ResetScore()
    {
        score = 0;
        multiple = 0;
        scoreTxt.text = score.ToString();
        multipleTxt.text = multiple.ToString();
        endLevel = false;
        ChangeObjectStatus(gameOverPanel, false);
        countdeath = 0;
    }

    private void FixedUpdate()
    {
        // Every physics step fades the colour back to white and lowers each font size by one
        // toward its resting size of 22 or 12.
        if (scoreTxt.color != Color.white)
        {
            scoreTxt.color = Color.Lerp(scoreTxt.color, Color.white, Time.deltaTime);
        }
        if (scoreFontSize > 22)
        {
            scoreFontSize -= 1;
            scoreTxt.fontSize = scoreFontSize;
        }
        if (multipleFontSize > 12)
        {
            multipleFontSize -= 1;
            multipleTxt.fontSize = multipleFontSize;
        }
        // RemoveMultiple only re-arms the timer while the multiplier stays above 1, so at 1 this
        // runs every step and just holds it at 1.
        if (resetTime <= Time.time)
        {
            RemoveMultiple();
        }

        if(endLevel)
        {
            ChangeText(levelScoreText, FormatPoints((int)fakeScore) + " points");
            //count fake score up towards the real score
            if (fakeScore < score)
            {
                // Lerping toward fakeScore plus 10000 adds 10000 times the factor: with a score of
                // 50000 the speed is 1, so a 0.02-second step adds 200 points.
                fakeScore = Mathf.Lerp(fakeScore, fakeScore + 10000, GetSpeed(score) * Time.deltaTime);
                if (fakeScore > score)
                {
                    fakeScore = score;
                }

                ChangeRanksObjectPanel();
            }
            //check if fake score has reach the real score
            if (score <= fakeScore)
            {
                fakeScore = score;
                ChangeText(levelScoreText, FormatPoints((int)fakeScore) + " points");

                // The gap to the next rank is an absolute difference, and at the last rank no
                // next-rank text is written.
                if (currentRank + 1 < scoreGauge.Length)
                {
                    ChangeText(nextRankText, FormatPoints(Mathf.Abs(scoreGauge[currentRank + 1] - score)) + " points to next rank");
                }

                //show button
                ChangeObjectStatus(RestartButtonObject, true);
                ChangeObjectStatus(BackButtonObject, true);

                endLevel = false;
            }
        }
    }

    float GetSpeed(int score)
	{
        //set minimum speed
		if(score < 2000)
		{
			score = 2000;
		}
		// Scores under 2000 count as 2000, giving a minimum speed of 0.04, while a score of 50000
		// gives 1.
		return (score * 0.1f) / 5000;
	}

    public void ChangeScore(int val)
    {
        score += val * multiple;
        scoreTxt.color = Color.yellow;
        scoreTxt.text = score.ToString();
        // The pop size grows with the points gained and is capped at 40: 5 points give 35, and 20
        // give 40.
        scoreFontSize = 30 + val;
        scoreFontSize = scoreFontSize > 40 ? 40 : scoreFontSize;
        AddMultiple();

        // Each call counts as one death for the spawner's special-enemy schedule.
        countdeath++;
        SpawnerScript.instance.CheckSpawnSpecialEnemies(countdeath);
    }

    private void AddMultiple()
    {
        if (multiple < 500)
        {
            multiple++;
        }
        ChangeMultiple();
        resetTime = Time.time + 1;
    }

    private void RemoveMultiple()
    {
        // At 100 or more the multiplier loses a tenth each time, otherwise 2: 150 drops to 135, 5
        // drops to 3, and 2 drops to 0 and is then held at 1.
        multiple -= multiple >= 100 ? multiple / 10 : 2;
        if (multiple < 1)
        {
            multiple = 1;
        }
        else if (multiple > 1)
        {
            resetTime = Time.time + 1;
        }
        ChangeMultiple();
    }

    private void ChangeMultiple()
    {
        multipleTxt.text = "x" + multiple;
        if (multiple > 1)
        {
            // A multiplier of 1 leaves the font size unchanged; otherwise the size is 15 plus the
            // multiplier, capped at 50.
            multipleFontSize = 15 + multiple;
        }
        multipleFontSize = multipleFontSize > 50 ? 50 : multipleFontSize;
    }

    private string FormatPoints(int points)
    {
        //2.500.000
        System.Globalization.NumberFormatInfo myNFI = (System.Globalization.NumberFormatInfo)
        System.Globalization.CultureInfo.InvariantCulture.NumberFormat.Clone();
        myNFI.NumberGroupSeparator = ".";
        // The invariant-culture format with "." as group separator turns 2500000 into "2.500.000".
        return points.ToString("#,0", myNFI);
    }

    public void ChangeRanksObjectPanel()
    {
        // scoreGauge must have at least as many entries as ranksObject. currentRank ends as the
        // last index whose threshold the shown score reaches, and each reached rank hides the one
        // before it.
        for (int i = 0; i < ranksObject.Length; i++)
        {
            if (fakeScore >= scoreGauge[i])
            {
                currentRank = i;
            }
            //show current rank object
            ChangeObjectStatus(ranksObject[i], fakeScore >= scoreGauge[i]);
            //hide last rank
            if (fakeScore >= scoreGauge[i])
            {
                if (i > 0)
                {
                    ChangeObjectStatus(ranksObject[i - 1], false);
                }
            }
        }
    }

    public void ChangeMainRanksObjectPanel(int _score)
    {
        for (int i = 0; i < mainRanksObject.Length; i++)
        {
            // Does the same for the saved best score, using mainRanksObject.
            ChangeObjectStatus(mainRanksObject[i], _score >= scoreGauge[i]);
            if (_score < scoreGauge[i])
            {
                ChangeObjectStatus(mainRanksObject[i], false);
            }
            //hide last rank
            if (i > 0)
            {
                if (_score >= scoreGauge[i])
                {
                    ChangeObjectStatus(mainRanksObject[i - 1], false);
                }
            }
        }
    }

    public void EndLevel()
    {
        currentRank = 0;
        fakeScore = 0;
        endLevel = true;

        // With fakeScore at zero, this first pass shows only ranks whose threshold is zero or
        // below.
        ChangeRanksObjectPanel();
        ChangeText(nextRankText, string.Empty);
        ChangeObjectStatus(RestartButtonObject, false);
        ChangeObjectStatus(BackButtonObject, false);

        //show panel
        ChangeObjectStatus(gameOverPanel, true);

        //set score before get again
        SetScore(score);
        // Reloading after saving refreshes pfScore, which SetScore compares against, and redraws
        // the main rank panel from the saved best.
        GetScore();
    }

    public void SetCheatScore()
    {
        SetScore(0, true);
    }

    private void SetScore(int score, bool cheat = false)
    {
        if (cheat)
        {
            // The cheat path saves 99999999 unless the stored best is already that high or higher.
            score = 99999999;
        }
        // Only a new best is written; pfScore comes from the last GetScore call and starts at
        // zero.
        if (score <= pfScore)
        {
            return;
        }
        PlayerPrefs.SetInt("score", score < 0 ? 0 : score);
    }

    public int GetScore()
    {
        pfScore = PlayerPrefs.GetInt("score");
        ChangeMainRanksObjectPanel(pfScore);
        return pfScore;
    }

    private void ChangeText(Text txt, string text)
    {
        if(txt)
        {
            txt.text = text;
        }
    }

    private void ChangeObjectStatus(GameObject obj, bool active = false)
    {
        if(obj)
        {
            obj.SetActive(active);
        }
    }
}
