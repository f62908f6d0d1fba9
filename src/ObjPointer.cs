/*
 * Switches a tutorial pointer between three states: click (pointer plus circle effect), focus
 * (pointer only) and hidden.
 */
using UnityEngine;

public class ObjPointer : MonoBehaviour
{

    public Animator animPointer;
    public GameObject objEffectCircle;

    /// <summary>
    /// Each mode turns both objects on or off explicitly, so the modes can be called in any order.
    /// </summary>
    public void SetShowClick()
    {
        objEffectCircle.gameObject.SetActive(true);
        animPointer.gameObject.SetActive(true);
        animPointer.Play("TutorialIcon");
    }

    public void SetShowFocus()
    {
        objEffectCircle.gameObject.SetActive(false);
        animPointer.gameObject.SetActive(true);
        animPointer.Play("TutorialPointer");
    }

    public void SetCloseObj()
    {
        animPointer.gameObject.SetActive(false);
        objEffectCircle.gameObject.SetActive(false);
    }

}
