using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// One promotion tile: displays a news image that is delivered later and reports its idNews when it
/// is clicked.
/// </summary>
public class UIPageLobbyPromotion : UIBase
{

    public Data data;
    
    public RawImage newsImg;


    public Action<string> actionHandleOnClickNews;
    [Serializable]
    public class Data
    {
        public string idNews;
        public HelperTexture2D helperTexture2D;
        public Data()
        {
            idNews = "Default";
            helperTexture2D = new HelperTexture2D();
        }
    }

    public void Init(Data _data)
    {
        data = _data;
        // Registers for the texture so the image is set whenever HelperTexture2D delivers it,
        // which may be after Init returns. A reused page ignores the texture of its earlier data.
        Data _owner = data;
        data.helperTexture2D.SetActionTexture2D = _t => { if (data == _owner) _HandleTexture2D(_t); };
    }

    public void _HandleTexture2D(Texture2D _texture2d)
    {
        newsImg.texture = _texture2d;
    }
   
    /// <summary>
    /// With no handler attached, the click is silently ignored.
    /// </summary>
    public void _HandleOnClickNews()
    {
        if (actionHandleOnClickNews!=null)
        {
            actionHandleOnClickNews(data.idNews);
        }
      
    }


}
