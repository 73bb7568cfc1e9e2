/*
 * On Awake, hands the Projector on this object and every Projector found in its children to
 * ChangeProjector, then removes this component.
 */
using UnityEngine;

public class BlobShadowScript : MonoBehaviour
{
    private void Awake()
    {
        if (GetComponent<Projector>())
        {
            ChangeProjector(GetComponent<Projector>());
        }
        if (GetComponentsInChildren<Projector>().Length > 0)
            {
            Projector[] projectors = GetComponentsInChildren<Projector>();

            foreach (Projector p in projectors)
            {
                ChangeProjector(p);
            }
        }

        // Destroy(this) removes only this script, so the projectors themselves stay in place.
        Destroy(this);
    }

    void ChangeProjector(Projector p)
    {
    }
}
