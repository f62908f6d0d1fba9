/*
 * Base for UI panels that store a callback when opened or closed and run it when a subclass calls
 * FinishOpenUI or FinishCloseUI; each new open or close call replaces the stored callback.
 */
using System;
using UnityEngine;

public class UIBase : MonoBehaviour
{
    private Action actionOpenFinish = null;
    private Action actionCloseFinish = null;

    public virtual void OpenUI(Action _actionComplete = null)
    {
        actionOpenFinish = _actionComplete;
    }

    public virtual void CloseUI(Action _actionComplete = null)
    {
        actionCloseFinish = _actionComplete;
    }

    protected virtual void FinishOpenUI()
    {
        if (actionOpenFinish != null)
        {
            actionOpenFinish();
        }
    }

    protected virtual void FinishCloseUI()
    {
        if (actionCloseFinish != null)
        {
            actionCloseFinish();
        }
    }

    /// <summary>
    /// Buffers a texture that may arrive before or after its consumer. Set SetActionTexture2D only
    /// after passing HandleTexture2D to the loader, because reading HandleTexture2D clears any
    /// action set earlier. If the texture has already arrived, the setter calls the action at once.
    /// </summary>
    public class HelperTexture2D
    {
        private Texture2D texture2D = null;
        private Action<Texture2D> actionTexture2D = null;

        public Action<Texture2D> SetActionTexture2D
        {
            set
            {
                if (texture2D != null)
                {
                    value(texture2D);
                }

                else
                {
                    actionTexture2D = value;
                }
            }
        }

        public Action<Texture2D> HandleTexture2D
        {
            get
            {
                actionTexture2D = null;
                return _HandleTexture2D;
            }
        }

        public void _HandleTexture2D(Texture2D _texture)
        {
            texture2D = _texture;

            if (actionTexture2D != null)
                actionTexture2D(texture2D);
        }
    }
}
