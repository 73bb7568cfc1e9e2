/*
 * Destroys its whole GameObject on Awake when enable is set, and otherwise does nothing.
 */
using UnityEngine;

public class ChangeStatusByPlatformScript : MonoBehaviour
{
    public bool enable;

    void Awake()
    {
        if (!enable)
        {
            return;
        }
            Destroy(gameObject);
    }
}
