/*
 * Shows one asset's loading progress: a name label, a percent label, a filling bar and an icon
 * that slides along the bar. Init must run before SetLoadingPercent, because the bar width is
 * measured there and the localized prefix is built there.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarLoadAsset : MonoBehaviour
{
    public Text txtNameAsset;
    public Text txtLoadAsset;
    public Image imgBarAsset;
    public RectTransform rectIcon;

    DataStruct.DataLanguage textLocal;
    private float widthBar;

    public void Init()
    {
        txtNameAsset.text = "";
        txtLoadAsset.text = "";
        rectIcon.anchoredPosition = Vector2.zero;
        imgBarAsset.fillAmount = 0;
        // Bar width is read once here, so later layout changes to the bar are not picked up.
        widthBar = imgBarAsset.GetComponent<RectTransform>().rect.width;
        textLocal = new DataStruct.DataLanguage
        {
            en = "Loading now... ",
            th = "กำลังโหลด... "
        };
    }

    public void SetNameAsset(string _name)
    {
        txtNameAsset.text = _name;
    }
    public void SetLoadingPercent(float _rateBar)
    {
        // Rate 0.25 gives the localized prefix followed by "25%"; "n0" rounds to a whole number.
        txtLoadAsset.text = textLocal.Get + (100f * _rateBar).ToString("n0") + "%";
        imgBarAsset.fillAmount = _rateBar;
        // The icon's x equals bar width times rate, e.g. a 400-wide bar at 0.25 puts the icon at
        // 100.
        rectIcon.anchoredPosition = new Vector2(widthBar * _rateBar, 0);
    }

}
