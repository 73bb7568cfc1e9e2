/*
 * Turns trigger overlaps into attack orders for the parent unit: soldiers react to objects tagged
 * Enemy, others to Soldier or Target, and the first match is kept in lastOther so later overlaps
 * are ignored until that object is destroyed.
 */
using UnityEngine;

public class EnemyDetectorScript : MonoBehaviour
{
    EnemyMovementScript EMS;
    bool isSoldier;

    public GameObject lastOther;

    void Awake()
    {
        if (GetComponentInParent<EnemyMovementScript>())
        {
            EMS = GetComponentInParent<EnemyMovementScript>();
            isSoldier = GetComponentInParent<EnemyMovementScript>().isSoldier;
        }
        else {
            // Without a parent movement script there is no unit to order, so the detector removes
            // itself.
            Destroy(gameObject);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (lastOther)
        {
            return;
        }

        if (isSoldier)
        {
            if (other.tag == "Enemy" && other.transform.parent)
            {
                EMS.AttackTarget(other.transform.parent);
                lastOther = other.transform.parent.gameObject;
            }
        }
        else {
            if (other.tag == "Soldier" && other.transform.parent)
            {
                EMS.AttackTarget(other.transform.parent);
                lastOther = other.transform.parent.gameObject;
            }
            else if (other.tag == "Target") {
                EMS.AttackTarget();
                lastOther = other.gameObject;
            }
        }
    }
}
