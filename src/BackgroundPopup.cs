/*
 * Shows or hides the backdrop image. Its RGB stays as it is and its alpha is set to 0.5, or to 0
 * when _isAlpha is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundPopup : MonoBehaviour
{
    public Image imgBg;

    public void SetBackground(bool _isActive, bool _isAlpha = false)
    {
        imgBg.gameObject.SetActive(_isActive);
        float alpha = 0.5f;
        if (_isAlpha)
        {
            alpha = 0;
        }

        imgBg.color = new Color(imgBg.color.r, imgBg.color.g, imgBg.color.b, alpha);
    }
}
