/*
 * Speech bubble that follows the target on screen and plays a randomly chosen line in several
 * parts. ChooseTalk picks an array, Talk picks one entry and splits it at '/' into sentences, and
 * TalkStep shows them one at a time, each step starting the next. ChangeHeight and GetAddedTime
 * map sentence length onto the same 20-character bands, resizing the bubble and lengthening its
 * display time. FixedUpdate moves the bubble next to the target's screen point on every physics
 * step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TalkScript : MonoBehaviour
{
    public enum TalkType { debut, rank, end, dragon, special };

    /// <summary>
    /// Set in Awake, so the last bubble to wake is the one reached through instance.
    /// </summary>
    public static TalkScript instance;

    private Text txt;
    private Animator anim;
    private RectTransform rt;

    [TextArea]
    public string[] debutTalk;
    [TextArea]
    public string[] rankTalk;
    [TextArea]
    public string[] endTalk;
    [TextArea]
    public string[] dragonTalk;
    [TextArea]
    public string[] specialTalk;
    public TalkType talkType;

    private Coroutine talkStepCoroutine;
    private string nextTalk;

    // Position
    private Camera cam;
    private Transform target;
    private float width;
    private float height;

    private void Awake()
    {
        instance = this;

        if(GetComponent<Animator>())
        {
            anim = GetComponent<Animator>();
        }

        if(GetComponentInChildren<Text>())
        {
            txt = GetComponentInChildren<Text>();
            txt.text = string.Empty;
        }

        if(Camera.main)
        {
            cam = Camera.main;
        }

        if (GameObject.FindGameObjectWithTag("Target"))
        {
            target = GameObject.FindGameObjectWithTag("Target").transform;
        }

        // The cast needs the object to carry a RectTransform; width and height are cached for the
        // offset in FixedUpdate.
        rt = (RectTransform)transform;
        width = rt.rect.width;
        height = rt.rect.height;
    }

    /// <summary>
    /// Example: 45 characters falls in the up-to-60 band, so the height is 50 plus 10 of padding,
    /// giving 60. Anything over 160 characters jumps to 150. height is read again so FixedUpdate
    /// offsets by the new size.
    /// </summary>
    private void ChangeHeight(int strLength)
    {
        int newHeight;

        if (strLength <= 20)
        {
            newHeight = 30;
        }
        else if (strLength <= 40)
        {
            newHeight = 40;
        }
        else if (strLength <= 60)
        {
            newHeight = 50;
        }
        else if (strLength <= 80)
        {
            newHeight = 60;
        }
        else if (strLength <= 100)
        {
            newHeight = 70;
        }
        else if (strLength <= 120)
        {
            newHeight = 80;
        }
        else if (strLength <= 140)
        {
            newHeight = 90;
        }
        else if (strLength <= 160)
        {
            newHeight = 100;
        }
        else
        {
            newHeight = 150;
        }

        rt.sizeDelta = new Vector2(rt.sizeDelta.x, newHeight + 10);
        height = rt.rect.height;
    }

    // Choisit la bonne phrase si la régle d'un world talk est donnée
    public void ChooseTalk()
    {
        talkType = TalkType.debut;

        string[] arrayToUse = null;
        switch (talkType)
        {
            case TalkType.debut:
                arrayToUse = debutTalk;
                break;

            case TalkType.rank:
                arrayToUse = rankTalk;
                break;

            case TalkType.end:
                arrayToUse = endTalk;
                break;

            case TalkType.dragon:
                arrayToUse = dragonTalk;
                break;

            case TalkType.special:
                arrayToUse = specialTalk;
                break;
        }

        // An empty array shows nothing and leaves any running talk alone.
        if (arrayToUse.Length > 0)
        {
            Talk(arrayToUse);
        }
    }

    // Renvoi le talk choisit
    private void Talk(string[] talks)
    {
        int talkCount = talks.Length;
        // Integer Random.Range excludes its maximum, so it returns a valid index from 0 to
        // talkCount-1.
        string newTalk = talks[Random.Range(0, talkCount)];

        // Sépare les phrases grâce au mots clés
        string[] completeTalk = newTalk.Split('/');

        // Stop la coroutine s'il y en a déjà une
        ResetTalkStep();

        // Commence la coroutine des étapes de parlé
        talkStepCoroutine = StartCoroutine(TalkStep(completeTalk, 0, Random.Range(2, 4)));
    }

    // Stop la coroutine s'il y en a déjà une
    private void ResetTalkStep()
    {
        if (talkStepCoroutine != null)
        {
            StopCoroutine(talkStepCoroutine);
        }
    }

    // Coroutine pour dire chaque phrase d'un talk à la suite
    private IEnumerator TalkStep(string[] talk, int index, float time)
    {
        // The Animator "index" runs 0 before a sentence, 1 while it is shown, then 2 and back to
        // 0.
        if (anim)
        {
            anim.SetInteger("index", 0);
        }

        yield return new WaitForSeconds(0.5f);

        if (anim && talk.Length > index)
        {
            anim.SetInteger("index", 1);
        }

        // Once index passes the last sentence the text is kept and nextTalk is empty (length 0),
        // so that extra step only waits and then clears txt. A two-sentence talk runs steps 0, 1
        // and 2.
        if(talk.Length > index)
        {
            nextTalk = talk[index];

            ChangeHeight(nextTalk.Length);
            txt.text = nextTalk; // Renvoi le dialogue courant
        }        

        // Example: a 45-character sentence with a base time of 3 stays up for 3 + 1 = 4 s.
        yield return new WaitForSeconds(time + GetAddedTime(nextTalk.Length)); // Ecran courant pendant Xs
        nextTalk = string.Empty;

        if (anim)
        {
            anim.SetInteger("index", 2);
        }

        yield return new WaitForSeconds(0.5f);

        if(anim)
        {
            anim.SetInteger("index", 0);
        }

        yield return new WaitForSeconds(1f);

        ResetTalkStep(); // Stop la coroutine s'il y en a déjà une

        // Each step starts the next rather than looping, so the stored handle always points to the
        // current step and Talk can cancel the chain through it.
        if (talk.Length > index)
        {
            talkStepCoroutine = StartCoroutine(TalkStep(talk, index + 1, Random.Range(2, 4)));
        }
        else
        {
            txt.text = string.Empty;
        }
    }

    // Ajoute du temps en fonction de la taille de la phrase dite
    private float GetAddedTime(int strLength)
    {
        // Each band above 20 characters adds half a second: 45 characters gives 2 × 0.5 = 1 s, and
        // over 160 gives 4 s.
        float addedTime = 0;

        if (strLength <= 20)
        {
            addedTime = 0f;
        }
        else if (strLength <= 40)
        {
            addedTime = 1f;
        }
        else if (strLength <= 60)
        {
            addedTime = 2f;
        }
        else if (strLength <= 80)
        {
            addedTime = 3f;
        }
        else if (strLength <= 100)
        {
            addedTime = 4f;
        }
        else if (strLength <= 120)
        {
            addedTime = 5f;
        }
        else if (strLength <= 140)
        {
            addedTime = 6f;
        }
        else if (strLength <= 160)
        {
            addedTime = 7f;
        }
        else
        {
            addedTime = 8f;
        }

        return addedTime * 0.5f;
    }

    private void FixedUpdate()
    {
        // Needs cam and target to have been found in Awake. The bubble is moved right by half its
        // width plus 25 and up by half its height from the target's screen point.
        transform.position = RectTransformUtility.WorldToScreenPoint(cam, target.position);
        transform.position = new Vector3(transform.position.x + width / 2 + 25, transform.position.y + height / 2, transform.position.z);
    }
}
