/*
 * Runs one lane button's passive skill gauge. SetButton configures it. ScoreUp fills the gauge
 * while the skill is inactive; when full, the skill activates with levelEnchance + 1 charges, and
 * SkillPassiveActive spends one per call until the gauge resets. CenterSkillAllActive and
 * CneterSkillDown force the skill on and back off without spending charges. The fill image shows
 * the gauge while charging and the remaining charges while active.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreLane : MonoBehaviour
{
    public Image skillActiveImage;
    public int laneBtn;
    public float scoreLane;
    private float skillActiveLaneTime;
    private float skillActiveLane;
    public Animator animBtnPassive;
    public bool isCenterAllSkillActive;
    public int levelEnchance;
    public float pointSkill;

    private PlayParGamePlay playPar;

    public ControllerbtnCanvas.DataButton.ETypeColor typeColor;
    public ControllerbtnCanvas.DataButton.ETypeSkill typeSkill;
    public ControllerbtnCanvas.DataButton.ETypeSkillCenter typeSkillCenter;


    public float scoreLaneActive = 150;
    public bool isSkillActive = true;
    private float skillActive = 3;
    private int countSkillActive = 3;
    public void SetButton(float _skillpassiveGet, int _levelEnchance, 
        float _pointSkill, ControllerbtnCanvas.DataButton.ETypeColor _color,
        ControllerbtnCanvas.DataButton.ETypeSkill _skill, ControllerbtnCanvas.DataButton.ETypeSkillCenter _typeSkillCenter,  
        bool _isActive, PlayParGamePlay _plalParScript
        )
    {
      this.levelEnchance = _levelEnchance;
      // Charges equal level + 1, so level 2 gives 3. countSkillActive keeps the full count as the
      // denominator for the fill ratio.
      this.skillActive = this.levelEnchance +1 ;
      this.scoreLaneActive = _skillpassiveGet;
      this.countSkillActive = this.levelEnchance + 1;
      this.pointSkill = _pointSkill;
      this.typeColor = _color;
      this.typeSkill = _skill;
      this.typeSkillCenter = _typeSkillCenter;
      this.isSkillActive = _isActive;
      this.playPar = _plalParScript;
      this.isCenterAllSkillActive = false;
    }

    //this is passive skill band
    public void ScoreUp(float _Score)
    {
        // Points are ignored while the skill is active, so the gauge only fills between
        // activations.
        if (this.isSkillActive)
            return;
        this.scoreLane += _Score;
        this.skillActiveImage.fillAmount = Map(this.scoreLane, 0, this.scoreLaneActive,0, 1);
        if (this.scoreLane >= this.scoreLaneActive)
        {
            // On activation the image switches from showing the gauge to showing charges, starting
            // full.
            this.skillActiveImage.fillAmount = Map(this.skillActive, 0, this.countSkillActive, 0, 1);
            this.isSkillActive = true;
            this.playPar.PlayParPassLane(this.laneBtn);
            SoundControlScript.PlaySound("photon", false);
            this.animBtnPassive.Play("PassiveActiveBtn");
        }
    }

    public void SkillPassiveActive()
    {
        // While the center skill is on, hits cost no charge.
        if (this.isCenterAllSkillActive)
        {
            this.playPar.playParBtnPassiveHit(this.laneBtn);
            SoundControlScript.PlaySound("bell", false);
            return;
        }
        this.skillActive -= 1;
        this.skillActiveImage.fillAmount = Map(this.skillActive, 0, this.countSkillActive, 0, 1);
        this.playPar.playParBtnPassiveHit(this.laneBtn);
        SoundControlScript.PlaySound("bell", false);
        // The last charge is spent. With 3 charges the fill steps through 2/3, 1/3 and 0. The
        // gauge then restarts at -10, so a threshold of 150 needs 160 points to recharge, and the
        // charges are refilled for the next activation.
        if (this.skillActive <= 0)
        {
            this.scoreLane = -10;
            this.skillActiveImage.color = Color.white;
            this.skillActiveImage.fillAmount = Map(this.scoreLane, 0, this.scoreLaneActive, 0, 1);
            this.isSkillActive = false;
            this.playPar.StopPassLane(this.laneBtn);
            this.skillActive = this.levelEnchance+1;
            this.animBtnPassive.Play("PassiveBtnNonActive");
        }
    }
    

    public void CenterSkillAllActive()
    {
        // Only lanes that are not already active are forced on, and their charge count is left
        // untouched.
        if (this.isSkillActive)
            return;
        this.isCenterAllSkillActive = true;
        this.isSkillActive = true;
        this.playPar.PlayParPassLane(this.laneBtn);
        SoundControlScript.PlaySound("photon", false);
        this.animBtnPassive.Play("PassiveActiveBtn");
    }

    public void CneterSkillDown()
    {
        this.isCenterAllSkillActive = false;
        // If the gauge is still full, the lane stays active; otherwise it is switched off.
        if (this.scoreLane >= this.scoreLaneActive)
        {
            this.isSkillActive = true;
            return;
        }
        this.isSkillActive = false;
        this.playPar.StopPassLane(this.laneBtn);
        this.animBtnPassive.Play("PassiveBtnNonActive");
    }

    /// <summary>
    /// Linearly remaps value from the input range to the output range. inMax must differ from
    /// inMin.
    /// </summary>
    float Map(float value, float inMin, float inMax,float outMin, float outMax)
    {
        return ((value - inMin) * (outMax - outMin) / (inMax - inMin)) + outMin;
    }
}
