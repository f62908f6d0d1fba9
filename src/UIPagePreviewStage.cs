/*
 * Fills and animates a stage preview page. Init sets the album picture, stage name and dance text,
 * and uses one mode index for both mode lists. OpenUI and CloseUI run the base behaviour, play
 * their animation state, then call FinishOpenUI or FinishCloseUI in the same call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPagePreviewStage : UIBase
{
    public RawImage albumImage;
    public RawImage modeGameImage;
    public Text modeDanceText;
    public Text stageName;
    public Text modeSong;
    public Animator animUIpagePreview;

    public List<string> listTextModeSong = new List<string>();
    public List<Texture2D> listModeGames = new List<Texture2D>();

    /// <summary>
    /// _modeGame must be a valid index in both listModeGames and listTextModeSong, so the two lists
    /// must stay in matching order.
    /// </summary>
    public void Init(Texture2D _imageAlbum,int _modeGame, string _modeDance,string _stageName)
    {
        albumImage.texture = _imageAlbum;
        
        modeGameImage.texture = listModeGames[_modeGame];
        
        modeSong.text = listTextModeSong[_modeGame];
        
        modeDanceText.text = _modeDance;
       
        stageName.text = _stageName;
    }

    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        animUIpagePreview.Play("animPreview");
        FinishOpenUI();
    }
    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        animUIpagePreview.Play("CloseAnimPreView");
        FinishCloseUI();
    }
}
