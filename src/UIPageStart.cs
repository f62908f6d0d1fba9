/*
 * Start screen page: Init only stores the empty data object, opening and closing finish
 * immediately with no animation, and the start button handler raises OnButtonStartClick.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIPageStart : UIBase
{
    public class Data
    {
        public Data()
        {
        }
    }

    public Data         dataUI;
    public UnityEngine.Events.UnityEvent OnButtonStartClick;
    public Button       buttonStart;
    public void Init(Data _data)
    {
        dataUI = _data;
    }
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
    public void HandleStartClick()
    {
        OnButtonStartClick.Invoke();
    }
}
