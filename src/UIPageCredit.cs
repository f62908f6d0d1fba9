/*
 * Credit page that plays its open or close animation after the base call, then calls FinishOpenUI
 * or FinishCloseUI in the same call without waiting for the animation.
 */
using UnityEngine;

public class UIPageCredit : UIBase
{
    public Animator animUI;
    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        animUI.Play("AnimOpen");
        FinishOpenUI();
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        animUI.Play("AnimClose");
        FinishCloseUI();
    }

   
}
