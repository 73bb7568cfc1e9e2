/*
 * On every physics step of overlap, sends its enemy's movement toward the parent of any collider
 * tagged "Enemy" inside its trigger; it destroys its object if no EnemyMovementScript is above it.
 */
using UnityEngine;

public class PlayerDetectorScript : MonoBehaviour
{
    private EnemyMovementScript EMS;

    private void Awake()
    {
        if (GetComponentInParent<EnemyMovementScript>())
        {
            EMS = GetComponentInParent<EnemyMovementScript>();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Enemy" && other.transform.parent)
        {
            EMS.MoveToTarget(other.transform.parent);
        }
    }
}
