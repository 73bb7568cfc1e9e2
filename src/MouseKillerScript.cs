/*
 * Turns the pointer into gameplay actions. A coroutine casts a camera ray through the mouse every
 * 0.02 s against four layers. A floor hit fires arrows from the target toward the hit point, with
 * rate and spread set by the current ArrowType. Health and arrow-modifier hits call
 * ChangeDirection on those objects. A castle hit spawns a chicken when the target allows it.
 * ChangeArrowType switches modes and schedules a timed return to normal, and other scripts reach
 * it through the static instance.
 */
using System.Collections;
using UnityEngine;

public class MouseKillerScript : MonoBehaviour
{
    public static MouseKillerScript instance;

    int floorMask;
    int healthMask;
    int arrowModifierMask;
    int castleMask;
    float camRayLength = 30000;

    RaycastHit floorHit;
    RaycastHit healthHit;
    RaycastHit arrowModifierHit;
    RaycastHit castleHit;

    public bool test;
    TargetHealthScript THS;
    /// <summary>
    /// Floor point from the previous tick. Arrows fire only when the pointer has moved to a new
    /// point, so a still mouse fires nothing.
    /// </summary>
    Vector3 lastFloorHit;

    public GameObject arrows;
    public GameObject chickens;
    /// <summary>
    /// Seconds between volleys, equal to 1 / volleys per second. nextSpawnTime is the earliest
    /// Time.time for the next volley.
    /// </summary>
    float spawnTimeInterval;
    float nextSpawnTime;

    Vector3 normalScale = Vector3.one;
    Vector3 boldScale = new Vector3(2f, 2f, 2f);

    public ArrowType arrowType;

    Coroutine resetArrowTypeCoroutine;
    float angle;
    /// <summary>
    /// Volley shape for the current tick: count arrows, starting at angle degrees, each one step
    /// degrees after the last.
    /// </summary>
    int count, step;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Every enable starts in normal mode, which also sets the 7-per-second interval.
    /// </summary>
    void OnEnable()
    {
        ChangeArrowType(ArrowType.normal);
    }

    void Start()
    {
        // THS stays null when the tagged target has no TargetHealthScript, and the health and
        // modifier checks then skip their calls.
        if (GameObject.FindGameObjectWithTag("Target").GetComponent<TargetHealthScript>())
        {
            THS = GameObject.FindGameObjectWithTag("Target").GetComponent<TargetHealthScript>();
        }

        floorMask = LayerMask.GetMask("Floor");
        arrowModifierMask = LayerMask.GetMask("Arrow Modifier");
        healthMask = LayerMask.GetMask("Health");
        castleMask = LayerMask.GetMask("Castle");

        // Started once here, it loops until the component's coroutines stop.
        StartCoroutine(CustomFixedUpdate());
    }

    /// <summary>
    /// At 7 per second the interval is about 0.143 s, and at 16 per second it is 0.0625 s.
    /// </summary>
    void CalculateSpawnTimeInterval(float nbPerSecond)
    {
        spawnTimeInterval = 1 / nbPerSecond;
    }

    public void ChangeArrowType(ArrowType _arrowType)
    {
        arrowType = _arrowType;

        if (arrowType == ArrowType.fast)
        {
            CalculateSpawnTimeInterval(16);
        }
        else
        {
            CalculateSpawnTimeInterval(7);
        }

        // Non-normal modes stop the previous reset first, so a new pickup replaces the old
        // countdown rather than being cut short by it. Durations are: fast 10 s, two 20 s, three
        // 15 s, five 10 s, around 7 s, bold 5 s.
        if (arrowType != ArrowType.normal)
        {
            if (resetArrowTypeCoroutine != null)
            {
                StopCoroutine(resetArrowTypeCoroutine);
            }

            if (arrowType == ArrowType.fast)
            {
                resetArrowTypeCoroutine = StartCoroutine(ResetArrowType(10));
            }
            else if (arrowType == ArrowType.two)
            {
                resetArrowTypeCoroutine = StartCoroutine(ResetArrowType(20));
            }
            else if (arrowType == ArrowType.three)
            {
                resetArrowTypeCoroutine = StartCoroutine(ResetArrowType(15));
            }
            else if (arrowType == ArrowType.five)
            {
                resetArrowTypeCoroutine = StartCoroutine(ResetArrowType(10));
            }
            else if (arrowType == ArrowType.around)
            {
                resetArrowTypeCoroutine = StartCoroutine(ResetArrowType(7));
            }
            else if (arrowType == ArrowType.bold)
            {
                resetArrowTypeCoroutine = StartCoroutine(ResetArrowType(5));
            }
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the countdown pauses while Time.timeScale is 0.
    /// </summary>
    IEnumerator ResetArrowType(float time)
    {
        yield return new WaitForSeconds(time);

        ChangeArrowType(ArrowType.normal);
    }

    public IEnumerator CustomFixedUpdate()
    {
        while(true)
        {
            Ray camRay = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(camRay, out floorHit, camRayLength, floorMask))
            {
                // A volley needs all of these: the pointer has moved, the prefab is set and
                // carries ArrowsScript, and the rate limit has passed.
                if (lastFloorHit != floorHit.point && arrows && arrows.GetComponent<ArrowsScript>() && Time.time >= nextSpawnTime)
                {
                    // Worked spreads: two gives -5 and 5, three gives -10, 0 and 10, five gives
                    // -20 to 20 in steps of 10, and around gives seven arrows from -45 to 45 in
                    // 15-degree steps.
                    switch (arrowType)
                    {
                        case ArrowType.normal:
                        case ArrowType.fast:
                        case ArrowType.bold:
                            count = 1;
                            angle = 0;
                            step = 15;
                            break;
                        case ArrowType.two:
                            count = 2;
                            angle = -5;
                            step = 10;
                            break;
                        case ArrowType.three:
                            count = 3;
                            angle = -10;
                            step = 10;
                            break;
                        case ArrowType.five:
                            count = 5;
                            angle = -20;
                            step = 10;
                            break;
                        case ArrowType.around:
                            count = 7;
                            angle = -45;
                            step = 15;
                            break;
                    }

                    for (int i = 0; i < count; i++)
                    {
                        GameObject arrow = Instantiate(arrows, THS.transform.position, Quaternion.identity);
                        arrow.transform.localScale = arrowType == ArrowType.bold ? boldScale : normalScale;
                        // Bold arrows get twice the scale, 7 instead of 4 for the third argument
                        // and false for the fourth argument. All other types pass 4 and true.
                        arrow.GetComponent<ArrowsScript>().ChangePosition(floorHit.point, angle, arrowType == ArrowType.bold ? 7 : 4, arrowType != ArrowType.bold);
                        angle += step;
                    }

                    // Volleys can land only on polling ticks, so the real gap is the interval
                    // rounded up to the next tick.
                    nextSpawnTime = Time.time + spawnTimeInterval;
                }

                // Recorded even when no volley fired, so only further movement triggers the next
                // one.
                lastFloorHit = floorHit.point;
            }

            if (Physics.Raycast(camRay, out healthHit, camRayLength, healthMask))
            {
                // A collider on the Health layer reaches the HealthDonnorScript on itself or a
                // parent, and THS must be set for the call.
                if (healthHit.transform.gameObject && healthHit.transform.gameObject.GetComponentInParent<HealthDonnorScript>() && THS)
                {
                    healthHit.transform.gameObject.GetComponentInParent<HealthDonnorScript>().ChangeDirection();
                }
            }

            if (Physics.Raycast(camRay, out arrowModifierHit, camRayLength, arrowModifierMask))
            {
                if (arrowModifierHit.transform.gameObject && arrowModifierHit.transform.gameObject.GetComponentInParent<ArrowModifierScript>() && THS)
                {
                    arrowModifierHit.transform.gameObject.GetComponentInParent<ArrowModifierScript>().ChangeDirection();
                }
            }

            if (Physics.Raycast(camRay, out castleHit, camRayLength, castleMask))
            {
                // A chicken spawns only when the hit object itself carries TargetHealthScript and
                // TargetHealthScript.instance.CanSpawnChicken() returns true. Its directions come
                // from that same instance.
                if (castleHit.transform.gameObject && castleHit.transform.gameObject.GetComponent<TargetHealthScript>() && chickens && chickens.GetComponent<ChickenScript>() && TargetHealthScript.instance.CanSpawnChicken())
                {
                    GameObject chicken = Instantiate(chickens, THS.transform.position, Quaternion.identity);
                    chicken.GetComponent<ChickenScript>().ChangePosition(TargetHealthScript.instance.GetChickenDirections());
                }
            }

            // WaitForSeconds uses scaled time, so polling halts while the game is paused.
            yield return new WaitForSeconds(0.02f);
        }
    }

    /// <summary>
    /// normal has no timer, and every other value reverts to it after its duration.
    /// </summary>
    public enum ArrowType
    {
        normal,
        fast,
        two,
        three,
        five,
        around,
        bold
    }
}
