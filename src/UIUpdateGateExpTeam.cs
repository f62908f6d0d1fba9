/*
 * Animates one card's exp bar in the team result. Init shows the level and the max exp, starts
 * from the bar's current fill, and either shows the max-level mark and reports at once or starts
 * the animation. Update raises the fill by 0.7 per second up to ExpCurrent over ExpMax, then
 * raises OnLevelUp. A ratio of 1 or more counts as one level gained: the bar empties and shows
 * either the new level or, on reaching LevelMax, the max-level mark with full exp text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class UIUpdateGateExpTeam : MonoBehaviour
{
    [System.Serializable]
    public class AnimData
    {
        public int LevelCurrent;
        public int LevelMax;
        public float ExpCurrent;
        public float ExpMax;
        public string idCard;
        public AnimData()
        {
            ExpCurrent = 0f;
            ExpMax = 0f;
            LevelCurrent =0;
            LevelMax = 0; 
            idCard = "";
        }
    }
    public UnityEvent OnLevelUp;
    public AnimData animdata;
    public Image ImgExpBar;
    public Image ImgLevelUp;
    public Image ImgMaxLevel;
    public Text txtLevel;
    public Text txtLevelMax;
    public Text txtExpCurrent;
    public Text txtExpMax;



    private float count = 0;
    private int expCardTrue = 0;
    private bool isPlayAnim;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isPlayAnim)
        {
            if(count < animdata.ExpCurrent/animdata.ExpMax)
            {
                count = count + 0.7f * Time.deltaTime;
            }else
            {
                // ExpCurrent 500 with ExpMax 500 gives a ratio of 1, so LevelCurrent 9 becomes 10.
                // With LevelMax 10, the max-level mark replaces the level-up image and the exp
                // text shows 500.
                count = animdata.ExpCurrent / animdata.ExpMax;
                txtExpCurrent.text = animdata.ExpCurrent.ToString();
                // OnLevelUp fires even when no level is gained, so listeners count finished
                // animations, not levels.
                OnLevelUp.Invoke();
                if (count >= 1)
                {
                    count = 0;
                    ImgLevelUp.gameObject.SetActive(true);
                    ImgLevelUp.GetComponent<Animator>().Play("LevelUpAnim");
                    animdata.LevelCurrent= animdata.LevelCurrent+1;
                    txtExpCurrent.text = "0";
                    if (animdata.LevelCurrent == animdata.LevelMax)
                    {
                        ImgLevelUp.gameObject.SetActive(false);
                        ImgMaxLevel.gameObject.SetActive(true);
                        ImgMaxLevel.GetComponent<Animator>().Play("MaxLevelAnim");
                        txtLevel.text = animdata.LevelMax.ToString();
                        txtExpCurrent.text = animdata.ExpMax.ToString();

                    }
                    else
                    {
                        txtLevel.text = animdata.LevelCurrent.ToString();
                    }
                    
                }
                isPlayAnim = false;
            }
            

            ImgExpBar.fillAmount = count;
        }
    }

    public void Init(AnimData _animdata)
    {
        animdata = _animdata;
        
        ImgLevelUp.gameObject.SetActive(false);
        txtLevel.text = animdata.LevelCurrent.ToString();
        txtExpMax.text = "/ "+animdata.ExpMax.ToString();
        count =     ImgExpBar.fillAmount;
   
        // At or above the cap nothing animates. OnLevelUp is raised immediately so that a counting
        // listener still receives one report for this card.
        if(animdata.LevelCurrent >= animdata.LevelMax)
        {
            ImgMaxLevel.gameObject.SetActive(true);
            ImgMaxLevel.GetComponent<Animator>().Play("MaxLevelAnim");
             OnLevelUp.Invoke();
            isPlayAnim = false;
        }else
        {
            isPlayAnim = true;
        }
    }
}
