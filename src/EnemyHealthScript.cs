using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealthScript : MonoBehaviour
{
    public int hp;
    public bool hideSlider;
    int maxHp;

    public Slider hpSlider;
    Transform myTransform;
    public float hpSliderPositionY;

    public int armor;
    public GameObject armorImagePrefab;

    Text armorImageText;
    GameObject armorImageObject;

    Camera cam;
    Vector2 hpSliderPositionVector2, ScoreObtainedPositionVector2;

    public Transform scoreObtained;
    public bool cantBeHurt, isDead;

    EnemyCounter EC;
    int ECIndex;
    bool counted;

    void Awake()
    {
        Init();
    }

    public void Init()
    {
        // A zero or negative hp would make the unit die on its first hit, so it is raised to 1;
        // maxHp keeps this start value for score and experience.
        hp = hp <= 0 ? 1 : hp;
        maxHp = hp;
        myTransform = transform;

        if (Camera.main)
        {
            cam = Camera.main;
        }

        // The slider is cloned into the menu canvas; the prefab reference is replaced by the
        // clone, so calling Init again clones the clone.
        if (hpSlider && scoreObtained && MainMenuController.instance)
        {
            // spawn a new slider in canvas
            hpSlider = Instantiate(hpSlider, MainMenuController.instance.transform);

            // fix first position
            hpSlider.transform.position = new Vector3(-9999, -9999, 1);

            // make sure it is behind
            hpSlider.transform.SetAsFirstSibling();

            // assign values to slider
            hpSlider.maxValue = hp;
            hpSlider.value = hp;

            // disable if slider should be invisible (boss)
            hpSlider.gameObject.SetActive(!hideSlider);
        }

        // Armor images also use MainMenuController.instance as parent, but only the slider branch
        // checks it exists.
        if (armorImagePrefab && armor > 0)
        {
            // spawn armor images in canvas
            armorImageObject = Instantiate(armorImagePrefab, MainMenuController.instance.transform);

            // fix first position
            armorImageObject.transform.position = new Vector3(-9999, -9999, 1);

            // make sure it is behind
            armorImageObject.transform.SetAsFirstSibling();

            // remove animator component, because we dont want animation
            if (armorImageObject.GetComponent<Animator>())
            {
                Destroy(armorImageObject.GetComponent<Animator>());
            }

            // scale
            armorImageObject.transform.localScale = new Vector3(0.185f, 0.185f, 0.185f);

            ChangeObjectStatus(armorImageObject, true);

            if (armorImageObject.GetComponentInChildren<Text>())
            {
                armorImageText = armorImageObject.GetComponentInChildren<Text>();

                ChangeText(armorImageText, armor.ToString());
            }
        }
    }

    // change text faster and safer
    void ChangeText(Text obj, string value)
    {
        if (!obj)
        {
            return;
        }

        obj.text = value;
    }

    // change object status to active or not
    void ChangeObjectStatus(GameObject obj, bool active = false)
    {
        if (obj)
        {
            obj.SetActive(active);
        }
    }

    void FixedUpdate()
    {
        // position hp slider to top of enemy head
        if (hpSlider)
        {
            // Both bars are placed from the world position plus a height offset; armor sits 2
            // units higher. With no main camera, cam stays null.
            hpSliderPositionVector2 = RectTransformUtility.WorldToScreenPoint(
                cam,
                new Vector3(
                    myTransform.position.x,
                    myTransform.position.y + hpSliderPositionY,
                    myTransform.position.z
                )
            );

            hpSlider.transform.position = hpSliderPositionVector2;
        }

        // also armor images
        if (armorImageObject)
        {
            hpSliderPositionVector2 = RectTransformUtility.WorldToScreenPoint(
                cam,
                new Vector3(
                    myTransform.position.x,
                    myTransform.position.y + hpSliderPositionY + 2, // a little above the slider (height)
                    myTransform.position.z
                )
            );

            armorImageObject.transform.position = hpSliderPositionVector2;
        }
    }

    // spawn point after death
    void SpawnScoreObtained(int score)
    {
        // only spawn point obtained when there is a text component inside
        if (scoreObtained.GetComponentInChildren<Text>())
        {
            // The text is set on the prefab before cloning, so the clone carries the score;
            // scoreObtained then points at the clone.
            scoreObtained.GetComponentInChildren<Text>().text = score.ToString();

            scoreObtained = Instantiate(scoreObtained, MainMenuController.instance.transform);

            ScoreObtainedPositionVector2 = RectTransformUtility.WorldToScreenPoint(
                cam,
                myTransform.position
            );

            scoreObtained.transform.position = ScoreObtainedPositionVector2;
        }
    }

    /// <summary>
    /// useStat true uses the global stat damage times multiply; false uses the given damage. Armor
    /// absorbs whole hits: each hit removes multiply armor points and no hp, e.g. armor 2 with
    /// multiply 1 takes two hits before hp drops.
    /// </summary>
    public void RemoveHp(bool useStat = true, int damage = 0, int multiply = 1)
    {
        // stop function if the player already won or lose or this is dead
        if (TargetHealthScript.instance.isDead || isDead || !canRemoveHp)
        {
            return;
        }

        // check for another conditions
        if (!hpSlider || !scoreObtained)
        {
            return;
        }

        if (armor > 0)
        {
            // Armor hits block further damage for 0.5 s, hp hits for 0.15 s.
            StartCoroutine(AllowHpRemoval(0.5f));

            // decrease the armor
            armor -= multiply;

            ChangeText(armorImageText, armor.ToString());

            if (armor <= 0)
            {
                armor = 0;
                ChangeObjectStatus(armorImageObject, false);
            }
        }
        else {

            StartCoroutine(AllowHpRemoval(0.15f));

            if (StatScript.instance && useStat)
            {
                hp -= StatScript.instance.damage * multiply;
            }
            else if (!useStat) {
                hp -= damage * multiply;
            }

            if (EnemySoundScript.instance)
            {
                EnemySoundScript.instance.PlayHurtEffect();
            }

            // change hp slider value
            hpSlider.value = hp;
        }

        // Hurt reaction only plays for stat-based hits, so unit-to-unit hits (useStat false) do
        // not stagger.
        if (!cantBeHurt && useStat && GetComponent<EnemyMovementScript>())
        {
            GetComponent<EnemyMovementScript>().Hurt();
        }

        if (hp <= 0)
        {
            Die();
        }
    }

    bool canRemoveHp = true;

    IEnumerator AllowHpRemoval(float t)
    {
        canRemoveHp = false;

        yield return new WaitForSeconds(t);

        canRemoveHp = true;
    }

    // function to disable or remove this enemy
    public void Die(bool withScore = true, bool instantly = false)
    {
        // stop function if dont have movement script
        if (!GetComponent<EnemyMovementScript>())
        {
            return;
        }

        // create a variable for enemy movement script
        EnemyMovementScript EMS = GetComponent<EnemyMovementScript>();

        // reset enemy counter
        if (!EMS.isSoldier)
        {
            ResetEnemyCounter();
        }
        else {
            withScore = false;
        }

        isDead = true;

        // disable this hp
        if (hpSlider)
        {
            StartCoroutine(Remove(hpSlider.gameObject, withScore ? 0.5f : 0));
        }

        // also remove armor image
        if (armorImageObject)
        {
            Destroy(armorImageObject);
        }

        if (withScore)
        {
            // spawn point obtained
            SpawnScoreObtained(maxHp);

            // add score
            ScoreScript.instance.ChangeScore(maxHp);

            // add experience
            if (TargetHealthScript.instance)
            {
                // Experience is twenty times the starting hp, e.g. maxHp 10 gives 200.
                TargetHealthScript.instance.AddExperience(maxHp * 20);
            }

            if (ScoreSoundScript.instance)
            {
                ScoreSoundScript.instance.PlayPointEarnedEffect();
            }

            // stop movement
            EMS.StopMovement();
        }

        // die
        EMS.Die(!withScore && !EMS.isSoldier || instantly);
    }

    IEnumerator Remove(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);

        // remove
        if (obj)
        {
            Destroy(obj);
        }
    }

    /// <summary>
    /// Registers once per enemy; soldiers are never counted, so ResetEnemyCounter only affects
    /// enemies.
    /// </summary>
    public void SetEnemyCounter(EnemyCounter _EC, int index)
    {
        // dont do anything if this is not an enemy
        if (!GetComponent<EnemyMovementScript>())
        {
            return;
        }

        // stop if already counted or if soldier
        if (counted || GetComponent<EnemyMovementScript>().isSoldier)
        {
            return;
        }

        counted = true;

        ECIndex = index;

        EC = _EC;

        EC.Count(index, true);
    }

    void ResetEnemyCounter()
    {
        if (EC)
        {
            EC.Count(ECIndex, false);
        }
    }
}
