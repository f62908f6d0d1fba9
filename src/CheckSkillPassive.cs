/*
 * Turns one judged note into score, skill effects and statistics, and applies lane and center
 * skills when a note is missed. CalculateScore runs a fixed pipeline: a possible upgrade of the
 * judgement to FANTASTIC, a note-type multiplier, festival tripling, the lane's passive skill, the
 * center skill, then dual-note doubling, before handing the rounded score and label to
 * GamePlayScore and the page. Lane skills are read from the lane's own ScoreLane entry, while the
 * center skill is always read from entry 3 of controllerBtn.listScoreLane. Dual-note pairing keeps
 * state across calls in dualCountNote, scoreDualOne and checkIndexDualNote.
 */
using DG.Tweening;
using UnityEngine;



public class CheckSkillPassive : MonoBehaviour
{
    public UIPageGamePlay uiPageGamePlay;
    public GamePlayScore gamePlayScore;
    /// <summary>
    /// Flat per-colour bonuses set by Init: red for taps, green for the three hold parts, blue for
    /// both flicks.
    /// </summary>
    public int redTP, greenTP, blueTP;
    /// <summary>
    /// Hits counted so far for the dual note whose index is in checkIndexDualNote; set to -1 once
    /// the pair has been paid out.
    /// </summary>
    int dualCountNote;
    /// <summary>
    /// Score of the first hit of the current dual note, taken before any dual doubling, and added
    /// to the second hit's score.
    /// </summary>
    int scoreDualOne;
    public void Init(int _redP, int _greenP, int _blueP)
    {
        redTP = _redP;
        greenTP = _greenP;
        blueTP = _blueP;
    }
    /// <summary>
    /// Adds the colour bonus matching the note type, e.g. a tap worth 100 with redTP 20 gives 120;
    /// a type outside the six cases gives 0 rather than the unchanged score.
    /// </summary>
    int AddColorBaseScore(int _score, PatternNote.DataNote.ETypeNote _typeNote)
    {
        int score = 0;
        switch (_typeNote)
        {
            case PatternNote.DataNote.ETypeNote.tap:
                score = _score + redTP;
                break;
            case PatternNote.DataNote.ETypeNote.holdFirst:
                score = _score + greenTP;
                break;
            case PatternNote.DataNote.ETypeNote.hold:
                score = _score + greenTP;
                break;
            case PatternNote.DataNote.ETypeNote.holdLast:
                score = _score + greenTP;
                break;
            case PatternNote.DataNote.ETypeNote.flickLeft:
                score = _score + blueTP;
                break;
            case PatternNote.DataNote.ETypeNote.flickRight:
                score = _score + blueTP;
                break;
        }
        return score;
    }
    /// <summary>
    /// Returns true when the hit must count as FANTASTIC: either the center skill is active and set
    /// to fantasticTime, or this lane's passive skill is active and of type fantastic. SkillCenter
    /// returns 5 for both allSkill and fantasticTime, so the second test on entry 3 is what
    /// separates them. Only the lane case pulses the lane UI.
    /// </summary>
    bool CheckCenterSkillFantasticTimeAndPassive(int _lane)
    {
        bool check = false;

        if (uiPageGamePlay.isCenterActive)
        {
            int CenterSkill = SkillCenter();
            if (CenterSkill == 5)
            {
                if (uiPageGamePlay.controllerBtn.listScoreLane[3].typeSkillCenter == ControllerbtnCanvas.DataButton.ETypeSkillCenter.fantasticTime)
                {
                    check = true;
                }
            }
        }
        //Lane
        ControllerbtnCanvas.DataButton.ETypeSkill eTypeSkill = uiPageGamePlay.controllerBtn.listScoreLane[_lane].typeSkill;
        if (uiPageGamePlay.controllerBtn.listScoreLane[_lane].isSkillActive && eTypeSkill == ControllerbtnCanvas.DataButton.ETypeSkill.fantastic)
        {
            check = true;
            uiPageGamePlay.controllerBtn.listScoreLane[_lane].SkillPassiveActive();
        }
        return check;
    }

    /// <summary>
    /// The judgement upgrade must run first because every later step (plus bonuses, fantastic-only
    /// heals, accuracy tallies, the label) reads _typeScore. Worked case: a tap of base 100 in
    /// festival mode, on a lane with an active multipleScore skill of 1.5 and not dual, gives
    /// 100×2=200, ×3=600, ×1.5=900, and Score receives 900.
    /// </summary>
    public void CalculateScore(int _score, PatternNote.DataNote.ETypeNote _typeNote, CheckScore.eTypeScore _typeScore, int _lane, bool _isdual, bool _isFestivalNote , bool _isDualNote , int _indexNote )
    {
        float finalScore = 0;
        float newScorePatent = 0;
        if (CheckCenterSkillFantasticTimeAndPassive(_lane))
        {
            _typeScore = CheckScore.eTypeScore.FANTASTIC;
        }
        newScorePatent = AddColorBaseScore(_score, _typeNote);
        newScorePatent = CalculateNotSkill(_score, _typeNote);
        //festivalMode
        if (uiPageGamePlay.isFestival)
        {
            // Festival mode triples the score before lane and center skills, so a multiplying lane
            // skill also scales the tripled value.
            newScorePatent = newScorePatent * 3;
        }
        // When the lane's passive skill is active, CalculateSumSkill adds to or multiplies the
        // score, or only triggers side effects such as heals and coins, depending on the skill
        // type.
        if (CheckSkillPassiveLane(_lane))
        {
            bool checkTypeSkill = TypeSkillColor(_lane);
            if (checkTypeSkill)
            {
                CheckTypeSkillLane(_lane, _typeNote);
            }
            else
            {
                newScorePatent = CalculateSumSkill(newScorePatent, _typeNote, _typeScore, _lane);
            }
        }
        // Only center skills that SkillCenter maps to 1 reach CalculateCenterSkill; protectTeam,
        // barrier, allSkill and fantasticTime act through MissNoteCheck or the judgement upgrade
        // instead.
        if (uiPageGamePlay.isCenterActive)
        {
            int CenterSkill = SkillCenter();
            if (CenterSkill == 1)
            {
                newScorePatent = CalculateCenterSkill(newScorePatent, _lane, _typeScore, _isdual);
            }
        }
        // Festival notes feed the festival gauge whatever the judgement.
        if (_isFestivalNote)
        {
            gamePlayScore.FestivalAdd();
        }

        // A new note index starts a pair: the count resets to 1 and this hit's score, taken before
        // the dual doubling below, is remembered; a later hit on the same index only raises the
        // count.
        if (_isDualNote)
        {
            //Dual
            if (checkIndexDualNote != _indexNote)
            {
                checkIndexDualNote = _indexNote;
                dualCountNote = 1;
                scoreDualOne = (int)newScorePatent;
            }
            else
            {
                dualCountNote++;
            }
        }
        string typeScoreString = _typeScore.ToString();
        if (_isdual)
        {
            // A dual hit doubles its own score; once the second hit of the pair arrives, the first
            // hit's remembered score is added too. Example with both dual flags set and 300 per
            // hit: the first hit scores 600, the second 600+300=900, and the pair state is
            // cleared.
            newScorePatent = newScorePatent * 2;
         


            //Dual
    
            if (dualCountNote >= 2)
            {
                newScorePatent += scoreDualOne;
                dualCountNote = -1;
                scoreDualOne = 0;
               
            }
            // The label passed to Score gains a DUAL prefix, e.g. DUALPERFECT.
            typeScoreString = "DUAL" + _typeScore.ToString();
            gamePlayScore.AddDualInDataScore();
        }

        finalScore = newScorePatent;
        //Acc
        if (_typeNote == PatternNote.DataNote.ETypeNote.tap)
        {
            gamePlayScore.AddScoreDataRed(_typeScore);
        }
        else if (_typeNote == PatternNote.DataNote.ETypeNote.flickLeft || _typeNote == PatternNote.DataNote.ETypeNote.flickRight)
        {
            gamePlayScore.AddScoreDataBlue(_typeScore);
        }
        else if (_typeNote == PatternNote.DataNote.ETypeNote.holdFirst || _typeNote == PatternNote.DataNote.ETypeNote.hold || _typeNote == PatternNote.DataNote.ETypeNote.holdLast)
        {
            gamePlayScore.AddScoreDataGreen(_typeScore);
        }

        // The float score is rounded up, so 112.5 becomes 113.
        gamePlayScore.Score(Mathf.CeilToInt(finalScore), typeScoreString);
        gamePlayScore.LeaderSkill(_typeScore);
        uiPageGamePlay.SendSkillLane(_lane, _typeScore);
    }
    /// <summary>
    /// True while the lane's passive skill is active; the same test as CheckSaveSkill.
    /// </summary>
    public bool CheckSkillPassiveLane(int _lane)
    {
        bool check = false;
        if (uiPageGamePlay.controllerBtn.listScoreLane[_lane].isSkillActive)
        {
            check = true;
        }
        return check;
    }
    /// <summary>
    /// Note-type multiplier on the raw score: tap ×2, hold parts ×1, flicks ×4, so a flick of base
    /// 50 gives 200; any other type gives 0.
    /// </summary>
    public float CalculateNotSkill(float _score, PatternNote.DataNote.ETypeNote _typeNote)
    {
        float scorePassive = 0;
        switch (_typeNote)
        {
            case PatternNote.DataNote.ETypeNote.tap:
                scorePassive = _score * 2f;
                break;
            case PatternNote.DataNote.ETypeNote.holdFirst:
                scorePassive = _score * 1f;
                break;
            case PatternNote.DataNote.ETypeNote.hold:
                scorePassive = _score * 1f;
                break;
            case PatternNote.DataNote.ETypeNote.holdLast:
                scorePassive = _score * 1f;
                break;
            case PatternNote.DataNote.ETypeNote.flickLeft:
                scorePassive = _score * 4f;
                break;
            case PatternNote.DataNote.ETypeNote.flickRight:
                scorePassive = _score * 4f;
                break;
        }
        return scorePassive;
    }
    /// <summary>
    /// Same colour mapping as AddColorBaseScore, but with caller-supplied bonuses and float
    /// arithmetic.
    /// </summary>
    public float AddColorScore(float _score, PatternNote.DataNote.ETypeNote _typeNote, float _redP, float _greenP, float _blueP)
    {
        float scorePassive = 0;
        switch (_typeNote)
        {
            case PatternNote.DataNote.ETypeNote.tap:
                scorePassive = _score + _redP;
                break;
            case PatternNote.DataNote.ETypeNote.flickLeft:
                scorePassive = _score + _blueP;
                break;
            case PatternNote.DataNote.ETypeNote.flickRight:
                scorePassive = _score + _blueP;
                break;
            case PatternNote.DataNote.ETypeNote.holdFirst:
                scorePassive = _score + _greenP;
                break;
            case PatternNote.DataNote.ETypeNote.hold:
                scorePassive = _score + _greenP;
                break;
            case PatternNote.DataNote.ETypeNote.holdLast:
                scorePassive = _score + _greenP;
                break;
        }
        return scorePassive;
    }
    public bool TypeSkillColor(int _lane)
    {
        bool check = false;
        return check;
    }
    /// <summary>
    /// Returns the lane's pointSkill when its skill is multipleScore, else 0.
    /// </summary>
    public float SumColorScore(int _lane)
    {
        float sumColor = 0;
        ControllerbtnCanvas.DataButton.ETypeSkill typeSkill = uiPageGamePlay.controllerBtn.listScoreLane[_lane].typeSkill;

        if (typeSkill == ControllerbtnCanvas.DataButton.ETypeSkill.multipleScore)
        {
            sumColor = uiPageGamePlay.controllerBtn.listScoreLane[_lane].pointSkill;
        }
        return sumColor;
    }
    /// <summary>
    /// Codes whether the note matches the lane's colour: 1 for a tap on a red lane, 3 for any hold
    /// part on a green lane, 2 for either flick on a blue lane, 0 for any mismatch.
    /// </summary>
    int CheckTypeSkillLane(int _lane, PatternNote.DataNote.ETypeNote _typeNote)
    {
        int returnValue = 0;
        ControllerbtnCanvas.DataButton.ETypeColor typeColor = uiPageGamePlay.controllerBtn.listScoreLane[_lane].typeColor;
        switch (_typeNote)
        {
            case PatternNote.DataNote.ETypeNote.tap:
                if (typeColor == ControllerbtnCanvas.DataButton.ETypeColor.red)
                {
                    //Red
                    returnValue = 1;
                }
                break;
            case PatternNote.DataNote.ETypeNote.holdFirst:
            case PatternNote.DataNote.ETypeNote.hold:
            case PatternNote.DataNote.ETypeNote.holdLast:
                if (typeColor == ControllerbtnCanvas.DataButton.ETypeColor.green)
                {
                    //green
                    returnValue = 3;
                }
                break;
            case PatternNote.DataNote.ETypeNote.flickLeft:
                if (typeColor == ControllerbtnCanvas.DataButton.ETypeColor.blue)
                {
                    //Blue
                    returnValue = 2;
                }
                break;
            case PatternNote.DataNote.ETypeNote.flickRight:
                if (typeColor == ControllerbtnCanvas.DataButton.ETypeColor.blue)
                {
                    //Blue
                    returnValue = 2;
                }
                break;
        }
        return returnValue;
    }

    /// <summary>
    /// Applies one lane skill to a hit and pulses the lane each time the skill fires. plus and
    /// plusFantastic both add pointSkill only on FANTASTIC; multipleScore multiplies on every
    /// judgement; the heal skills restore pointSkill HP only while HP is below max, fantasticheal
    /// also needing FANTASTIC; dropCoin adds coins; festivalTapFantastic feeds the festival gauge.
    /// Skill types without a case return the score unchanged.
    /// </summary>
    public float CalculateSumSkill(float _score, PatternNote.DataNote.ETypeNote _typeNote, CheckScore.eTypeScore _typeScore, int _lane)
    {
        float scorePassive = _score;
        ControllerbtnCanvas.DataButton.ETypeSkill typeSkill = uiPageGamePlay.controllerBtn.listScoreLane[_lane].typeSkill;
        switch (typeSkill)
        {
            //Plus Judgment
            case ControllerbtnCanvas.DataButton.ETypeSkill.plus:
                if (_typeScore == CheckScore.eTypeScore.FANTASTIC)
                {
                    scorePassive = _score + uiPageGamePlay.controllerBtn.listScoreLane[_lane].pointSkill;
                    uiPageGamePlay.controllerBtn.listScoreLane[_lane].SkillPassiveActive();
                }
                break;
            case ControllerbtnCanvas.DataButton.ETypeSkill.multipleScore:
                scorePassive = _score * uiPageGamePlay.controllerBtn.listScoreLane[_lane].pointSkill;
                //Set uiLane pulse
                uiPageGamePlay.controllerBtn.listScoreLane[_lane].SkillPassiveActive();
                break;
            //FantasticPlus
            case ControllerbtnCanvas.DataButton.ETypeSkill.plusFantastic:
                if (_typeScore == CheckScore.eTypeScore.FANTASTIC)
                {
                    scorePassive = _score + uiPageGamePlay.controllerBtn.listScoreLane[_lane].pointSkill;
                    uiPageGamePlay.controllerBtn.listScoreLane[_lane].SkillPassiveActive();
                }
                break;
            //heal
            case ControllerbtnCanvas.DataButton.ETypeSkill.heal:
                if (gamePlayScore.hpCurrentPlayer < gamePlayScore.maxHpPlayer)
                {
                    gamePlayScore.HealthPlayerHeal(uiPageGamePlay.controllerBtn.listScoreLane[_lane].pointSkill);
                    uiPageGamePlay.controllerBtn.listScoreLane[_lane].SkillPassiveActive();
                }
                break;
            //Heal Fantastic only
            case ControllerbtnCanvas.DataButton.ETypeSkill.fantasticheal:
                if (gamePlayScore.hpCurrentPlayer < gamePlayScore.maxHpPlayer && _typeScore == CheckScore.eTypeScore.FANTASTIC)
                {
                    gamePlayScore.HealthPlayerHeal(uiPageGamePlay.controllerBtn.listScoreLane[_lane].pointSkill);
                    uiPageGamePlay.controllerBtn.listScoreLane[_lane].SkillPassiveActive();
                }
                break;
            //Drop coin
            case ControllerbtnCanvas.DataButton.ETypeSkill.dropCoin:
                // Coins are whole numbers, so a pointSkill of 2.2 grants 3.
                gamePlayScore.Coins += Mathf.CeilToInt(uiPageGamePlay.controllerBtn.listScoreLane[_lane].pointSkill);
                uiPageGamePlay.controllerBtn.listScoreLane[_lane].SkillPassiveActive();
                break;
            case ControllerbtnCanvas.DataButton.ETypeSkill.festivalTapFantastic:
                gamePlayScore.FestivalAdd();
                uiPageGamePlay.controllerBtn.listScoreLane[_lane].SkillPassiveActive();
                break;
            default:
                break;
        }
        return scorePassive;
    }
    /// <summary>
    /// Buckets the center skill held in entry 3: score or heal skills give 1, protectTeam 4,
    /// barrier 44, allSkill and fantasticTime 5, none or anything else 0. CalculateScore and
    /// MissNoteCheck branch on these codes.
    /// </summary>
    public int SkillCenter()
    {
        int check = 0;
        ControllerbtnCanvas.DataButton.ETypeSkillCenter typeSkill = uiPageGamePlay.controllerBtn.listScoreLane[3].typeSkillCenter;
        if (typeSkill == ControllerbtnCanvas.DataButton.ETypeSkillCenter.plus)
        {
            check = 1;
        }
        else if (typeSkill == ControllerbtnCanvas.DataButton.ETypeSkillCenter.multipleTeam)
        {
            check = 1;
        }
        else if (typeSkill == ControllerbtnCanvas.DataButton.ETypeSkillCenter.fantasticMultipleTeam)
        {
            check = 1;

        }
        else if (typeSkill == ControllerbtnCanvas.DataButton.ETypeSkillCenter.perfectFantasticDualPlus)
        {
            check = 1;

        }
        else if (typeSkill == ControllerbtnCanvas.DataButton.ETypeSkillCenter.heal)
        {
            check = 1;
        }
        else if (typeSkill == ControllerbtnCanvas.DataButton.ETypeSkillCenter.healFantastic)
        {
            check = 1;
        }
        else if (typeSkill == ControllerbtnCanvas.DataButton.ETypeSkillCenter.protectTeam)
        {
            check = 4;
        }
        else if (typeSkill == ControllerbtnCanvas.DataButton.ETypeSkillCenter.barrier)
        {
            check = 44;
        }
        else if (typeSkill == ControllerbtnCanvas.DataButton.ETypeSkillCenter.allSkill)
        {
            check = 5;
        }
        else if (typeSkill == ControllerbtnCanvas.DataButton.ETypeSkillCenter.fantasticTime)
        {
            check = 5;
        }
        return check;
    }
    /// <summary>
    /// Leaves the score unchanged for every center skill; only heal and healFantastic act, healing
    /// by the page's pointCenterSkill on each scored note, healFantastic only on FANTASTIC
    /// judgements.
    /// </summary>
    public float CalculateCenterSkill(float _score, int _lane, CheckScore.eTypeScore _typeScore, bool _isDual)
    {
        float scorePassive = _score;
        ControllerbtnCanvas.DataButton.ETypeSkillCenter typeSkillCenter = uiPageGamePlay.controllerBtn.listScoreLane[3].typeSkillCenter;
        switch (typeSkillCenter)
        {
            //Heal
            case ControllerbtnCanvas.DataButton.ETypeSkillCenter.heal:
                gamePlayScore.HealthPlayerHeal(uiPageGamePlay.pointCenterSkill);
                break;
            case ControllerbtnCanvas.DataButton.ETypeSkillCenter.healFantastic:
                if (_typeScore == CheckScore.eTypeScore.FANTASTIC)
                {
                    gamePlayScore.HealthPlayerHeal(uiPageGamePlay.pointCenterSkill);
                }
                break;
        }
        return scorePassive;
    }
    /// <summary>
    /// Lane skills are applied first, then center skills; both can only zero the damage or pass on
    /// the combo, never undo each other. comboNone stays 0 unless a saveCombo lane skill or the
    /// barrier center skill copies the current combo into it before HealthPlayerDamage. Example: a
    /// miss of 10 damage on a lane with an active protect skill deals 0 and pulses the lane.
    /// </summary>
    public void MissNoteCheck(int _lane, float _damageMiss)
    {
        float damage = 0;
        float damageOriginal = _damageMiss;
        int comboNone = 0;
        //Skill Lane
        if (CheckSaveSkill(_lane))
        {
            ControllerbtnCanvas.DataButton.ETypeSkill typeSkill = uiPageGamePlay.controllerBtn.listScoreLane[_lane].typeSkill;
            if (typeSkill == ControllerbtnCanvas.DataButton.ETypeSkill.protect)
            {
                damageOriginal = 0;
                uiPageGamePlay.controllerBtn.listScoreLane[_lane].SkillPassiveActive();
            }
            else if (typeSkill == ControllerbtnCanvas.DataButton.ETypeSkill.saveCombo)
            {
                comboNone = gamePlayScore.comboScore;
                //Set uiLane pulse
                uiPageGamePlay.controllerBtn.listScoreLane[_lane].SkillPassiveActive();
            }
        }

        //Skill center
        if (uiPageGamePlay.isCenterActive)
        {
            int CenterSkill = SkillCenter();
            //All hp team
            if (CenterSkill == 4)
            {
                damageOriginal = 0;
            }
            //All hp team + save combo
            if (CenterSkill == 44)
            {
                damageOriginal = 0;
                comboNone = gamePlayScore.comboScore;
            }
        }
        damage = damageOriginal;
        gamePlayScore.HealthPlayerDamage(damage, comboNone);
    }
    /// <summary>
    /// Same test as CheckSkillPassiveLane, used on the miss path.
    /// </summary>
    public bool CheckSaveSkill(int _lane)
    {
        bool check = false;
        if (uiPageGamePlay.controllerBtn.listScoreLane[_lane].isSkillActive)
        {
            check = true;
        }
        return check;
    }
    public void GetDataScore(PatternNote.DataNote.ETypeNote _typeNote, CheckScore.eTypeScore _typeScore)
    {
        gamePlayScore.TotalScore(_typeNote, _typeScore);
    }
    /// <summary>
    /// Starts at -1 so the first dual note seen starts a new pair.
    /// </summary>
    int checkIndexDualNote=-1;
}
