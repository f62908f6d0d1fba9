/*
 * Shows three team percentages as text labels plus red and green fill bars. Each label is placed
 * at the centre of its team's segment on a track 289 units wide that starts at x 553.6.
 */
using UnityEngine;
using UnityEngine.UI;

public class GateRGB : MonoBehaviour
{
    public Image RedTeam;
    public Image BlueTeam;
    public Image GreenTeam;

    public Text txtR;
    public Text txtB;
    public Text txtG;

    public Data data;

    [System.Serializable]
    public class Data
    {
        public float _txtR;
        public float _txtB;
        public float _txtG;
    }

    public void Init(Data _data)
    {
        data = _data;

        txtR.text = data._txtR.ToString();
        txtG.text = data._txtG.ToString();
        txtB.text = data._txtB.ToString();

        RedTeam.fillAmount = (data._txtR / 100);
        // Green's fill includes red's share, so it ends where the red-plus-green total ends. For
        // example, R 30 and G 50 give a fill of 0.8.
        GreenTeam.fillAmount = (data._txtG / 100) + (data._txtR / 100);

        txtR.rectTransform.localPosition = new Vector3(553.6f + ((data._txtR / 100) * 289) / 2, 72);
        // Labels sit at their segment midpoints. With R 30 and G 50, green's x is 553.6 + (30 +
        // 25) / 100 * 289 = 712.55.
        txtG.rectTransform.localPosition = new Vector3(553.6f + ((data._txtR + data._txtG / 2) / 100) * 289, 72);
        txtB.rectTransform.localPosition = new Vector3(553.6f + ((data._txtR + data._txtG + data._txtB / 2) / 100) * 289, 72);

        // A zero or negative value hides its label, and no later Init shows that label again.
        if (data._txtR <= 0)
        {
            txtR.gameObject.SetActive(false);
        }

        if (data._txtB <= 0)
        {
            txtB.gameObject.SetActive(false);
        }

        if (data._txtG <= 0)
        {
            txtG.gameObject.SetActive(false);
        }
    }
}
