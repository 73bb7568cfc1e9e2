/*
 * Remove destroys the whole GameObject this component is on, not just the component.
 */
using UnityEngine;

public class RemoveScript : MonoBehaviour
{
    public void Remove()
    {
        Destroy(gameObject);
    }
}
