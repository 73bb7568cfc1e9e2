/*
 * Runs a scrolling credits screen. StartCredits shows a background and places the credits at
 * height zero, and Update then moves them upward every frame. When a trigger named "End Credits"
 * is hit, EndCredits hides both and tells the main menu to close the credits. Whenever the screen
 * height changes, it also moves its box collider's centre to half that height plus 50.
 */
using UnityEngine;

public class CreditsScript : MonoBehaviour
{
    private GameObject creditsObject;
    private GameObject background;
    private BoxCollider box;

    private bool playCredits;

    private float height;

    private void Awake()
    {
        if (GetComponent<BoxCollider>())
        {
            box = GetComponent<BoxCollider>();
        }

        if (transform.Find("Background"))
        {
            background = transform.Find("Background").gameObject;
        }
        if (transform.Find("Credits"))
        {
            creditsObject = transform.Find("Credits").gameObject;
        }

        // Starting hidden goes through EndCredits, so it only takes effect when the main menu
        // controller already exists, and it also plays the mouse-up sound.
        EndCredits();
    }

    public void StartCredits()
    {
        if(creditsObject && background)
        {
            background.SetActive(true);
            creditsObject.transform.position = new Vector3(creditsObject.transform.position.x, 0, creditsObject.transform.position.z);
            creditsObject.SetActive(true);
            playCredits = true;
        }
    }

    public void EndCredits()
    {
        if (creditsObject && background && MainMenuController.instance)
        {
            PlayMouseUpEffect();
            background.SetActive(false);
            playCredits = false;
            creditsObject.SetActive(false);
            MainMenuController.instance.CloseCredits();
        }
    }

    private void Update()
    {
        // The lerp factor is 7 times the frame time, so at 0.02 seconds per frame the credits rise
        // 0.14 of 10 units, 1.4 units, per frame.
        if(playCredits)
        {
            // Moves a fraction of a 10-unit step each frame, scaled by frame time.
            creditsObject.transform.position = Vector3.Lerp(creditsObject.transform.position, new Vector3(creditsObject.transform.position.x, creditsObject.transform.position.y+10, creditsObject.transform.position.z), 7 * Time.deltaTime);
        }
        if(Screen.height != height)
        {
            height = Screen.height;
            if(box)
            {
                // With a 1080-pixel screen the centre becomes y 590; height starts at zero, so the
                // first Update always sets it.
                box.center = new Vector3(0, height / 2 + 50, 0);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
		if(other.name == "End Credits")
		{
			EndCredits();
		}
    }
	
	public void PlayMouseDownEffect()
    {
        if (UISoundEffectScript.instance)
        {
            UISoundEffectScript.instance.PlayMouseDownEffect();
        }
    }

    public void PlayMouseUpEffect()
    {
        if (UISoundEffectScript.instance)
        {
            UISoundEffectScript.instance.PlayMouseUpEffect();
        }
    }
}
