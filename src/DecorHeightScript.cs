/*
 * Lowers the object once by a random amount from a to b divided by ten, so a = 0 and b = 5 give up
 * to 0.5 units, then removes itself.
 */
using UnityEngine;

public class DecorHeightScript : MonoBehaviour
{
    public float a, b;

    void Awake()
    {
        float nb = Random.Range(a, b);
        transform.position = new Vector3(transform.position.x, transform.position.y - nb / 10f, transform.position.z);

        Destroy(this);
    }
}
