/*
 * Turns lane button presses, releases and early finger movement into note judgements for
 * CheckScore, and holds the data types describing each lane button's colour, lane skill and center
 * skill. Init maps incoming button data onto the scene's buttons and score lanes in a fixed order;
 * HandleBtnNoteDown registers up to two presses in listTouch, Update watches them for a swipe, and
 * HandleExitHold frees them. CurrentSkillLane converts a judgement into gauge points for a lane.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ControllerbtnCanvas : MonoBehaviour
{
    public CheckScore checkScore;
    public SetMaskBtn particleMamager;
    /// <summary>
    /// A press can become a swipe only during its first 0.2 seconds.
    /// </summary>
    private float timeCheckSwipe = 0.2f;
    public List<BtnNote> listBtnNote;
    public List<ScoreLane> listScoreLane;
    public PlayParGamePlay playPar;
    public Animator animBtn;

    float disCheckSwipe;
    public List<DataTouch> listTouch;
    /// <summary>
    /// One tracked press: its lane, its position at touch start and latest position, time since the
    /// press, and isCheck, which stops a press firing more than one swipe.
    /// </summary>
    [System.Serializable]
    public class DataTouch
    {
        public Vector2 start;
        public Vector2 move;
        public Touch touch;
        public int laneButton;
        public float timeCount;
        public bool isCheck;
    }
    [System.Serializable]
    public class DataButton
    {
        public enum ETypeColor
        {
            red,
            green,
            blue
        }
        public enum ETypeSkill
        {
            none,

            plus,
            multipleScore,
            plusFantastic,

            heal,
            protect,
            fantasticheal,
            saveCombo,
            dropCoin,

            festivalTapFantastic,
            fantastic,
        }
        public enum ETypeSkillCenter
        {
            none,
            plus,
            multipleTeam,
            fantasticMultipleTeam,
            heal,
            protectTeam,
            healFantastic,
            barrier,
            allSkill,
            perfectFantasticDualPlus,
            fantasticTime,
        }
        public int enhance;
        public float pointSkill;
        public Texture2D ImageModel;
        public float skillPassiveGet;
        public ETypeColor eTypeColor;
        public ETypeSkill eTypeSkill;
        public ETypeSkillCenter eTypeSkillCenter;
        /// <summary>
        /// Defaults for an unset button: no skills, red colour, skillPassiveGet 150.
        /// </summary>
        public DataButton()
        {
            enhance = 0;
            pointSkill = 0;
            skillPassiveGet = 150;
            ImageModel = null;
            eTypeColor = ETypeColor.red;
            eTypeSkill = ETypeSkill.none;
            eTypeSkillCenter = ETypeSkillCenter.none;
        }
    }
    public TestScript testScript;
    [System.Serializable]
    public class EventInputBtn : UnityEngine.Events.UnityEvent<int, eTypeInput> { }
    public EventInputBtn OnInputBtn;
    public enum eTypeInput
    {
        tap,
        swipeL,
        swipeR,
        hold,
        exitHold,
        holdFirst
    }
    public eTypeInput typeInput;
    List<int> listBtnImage;
    public void Init(UIPageGamePlay.Data _data)
    {
        listTouch = new List<DataTouch>();
        // Data entry i goes to button listBtnImage[i], e.g. entry 0 to button 3 and entry 5 to
        // button 0, so the first entry lands in slot 3, the slot CheckSkillPassive reads the
        // center skill from. More than six entries would run past this list.
        listBtnImage = new List<int> { 3, 4, 1, 5, 2, 0 };
        disCheckSwipe = Screen.width * 0.01f;

        for (int i = 0; i < _data.listDataBtn.Count; i++)
        {
            listBtnNote[listBtnImage[i]].Init(_data.listDataBtn[i].enhance, _data.listDataBtn[i].eTypeSkill);
            
            listScoreLane[listBtnImage[i]].SetButton(_data.listDataBtn[i].skillPassiveGet, _data.listDataBtn[i].enhance, _data.listDataBtn[i].pointSkill, _data.listDataBtn[i].eTypeColor,
                                                        _data.listDataBtn[i].eTypeSkill, _data.listDataBtn[i].eTypeSkillCenter, false, playPar);
        }
    }

    /// <summary>
    /// Copies the live touches into the first two tracked presses by position in order, then for
    /// each press still inside the swipe window fires at most one swipe on its first Moved frame:
    /// right when the finger is right of its start, left otherwise, including a purely vertical
    /// move.
    /// </summary>
    public void Update()
    {
        if (testScript.isPause)
        {
            return;
        }
        if (listTouch.Count > 0)
        {
            // A press may come with no touch (mouse or a wired button), so only present touches
            // are read.
            if (Input.touchCount > 0)
            {
                listTouch[0].touch = Input.GetTouch(0);
            }
            if (listTouch.Count > 1 && Input.touchCount > 1)
            {
                listTouch[1].touch = Input.GetTouch(1);
            }
            for (int i = 0; i < listTouch.Count; i++)
            {
                Vector3 currentMove = Vector3.zero;
                listTouch[i].timeCount += Time.deltaTime;
                if (listTouch[i].touch.phase == TouchPhase.Began)
                {
                    listTouch[i].start = listTouch[i].touch.position;
                    listTouch[i].move = listTouch[i].touch.position;
                }
                // Example: a press moved 30 px right 0.1 s after the press swipes right; the same
                // move at 0.25 s is ignored.
                if (listTouch[i].timeCount < timeCheckSwipe && listTouch[i].touch.phase == TouchPhase.Moved)
                {
                    listTouch[i].move = listTouch[i].touch.position;
                    currentMove = listTouch[i].move - new Vector2(listTouch[i].start.x, listTouch[i].start.y);

                    if (!listTouch[i].isCheck)
                    {
                        if (currentMove.x > 0)
                        {
                            listTouch[i].isCheck = true;
                            HandleBtnNoteSwipeRight(listTouch[i].laneButton);
                        }
                        else
                        {
                            listTouch[i].isCheck = true;
                            HandleBtnNoteSwipeLeft(listTouch[i].laneButton);
                        }
                    }

                }
            }
        }
    }
    /// <summary>
    /// typeInput is set to tap even when paused. A third simultaneous press is neither tracked nor
    /// judged, because listTouch is capped at two.
    /// </summary>
    public void HandleBtnNoteDown(int _index)
    {
        typeInput = eTypeInput.tap;
        if (testScript.isPause)
        {
            return;
        }
        if (listTouch.Count < 2)
        {
            listTouch.Add(new DataTouch { laneButton = _index });
            typeInput = eTypeInput.tap;
            particleMamager.PlayParBtnNa(_index);
            checkScore.CheckScoreNote(_index, typeInput);
            // If the button animation is already past 2% of its clip it restarts from 0; otherwise
            // it resumes from where it is, through the TimeStart parameter, on the state named
            // Scale plus the lane, e.g. Scale2.
            float CurrentTime = animBtn.GetCurrentAnimatorStateInfo(0).normalizedTime;
            if (CurrentTime > 0.02f)
            {
                CurrentTime = 0;
            }
            animBtn.SetFloat("TimeStart", CurrentTime);
            animBtn.Play("Scale" + _index);

        }
    }
    /// <summary>
    /// A swipe on any lane judges all three lanes of its half: lanes 0 to 2 for an index of 2 or
    /// less, lanes 3 to 5 otherwise, e.g. a left swipe on lane 4 checks lanes 3, 4 and 5.
    /// </summary>
    public void HandleBtnNoteSwipeLeft(int _index)
    {
        int _indexTemp = _index;
        if (testScript.isPause)
        {
            return;
        }
        typeInput = eTypeInput.swipeL;
        if (_indexTemp <= 2)
        {
            _index = 0;
            for (int i = 0; i < 3; i++)
            {
                checkScore.CheckScoreNote(_index, eTypeInput.swipeL);
                _index += 1;
            }
        }
        else if (_indexTemp >= 3)
        {
            _index = 3;
            for (int i = 0; i < 3; i++)
            {
                checkScore.CheckScoreNote(_index, eTypeInput.swipeL);
                _index += 1;
            }
        }
    }

    /// <summary>
    /// Mirror of HandleBtnNoteSwipeLeft with swipeR input.
    /// </summary>
    public void HandleBtnNoteSwipeRight(int _index)
    {
        int _indexTemp = _index;
        if (testScript.isPause)
        {
            return;
        }
        typeInput = eTypeInput.swipeR;
        if (_indexTemp <= 2)
        {
            _index = 0;
            for (int i = 0; i < 3; i++)
            {
                checkScore.CheckScoreNote(_index, eTypeInput.swipeR);
                _index += 1;
            }
        }
        else if (_indexTemp >= 3)
        {
            _index = 3;
            for (int i = 0; i < 3; i++)
            {
                checkScore.CheckScoreNote(_index, eTypeInput.swipeR);
                _index += 1;
            }
        }
    }
    /// <summary>
    /// Only records the hold state; nothing is judged here.
    /// </summary>
    public void HandleBtnHold(int _index)
    {
        if (testScript.isPause)
        {
            return;
        }
        typeInput = eTypeInput.hold;
    }
    /// <summary>
    /// Frees the first tracked touch for this lane so a new press can be registered; a finger let
    /// go in a pause is freed too, but not judged.
    /// </summary>
    public void HandleExitHold(int _index)
    {
        for (int i = 0; i < listTouch.Count; i++)
        {
            if (listTouch[i].laneButton == _index)
            {
                listTouch.RemoveAt(i);
                break;
            }
        }
        if (testScript.isPause)
        {
            return;
        }
        typeInput = eTypeInput.exitHold;
        checkScore.CheckScoreNote(_index, typeInput);
    }

    /// <summary>
    /// Gauge points per judgement: FANTASTIC 17, PERFECT 15, GREAT 5, GOOD 2; any other judgement
    /// still calls ScoreUp, with 0.
    /// </summary>
    public void CurrentSkillLane(int _lane, CheckScore.eTypeScore _typeScore)
    {
        //Add pointDataLane
        float point = 0;
        switch (_typeScore)
        {
            case CheckScore.eTypeScore.FANTASTIC:
                point = 17;
                break;
            case CheckScore.eTypeScore.PERFECT:
                point = 15;
                break;
            case CheckScore.eTypeScore.GREAT:
                point = 5;
                break;
            case CheckScore.eTypeScore.GOOD:
                point = 2;
                break;
        }
        listScoreLane[_lane].ScoreUp(point);
    }
}
