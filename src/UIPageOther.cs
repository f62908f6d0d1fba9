/*
 * Menu page whose handlers each raise one matching UnityEvent, so the listeners wired to each
 * event decide what every button does. Opening and closing call the UIBase methods and finish
 * right away, with no animation.
 */
using UnityEngine;
using UnityEngine.Events;
public class UIPageOther : UIBase
{
    /// <summary>
    /// One event per button; invoking an event with no listeners does nothing.
    /// </summary>
    public UnityEvent OnButtonProfileClick,OnButtonCollectionClick,OnButtonAchievementClick,OnButtonLoginRewardClick,OnButtonCraftItemClick,OnButtonClaimCodeClick,OnButtonSettingClick,OnButtonLogoutClick,OnButtonCreditClick;

    public void HandleOnButtonProfileClick() {
        OnButtonProfileClick.Invoke();
    }

    public void HandleOnButtonCollectionClick(){
        OnButtonCollectionClick.Invoke();
    }

    public void HandleOnButtonAchievementClick(){
        OnButtonAchievementClick.Invoke();
    }

    /// <summary>
    /// Raises OnButtonLoginRewardClick although the handler name lacks "Button".
    /// </summary>
    public void HandleOnLoginRewardClick(){
        OnButtonLoginRewardClick.Invoke();
    }

    public void HandleOnButtonCraftItemClick() {
        OnButtonCraftItemClick.Invoke();
    }

    public void HandleOnButtonClaimCodeClick(){
        OnButtonClaimCodeClick.Invoke();
    }
    
    public void HandleOnButtonSettingClick(){
        OnButtonSettingClick.Invoke();
    }
    public void HandleOnButtonLogoutClick(){
        OnButtonLogoutClick.Invoke();
    }
    
    public void HandleOnButtonCreditClick(){
        OnButtonCreditClick.Invoke();
    }

    /// <summary>
    /// No animation plays, so FinishOpenUI follows base.OpenUI directly.
    /// </summary>
    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        FinishOpenUI();
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        FinishCloseUI();
    }

    
}
