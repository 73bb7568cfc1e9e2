/*
 * Sets the Animator's "index" integer to a random 0, 1 or 2 once, then removes itself.
 */
using UnityEngine;

public class BoatAnimScript : MonoBehaviour
{
    private void Awake()
    {
        if (GetComponent<Animator>())
        {
            GetComponent<Animator>().SetInteger("index", Random.Range(0, 3));
        }

        Destroy(this);
    }
}
