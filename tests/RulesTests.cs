using System.Linq;
using UnityEngine;
using Xunit;
using static MouseKillerScript;

// The rules, branches and error paths the jobs rest on.
public class RulesTests : Game
{
    static void CastleFalls()
    {
        for (int i = 0; i < 3; i++) Castle.RemoveHp(100);
    }

    [Fact] // Score: value × multiplier; the multiplier grows by one a kill and, each second without one, drops by 2 below 100 and by a tenth from 100
    public void Multiplier_GrowsPerKillDecaysEachSecond()
    {
        Play();
        ScoreScript score = ScoreScript.instance;
        for (int i = 0; i < 3; i++) score.ChangeScore(10);
        string s = Show();
        Assert.Contains("Canvas/HUD/Score: 60", s);
        Assert.Contains("Canvas/HUD/Multiple: x4", s);
        Run("wait 1.5");
        Assert.Contains("Canvas/HUD/Multiple: x2", Show());
        Run("wait 2");
        Assert.Contains("Canvas/HUD/Multiple: x1", Show());
        for (int i = 0; i < 120; i++) score.ChangeScore(1);
        Assert.Contains("Canvas/HUD/Multiple: x121", Show());
        Run("wait 1.5");
        Assert.Contains("Canvas/HUD/Multiple: x109", Show());
        Run("wait 1");
        Assert.Contains("Canvas/HUD/Multiple: x99", Show());
        Run("wait 1");
        Assert.Contains("Canvas/HUD/Multiple: x97", Show());
    }

    [Fact] // Game over: the count climbs through the ranks to the score, then shows the points to the next rank (none after the last); the menu shows the best's rank
    public void GameOver_RankAndNextRankCounts()
    {
        Play();
        ScoreScript.instance.ChangeScore(2600);
        CastleFalls();
        Assert.DoesNotContain("Game Over/Restart", Show());
        Run("wait 1.5");
        string s = Show();
        Assert.Contains("Canvas/HUD/Game Over/Rank/1: Archer", s);
        Assert.DoesNotContain("Game Over/Rank/0", s);
        Run("wait 4");
        s = Show();
        Assert.Contains("Canvas/HUD/Game Over/Score: 2.600 points", s);
        Assert.Contains("Canvas/HUD/Game Over/Next Rank: 2.400 points to next rank", s);
        Assert.Contains("Canvas/HUD/Game Over/Rank/3: Knight", s);
        Assert.DoesNotContain("Game Over/Rank/2", s);
        Assert.Contains("Canvas/HUD/Game Over/Restart", s);
        Run("click Canvas/HUD/Game Over/Restart Restart", "wait 3.6");
        ScoreScript.instance.ChangeScore(1000000);
        CastleFalls();
        Run("wait 6");
        s = Show();
        Assert.Contains("Canvas/HUD/Game Over/Rank/11: King", s);
        Assert.Contains("Canvas/HUD/Game Over/Next Rank: \n", s);
        Run("click Canvas/HUD/Game Over/Menu BackToMainMenu");
        s = Show();
        Assert.Contains("Canvas/Main Menu/Rank/11: King", s);
        Assert.DoesNotContain("Main Menu/Rank/10", s);
    }

    [Fact] // Levels at 5000, 14000, 27000 experience; one point a level crossed (shown as pluses up to 10); each stat button spends one, all locked 0.5 s
    public void Level_ThresholdsAndPointsPerLevelCrossed()
    {
        Play();
        Castle.AddExperience(4999);
        Assert.Equal(1, Castle.GetLevel());
        Assert.Equal(0, Stats.attributePoint);
        Castle.AddExperience(1);
        Assert.Equal(2, Castle.GetLevel());
        Assert.Equal(1, Stats.attributePoint);
        Castle.AddExperience(8999);
        Assert.Equal(2, Castle.GetLevel());
        Castle.AddExperience(13001);
        Assert.Equal(3, Stats.attributePoint);
        string s = Show();
        Assert.Contains("Canvas/HUD/Level: 4", s);
        Assert.Contains("Canvas/HUD/Experience: 0/17000", s);
        Assert.Contains("Canvas/HUD/Stats/Points: +++", s);
        Run("click Canvas/HUD/Stats/Health AddHealth", "click Canvas/HUD/Stats/Armor AddArmor");
        Assert.Equal(45, Stats.health);
        Assert.Equal(2, Stats.armor);
        Assert.Equal(2, Stats.attributePoint);
        Run("wait 0.6", "click Canvas/HUD/Stats/Armor AddArmor");
        Assert.Equal(7, Stats.armor);
        Assert.Equal(7, Castle.currentArmor);
        Assert.Equal(1, Stats.attributePoint);
        Castle.AddExperience(377000 - Stats.experience);
        Assert.Contains("Canvas/HUD/Stats/Points: 11", Show());
    }

    [Fact] // Armour takes whole hits before hp: the castle (hp scaled by the health stat, healed by donors) and enemies (stat damage × multiply)
    public void Armour_TakenBeforeHp_CastleAndEnemies()
    {
        Play();
        Castle.RemoveHp(50);
        Castle.RemoveHp(50);
        Assert.Equal(0, Castle.currentArmor);
        Assert.Equal(3, Castle.hp);
        Castle.RemoveHp(10);
        Assert.Equal(1.5f, Castle.hp, 4);
        Assert.Equal(2, Castle.transform.Find("Body").localScale.x, 4);
        Object.Instantiate(HealthSpawnerScript.instance.healthDonnors, new Vector3(0, 2, 0), Quaternion.identity);
        Run("wait 0.1");
        Assert.Equal(2.1f, Castle.hp, 4);
        SpawnerScript.instance.CheckSpawnSpecialEnemies(5);
        EnemyHealthScript boss = Roots("Boss(Clone)").Single().GetComponent<EnemyHealthScript>();
        Assert.Equal(9, boss.hp);
        boss.RemoveHp();
        Assert.Equal(1, boss.armor);
        Run("wait 0.3");
        boss.RemoveHp();
        Assert.Equal(1, boss.armor);
        Run("wait 0.3");
        boss.RemoveHp(true, 0, 2);
        Assert.Equal(0, boss.armor);
        Assert.Equal(9, boss.hp);
        Run("wait 0.6");
        boss.RemoveHp(true, 0, 2);
        Assert.Equal(7, boss.hp);
        Run("wait 0.2");
        boss.RemoveHp(false, 7);
        Assert.True(boss.isDead);
    }

    [Fact] // A soldier comes out at the lane with most enemies, never at the same lane twice in a row (then the next lane, wrapping)
    public void Soldiers_LaneWithMostEnemiesNeverTwiceInARow()
    {
        Base();
        EnemyCounter lanes = EnemyCounter.instance;
        float Spawn()
        {
            CastleSoldierScript.instance.SpawnSoldier(1, 1, 0);
            return Roots("Soldier(Clone)").Last().transform.position.x;
        }
        lanes.Count(2, true);
        lanes.Count(2, true);
        lanes.Count(1, true);
        Assert.Equal(1.2f, Spawn(), 4);
        Assert.Equal(-1.2f, Spawn(), 4);
        lanes.Count(2, false);
        lanes.Count(2, false);
        Assert.Equal(0, Spawn(), 4);
        Assert.Equal(1.2f, Spawn(), 4);
    }

    [Fact] // Each arrow type's volley (1, 2, 3, 5, 7 arrows, bold ones twice the size) lasts its time; fast ones fire 16 volleys a second, others 7; a modifier model grants its type
    public void ArrowTypes_VolleysAndDurations()
    {
        Base();
        MouseKillerScript mouse = MouseKillerScript.instance;
        var types = new (ArrowType type, int arrows, float seconds)[]
            { (ArrowType.fast, 1, 10), (ArrowType.two, 2, 20), (ArrowType.three, 3, 15), (ArrowType.five, 5, 10), (ArrowType.around, 7, 7), (ArrowType.bold, 1, 5) };
        int x = 500;
        foreach (var t in types)
        {
            mouse.ChangeArrowType(t.type);
            Run("wait 0.6", "mouse " + x++ + " 300", "wait 0.1");
            GameObject[] arrows = Roots("Arrow(Clone)");
            Assert.Equal(t.arrows, arrows.Length);
            Assert.All(arrows, a => Assert.Equal(t.type == ArrowType.bold ? 2 : 1, a.transform.localScale.x));
            Run("wait " + (t.seconds - 0.8f).ToString(System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(t.type, mouse.arrowType);
            Run("wait 0.4");
            Assert.Equal(ArrowType.normal, mouse.arrowType);
        }
        int Volleys()
        {
            Run("wait 0.6");
            for (int i = 0; i < 20; i++) Run("mouse " + (600 + i % 2) + " 300", "wait 0.02");
            return Roots("Arrow(Clone)").Length;
        }
        int normal = Volleys();
        mouse.ChangeArrowType(ArrowType.fast);
        Assert.Equal(3, normal);
        Assert.Equal(5, Volleys());
        for (int i = 0; i < 6;)
        {
            GameObject m = Object.Instantiate(HealthSpawnerScript.instance.arrowsModifier);
            if (m.transform.Find("Body/" + i).gameObject.activeSelf)
            {
                m.GetComponent<ArrowModifierScript>().Die();
                Assert.Equal((ArrowType)(++i), mouse.arrowType);
            }
            Object.Destroy(m);
        }
    }

    [Fact] // Castle shop: model 1 offline needs internet (text in EN/FR/MG), online asks an unlock; a dearer model shows its price and can't be used; a saved model dearer than the best score falls back to 0
    public void CastleShop_PriceUseAndInternetBranches()
    {
        PlayerPrefs.SetInt("score", 100);
        PlayerPrefs.SetInt("CastleModelIndex", 2);
        Base();
        Assert.Equal(0, PlayerPrefs.GetInt("CastleModelIndex"));
        Assert.True(Castle.transform.Find("Body/0").gameObject.activeSelf);
        Run("click Canvas/Main Menu/Castle OpenCastlePanel", "click Castle ChangeCastle false");
        string s = Show();
        Assert.Contains("Canvas/Castle Shop/Price/Text: 500", s);
        Assert.DoesNotContain("Castle Shop/Use", s);
        Run("click Castle UseCastle");
        Assert.Equal(0, PlayerPrefs.GetInt("CastleModelIndex"));
        Assert.Contains("Canvas/Castle Shop", Show());
        foreach (var (lang, text, online) in new[] { ("EN", "need internet", false), ("FR", "besoin d'internet", false), ("MG", "mila aterineto", false), ("MG", "unlock", true) })
        {
            LanguageChooserScript.lang = lang;
            Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            Run("click Castle ChangeCastle false");
            s = Show();
            Assert.Contains("Canvas/Castle Shop/Use/Text: " + text, s);
            Assert.Contains("Canvas/Castle Shop/Price/Text" + (online ? "" : ": ..."), s);
            Run("click Castle ChangeCastle true");
        }
        Run("click Castle ChangeCastle false", "click Castle UseCastle");
        Assert.Equal(1, PlayerPrefs.GetInt("CastleModelIndex"));
    }

    [Fact] // Language lookup: a Text keeps its own text for a language it has no entry for, or with no language chosen
    public void Language_OwnTextKeptWithoutEntryOrChoice()
    {
        LanguageChooserScript.lang = "MG";
        Base();
        Assert.Contains("Canvas/Main Menu/Credits: Credits", Show());
        LanguageChooserScript.lang = null;
        Base();
        Assert.Contains("Canvas/Main Menu/Quit: Quit", Show());
    }

    [Fact] // a lower score leaves the saved best alone, a higher one replaces it
    public void BestScore_KeptWhenLowerScoreComes()
    {
        PlayerPrefs.SetInt("score", 1000);
        Play();
        ScoreScript.instance.ChangeScore(200);
        CastleFalls();
        Run("wait 1");
        Assert.Contains("Canvas/HUD/Game Over/Score: 200 points", Show());
        Assert.Equal(1000, PlayerPrefs.GetInt("score"));
        Assert.Equal(1000, ScoreScript.instance.GetScore());
        Run("click Canvas/HUD/Game Over/Restart Restart", "wait 3.6");
        ScoreScript.instance.ChangeScore(1500);
        CastleFalls();
        Assert.Equal(1500, PlayerPrefs.GetInt("score"));
    }

    [Fact] // Waves: every 30 s one more enemy a wave, each with one more hp and damage
    public void Waves_GrowEvery30Seconds()
    {
        PlayerPrefs.SetInt("armor", 100000);
        Play();
        Run("wait 29.5");
        GameObject[] early = Roots("Enemy(Clone)");
        Assert.Equal(30, early.Length);
        Assert.All(early, e => Assert.Equal(2, e.GetComponent<EnemyMovementScript>().damage));
        Run("wait 5");
        GameObject[] late = Roots("Enemy(Clone)").Except(early).ToArray();
        Assert.Equal(6, late.Length);
        Assert.All(late, e => Assert.Equal(3, e.GetComponent<EnemyMovementScript>().damage));
        Assert.All(late, e => Assert.Equal(e.GetComponentInChildren<EnemySpeedScript>().health + 2, e.GetComponent<EnemyHealthScript>().hp));
    }

    [Fact] // A restart mid-wave clears the field without paying for it and stops the running wave, so the next round's waves don't double
    public void Restart_MidWaveClearsUnpaidAndDoesNotDoubleWaves()
    {
        Play();
        Run("wait 5.4", "click Canvas/Pause Button Pause", "click Canvas/Pause Panel/Restart Restart", "wait 10.3");
        Assert.Equal(0, Stats.experience);
        Assert.Equal(10, Roots("Enemy(Clone)").Length);
    }
}
