/*
 * Runs a bonus pickup that flies off at a random speed, shows one randomly chosen model, and on
 * Die hands the matching arrow type to MouseKillerScript. Awake picks the model index and launch
 * speed; ChangeDirection switches it into homing mode, which Update then drives toward the object
 * tagged Target every frame; Die plays a sound, applies the bonus once and destroys the object.
 */
using UnityEngine;

public class ArrowModifierScript : MonoBehaviour {

    private Transform target;
    private Rigidbody rb;
    private int index;
    /// <summary>
    /// isStatic turns on homing in Update; isDead keeps Die from applying its bonus twice before
    /// Destroy takes effect at the end of the frame.
    /// </summary>
    private bool isStatic, isDead;

    private void Awake()
    {
        if (GameObject.FindGameObjectWithTag("Target"))
        {
            target = GameObject.FindGameObjectWithTag("Target").transform;
        }

        Change();

        if (GetComponent<Rigidbody>())
        {
            rb = GetComponent<Rigidbody>();
            // Random.Range with int arguments excludes the upper bound, so the launch speed is a
            // whole number from 5 to 19.
            rb.velocity = transform.forward * Random.Range(5, 20);
        }
    }

    private void Change()
    {
        if (transform.Find("Body"))
        {
            Transform b = transform.Find("Body");
            int n = b.childCount;

            // With n children, index falls in 0..n-1; e.g. n = 6 gives 0..5, one for each case in
            // Die, while an index above 5 shows a model but changes no arrow type.
            index = Random.Range(0, n);

            if (n > 0)
            {
                GameObject[] model = new GameObject[n];

                for (int i = 0; i < n; i++)
                {
                    // Children are looked up by the names "0", "1" and so on, and only the one
                    // whose name matches index stays active.
                    if (b.transform.Find(i.ToString()))
                    {
                        model[i] = b.transform.Find(i.ToString()).gameObject;
                        model[i].SetActive(i == index);
                    }
                }
            }

        }
    }

    private void Update()
    {
        if (isStatic && target)
        {
            // Clearing the velocity before adding the force means each frame's push starts fresh
            // along the new facing, so speed from earlier frames does not build up.
            rb.velocity = Vector3.zero;
            transform.LookAt(target);
            rb.AddRelativeForce(Vector3.forward * 1000);
        }
    }

    public void ChangeDirection()
    {
        if (!isStatic && target)
        {
            // The object is lifted 4 units once as homing starts; the isStatic guard keeps later
            // calls from lifting it again.
            transform.position = new Vector3(transform.position.x, transform.position.y + 4, transform.position.z);
            isStatic = true;

            if (BonusSoundScript.instance)
            {
                BonusSoundScript.instance.PlayEffect(0);
            }
        }
    }

    public void Die()
    {
        if (!isDead)
        {
            if (BonusSoundScript.instance)
            {
                BonusSoundScript.instance.PlayEffect(1);
            }

            switch (index)
            {
                case 0:
                    // The fast arrow
                    MouseKillerScript.instance.ChangeArrowType(MouseKillerScript.ArrowType.fast);
                    break;
                case 1:
                    // Two arrows :)
                    MouseKillerScript.instance.ChangeArrowType(MouseKillerScript.ArrowType.two);
                    break;
                case 2:
                    // Three arrows :O
                    MouseKillerScript.instance.ChangeArrowType(MouseKillerScript.ArrowType.three);
                    break;
                case 3:
                    // Five arrows ! :-D
                    MouseKillerScript.instance.ChangeArrowType(MouseKillerScript.ArrowType.five);
                    break;
                case 4:
                    // The around arrow
                    MouseKillerScript.instance.ChangeArrowType(MouseKillerScript.ArrowType.around);
                    break;
                case 5:
                    // The Bold arrow
                    MouseKillerScript.instance.ChangeArrowType(MouseKillerScript.ArrowType.bold);
                    break;
            }

            isDead = true;
            Destroy(gameObject);
        }   
    }

}
