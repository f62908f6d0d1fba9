/*
 * Animates a single experience bar. Init takes the target values and starts from the bar's current
 * fill. Update then raises the fill by 0.7 per second until it reaches ExpCurrent divided by
 * ExpMax, writes the final exp text, stops, and raises OnLevelUp. If that ratio is 1 or more, the
 * fill resets to 0 and the level-up image plays.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class UIUpdateGate : MonoBehaviour
{
    [System.Serializable]
    public class AnimData
    {
        public int LevelUser;
        public float ExpCurrent;
        public float ExpMax;
        public AnimData()
        {
            
        }
    }
    public UnityEvent OnLevelUp;
    public AnimData animdata;
    public Image ImgExpBar;
    
    public Image ImgLevelUp;
    public Text txtLevelUser;
    public Text txtExpCurrent;
    public Text txtExpMax;
    


    private float count = 0;
    private bool isPlayAnim;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isPlayAnim)
        {
            // With a start fill of 0.2 and a target of 0.8, the bar climbs for about 0.86 s of
            // frames, then count snaps to exactly 0.8.
            if(count < animdata.ExpCurrent/animdata.ExpMax)
            {
                count = count + 0.7f * Time.deltaTime;
            }else
            {
                count = animdata.ExpCurrent / animdata.ExpMax;
                txtExpCurrent.text = animdata.ExpCurrent.ToString();
                isPlayAnim = false;
                OnLevelUp.Invoke();
                if (count >= 1)
                {
                    count = 0;
                    ImgLevelUp.gameObject.SetActive(true);
                    ImgLevelUp.GetComponent<Animator>().Play("LevelUpAnimOpen");
                }
            }
            

            ImgExpBar.fillAmount = count;
        }
    }

    public void Init(AnimData _animdata)
    {
        animdata = _animdata;
        
        isPlayAnim = true;
        txtLevelUser.text = animdata.LevelUser.ToString();
        txtExpMax.text = "/ "+animdata.ExpMax.ToString();

        // Starting from the present fill lets a bar that was set earlier by the page continue from
        // there instead of restarting at 0.
        count =     ImgExpBar.fillAmount;
    }
    
    public void StopAnimGate()
    {
        isPlayAnim = false;
    }
}
