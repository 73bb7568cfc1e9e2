/*
 * Runs the player's castle: its hit points, armor, castle model choice, stat and level panel, and
 * the soldier counter. CustomStart first finds the castle bodies, loads the saved choice, and then
 * sizes hit points from the body's scale. PlayTHS must be called before combat, because it creates
 * the floating health slider and armor badge that RemoveHp and AddHp write to; StopTHS tears them
 * down and restores full health. Damage and healing both go through hp, which ChangeSize turns
 * into the body's visible scale. Stats, experience and the current castle live in StatScript, and
 * this component reads and changes them through its helper methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TargetHealthScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently woken castle is the one other scripts reach.
    /// </summary>
    public static TargetHealthScript instance;

    public bool isDead;
    public float hp;
    public float maxHp;
    public float currentArmor;
    /// <summary>
    /// Converts raw damage and heal amounts into hp units, which are measured in body scale; it
    /// stays 1 until ChangeScaledDamage is called.
    /// </summary>
    private float scaledDamage = 1;

    private Transform body, myTransform;
    private GameObject highLightRed, highLightBlue;

    /// <summary>
    /// The Body's original x scale, read once in CustomStart; ResetCastleBody uses it as both maxHp
    /// and collider size.
    /// </summary>
    private float bodyScaleX;

    [Header("UI")]
    public Slider hpSliderPrefab;
    public GameObject armorImagePrefab;

    private Text armorImageText;

    private Slider hpSlider;
    private GameObject armorImageObject;

    private bool useHighLight;

    public Image DamagedImage;

    /// <summary>
    /// Both flash colours are nearly transparent (alpha 0.077), and FixedUpdate fades them to
    /// clear.
    /// </summary>
    [Header("DAMAGE EFFECT")]
    private Color damageFlashColour = new Color(0.7F, 0, 0, 0.077f);
    private Color healthFlashColour = new Color(0, 0.5f, 0.7f, 0.077f);

    private Camera cam;
    private Vector2 positionVector2;

    private Transform castleBodies;
    /// <summary>
    /// Indexed by child name ("0", "1", …), not by sibling order; castleModelIndex selects which
    /// entry is active.
    /// </summary>
    private GameObject[] castleBody = null;
    private int castleLength = 0;
    /// <summary>
    /// castleModelIndex is the castle being browsed or shown, while currentCastleModelIndex is the
    /// one in use; when they are equal, the use button stays hidden.
    /// </summary>
    private int castleModelIndex, currentCastleModelIndex = 0;

    [Header("CASTLE PRICE")]
    public int[] price;

    [Header("CASTLE CANVAS")]
    public Image damageButton;
    public Image healthButton;
    public Image armorButton;
    public Text damageStepText;
    public Text healthStepText;
    public Text armorStepText;
    public Text damageText;
    public Text healthText;
    public Text armorText;
    public Text levelText;
    public Text attributePointText;
    public GameObject attributePointPanelObject;
    public Slider levelSlider;
    public Animator experiencePanelAnimator;

    // Command PANEL
    // ----------------------------------------
    public Text SoldierPanelText;
    public Image SoldierPanelImage;

    /// <summary>
    /// The amounts one attribute point adds to each stat; UpdateText also shows them as "+2", "+25"
    /// and "+5".
    /// </summary>
    private int damageStep = 2;
    private int healthStep = 25;
    private int armorStep = 5;
    /// <summary>
    /// Cumulative experience thresholds filled by InitLevelCalcul; exp[0] stays 0.
    /// </summary>
    private int[] exp = new int[999];

    // ----------------------------------------
    private int soldiers = 0;
    /// <summary>
    /// soldiers counts those on the field and autorizedSoldiers counts those ready to spawn;
    /// together they are capped at maxChickens by the refill loop.
    /// </summary>
    private int autorizedSoldiers = 0;
    private Coroutine addAutorizedSoldiersCoroutine;
    private int maxChickens = 10;
    /// <summary>
    /// cantSpawnSoldier is the 0.5 s spawn cooldown flag set by EnableSpawnSoldier.
    /// </summary>
    private bool cantSpawnSoldier, canSpawn;
    private List<Transform> chickenDirections = new List<Transform>();

    // ANIM
    private Animator anim;

    private void Awake()
    {
        // Sets the ad unlock of castle 1 back to locked on every Awake, so UnlockCastle only lasts
        // while this object lives.
        PlayerPrefs.SetInt("lockedCastle", 0);
        instance = this;
        isDead = false;
        myTransform = transform;
        if (Camera.main) cam = Camera.main;
        // Fills the experience table before CustomStart's UpdateLevelSlider reads it.
        InitLevelCalcul();
        StartCoroutine(CustomStart());
        if (GetComponent<Animator>()) anim = GetComponent<Animator>();

        // Collects each child of "Chicken Directions" as a target point; GetChickenDirections
        // falls back to the castle's own position when there are none.
        if (transform.Find("Chicken Directions"))
        {
            Transform chickenDirection = transform.Find("Chicken Directions");
            int count = chickenDirection.childCount;

            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    chickenDirections.Add(chickenDirection.GetChild(i));
                }
            }
        }
    }

    private IEnumerator CustomStart()
    {
        // Yielding an object that is not a yield instruction resumes on the next frame, so the
        // rest runs after every Awake has finished.
        yield return MainMenuController.instance;

        // CountCastle must run before LoadCastle, because LoadCastle's UpdateCastleModel needs
        // castleBodies and castleLength to be set.
        CountCastle();
        LoadCastle();

        if (transform.Find("Body"))
        {
            body = transform.Find("Body");
            bodyScaleX = body.localScale.x;
        }

        // Runs after bodyScaleX is read, since hit points and collider size are derived from it.
        ResetCastleBody();
        UpdateCastleModel();

        ChangeStatPanel();
        UpdateLevelSlider();

        if (DamagedImage)
        {
            // Replaces the field with an instance under the menu canvas; as first sibling it draws
            // behind the other UI, and later colour changes affect only this copy.
            DamagedImage = Instantiate(DamagedImage, MainMenuController.instance.transform);
            DamagedImage.transform.SetAsFirstSibling();
        }
    }

    private void ResetCastleBody()
    {
        if (StatScript.instance)
        {
            StatScript.instance.InitStat();
            castleModelIndex = StatScript.instance.currentCastle;
        }

        if (GetComponent<BoxCollider>())
        {
            // Hit points equal the body's original x scale. For example, a scale of 2 gives hp =
            // maxHp = 2, a collider size of (2, 4, 2) and a centre at y = 1.
            maxHp = hp = bodyScaleX;
            BoxCollider tmpCollider = GetComponent<BoxCollider>();
            tmpCollider.size = new Vector3(bodyScaleX, bodyScaleX * 2, bodyScaleX);
            tmpCollider.center = new Vector3(0, bodyScaleX / 2, 0);
        }
    }

    public void ChangeScaledDamage(int health)
    {
        // For example, a bodyScaleX of 2 and a health of 100 give 0.02, so a hit of 10 removes 0.2
        // hp.
        scaledDamage = bodyScaleX / health;
    }

    public void ShowSlider(bool active = false)
    {
        if (hpSlider) hpSlider.gameObject.SetActive(active);
    }

    public void ShowArmor(bool active = false)
    {
        // A badge with no armor is always hidden, whatever is requested, and negative armor is
        // clamped to 0.
        if (currentArmor <= 0)
        {
            currentArmor = 0;
            active = false;
        }
        if (armorImageObject) armorImageObject.SetActive(active);
    }

    private IEnumerator InitArmorText()
    {
        yield return StatScript.instance;
        currentArmor = GetArmor();
        ChangeText(armorImageText, currentArmor.ToString());
    }

    private IEnumerator AnimArmor(int index)
    {
        // Animator index values used here: 0 when armor is first gained, 1 when armor runs out,
        // and 2 when armor is added to existing armor, which then moves on to 3 after 0.1 s.
        if (armorImageObject && armorImageObject.GetComponent<Animator>()) armorImageObject.GetComponent<Animator>().SetInteger("index", index);
        yield return new WaitForSeconds(0.1f);
        if (index == 2)
        {
            armorImageObject.GetComponent<Animator>().SetInteger("index", 3);
        }
    }

    private void ResetCastleUI()
    {
        if (hpSlider) Destroy(hpSlider.gameObject);
        if (armorImageObject) Destroy(armorImageObject);
    }

    public void PlayTHS()
    {
        // Destroys the UI from any previous run so that replays do not stack sliders and badges.
        ResetCastleUI();

        isDead = false;
        ResetSoldierPanel();

        // Both needed
        if (hpSliderPrefab && armorImagePrefab)
        {
            // Instanciate slider
            hpSlider = Instantiate(hpSliderPrefab, MainMenuController.instance.transform);
            // Starts far off screen until the next FixedUpdate projects it above the castle.
            hpSlider.transform.position = new Vector3(-9999, -9999, 1);
            hpSlider.transform.SetAsFirstSibling();
            hpSlider.maxValue = hp;
            hpSlider.value = hp;

            // Instanciate Armor (unused castle object are detroyed in this function)
            armorImageObject = Instantiate(armorImagePrefab, MainMenuController.instance.transform);
            armorImageObject.transform.position = new Vector3(-9999, -9999, 1);
            armorImageObject.transform.SetAsFirstSibling();
            // The badge text is blanked first and then filled one frame later by InitArmorText
            // with StatScript's armor value.
            if (armorImageObject.GetComponentInChildren<Text>())
            {
                armorImageText = armorImageObject.GetComponentInChildren<Text>();
                ChangeText(armorImageText, string.Empty);
                if (StatScript.instance) StartCoroutine(InitArmorText());
            }

            // Slider, badge and body size all start from the current hp, and both widgets start
            // hidden.
            ChangeSize(hp);
            ShowSlider(false);
            ShowArmor(false);
            // Set only when both prefabs exist; without them, RemoveHp and AddHp have no slider to
            // update.
            canSpawn = true;
        }
        if (StatScript.instance)
        {
            StatScript.instance.GetScaledDamage();
        }
    }

    public void StopTHS()
    {
        canSpawn = false;
        // Restores hp to maxHp before the body is resized below, so the menu shows a full-sized
        // castle.
        ResetCastleBody();

        ResetCastleUI();

        if (StatScript.instance)
        {
            StatScript.instance.InitStat();
        }
        ChangeSize(hp);
    }

    private void ChangeSize(float size)
    {
        if (body)
        {
            // Adds 0.5 so the body stays visible at low hp, and collapses it to 0 at death. For
            // example, hp 2 gives scale 2.5 with its centre at y 1.6.
            size = size <= 0 ? 0 : size + 0.5f;
            body.localScale = new Vector3(size, size, size);
            body.position = new Vector3(0, (size / 2) + 0.35f, 0);
        }
    }

    private void AddHp()
    {
        if (isDead) return;

        if (DamagedImage) DamagedImage.color = healthFlashColour;

        // Healing at full health turns into one point of armor instead of being lost.
        if (hp < maxHp)
        {
            // For example, a health stat of 100 with scaledDamage 0.02 heals 100 × 0.2 × 0.02 =
            // 0.4 hp, clamped to maxHp.
            hp += (GetHealth() * 0.2f * scaledDamage);
            if (hp > maxHp) hp = maxHp;
            hpSlider.value = hp;
            ChangeSize(hp);
        }
        else
        {
            currentArmor++;
            ChangeText(armorImageText, currentArmor.ToString());
            StartCoroutine(AnimArmor(2));
            ShowArmor(true);
        }
    }

    private IEnumerator ActiveHighLight(GameObject highLightObj)
    {
        // useHighLight blocks new flashes for about 0.11 s, so rapid hits do not start overlapping
        // coroutines.
        useHighLight = true;
        highLightObj.SetActive(true);
        yield return new WaitForSeconds(0.01f);
        highLightObj.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        useHighLight = false;
    }

    public void RemoveHp(int damage)
    {
        if (isDead) return;

        if (highLightRed && !useHighLight)
        {
            StartCoroutine(ActiveHighLight(highLightRed));
        }

        if (DamagedImage) DamagedImage.color = damageFlashColour;

        // Armor absorbs a whole hit, one point per hit whatever the damage, and hp is touched only
        // when armor is 0.
        if (currentArmor > 0)
        {
            currentArmor--;
            ChangeText(armorImageText, currentArmor.ToString());
            if (currentArmor <= 0)
            {
                StartCoroutine(AnimArmor(1));
            }
        }
        else
        {
            // Damage is converted into body-scale units by scaledDamage before it is subtracted.
            hp -= damage * scaledDamage;
        }


        if (TargetSoundScript.instance) TargetSoundScript.instance.PlayHurtEffect();

        // Relies on the slider created by PlayTHS.
        hpSlider.value = hp;
        ChangeSize(hp);

        // The isDead guard means Die and its end-of-level calls run once per life.
        if (hp <= 0 && !isDead) Die();
    }

    private void Die()
    {
        isDead = true;
        if (UISoundEffectScript.instance) UISoundEffectScript.instance.PlayLevelFinishedEffect();
        if (ScoreScript.instance) ScoreScript.instance.EndLevel();
    }

    private void FixedUpdate()
    {
        // Fades toward clear each physics step; in FixedUpdate, Time.deltaTime is the fixed step,
        // so with 0.02 s each step moves 20% of the way.
        if (DamagedImage && DamagedImage.color != Color.clear)
        {
            DamagedImage.color = Color.Lerp(DamagedImage.color, Color.clear, 10 * Time.deltaTime);
        }

        if (hpSlider && armorImageObject)
        {
            // Projects points 10 and 14 units above the castle to screen space, so the slider sits
            // below the armor badge.
            positionVector2 = RectTransformUtility.WorldToScreenPoint(cam, new Vector3(myTransform.position.x, myTransform.position.y + 10, myTransform.position.z));
            hpSlider.transform.position = positionVector2;

            positionVector2 = RectTransformUtility.WorldToScreenPoint(cam, new Vector3(myTransform.position.x, myTransform.position.y + 14, myTransform.position.z));
            armorImageObject.transform.position = positionVector2;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // A health donor heals or adds armor, while an arrow modifier is only removed; both are
        // destroyed through their own Die.
        if (other.GetComponentInParent<HealthDonnorScript>())
        {
            AddHp();
            other.GetComponentInParent<HealthDonnorScript>().Die();
        }
        if (other.GetComponentInParent<ArrowModifierScript>())
        {
            other.GetComponentInParent<ArrowModifierScript>().Die();
        }
    }

    // CASTLE
    // --------------------------------------------------------------------------------
    private void CountCastle()
    {
        // A child named "0", "1" and so on is found by name; if a name is missing, its slot stays
        // null.
        if (transform.Find("Body"))
        {
            castleBodies = transform.Find("Body");
            castleLength = castleBodies.childCount;

            if (castleLength > 0)
            {
                castleBody = new GameObject[castleLength];
                for (int i = 0; i < castleLength; i++)
                {
                    if (castleBodies.transform.Find(i.ToString()))
                    {
                        castleBody[i] = castleBodies.transform.Find(i.ToString()).gameObject;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Wraps around both ends. With 3 castles, going right from 2 gives 0 and going left from 0
    /// gives 2.
    /// </summary>
    public void ChangeCastle(bool right)
    {
        if (castleLength > 0)
        {
            if (right)
            {
                castleModelIndex = castleModelIndex >= castleLength - 1 ? 0 : castleModelIndex + 1;
            }
            else
            {
                castleModelIndex = castleModelIndex <= 0 ? castleLength - 1 : castleModelIndex - 1;
            }

            ChangeCastleInfo();
        }
    }

    public void ChangeCastleInfo(bool firstUse = false)
    {
        // Needs the menu, the score and a price entry for the browsed castle; otherwise the panel
        // and model are left unchanged.
        if (MainMenuController.instance && ScoreScript.instance && price.Length > castleModelIndex)
        {
            // Castle 1 is unlocked by an ad rather than by score, and it needs a network
            // connection.
            if (castleModelIndex == 1)
            {
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (!PlayerPrefs.HasKey("lockedCastle")) PlayerPrefs.SetInt("lockedCastle", 0);

                    MainMenuController.instance.ChangeObjectStatus(MainMenuController.instance.useCastleButton, !firstUse && !(currentCastleModelIndex == castleModelIndex));
                    // lockedCastle 0 means locked: the price panel shows with ChangePriceText(-1)
                    // and the button reads "unlock".
                    MainMenuController.instance.ChangeObjectStatus(MainMenuController.instance.castlePricePanel, PlayerPrefs.GetInt("lockedCastle") == 0);
                    MainMenuController.instance.ChangePriceText(-1);
                    if (PlayerPrefs.GetInt("lockedCastle") == 0)
                    {
                        switch (LanguageChooserScript.lang)
                        {
                            case "FR":
                                MainMenuController.instance.ChangeUseButtonText("debloquer");
                                break;
                            default:
                                MainMenuController.instance.ChangeUseButtonText("unlock");
                                break;
                        }
                    }
                    else
                    {

                        MainMenuController.instance.ChangeUseButtonText("use");
                    }
                }
                else
                {
                    // Offline, the button and price panel are shown, and the button text asks for
                    // a connection in the current language.
                    switch (LanguageChooserScript.lang)
                    {
                        case "EN":
                            MainMenuController.instance.ChangeUseButtonText("need internet");
                            break;
                        case "FR":
                            MainMenuController.instance.ChangeUseButtonText("besoin d'internet");
                            break;
                        case "MG":
                            MainMenuController.instance.ChangeUseButtonText("mila aterineto");
                            break;
                        default:
                            MainMenuController.instance.ChangeUseButtonText("need internet");
                            break;
                    }
                    MainMenuController.instance.ChangeObjectStatus(MainMenuController.instance.useCastleButton, true);
                    MainMenuController.instance.ChangeObjectStatus(MainMenuController.instance.castlePricePanel, true);
                    MainMenuController.instance.ChangePriceText(-1);
                }
            }
            else
            {
                ChangeButton(firstUse);
            }

            UpdateCastleModel();
        }
    }

    /// <summary>
    /// For a price of 500 and a score of 300, the use button is hidden and the price panel is
    /// shown; at a score of 600 the button appears, unless this castle is already in use or
    /// firstUse is set.
    /// </summary>
    private void ChangeButton(bool firstUse)
    {
        MainMenuController.instance.ChangeObjectStatus(MainMenuController.instance.useCastleButton, (price[castleModelIndex] <= 0 || price[castleModelIndex] <= ScoreScript.instance.GetScore()) && !firstUse && !(currentCastleModelIndex == castleModelIndex));
        MainMenuController.instance.ChangeObjectStatus(MainMenuController.instance.castlePricePanel, price[castleModelIndex] > 0 && price[castleModelIndex] > ScoreScript.instance.GetScore());
        MainMenuController.instance.ChangePriceText(price[castleModelIndex]);
        MainMenuController.instance.ChangeUseButtonText("use");
    }

    // Buy button
    public void UseCastle()
    {
        if (!ScoreScript.instance) return;
        // Every castle, castle 1 included, must be affordable by score before it can be used.
        if (price[castleModelIndex] <= ScoreScript.instance.GetScore())
        {
            if (castleModelIndex == 1)
            {
                // While castle 1 is locked, pressing the button only shows the ad; UnlockCastle
                // then changes the button to "use".
                if (PlayerPrefs.GetInt("lockedCastle") == 0 && AdsScript.instance)
                {
                    AdsScript.instance.ShowAdsVideo();
                }
                else
                {
                    ChangeCastle();
                }
            }
            else
            {
                ChangeCastle();
            }
        }
    }

    /// <summary>
    /// Persists the browsed castle, marks it as in use, and closes the panel; SaveCastle may still
    /// fall back to 0.
    /// </summary>
    private void ChangeCastle()
    {
        SaveCastle(castleModelIndex);
        currentCastleModelIndex = castleModelIndex;
        MainMenuController.instance.CloseCastlePanel();
    }

    /// <summary>
    /// Sets castle 1 as unlocked and refreshes the panel so that its button reads "use".
    /// </summary>
    public void UnlockCastle() // ADS
    {
        if (MainMenuController.instance)
        {
            PlayerPrefs.SetInt("lockedCastle", 1);
            ChangeCastleInfo();
        }
    }

    /// <summary>
    /// Without a main menu, the default castle 0 is always shown and nothing is saved.
    /// </summary>
    private void LoadCastle()
    {
        if (MainMenuController.instance)
        {
            if (PlayerPrefs.HasKey("CastleModelIndex"))
            {
                // Both indices take the saved value, and SaveCastle then checks again whether it
                // is still affordable.
                castleModelIndex = PlayerPrefs.GetInt("CastleModelIndex");
                currentCastleModelIndex = castleModelIndex;
                UpdateCastleModel();
                SaveCastle(castleModelIndex);
            }
            else
            {
                SaveCastle(0);
            }
        }
        else
        {
            castleModelIndex = 0;
            UpdateCastleModel();
        }

        // Tells StatScript which castle is in use; ResetCastleBody later reads castleModelIndex
        // back from it.
        if (StatScript.instance) StatScript.instance.currentCastle = castleModelIndex;
        if (ScoreScript.instance) ScoreScript.instance.GetScore();
    }

    /// <summary>
    /// The affordability test reads castleModelIndex before it is overwritten, so callers set that
    /// field to the castle being saved first.
    /// </summary>
    private void SaveCastle(int index = 0)
    {
        // Falls back to castle 0 when a paid castle costs more than a positive score. For example,
        // a price of 500 and a score of 300 save 0, while a score of 0 keeps the index.
        if (ScoreScript.instance && price.Length > castleModelIndex && castleModelIndex > 0 && price[castleModelIndex] > ScoreScript.instance.GetScore() && ScoreScript.instance.GetScore() > 0)
        {
            index = 0;
        }

        castleModelIndex = index;
        PlayerPrefs.SetInt("CastleModelIndex", castleModelIndex);
        UpdateCastleModel();
    }

    /// <summary>
    /// Only the selected body is active, and its two HighLight children are stored and hidden; both
    /// children must exist for either to be stored.
    /// </summary>
    private void UpdateCastleModel()
    {
        if (castleBodies && castleLength > 0)
        {
            for (int i = 0; i < castleLength; i++)
            {
                castleBody[i].SetActive(i == castleModelIndex);

                if (castleBody[i].transform.Find("Model/HighLight Red") && castleBody[i].transform.Find("Model/HighLight Blue") && i == castleModelIndex)
                {
                    highLightRed = castleBody[i].transform.Find("Model/HighLight Red").gameObject;
                    highLightBlue = castleBody[i].transform.Find("Model/HighLight Blue").gameObject;
                    highLightRed.SetActive(false);
                    highLightBlue.SetActive(false);
                }
            }
        }
    }

    // STAT FUNCTIONS
    // --------------------------------------------------------------------------------
    private int GetHealth()
    {
        // Each stat getter returns 0 without a StatScript, so UpdateText shows zeros and AddHp
        // heals nothing.
        if (!StatScript.instance) return 0;
        return StatScript.instance.health;
    }
    private int GetArmor()
    {
        if (!StatScript.instance) return 0;
        return StatScript.instance.armor;
    }
    private int GetDamage()
    {
        if (!StatScript.instance) return 0;
        return StatScript.instance.damage;
    }
    private int GetAttributePoint()
    {
        if (!StatScript.instance) return 0;
        return StatScript.instance.attributePoint;
    }
    private int GetExperience()
    {
        if (!StatScript.instance) return 0;
        return StatScript.instance.experience;
    }

    // LEVEL 
    // --------------------------------------------------------------------------------
    #region LEVEL
    public void ChangeStatPanel()
    {
        // The attribute panel is visible only while unspent points remain.
        UpdateText();
        ChangeStatus(attributePointPanelObject, GetAttributePoint() > 0);
    }

    public void AddDamage()
    {
        // Change Damage
        if (GetAttributePoint() <= 0) return;

        if (StatScript.instance)
        {
            StatScript.instance.ChangeStat(StatScript.StatType.damage, damageStep);
        }

        ChangeStatPanel();
    }

    public void AddHealth()
    {
        // Change Health
        if (GetAttributePoint() <= 0) return;

        if (StatScript.instance)
        {
            // Besides raising the stat, this restores a quarter of maxHp right away. For example,
            // maxHp 2 and hp 1 give hp 1.5.
            StatScript.instance.ChangeStat(StatScript.StatType.health, healthStep);

            // Change Stat
            hp += (maxHp * 0.25f);
            if (hp > maxHp) hp = maxHp;
        }

        ChangeStatPanel();
    }

    public void AddArmor()
    {
        // Change Armor
        if (GetAttributePoint() <= 0) return;

        if (StatScript.instance)
        {
            StatScript.instance.ChangeStat(StatScript.StatType.armor, armorStep);
            // Plays index 0 when this is the first armor and 2 when it adds to existing armor,
            // chosen before the increment.
            StartCoroutine(AnimArmor(currentArmor <= 0 ? 0 : 2));
            currentArmor += armorStep;
        }

        ChangeStatPanel();
        ShowArmor(true);
        ChangeText(armorImageText, currentArmor.ToString());
    }

    private void UpdateLevelSlider()
    {
        if (levelSlider)
        {
            int level = GetLevel();
            // The slider spans the experience needed within the current level. For example, 6000
            // experience is level 2, so max = 14000 − 5000 = 9000 and value = 6000 − 5000 = 1000.
            levelSlider.maxValue = level > 1 ? exp[level] - exp[level - 1] : exp[level];
            levelSlider.value = GetExperience() - (level > 1 ? exp[level - 1] : 0);
        }
    }

    private void UpdateText()
    {
        ChangeText(healthText, "health " + GetHealth());
        ChangeText(damageText, "damage " + GetDamage());
        ChangeText(armorText, "armor " + GetArmor());
        ChangeText(healthStepText, "+" + healthStep);
        ChangeText(damageStepText, "+" + damageStep);
        ChangeText(armorStepText, "+" + armorStep);

        ChangeText(levelText, GetLevel().ToString());

        string str = string.Empty;
        int attributePoint = GetAttributePoint();
        // Up to 10 points are shown as repeated "+" (3 shows "+++", 0 shows nothing); above 10,
        // the number is shown.
        if (attributePoint > 10)
        {
            str = attributePoint.ToString();
        }
        else
        {
            for (int i = 1; i <= attributePoint; i++)
            {
                str += "+";
            }
        }
        ChangeText(attributePointText, str);
    }

    private void AddAttributePoint(int point)
    {
        if (StatScript.instance) StatScript.instance.ChangeStat(StatScript.StatType.attributePoint, point);
        ChangeStatPanel();
    }

    /// <summary>
    /// Levels before and after are compared so that one attribute point is granted per level
    /// gained. For example, going from 4000 to 14000 experience moves from level 1 to 3 and grants
    /// 2 points.
    /// </summary>
    public void AddExperience(int exp)
    {
        int oldLevel = GetLevel();
        if (StatScript.instance) StatScript.instance.ChangeStat(StatScript.StatType.experience, exp);
        if (experiencePanelAnimator) StartCoroutine(ExpUpAnim());
        int newLevel = GetLevel();
        if (newLevel > oldLevel)
        {
            if (experiencePanelAnimator) StartCoroutine(LvlUpAnim());
            AddAttributePoint(newLevel - oldLevel);
        }
        UpdateText();
        UpdateLevelSlider();
    }

    /// <summary>
    /// These helpers skip missing inspector references instead of failing.
    /// </summary>
    private void ChangeStatus(GameObject obj, bool active = false)
    {
        if (!obj) return;
        obj.SetActive(active);
    }

    private void ChangeStatus(Image obj, bool active = false)
    {
        if (!obj) return;
        obj.gameObject.SetActive(active);
    }

    private void ChangeImageStatus(Image obj, bool active = false)
    {
        if (!obj) return;
        obj.enabled = active;
    }

    private void ChangeText(Text obj, string value)
    {
        if (!obj) return;
        obj.text = value;
    }

    // Calcul for exp
    private void InitLevelCalcul()
    {
        // Each threshold adds 4000 × i + 1000 to the last, giving exp[1] = 5000, exp[2] = 14000
        // and exp[3] = 27000.
        for (int i = 1; i < exp.Length; i++)
        {
            exp[i] = exp[i - 1] + (i * 4000) + 1000;
        }
    }

    public int GetLevel()
    {
        int level = 0;
        // The level is one more than the index of the highest threshold reached, so 0 experience
        // is level 1 and 5000 is level 2.
        for (int i = 0; i < exp.Length; i++)
        {
            if (GetExperience() >= exp[i])
            {
                level = i + 1;

            }
        }
        return level;
    }

    /// <summary>
    /// Pulses the "expUp" flag for 0.1 s; LvlUpAnim below holds "lvlUp" for 0.5 s.
    /// </summary>
    private IEnumerator ExpUpAnim()
    {
        experiencePanelAnimator.SetBool("expUp", true);
        yield return new WaitForSeconds(0.1f);
        experiencePanelAnimator.SetBool("expUp", false);
    }

    private IEnumerator LvlUpAnim()
    {
        experiencePanelAnimator.SetBool("lvlUp", true);
        yield return new WaitForSeconds(0.5f);
        experiencePanelAnimator.SetBool("lvlUp", false);
    }
    #endregion
    // --------------------------------------------------------------------------------
    #region SOLDIER
    private void ResetSoldierPanel()
    {
        soldiers = 0;
        autorizedSoldiers = 0;
        ChangeText(SoldierPanelText, autorizedSoldiers.ToString());
        // Stops the previous refill loop so that only one loop counts soldiers after a replay.
        if (addAutorizedSoldiersCoroutine != null) StopCoroutine(addAutorizedSoldiersCoroutine);
        addAutorizedSoldiersCoroutine = StartCoroutine(AddAutorizedSoldiers(true));
    }

    private void ChangeImageAmount(Image img, float amount)
    {
        if (img) img.fillAmount = amount;
    }

    /// <summary>
    /// The first pass takes the wait branch, so refilling starts after 1 s. Each later soldier then
    /// takes 1.5 s: five 0.25 s fill steps of 20%, plus 0.25 s to clear.
    /// </summary>
    private IEnumerator AddAutorizedSoldiers(bool firstUse)
    {
        while (true)
        {
            // Refills only while field and ready soldiers together stay under maxChickens. For
            // example, 4 on the field and 6 ready gives 10, so the loop stops refilling.
            if (soldiers < maxChickens && autorizedSoldiers < maxChickens && !firstUse && soldiers + autorizedSoldiers < maxChickens)
            {
                // REFILL IMAGE
                // -------------------------------------------------------
                ChangeImageAmount(SoldierPanelImage, 0);
                yield return new WaitForSeconds(0.25f); ChangeImageAmount(SoldierPanelImage, 0.2f);
                yield return new WaitForSeconds(0.25f); ChangeImageAmount(SoldierPanelImage, 0.4f);
                yield return new WaitForSeconds(0.25f); ChangeImageAmount(SoldierPanelImage, 0.6f);
                yield return new WaitForSeconds(0.25f); ChangeImageAmount(SoldierPanelImage, 0.8f);
                yield return new WaitForSeconds(0.25f); ChangeImageAmount(SoldierPanelImage, 1f);
                // -------------------------------------------------------

                // ADD SOLDIER
                // -------------------------------------------------------
                autorizedSoldiers++;
                ChangeText(SoldierPanelText, autorizedSoldiers.ToString());
                yield return new WaitForSeconds(0.25f); ChangeImageAmount(SoldierPanelImage, 0);
                // -------------------------------------------------------
            }
            else
            {
                // RESET IMAGE
                // -------------------------------------------------------
                firstUse = false;
                // Shows a full bar when the cap is reached and at least one soldier is ready;
                // otherwise it shows an empty bar, checked again every second.
                ChangeImageAmount(SoldierPanelImage, autorizedSoldiers != 0 && (autorizedSoldiers == maxChickens || soldiers + autorizedSoldiers == maxChickens || soldiers == maxChickens) ? 1 : 0);
                yield return new WaitForSeconds(1f);
                // -------------------------------------------------------
            }
        }
    }

    /// <summary>
    /// Returns true and uses up one ready soldier only when one is ready, the field is under the
    /// cap, no cooldown is running, and both the soldier and spawner singletons allow it.
    /// </summary>
    public bool CanSpawnChicken()
    {
        // The 0.5 s cooldown from EnableSpawnSoldier blocks back-to-back spawns.
        if (autorizedSoldiers > 0 && soldiers < maxChickens && CastleSoldierScript.instance && !cantSpawnSoldier && SpawnerScript.instance && SpawnerScript.instance.canSpawn)
        {
            StartCoroutine(EnableSpawnSoldier());

            if (anim) StartCoroutine(AnimSpawnSoldier());

            // Moves one soldier from ready to the field, so the sum checked by the refill loop
            // does not change.
            soldiers++;
            autorizedSoldiers--;

            if (autorizedSoldiers <= 0)
            {
                ChangeImageAmount(SoldierPanelImage, 0);
            }

            ChangeText(SoldierPanelText, autorizedSoldiers.ToString());

            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns a random direction point, or the castle's own position when none was found in Awake.
    /// </summary>
    public Vector3 GetChickenDirections()
    {
        if (chickenDirections.Count > 0)
        {
            return chickenDirections[UnityEngine.Random.Range(0, chickenDirections.Count)].position;
        }
        else
        {
            return transform.position;
        }
    }

    /// <summary>
    /// Frees a place on the field so the refill loop can authorize another soldier; the count never
    /// drops below 0.
    /// </summary>
    public void RemoveSoldier()
    {
        if (soldiers > 0) soldiers--;
    }

    /// <summary>
    /// Holds cantSpawnSoldier for 0.5 s after each spawn.
    /// </summary>
    private IEnumerator EnableSpawnSoldier()
    {
        cantSpawnSoldier = true;
        yield return new WaitForSeconds(0.5f);
        cantSpawnSoldier = false;
    }

    private IEnumerator AnimSpawnSoldier()
    {
        anim.SetBool("spawn", true);
        yield return new WaitForSeconds(0.1f);
        anim.SetBool("spawn", false);
    }

    #endregion
}
