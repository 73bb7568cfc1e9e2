/*
 * Turns a visible spawn marker into a bare transform. On Awake it removes its renderer and mesh
 * filter and faces the object tagged "Target", or faces directly away from it when reverseLookAt
 * is set. It then removes this component.
 */
using UnityEngine;

public class SpawnerChildScript : MonoBehaviour
{
    public bool reverseLookAt = false;

    private void Awake()
    {
        if (GetComponent<Renderer>())
        {
            Destroy(GetComponent<Renderer>());
        }
        if (GetComponent<MeshFilter>())
        {
            Destroy(GetComponent<MeshFilter>());
        }
        if (GameObject.FindGameObjectWithTag("Target"))
        {
            transform.LookAt(GameObject.FindGameObjectWithTag("Target").transform);
            if (reverseLookAt)
            {
                transform.rotation = Quaternion.LookRotation(transform.position - GameObject.FindGameObjectWithTag("Target").transform.position);
            }
        }
        Delete();
    }

    private void Delete()
    {
        Destroy(this);
    }
}
