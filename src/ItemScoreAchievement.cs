/*
 * Renders one score milestone: the score text, a rank sprite picked by indexRank, and an obtained
 * state that toggles the complete marker and swaps the background and text colour.
 */
using UnityEngine;
using UnityEngine.UI;
public class ItemScoreAchievement : MonoBehaviour
{   
    [System.Serializable]
    public class Data
    {
        public int   score;
        public int   indexRank;
        public bool isGetItem;
        public Data()
        {

        }
    }
    public Image    imgBg;
    public GameObject picComplete;
    public Text     txtScore;
    public Image    imgRank;
    public Sprite[] spBg;
    public Sprite[] spRanks;

    public void Init(Data _data)
    {
        txtScore.text   =   _data.score.ToString("n0");
        imgRank.sprite  =   spRanks[_data.indexRank];
        picComplete.SetActive(_data.isGetItem);
        // A milestone that is not obtained uses spBg[0] with black text, and an obtained one uses
        // spBg[1] with white text, so spBg needs two sprites.
        if (!_data.isGetItem)
        {
            imgBg.sprite    =   spBg[0];
            txtScore.color  =   Color.black;
        }
        else
        {
            imgBg.sprite    =   spBg[1];
            txtScore.color  =   Color.white;
        }
    }
}
