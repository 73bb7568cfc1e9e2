/*
 * On devices without a gyroscope, tilts the object toward the mouse ray's floor hit. The x angle
 * is minus hit x, y is hit y, and z is their sum, blended by 10 × deltaTime per physics step.
 */
using UnityEngine;

public class MouseRotateScript : MonoBehaviour {

    int floorMask;
    float camRayLength = 30000;

    RaycastHit floorHit;

    void Start()
    {
        if (SystemInfo.supportsGyroscope)
        {
            // Destroy is deferred, so the rest of Start still runs.
            Destroy(this);
        } 

        floorMask = LayerMask.GetMask("Floor");
    }

    void FixedUpdate ()
    {
        Ray camRay = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(camRay, out floorHit, camRayLength, floorMask))
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(-floorHit.point.x, floorHit.point.y, floorHit.point.x + floorHit.point.y)), 10 * Time.deltaTime);
        }
    }
}
