/*
 * Page that wraps a BarLoadAsset, passing it the asset name and progress rate. Init must run
 * before UpdatePercent so the bar can measure its width. Open and close complete immediately.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class UIPageLoadAsset : UIBase
{
    public BarLoadAsset barLoadAsset;
    public void Init()
    {
        barLoadAsset.Init();
    }

    public void SetUI(string _nameAsset)
    {
        barLoadAsset.SetNameAsset(_nameAsset);
    }
    /// <summary>
    /// Expects a rate where 1 means fully loaded; it goes unchanged to the bar.
    /// </summary>
    public void UpdatePercent(float _ratePercent)
    {
        barLoadAsset.SetLoadingPercent(_ratePercent);
    }


    #region IUtgUI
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
    #endregion
}
