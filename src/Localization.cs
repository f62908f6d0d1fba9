/*
 * Fills the required Text with data.Get each time the object is enabled, looking up the Text once
 * and reusing it.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class Localization : MonoBehaviour
{
    public DataStruct.DataLanguage data;
    private Text txtLocalization;

    private void OnEnable()
    {
        if (txtLocalization == null)
        {
            txtLocalization = GetComponent<Text>();
        }
        txtLocalization.text = data.Get;
    }


}
