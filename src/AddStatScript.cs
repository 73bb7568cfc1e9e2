/*
 * Upgrade buttons that spend attribute points. Each public handler checks that the
 * TargetHealthScript and StatScript singletons exist, that no cooldown is running and that at
 * least one attribute point remains. It then passes the upgrade to TargetHealthScript and starts a
 * half-second animation that blocks further presses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AddStatScript : MonoBehaviour
{
    private Animator anim;

    private bool canAdd;

    /// <summary>
    /// Without an Animator the component removes itself, so the handlers never run with a null
    /// anim.
    /// </summary>
    private void Awake()
    {
        if(GetComponent<Animator>())
        {
            anim = GetComponent<Animator>();
            anim.SetBool("anim", false);
            canAdd = true;
        }
        else
        {
            Destroy(this);
        }
    }

    public void AddDamage()
    {
        if(!TargetHealthScript.instance || !StatScript.instance)
        {
            return;
        }

        // This only checks that points remain; nothing here spends them.
        if (!canAdd || StatScript.instance.attributePoint <= 0)
        {
            return;
        }

        TargetHealthScript.instance.AddDamage();
        StartCoroutine(PlayAnim());
       
    }

    public void AddHealth()
    {
        if (!TargetHealthScript.instance || !StatScript.instance)
        {
            return;
        }

        if (!canAdd || StatScript.instance.attributePoint <= 0)
        {
            return;
        }

        TargetHealthScript.instance.AddHealth();
        StartCoroutine(PlayAnim());
    }

    public void AddArmor()
    {
        if (!TargetHealthScript.instance || !StatScript.instance)
        {
            return;
        }

        if (!canAdd || StatScript.instance.attributePoint <= 0)
        {
            return;
        }

        TargetHealthScript.instance.AddArmor();
        StartCoroutine(PlayAnim());
    }

    /// <summary>
    /// Clears canAdd for 0.5 s while the "anim" flag is on, so rapid clicks apply at most one
    /// upgrade per half second.
    /// </summary>
    private IEnumerator PlayAnim()
    {
        canAdd = false;
        anim.SetBool("anim", true);
        yield return new WaitForSeconds(0.5f);
        canAdd = true;
        anim.SetBool("anim", false);
    }
}
