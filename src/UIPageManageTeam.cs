/*
 * Team management page that only forwards six button presses, each to its own UnityEvent: team
 * setting, member detail, level upgrade, star upgrade, enhancement and selling. OpenUI and CloseUI
 * call the base method and then the finish step, with no animation in between.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPageManageTeam : UIBase
{
   
    public UnityEvent OnButtonTeamSettingClick;

    public UnityEvent OnButtonDetailMemberClick;

    public UnityEvent OnButtonUpgradeLevelClick;

    public UnityEvent OnButtonUpgradeStarClick;

    public UnityEvent OnButtonEnchancementClick;

    public UnityEvent OnButtonSellMemberClick;

    public override void OpenUI(Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        FinishOpenUI();
    }
    public override void CloseUI(Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        FinishCloseUI();
    }

    public void HandleOnClickTeamSetting()
    {
        OnButtonTeamSettingClick.Invoke();
    }
    public void HandleOnClickDetailMember()
    {
        OnButtonDetailMemberClick.Invoke();
    }
    public void HandleOnClickUpgradeLevel()
    {
        OnButtonUpgradeLevelClick.Invoke();
    }
    public void HandleOnClickUpgradeStar()
    {
        OnButtonUpgradeStarClick.Invoke();
    }
    public void HandleOnClickEnchancement()
    {
        OnButtonEnchancementClick.Invoke();
    }
    public void HandleOnClickSellMember()
    {
        OnButtonSellMemberClick.Invoke();
    }
}
