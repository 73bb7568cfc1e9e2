using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

// One test a job, driven as a player does through the host.
public class JobsTests : Game
{
    static int Worth(GameObject enemy) => enemy.GetComponentInChildren<EnemySpeedScript>().health;

    static EnemyHealthScript[] Enemies() => Roots("Enemy(Clone)").Select(e => e.GetComponent<EnemyHealthScript>()).ToArray();

    [Fact] // splash hides loading, shows it 4 s later, loads the next scene 2 s after that
    public void Splash_LoadsLanguageSelectorAfterSixSeconds()
    {
        Start();
        Run("wait 3.9");
        Assert.DoesNotContain("Loading/Panel", Show());
        Run("wait 0.2");
        Assert.Contains("Loading/Panel", Show());
        Assert.DoesNotContain("scene:", Run("wait 1.8"));
        Assert.Contains("scene: Language Selector", Run("wait 0.2"));
    }

    [Fact] // a language choice shows loading and loads Base 2 s later in that language
    public void Language_ChoiceLoadsBaseInThatLanguage()
    {
        Start();
        Run("wait 6.5");
        Assert.DoesNotContain("scene:", Run("click Language/MG ChangeLang MG", "wait 1.9"));
        Assert.Contains("Loading/Panel", Show());
        Assert.Contains("scene: Base", Run("wait 0.2"));
        Assert.Contains("Canvas/Main Menu/Play: Milalao", Show());
        LoadingScript.instance = null; // a program started at the Language Selector has made no loading screen
        Start("--scene", "Language Selector");
        Assert.Contains("scene: Base", Run("click Language/EN ChangeLang EN", "wait 2.1"));
    }

    [Fact] // menu buttons switch panels and time scale; the camera glides to each view's point
    public void Menu_ButtonsSwitchPanelsTimeAndCamera()
    {
        Base();
        Run("click Canvas/Main Menu/Play Play", "wait 2");
        string s = Show();
        Assert.DoesNotContain("Main Menu/Play", s);
        Assert.Contains("Canvas/HUD/Score", s);
        Assert.True((Camera.main.transform.position - new Vector3(0, 30, -18)).sqrMagnitude < 0.01f);
        Run("click Canvas/Pause Button Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Canvas/Pause Panel/Continue", Show());
        Run("click Canvas/Pause Panel/Continue Unpause");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("Pause Panel", Show());
        Run("click Canvas/Pause Button Pause", "click Canvas/Pause Panel/Restart Restart");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("Canvas/HUD", Show());
        Run("wait 0.6");
        Assert.Contains("Canvas/HUD/Score", Show());
        // Left in its countdown, the round's countdown runs its full 3 s on replay and stops in the menu.
        Run("wait 2.8");
        Assert.Empty(Roots("Enemy(Clone)"));
        Run("click Canvas/Pause Button Pause", "click Canvas/Pause Panel/Menu BackToMainMenu", "wait 2");
        Assert.Contains("Canvas/Main Menu/Play", Show());
        Assert.Empty(Roots("Enemy(Clone)"));
        Assert.True((Camera.main.transform.position - new Vector3(0, 12, -25)).sqrMagnitude < 0.01f);
        Run("click Canvas/Main Menu/Quit Quit", "wait 0.4");
        Assert.False(Program.Quit);
        Run("wait 0.2");
        Assert.True(Program.Quit);
    }

    [Fact] // the credits scroll until End Credits meets the trigger, then the menu is back
    public void Credits_ScrollUntilEndThenMenuBack()
    {
        Base();
        Run("click Canvas/Main Menu/Credits OpenCredits", "wait 5");
        string s = Show();
        Assert.DoesNotContain("Main Menu", s);
        Assert.Contains("Credits Panel/Credits/End Credits", s);
        Run("wait 5");
        s = Show();
        Assert.Contains("Canvas/Main Menu/Play", s);
        Assert.DoesNotContain("End Credits", s);
    }

    [Fact] // Play resets the score, counts down to the spawner, shows castle bar and armour, starts pickups and the talk
    public void RoundStart_CountdownBarsPickupsAndTalk()
    {
        Play();
        ScoreScript.instance.ChangeScore(7);
        Run("click Canvas/Pause Button Pause", "click Canvas/Pause Panel/Menu BackToMainMenu", "click Canvas/Main Menu/Play Play", "wait 0.6");
        string s = Show();
        Assert.Contains("Canvas/HUD/Score: 0", s);
        Assert.Contains("Canvas/Talk/Text: Defend the castle!", s);
        Assert.Equal(40, ((RectTransform)TalkScript.instance.transform).sizeDelta.y);
        Assert.DoesNotContain("Castle Slider", s);
        Assert.False(SpawnerScript.instance.canSpawn);
        Run("wait 2.6");
        s = Show();
        Assert.True(SpawnerScript.instance.canSpawn);
        Assert.Contains("Canvas/Castle Slider(Clone): 3/3", s);
        Assert.Contains("Canvas/Armour(Clone)/Text: 2", s);
        Run("wait 2.4");
        Assert.Contains("Canvas/Talk/Text: They come from the north.", Show());
        Assert.Equal(50, ((RectTransform)TalkScript.instance.transform).sizeDelta.y);
        Run("wait 4.2");
        Assert.Empty(Roots("Health Donor(Clone)").Concat(Roots("Arrow Modifier(Clone)")));
        Run("wait 0.4");
        Assert.Single(Roots("Health Donor(Clone)").Concat(Roots("Arrow Modifier(Clone)")));
    }

    [Fact] // waves of 5 (+1 hp and damage), counted by the lanes; a special every deathCount kills, from the sky when fromSky; enemies attack the castle
    public void Waves_EnemiesComeCountedSpecialsAndAttack()
    {
        Play();
        Run("wait 4.5");
        EnemyHealthScript[] wave = Enemies();
        Assert.Equal(5, wave.Length);
        Assert.All(wave, e => Assert.Equal(Worth(e.gameObject) + 1, e.hp));
        Assert.All(wave, e => Assert.Equal(2, e.GetComponent<EnemyMovementScript>().damage));
        Assert.Equal(5, EnemyCounter.instance.enemyCounter.Sum());
        for (int i = 0; i < 4; i++) wave[i].Die();
        Assert.Empty(Roots("Boss(Clone)"));
        wave[4].Die();
        Assert.Equal(0, Roots("Boss(Clone)").Single().transform.position.y);
        Assert.Equal(0, EnemyCounter.instance.enemyCounter.Sum());
        Run("wait 1.5");
        foreach (EnemyHealthScript e in Enemies().Where(e => !e.isDead).Take(3)) e.Die();
        Assert.Equal(10, Roots("Flyer(Clone)").Single().transform.position.y);
        Assert.True(Until(() => Castle.currentArmor < 2, 15));
    }

    [Fact] // the pointer on the floor fires arrows; hits take stat damage; the dead enemy gives a popup, score and experience
    public void Shoot_ArrowsKillEnemyForScoreAndExperience()
    {
        Play();
        Run("wait 1");
        EnemyHealthScript e = Enemies().GroupBy(x => System.Math.Round(x.transform.position.x / 5)).First(l => l.Count() == 1).Single();
        int hp = e.hp, xp = Stats.experience;
        Aim(e.transform.position);
        Run("wait 0.3");
        Assert.Equal(hp - 1, e.hp);
        for (int i = 1; i < 60 && !e.isDead; i++)
        {
            Aim(e.transform.position, i);
            Run("wait 0.16");
        }
        Assert.True(e.isDead);
        string s = Show();
        Assert.Contains("Canvas/Score Popup(Clone)/Text: " + Worth(e.gameObject), s);
        Assert.Equal(Worth(e.gameObject), Num(s, "Canvas/HUD/Score"));
        Assert.Equal(xp + 20 * Worth(e.gameObject), Stats.experience);
        Run("wait 1.1");
        Assert.DoesNotContain("Score Popup(Clone)", Show());
    }

    [Fact] // kills score value × multiplier; the fallen castle's panel counts the score, rank and next rank; the best score outlives the program
    public void Score_KillsCountedSavedAndShownAfterRestart()
    {
        Play();
        Run("wait 1.5");
        EnemyHealthScript[] two = Enemies().Take(2).ToArray();
        two[0].Die();
        two[1].Die();
        int score = Worth(two[0].gameObject) + 2 * Worth(two[1].gameObject);
        string s = Show();
        Assert.Contains("Canvas/HUD/Score: " + score, s);
        Assert.Contains("Canvas/HUD/Multiple: x3", s);
        Assert.True(Until(() => Castle.isDead, 30));
        Run("wait 1");
        s = Show();
        Assert.Contains("Canvas/HUD/Game Over/Score: " + score + " points", s);
        Assert.Contains("Canvas/HUD/Game Over/Next Rank: " + (500 - score) + " points to next rank", s);
        Assert.Contains("Canvas/HUD/Game Over/Rank/0: Peasant", s);
        Base();
        Run("click Canvas/Main Menu/Castle OpenCastlePanel");
        Assert.Contains("Canvas/Castle Shop/High Score: " + score + " points", Show());
    }

    [Fact] // enemy hits take the castle's armour, then hp; the body shrinks with hp; at 0 the round ends
    public void CastleDamage_ArmourThenHpThenGameOver()
    {
        Play();
        Transform body = Castle.transform.Find("Body");
        Assert.True(Until(() => Castle.currentArmor == 0, 20));
        Assert.Equal(3, Castle.hp);
        Assert.True(Until(() => Castle.hp < 3, 5));
        Assert.Equal(2.7f, Castle.hp, 3);
        Assert.Equal(3.2f, body.localScale.x, 3);
        Assert.Equal(2.7f, Num(Show(), "Canvas/Castle Slider(Clone)"), 3);
        Assert.True(Until(() => Castle.isDead, 20));
        Assert.Equal(0, body.localScale.x);
        Assert.Contains("Canvas/HUD/Game Over/Score", Show());
    }

    [Fact] // pickups fly in; the pointer sends one home: a modifier sets the arrow type, a donor adds armour at full health; stray donors die in the killer zone
    public void Pickups_PointerSendsThemHome()
    {
        Base();
        SpawnerScript.instance.SwitchSpawnStatus();
        Run("click Canvas/Main Menu/Play Play");
        GameObject Next(string name)
        {
            GameObject g = null;
            Until(() => (g = Roots(name).FirstOrDefault()) != null, 120);
            return g;
        }
        void Home(GameObject g)
        {
            for (int i = 0; i < 100 && g; i++)
            {
                Aim(g.transform.position, i);
                Run("wait 0.1");
            }
        }
        Home(Next("Arrow Modifier(Clone)"));
        Assert.NotEqual(MouseKillerScript.ArrowType.normal, MouseKillerScript.instance.arrowType);
        Home(Next("Health Donor(Clone)"));
        Assert.Equal(3, Castle.currentArmor);
        Assert.Equal(3, Castle.hp);
        GameObject stray = Next("Health Donor(Clone)");
        float x = 0;
        Assert.True(Until(() => { if (stray) x = stray.transform.position.x; return !stray; }, 20));
        Assert.True(Mathf.Abs(x) > 37);
    }

    [Fact] // the soldier gauge refills one every 1.5 s; the pointer on the castle launches a chicken that explodes on enemies
    public void Chickens_GaugeRefillsAndChickenExplodesOnEnemy()
    {
        Play();
        Run("wait 0.8");
        Assert.Equal(2, Num(Show(), "Canvas/HUD/Soldiers/Count"));
        Run("wait 1.4");
        Assert.Equal(2, Num(Show(), "Canvas/HUD/Soldiers/Count"));
        Run("wait 0.2");
        Assert.Equal(3, Num(Show(), "Canvas/HUD/Soldiers/Count"));
        Run("wait 1.6");
        float count = Num(Show(), "Canvas/HUD/Soldiers/Count");
        Aim(new Vector3(0, 3, 0));
        Run("wait 0.1");
        Aim(new Vector3(0, 0, -20));
        Assert.Single(Roots("Chicken(Clone)"));
        Assert.Equal(count - 1, Num(Show(), "Canvas/HUD/Soldiers/Count"));
        GameObject chicken = Roots("Chicken(Clone)")[0];
        Assert.True(Until(() => chicken.transform.Find("Death").gameObject.activeSelf, 3));
        Run("wait 0.3");
        Assert.True(Num(Show(), "Canvas/HUD/Score") > 0);
    }

    [Fact] // SpawnSoldier puts a soldier at a lane spot; it steps out, holds, chases and fights enemies; the menu clears soldiers
    public void Soldiers_SpawnStepOutFightAndClear()
    {
        Base();
        Run("click Canvas/Main Menu/Play Play", "wait 1");
        CastleSoldierScript.instance.SpawnSoldier(5, 3, 1);
        GameObject soldier = Roots("Soldier(Clone)").Single();
        EnemyHealthScript health = soldier.GetComponent<EnemyHealthScript>();
        Assert.Equal(4, soldier.transform.position.z);
        Assert.Contains(soldier.transform.position.x, new[] { -1.2f, 0, 1.2f });
        Assert.Equal(5, health.hp);
        Assert.Equal(1, health.armor);
        Assert.Equal(3, soldier.GetComponent<EnemyMovementScript>().damage);
        Vector3 held = soldier.transform.position + new Vector3(0, 0, 3);
        Run("wait 0.5");
        Assert.InRange(soldier.transform.position.z, 5, 7);
        Run("wait 0.6");
        Assert.True(Until(() => soldier && (soldier.transform.position - held).sqrMagnitude > 1, 10));
        Assert.True(Until(() => Enemies().Any(e => e.isDead), 10));
        CastleSoldierScript.instance.SpawnSoldier(5, 3, 1);
        Run("click Canvas/Pause Button Pause", "click Canvas/Pause Panel/Menu BackToMainMenu", "wait 0.1");
        Assert.Empty(Roots("Soldier(Clone)"));
    }

    [Fact] // kills give 20 × hp experience; a level crossed gives a point; a stat button spends it; stats are saved
    public void Experience_LevelUpPointSpentAndSaved()
    {
        PlayerPrefs.SetInt("experience", 4900);
        Play();
        Run("wait 1.5");
        int gained = 0;
        foreach (EnemyHealthScript e in Enemies().Take(4))
        {
            gained += 20 * Worth(e.gameObject);
            e.Die();
        }
        Assert.Equal(4900 + gained, Stats.experience);
        string s = Show();
        Assert.Contains("Canvas/HUD/Level: 2", s);
        Assert.Contains("Canvas/HUD/Stats/Points: +", s);
        Run("click Canvas/HUD/Stats/Damage AddDamage");
        Assert.Equal(3, Stats.damage);
        Assert.Equal(0, Stats.attributePoint);
        Assert.DoesNotContain("HUD/Stats", Show());
        Base();
        Assert.Equal(3, Stats.damage);
        Assert.Equal(4900 + gained, Stats.experience);
    }

    [Fact] // the shop shows the best score and each model's price or use button; UseCastle saves an affordable model, shown by arrows and donors
    public void CastleShop_UseAffordableModelShownEverywhere()
    {
        PlayerPrefs.SetInt("score", 600);
        Base();
        Run("click Canvas/Main Menu/Castle OpenCastlePanel");
        string s = Show();
        Assert.Contains("Canvas/Castle Shop/High Score: 600 points", s);
        Assert.DoesNotContain("Castle Shop/Use", s);
        Run("click Castle ChangeCastle true");
        s = Show();
        Assert.Contains("Canvas/Castle Shop/Use/Text: need internet", s);
        Assert.Contains("Canvas/Castle Shop/Price/Text: ...", s);
        Run("click Castle ChangeCastle true");
        s = Show();
        Assert.Contains("Canvas/Castle Shop/Use/Text: use", s);
        Assert.DoesNotContain("Castle Shop/Price", s);
        Run("click Castle UseCastle");
        Assert.Equal(2, PlayerPrefs.GetInt("CastleModelIndex"));
        Assert.True(Castle.transform.Find("Body/2").gameObject.activeSelf);
        Assert.False(Castle.transform.Find("Body/0").gameObject.activeSelf);
        Assert.Contains("Canvas/Main Menu/Play", Show());
        Run("mouse 600 300", "wait 0.1");
        GameObject arrow = Roots("Arrow(Clone)").Last();
        GameObject donor = Object.Instantiate(HealthSpawnerScript.instance.healthDonnors);
        foreach (GameObject g in new[] { arrow, donor })
        {
            Assert.True(g.transform.Find("Body/2").gameObject.activeSelf);
            Assert.False(g.transform.Find("Body/0").gameObject.activeSelf);
        }
    }

    [Fact] // Restart/BackToMainMenu show an interstitial that pauses the game; a rewarded video unlocks castle 1; CloseAds with an error shows the error panel 3 s
    public void Ads_InterstitialPausesRewardUnlocksErrorPanel()
    {
        Start("--online");
        Run("wait 6.5", "click Language/FR ChangeLang FR", "wait 2.2");
        Run("click Canvas/Main Menu/Play Play", "wait 1", "click Canvas/Pause Button Pause", "click Canvas/Pause Panel/Menu BackToMainMenu");
        Assert.Contains("Loading/Panel", Show());
        Run("wait 0.02");
        Assert.Equal(0, Time.timeScale);
        Run("wait 0.02");
        Assert.Equal(1, Time.timeScale);
        Run("click Canvas/Main Menu/Castle OpenCastlePanel", "click Castle ChangeCastle true");
        Assert.Contains("Canvas/Castle Shop/Use/Text: debloquer", Show());
        RewardBasedVideoAd.Instance.FillForTest();
        Run("click Castle UseCastle", "wait 0.2");
        Assert.Equal(0, PlayerPrefs.GetInt("lockedCastle"));
        Run("click Castle UseCastle");
        RewardBasedVideoAd.Instance.FillForTest();
        Run("wait 0.2");
        Assert.Equal(1, PlayerPrefs.GetInt("lockedCastle"));
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
        Assert.Contains("Canvas/Castle Shop/Use/Text: use", Show());
        Run("click Castle UseCastle");
        Assert.Equal(1, PlayerPrefs.GetInt("CastleModelIndex"));
        Run("click Canvas CloseAds true");
        string s = Show();
        Assert.Contains("Canvas/Ads Error", s);
        Assert.DoesNotContain("Loading/Panel", s);
        Run("wait 3.1");
        Assert.DoesNotContain("Canvas/Ads Error", Show());
    }

    [Fact] // each effect player plays its clips at its own volume; the soundtrack fades in, then changes track through a fade out
    public void Sound_EffectVolumesAndSoundtrackFades()
    {
        string first = Start("--sound");
        string s = Out(() =>
        {
            ArrowSoundScript.instance.PlayEffect();
            BonusSoundScript.instance.PlayEffect(0);
            BonusSoundScript.instance.PlayEffect(1);
            ChickenSoundScript.instance.PlayChickenEffect();
            ChickenSoundScript.instance.PlayExplosionEffect();
            EnemySoundScript.instance.PlayHurtEffect();
            ScoreSoundScript.instance.PlayPointEarnedEffect();
            TargetSoundScript.instance.PlayHurtEffect();
            UISoundEffectScript.instance.PlayMouseDownEffect();
            UISoundEffectScript.instance.PlayMouseUpEffect();
            UISoundEffectScript.instance.PlayLevelFinishedEffect();
        });
        Assert.Matches("sound: arrow [12] at 0.025", s);
        foreach (string play in new[] { "bonus turn at 0.5", "bonus get at 1", "cluck at 0.2", "explosion at 0.05", "enemy hurt at 0.005",
            "point earned at 0.3", "castle hurt at 0.01", "mouse down at 0.2", "mouse up at 0.2", "level finished at 0.2" })
            Assert.Contains("sound: " + play, s);
        AudioSource music = Roots("Soundtrack")[0].GetComponent<AudioSource>();
        Run("wait 1");
        Assert.InRange(music.volume, 0.03f, 0.04f);
        Run("wait 14");
        Assert.Equal(0.5f, music.volume);
        string track = first.Contains("track 1") ? "track 1" : "track 2";
        s = Run("wait 60");
        Assert.Contains("sound: " + (track == "track 1" ? "track 2" : "track 1") + " at 0\n", s);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Entrance RBO");
        Run("wait 0.1");
        Assert.Single(Roots("Soundtrack"));
    }

    [Fact] // level scene shows its name 1 s in for 2 s; Pause and Continue; a GameController without its parts loads Base
    public void Level_NameShownPauseContinueFallbackToBase()
    {
        Start("--scene", "0");
        Assert.DoesNotContain("Level Name", Show());
        Run("wait 1.1");
        Assert.Contains("Level/Canvas/Level Name: 1", Show());
        Run("wait 2");
        Assert.DoesNotContain("Level Name", Show());
        Run("click Level/Canvas/Pause Button Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Level/Canvas/Pause Panel/Continue", Show());
        Run("click Level/Canvas/Pause Panel/Continue Continue");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("Pause Panel", Show());
        new GameObject("Bare").AddComponent<GameController>();
        Assert.Contains("scene: Base", Run("wait 0.02"));
    }

    [Fact] // the water plane is a 17 × 17 grid whose heights move with Perlin noise
    public void Water_GridHeightsMoveWithTime()
    {
        Base();
        string before = Run("where Water");
        Assert.Contains("mesh 289 vertices", before);
        Mesh mesh = Roots("Water")[0].GetComponent<MeshFilter>().mesh;
        Assert.Equal(-100, mesh.vertices.Min(v => v.x));
        Assert.Equal(100, mesh.vertices.Max(v => v.z));
        Assert.NotEqual(before, Run("wait 1", "where Water"));
    }

    [Fact] // without a gyroscope the tilt follows the pointer's floor point; on a handheld it turns by the gyro rates
    public void Tilt_FollowsPointerOrGyro()
    {
        Base();
        Run("mouse 900 200", "wait 2");
        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, 30000, LayerMask.GetMask("Floor"));
        Vector3 p = hit.point, forward = Roots("Tilt")[0].transform.forward;
        Assert.True((forward - Quaternion.Euler(-p.x, p.y, p.x + p.y) * Vector3.forward).sqrMagnitude < 0.001f);
        Base("--handheld");
        Assert.Contains("Canvas/Gyro: True", Show());
        Run("gyro 0 1 0", "wait 1");
        Assert.Equal(Mathf.Rad2Deg, Roots("Tilt")[0].transform.eulerAngles.y, 1);
    }

    [Fact] // on a handheld ShowKeyboard opens the touch keyboard and the typed text lands in the field
    public void Keyboard_TypedTextLandsInField()
    {
        Base("--handheld");
        Run("click Canvas/Main Menu/Name ShowKeyboard", "wait 0.1", "type Alice", "wait 0.1");
        Assert.Contains("Canvas/Main Menu/Name: [Alice]", Show());
    }

    [Fact] // Redirect opens the url after 0.5 s
    public void Link_OpensUrlAfterHalfSecond()
    {
        Base();
        Assert.DoesNotContain("open:", Run("click Canvas/Main Menu/Link Redirect", "wait 0.4"));
        Assert.Contains("open: https://example.com", Run("wait 0.2"));
    }

    [Fact] // one-shot scene dressing at load
    public void SceneDressing_OneShotScriptsAtLoad()
    {
        int[] boats = new[] { 1, 2, 3, 4 }.Select(seed =>
        {
            UnityEngine.Random.InitState(seed);
            Base();
            return Roots("Main Ground")[0].transform.Find("Boat").GetComponent<Animator>().GetInteger("index");
        }).ToArray();
        Assert.All(boats, b => Assert.InRange(b, 0, 2));
        Assert.True(boats.Distinct().Count() > 1);
        Transform main = Roots("Main Ground")[0].transform, point = Roots("Spawner")[0].transform.Find("Simple/0");
        Assert.False(main.Find("Boat").GetComponent<BoatAnimScript>());
        foreach (Renderer rock in main.Find("Decor").GetComponentsInChildren<Renderer>())
        {
            Assert.InRange(rock.transform.position.y, -0.5f, 0);
            Assert.False(rock.receiveShadows);
            Assert.False(rock.GetComponent<DecorHeightScript>());
        }
        Assert.True(main.Find("Decor").GetComponentsInChildren<Renderer>().Any(r => r.transform.position.y < 0));
        Assert.False(main.Find("Web Only"));
        Assert.True(main.Find("Tree"));
        Assert.False(main.Find("Tree").GetComponent<BlobShadowScript>());
        Assert.False(point.GetComponent<Renderer>());
        Assert.False(point.GetComponent<SpawnerChildScript>());
        Assert.True((point.forward - (Vector3.zero - point.position).normalized).sqrMagnitude < 0.001f);
        Assert.True(Roots("Canvas")[0].transform.Find("Main Menu/Video").GetComponent<VideoAdsScript>());
        Assert.DoesNotContain("Canvas/Log", Show());
    }
}
