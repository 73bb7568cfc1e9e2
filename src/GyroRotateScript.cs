/*
 * Rotates the object each frame by the gyroscope's unbiased rotation rate, with the z axis
 * flipped. On devices without a gyroscope the component removes itself in Start. The optional text
 * shows whether a gyroscope is supported.
 */
using UnityEngine;
using UnityEngine.UI;

public class GyroRotateScript : MonoBehaviour
{
    public Text textTest;

    private float x, y, z;

    void Start()
    {
        if (textTest)
        {
            textTest.text = SystemInfo.supportsGyroscope.ToString();
        }

        // The gyro has to be enabled before rotationRateUnbiased reports values.
        if (SystemInfo.supportsGyroscope)
            {
                Input.gyro.enabled = true;
            }
            else
            {
                Destroy(this);
            }
        }

    void Update()
    {
        x = Input.gyro.rotationRateUnbiased.x;
        y = Input.gyro.rotationRateUnbiased.y;
        z = -Input.gyro.rotationRateUnbiased.z;

        // Rotation rates are radians a second, turned into degrees over this frame's time.
        float step = Mathf.Rad2Deg * Time.deltaTime;
        transform.Rotate(x * step, y * step, z * step);
    }
}
