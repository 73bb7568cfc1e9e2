/*
 * Chicken projectile that runs toward a point, explodes on first contact with a living enemy and
 * damages enemies for a short window. ChangePosition launches it and arms a 5 s lifetime. The
 * first valid trigger cancels that timer and starts ActivateDeath, which swaps the body for the
 * death effect, stops the chicken, closes the damage window and schedules Delete. Delete reports
 * the removal to TargetHealthScript.instance before destroying the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChickenScript : MonoBehaviour
{
    private GameObject deathObject;
    private GameObject bodyObject;

    private Rigidbody rb;

    private bool canKill;
    private bool isDeleting;

    private Coroutine deleteCoroutine;

    private void Awake()
    {
        Transform target = GameObject.FindGameObjectWithTag("Target").transform;
        transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));

        // Needs Death and Body children and a Rigidbody; otherwise only this component is removed
        // and the GameObject stays.
        if (transform.Find("Death") && transform.Find("Body") && GetComponent<Rigidbody>())
        {
            deathObject = transform.Find("Death").gameObject;
            bodyObject = transform.Find("Body").gameObject;

            deathObject.SetActive(false);
            bodyObject.SetActive(true);

            rb = GetComponent<Rigidbody>();
        }
        else
        {
            Destroy(this);
        }
    }

    public void ChangePosition(Vector3 target)
    {
        if (ChickenSoundScript.instance)
        {
            ChickenSoundScript.instance.PlayChickenEffect();
        }

        // Flattening the target to the chicken's own height keeps LookAt and the velocity
        // horizontal.
        target = new Vector3(target.x, transform.position.y, target.z);

        transform.LookAt(target);
        // Spawns 4 units along the new facing from the world origin, 2 units up, then moves at 10
        // units per second.
        transform.position = transform.forward * 4f + new Vector3(0, 2, 0);
        rb.velocity = transform.forward * 10f;

        // Repeated calls do not stack lifetime timers, and none starts once the explosion has
        // begun.
        if(deleteCoroutine == null && !isDeleting)
        {
            deleteCoroutine = StartCoroutine(Delete(5));
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Arrow" || other.tag == "Floor Collider" || other.tag == "Soldier")
        {
            return;
        }

        if (other.GetComponentInParent<EnemyHealthScript>() && !other.GetComponentInParent<EnemyHealthScript>().isDead)
        {
            // Only the first living enemy starts the explosion; later contacts go straight to the
            // damage check.
            if(!isDeleting)
            {
                canKill = true;

                isDeleting = true;

                if (deleteCoroutine != null)
                {
                    StopCoroutine(deleteCoroutine);
                }

                StartCoroutine(ActivateDeath());
            }

            // canKill stays true for about 0.25 s (0.05 s before the explosion plus 0.2 s after
            // it), and every living enemy entering the trigger in that time loses 4.
            if(canKill)
            {
                other.GetComponentInParent<EnemyHealthScript>().RemoveHp(true, 0, 4);
            }           
        }
    }

    private IEnumerator ActivateDeath()
    {
        yield return new WaitForSeconds(0.05f);

        if (ChickenSoundScript.instance)
        {
            ChickenSoundScript.instance.PlayExplosionEffect();
        }

        bodyObject.SetActive(false);
        deathObject.SetActive(true);

        yield return new WaitForSeconds(0.2f);

        rb.velocity = Vector3.zero;
        canKill = false;

        deleteCoroutine = StartCoroutine(Delete(1));
    }

    private IEnumerator Delete(float time = 0)
    {
        yield return new WaitForSeconds(time);

        // Runs for both endings, the 5 s timeout and the explosion.
        TargetHealthScript.instance.RemoveSoldier();
        Destroy(gameObject);
    }
}
