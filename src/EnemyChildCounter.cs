/*
 * Marks an area, named by its integer index, that tells any enemy entering it which EnemyCounter
 * slot it is in; without an integer name or a parent counter the component removes itself.
 */
using UnityEngine;

public class EnemyChildCounter : MonoBehaviour
{
    private EnemyCounter EC;
    private int index;

    private void Awake()
    {
        //get parent component first
        if (int.TryParse(transform.name, out index) && GetComponentInParent<EnemyCounter>())
        {
            EC = GetComponentInParent<EnemyCounter>();
        }
        else
        {
            Destroy(this);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.GetComponentInParent<EnemyHealthScript>())
        {
            other.GetComponentInParent<EnemyHealthScript>().SetEnemyCounter(EC, index);
        }   
    }

}
