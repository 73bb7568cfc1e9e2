/*
 * Runs a health bonus pickup that launches at a random speed, shows the castle model stored under
 * the CastleModelIndex pref, and homes toward the object tagged Target once ChangeDirection is
 * called. Die plays a bonus sound and destroys the object, guarded so it happens only once.
 */
using UnityEngine;

public class HealthDonnorScript : MonoBehaviour {

    private Transform target;
    private Rigidbody rb;
    public bool useDefaultX;
    private bool isStatic, isDead;

    private void Awake()
    {
        if (GameObject.FindGameObjectWithTag("Target"))
        {
            target = GameObject.FindGameObjectWithTag("Target").transform;
        }

        ChangeCastle();

        if (GetComponent<Rigidbody>())
        {
            rb = GetComponent<Rigidbody>();
            rb.velocity = transform.forward * Random.Range(5, 20);
        }
    }

    private void ChangeCastle()
    {
        if (transform.Find("Body"))
        {
            Transform b = transform.Find("Body");
            int n = b.childCount;

            // PlayerPrefs.GetInt returns 0 when the key is missing, so child "0" is shown by
            // default; an index with no matching child leaves every model hidden.
            int castleIndex = PlayerPrefs.GetInt("CastleModelIndex");

            if (n > 0)
            {
                GameObject[] model = new GameObject[n];

                for (int i = 0; i < n; i++)
                {
                    if (b.transform.Find(i.ToString()))
                    {
                        model[i] = b.transform.Find(i.ToString()).gameObject;
                        model[i].SetActive(i == castleIndex);
                    }
                }
            }

        }
    }

    private void Update()
    {
        if (isStatic && target)
        {
            // Clearing the velocity first means each frame's push starts fresh along the current
            // facing, so the object keeps turning toward Target instead of drifting on earlier
            // speed.
            rb.velocity = Vector3.zero;
            transform.LookAt(target);
            rb.AddRelativeForce(Vector3.forward * 1000);
        }
    }

    public void ChangeDirection()
    {
        if (!isStatic && target)
        {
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

            isDead = true;
            Destroy(gameObject);
        }
    }

}
