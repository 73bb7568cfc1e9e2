/*
 * Arrow projectile that shows the saved castle model, is fired along a line and damages enemies it
 * passes through. Awake picks the model and turns the arrow toward the target. ChangePosition
 * places it, plays a sound, launches it along its negative up axis and schedules removal after 0.5
 * s. OnTriggerEnter deals damage while canKill holds, and DisableKill turns that off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArrowsScript : MonoBehaviour
{
    private bool canKill;
    private bool destroyable;

    private void Awake()
    {
        ChangeCastle();

        canKill = true;

        Transform target = GameObject.FindGameObjectWithTag("Target").transform;
        transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));
        transform.rotation *= Quaternion.Euler(-90, 0, 0);
    }

    public void ChangePosition(Vector3 target, float angle, float distance, bool _destroyable)
    {
        transform.LookAt(target);
        transform.rotation *= Quaternion.Euler(-90, angle, 0);
        // The spawn point is measured from the world origin: distance units along the same
        // direction the velocity below uses, raised 2 units.
        transform.position = -transform.up * distance + new Vector3(0, 2, 0);
       
        if (ArrowSoundScript.instance)
        {
            ArrowSoundScript.instance.PlayEffect();
        }

        GetComponent<Rigidbody>().velocity = -transform.up * 99;
        StartCoroutine(Delete(0.5f));

        destroyable = _destroyable;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Other arrows, the floor and soldiers are ignored, so they neither take damage nor remove
        // the arrow.
        if(other.tag == "Arrow" || other.tag == "Floor Collider" || other.tag == "Soldier")
        {
            return;
        }

        // Only enemies whose movement script has isSoldier false are hit, and only while canKill
        // is still true.
        if (other.GetComponentInParent<EnemyHealthScript>() && other.GetComponentInParent<EnemyMovementScript>() && !other.GetComponentInParent<EnemyMovementScript>().isSoldier && canKill)
        {
            // Random.Range(0, 3) returns 0, 1 or 2, so a destroyable arrow has a one-in-three
            // chance of being removed when it hits a living enemy. A non-destroyable arrow is only
            // removed by the timed Delete.
            if(!other.GetComponentInParent<EnemyHealthScript>().isDead && destroyable && Random.Range(0, 3) == 0)
            {
                StartCoroutine(Delete());
            }

            // Non-destroyable arrows deal 2 per hit and destroyable ones deal 1.
            if(!destroyable)
            {
                other.GetComponentInParent<EnemyHealthScript>().RemoveHp(true, 0, 2);
            }
            else
            {
                other.GetComponentInParent<EnemyHealthScript>().RemoveHp(true, 0, 1);
            }
        }
    }

    public void DisableKill()
    {
        canKill = false;
    }

    private IEnumerator Delete(float time = 0)
    {
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }

    /// <summary>
    /// Shows only the child of Body whose name equals the saved CastleModelIndex. PlayerPrefs
    /// returns 0 when the key is unset. Children named 0 to childCount-1 are hidden, and children
    /// with other names are left as they are.
    /// </summary>
    private void ChangeCastle()
    {
        if (transform.Find("Body"))
        {
            Transform body = transform.Find("Body");
            int bodyChildCount = body.childCount;

            int castleIndex = PlayerPrefs.GetInt("CastleModelIndex");

            if (bodyChildCount > 0)
            {
                for (int i = 0; i < bodyChildCount; i++)
                {
                    if (body.transform.Find(i.ToString()))
                    {
                        body.transform.Find(i.ToString()).gameObject.SetActive(i == castleIndex);
                    }

                }
            }
        }
    }
}
