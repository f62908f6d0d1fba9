/*
 * Shows a judgement picture and the value of uiGamePlay.combo as up to four digit sprites, then
 * replays the matching animations. ShowScoreImage maps the judgement string to a listImageScore
 * entry and a digit style, and calls SubString. SubString cuts the combo into per-digit strings,
 * toggles the four digit images and hands the strings to ShowImageScoreNum to pick sprites. The
 * four stringSubIndex fields carry those digits between the two steps, with the literal "Null"
 * marking unused positions. All three animators are replayed the same way: read the layer 0
 * normalized time, zero it above 0.7, write it to "TimeStart", then Play.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowImageScore : MonoBehaviour
{
    /// <summary>
    /// Receives the judgement picture; a RawImage takes a Texture, so the code assigns each
    /// sprite's texture rather than the sprite itself.
    /// </summary>
    public RawImage imageScore;
    /// <summary>
    /// Leftmost digit image and the only one visible for combos of 9 or less; imageMid, imageRight
    /// and imageRightFour hold the second, third and fourth digits, left to right.
    /// </summary>
    public Image imageNumLeft;
    public Image imageMid;
    public Image imageRight;
    public Image imageRightFour;
    /// <summary>
    /// Each of the three animators needs a float parameter "TimeStart" and a layer 0 state named
    /// AnimShowScore, AnimShowDual or AnimShowNum respectively, since those names are passed to
    /// SetFloat and Play.
    /// </summary>
    public Animator animImageScore;
    public Animator animImageDual;
    public Animator animImageNum;

    /// <summary>
    /// Source of the combo that SubString splits into digits; it is read on every call, so it must
    /// already hold the value to show.
    /// </summary>
    public UIPageGamePlay uiGamePlay;

    /// <summary>
    /// Indexed by judgement: 0 FANTASTIC, 1 PERFECT, 2 GREAT, 3 GOOD, 4 MISS, so it needs at least
    /// five sprites; the DUAL variants reuse entries 0 to 3.
    /// </summary>
    public List<Sprite> listImageScore = new List<Sprite>();
    /// <summary>
    /// Digit strings written by SubString, one per image from left to right; each holds a single
    /// character "0" to "9" or the literal "Null" for a position the combo does not reach.
    /// </summary>
    string stringSubIndex1;
    string stringSubIndex2;
    string stringSubIndex3;
    string stringSubIndex4;

    /// <summary>
    /// Digit sprites for _typeScore 0: entries 0 to 9 are selected by the matching digit and entry
    /// 10 by "Null", so each of the three digit lists needs at least eleven sprites.
    /// </summary>
    [Header("NumFANTASTIC")]
    public List<Sprite> ListNumberFantastic = new List<Sprite>();

    /// <summary>
    /// Digit sprites for _typeScore 1, indexed like ListNumberFantastic.
    /// </summary>
    [Header("NumPERFECT")]
    public List<Sprite> ListNumberPERFECT = new List<Sprite>();

    /// <summary>
    /// Digit sprites for _typeScore 2, shared by GREAT and GOOD and indexed like the other two
    /// lists.
    /// </summary>
    [Header("Num???")]
    public List<Sprite> ListNumber = new List<Sprite>();

    /// <summary>
    /// Matching is exact and case-sensitive. A string that matches no case leaves the picture and
    /// digits unchanged, but the score animation still replays. Example: "DUALGOOD" calls
    /// SubString(2), shows listImageScore[3] and sets isShowDual, so the dual animation is replayed
    /// before the score one.
    /// </summary>
    public void ShowScoreImage(string _score)
    {
        bool isShowDual = false;
        // Each case runs SubString before setting the texture, so the digit sprites and their
        // animation are refreshed first; GREAT and GOOD share digit style 2 but use different
        // pictures.
        switch (_score)
        {
            case "FANTASTIC":
                SubString(0);
                imageScore.texture = listImageScore[0].texture;
                break;
            case "PERFECT":
                SubString(1);
                imageScore.texture = listImageScore[1].texture;
                break;
            case "GREAT":
                SubString(2);
                imageScore.texture = listImageScore[2].texture;
                break;
            case "GOOD":
                SubString(2);
                imageScore.texture = listImageScore[3].texture;
                break;
            case "MISS":
                // MISS skips SubString, so the digit images keep whatever sprites, visibility and
                // strings the previous call left.
                imageScore.texture = listImageScore[4].texture;
                break;
            case "DUALFANTASTIC":
                SubString(0);
                imageScore.texture = listImageScore[0].texture;
                // isShowDual is set only by the four DUAL cases, so ordinary judgements leave the
                // dual animator untouched.
                isShowDual = true;
                break;
            case "DUALPERFECT":
                SubString(1);
                imageScore.texture = listImageScore[1].texture;
                isShowDual = true;
                break;
            case "DUALGREAT":
                SubString(2);
                imageScore.texture = listImageScore[2].texture;
                isShowDual = true;
                break;
            case "DUALGOOD":
                SubString(2);
                imageScore.texture = listImageScore[3].texture;
                isShowDual = true;
                break;
        }
        // Keeps the current progress of the score animation while it is early enough. For example,
        // 0.4 is kept, while 0.9 or a looped value such as 1.3 becomes 0; the result is only
        // written to "TimeStart", and its use depends on the animator's setup.
        var timeAnimScore = animImageScore.GetCurrentAnimatorStateInfo(0).normalizedTime;
        if (timeAnimScore > 0.7f)
        {
            timeAnimScore = 0;
        }
        // Written before Play is called, so the parameter already holds this call's value when the
        // state is entered.
        animImageScore.SetFloat("TimeStart", timeAnimScore);

        // Both branches play AnimShowScore; the dual case only adds the AnimShowDual replay before
        // it.
        if (isShowDual)
        {
            ShowDualImage();
            animImageScore.Play("AnimShowScore");
        }
        else
        {
            animImageScore.Play("AnimShowScore");
        }
    }

    /// <summary>
    /// Replays the dual overlay with the same 0.7 threshold as the score animation, reading its own
    /// animator's layer 0 state.
    /// </summary>
    void ShowDualImage()
    {
        // normalizedTime counts completed loops in its integer part, so any value above 0.7,
        // including those past 1, resets to 0.
        var timeAnimDual = animImageDual.GetCurrentAnimatorStateInfo(0).normalizedTime;
        if (timeAnimDual > 0.7f)
        {
            timeAnimDual = 0;
        }
        animImageDual.SetFloat("TimeStart", timeAnimDual);
        animImageDual.Play("AnimShowDual");
    }

    /// <summary>
    /// Splits the combo into decimal digits. Examples: 7 gives "7" and three "Null"; 42 gives
    /// "4","2"; 305 gives "3","0","5"; 1234 fills all four. With five or more digits only the first
    /// four are shown, so 12345 displays as 1234. A negative combo takes the first branch and
    /// yields "-", which no case in ShowImageScoreNum matches. _typeScore is only passed through to
    /// pick the sprite list.
    /// </summary>
    public void SubString(int _typeScore)
    {
        if (uiGamePlay.combo <= 9)
        {
            // Substring(0, 1) takes the first character of the combo text, which for 0 to 9 is the
            // whole number.
            stringSubIndex1 = uiGamePlay.combo.ToString().Substring(0, 1);
            // Activation here decides which digit images appear; their sprites are assigned
            // afterwards in ShowImageScoreNum.
            imageNumLeft.gameObject.SetActive(true);

            imageMid.gameObject.SetActive(false);

            imageRight.gameObject.SetActive(false);
            imageRightFour.gameObject.SetActive(false);
            // Hidden positions are set to "Null" too, so ShowImageScoreNum gives them sprite 10
            // even while they are inactive.
            stringSubIndex2 = "Null";
            stringSubIndex3 = "Null";
            stringSubIndex4 = "Null";
        }
        else if (uiGamePlay.combo >= 10 && uiGamePlay.combo < 100)
        {
            // Character 0 is the tens digit and character 1 the units, e.g. 58 gives "5" and "8".
            stringSubIndex1 = uiGamePlay.combo.ToString().Substring(0, 1);
            stringSubIndex2 = uiGamePlay.combo.ToString().Substring(1, 1);
            imageNumLeft.gameObject.SetActive(true);

            imageMid.gameObject.SetActive(true);

            imageRight.gameObject.SetActive(false);
            imageRightFour.gameObject.SetActive(false);
            stringSubIndex3 = "Null";
            stringSubIndex4 = "Null";
        }
        else if (uiGamePlay.combo >= 100 && uiGamePlay.combo < 1000)
        {
            // Hundreds, tens and units in that order; imageRightFour is hidden and gets "Null".
            stringSubIndex1 = uiGamePlay.combo.ToString().Substring(0, 1);
            stringSubIndex2 = uiGamePlay.combo.ToString().Substring(1, 1);
            stringSubIndex3 = uiGamePlay.combo.ToString().Substring(2, 1);
            imageNumLeft.gameObject.SetActive(true);

            imageMid.gameObject.SetActive(true);

            imageRight.gameObject.SetActive(true);
            imageRightFour.gameObject.SetActive(false);
            stringSubIndex4 = "Null";
        }
        else if (uiGamePlay.combo >= 1000)
        {
            // Covers every combo of 1000 or more, so a fifth or later digit is dropped rather than
            // shown.
            stringSubIndex1 = uiGamePlay.combo.ToString().Substring(0, 1);
            stringSubIndex2 = uiGamePlay.combo.ToString().Substring(1, 1);
            stringSubIndex3 = uiGamePlay.combo.ToString().Substring(2, 1);
            stringSubIndex4 = uiGamePlay.combo.ToString().Substring(3, 1);
            imageNumLeft.gameObject.SetActive(true);

            imageMid.gameObject.SetActive(true);

            imageRight.gameObject.SetActive(true);

            imageRightFour.gameObject.SetActive(true);
        }

        // Reached whichever branch ran; it reads the fields just set, so the order of statements
        // inside each branch does not matter.
        ShowImageScoreNum(_typeScore, stringSubIndex1, stringSubIndex2, stringSubIndex3, stringSubIndex4);
    }

    /// <summary>
    /// Chooses a sprite list by _typeScore (0 ListNumberFantastic, 1 ListNumberPERFECT, 2
    /// ListNumber) and sets each of the four images from its digit string. "0" to "9" select the
    /// entry with that index and "Null" selects entry 10. Any other string hits default and leaves
    /// that image's sprite as it was; any other _typeScore changes no sprite but still replays
    /// AnimShowNum. Example: type 1 with "4","2","Null","Null" shows PERFECT sprites 4 and 2 and
    /// gives the two hidden images sprite 10.
    /// </summary>
    void ShowImageScoreNum(int _typeScore, string _index1, string _index2, string _index3, string _index4)
    {
        //Fantastic
        if (_typeScore == 0)
        {
            // Each switch is independent, so one unmatched digit string does not stop the other
            // images from updating.
            switch (_index1)
            {
                case "Null":
                    imageNumLeft.sprite = ListNumberFantastic[10];
                    break;
                case "0":
                    imageNumLeft.sprite = ListNumberFantastic[0];
                    break;
                case "1":
                    imageNumLeft.sprite = ListNumberFantastic[1];
                    break;
                case "2":
                    imageNumLeft.sprite = ListNumberFantastic[2];
                    break;
                case "3":
                    imageNumLeft.sprite = ListNumberFantastic[3];
                    break;
                case "4":
                    imageNumLeft.sprite = ListNumberFantastic[4];
                    break;
                case "5":
                    imageNumLeft.sprite = ListNumberFantastic[5];
                    break;
                case "6":
                    imageNumLeft.sprite = ListNumberFantastic[6];
                    break;
                case "7":
                    imageNumLeft.sprite = ListNumberFantastic[7];
                    break;
                case "8":
                    imageNumLeft.sprite = ListNumberFantastic[8];
                    break;
                case "9":
                    imageNumLeft.sprite = ListNumberFantastic[9];
                    break;
                default:
                    break;
            }

            switch (_index2)
            {
                case "Null":
                    imageMid.sprite = ListNumberFantastic[10];
                    break;
                case "0":
                    imageMid.sprite = ListNumberFantastic[0];
                    break;
                case "1":
                    imageMid.sprite = ListNumberFantastic[1];
                    break;
                case "2":
                    imageMid.sprite = ListNumberFantastic[2];
                    break;
                case "3":
                    imageMid.sprite = ListNumberFantastic[3];
                    break;
                case "4":
                    imageMid.sprite = ListNumberFantastic[4];
                    break;
                case "5":
                    imageMid.sprite = ListNumberFantastic[5];
                    break;
                case "6":
                    imageMid.sprite = ListNumberFantastic[6];
                    break;
                case "7":
                    imageMid.sprite = ListNumberFantastic[7];
                    break;
                case "8":
                    imageMid.sprite = ListNumberFantastic[8];
                    break;
                case "9":
                    imageMid.sprite = ListNumberFantastic[9];
                    break;
                default:
                    break;
            }

            switch (_index3)
            {
                case "Null":
                    imageRight.sprite = ListNumberFantastic[10];
                    break;
                case "0":
                    imageRight.sprite = ListNumberFantastic[0];
                    break;
                case "1":
                    imageRight.sprite = ListNumberFantastic[1];
                    break;
                case "2":
                    imageRight.sprite = ListNumberFantastic[2];
                    break;
                case "3":
                    imageRight.sprite = ListNumberFantastic[3];
                    break;
                case "4":
                    imageRight.sprite = ListNumberFantastic[4];
                    break;
                case "5":
                    imageRight.sprite = ListNumberFantastic[5];
                    break;
                case "6":
                    imageRight.sprite = ListNumberFantastic[6];
                    break;
                case "7":
                    imageRight.sprite = ListNumberFantastic[7];
                    break;
                case "8":
                    imageRight.sprite = ListNumberFantastic[8];
                    break;
                case "9":
                    imageRight.sprite = ListNumberFantastic[9];
                    break;
                default:
                    break;
            }

            // imageRightFour receives a real digit only for combos of 1000 or more.
            switch (_index4)
            {
                case "Null":
                    imageRightFour.sprite = ListNumberFantastic[10];
                    break;
                case "0":
                    imageRightFour.sprite = ListNumberFantastic[0];
                    break;
                case "1":
                    imageRightFour.sprite = ListNumberFantastic[1];
                    break;
                case "2":
                    imageRightFour.sprite = ListNumberFantastic[2];
                    break;
                case "3":
                    imageRightFour.sprite = ListNumberFantastic[3];
                    break;
                case "4":
                    imageRightFour.sprite = ListNumberFantastic[4];
                    break;
                case "5":
                    imageRightFour.sprite = ListNumberFantastic[5];
                    break;
                case "6":
                    imageRightFour.sprite = ListNumberFantastic[6];
                    break;
                case "7":
                    imageRightFour.sprite = ListNumberFantastic[7];
                    break;
                case "8":
                    imageRightFour.sprite = ListNumberFantastic[8];
                    break;
                case "9":
                    imageRightFour.sprite = ListNumberFantastic[9];
                    break;
                default:
                    break;
            }
        }

        //Perfect
        if (_typeScore == 1)
        {
            // Same digit-to-index mapping as the block above, reading ListNumberPERFECT instead.
            switch (_index1)
            {
                case "Null":
                    imageNumLeft.sprite = ListNumberPERFECT[10];
                    break;
                case "0":
                    imageNumLeft.sprite = ListNumberPERFECT[0];
                    break;
                case "1":
                    imageNumLeft.sprite = ListNumberPERFECT[1];
                    break;
                case "2":
                    imageNumLeft.sprite = ListNumberPERFECT[2];
                    break;
                case "3":
                    imageNumLeft.sprite = ListNumberPERFECT[3];
                    break;
                case "4":
                    imageNumLeft.sprite = ListNumberPERFECT[4];
                    break;
                case "5":
                    imageNumLeft.sprite = ListNumberPERFECT[5];
                    break;
                case "6":
                    imageNumLeft.sprite = ListNumberPERFECT[6];
                    break;
                case "7":
                    imageNumLeft.sprite = ListNumberPERFECT[7];
                    break;
                case "8":
                    imageNumLeft.sprite = ListNumberPERFECT[8];
                    break;
                case "9":
                    imageNumLeft.sprite = ListNumberPERFECT[9];
                    break;
                default:
                    break;
            }

            switch (_index2)
            {
                case "Null":
                    imageMid.sprite = ListNumberPERFECT[10];
                    break;
                case "0":
                    imageMid.sprite = ListNumberPERFECT[0];
                    break;
                case "1":
                    imageMid.sprite = ListNumberPERFECT[1];
                    break;
                case "2":
                    imageMid.sprite = ListNumberPERFECT[2];
                    break;
                case "3":
                    imageMid.sprite = ListNumberPERFECT[3];
                    break;
                case "4":
                    imageMid.sprite = ListNumberPERFECT[4];
                    break;
                case "5":
                    imageMid.sprite = ListNumberPERFECT[5];
                    break;
                case "6":
                    imageMid.sprite = ListNumberPERFECT[6];
                    break;
                case "7":
                    imageMid.sprite = ListNumberPERFECT[7];
                    break;
                case "8":
                    imageMid.sprite = ListNumberPERFECT[8];
                    break;
                case "9":
                    imageMid.sprite = ListNumberPERFECT[9];
                    break;
                default:
                    break;
            }

            switch (_index3)
            {
                case "Null":
                    imageRight.sprite = ListNumberPERFECT[10];
                    break;
                case "0":
                    imageRight.sprite = ListNumberPERFECT[0];
                    break;
                case "1":
                    imageRight.sprite = ListNumberPERFECT[1];
                    break;
                case "2":
                    imageRight.sprite = ListNumberPERFECT[2];
                    break;
                case "3":
                    imageRight.sprite = ListNumberPERFECT[3];
                    break;
                case "4":
                    imageRight.sprite = ListNumberPERFECT[4];
                    break;
                case "5":
                    imageRight.sprite = ListNumberPERFECT[5];
                    break;
                case "6":
                    imageRight.sprite = ListNumberPERFECT[6];
                    break;
                case "7":
                    imageRight.sprite = ListNumberPERFECT[7];
                    break;
                case "8":
                    imageRight.sprite = ListNumberPERFECT[8];
                    break;
                case "9":
                    imageRight.sprite = ListNumberPERFECT[9];
                    break;
                default:
                    break;
            }

            switch (_index4)
            {
                case "Null":
                    imageRightFour.sprite = ListNumberPERFECT[10];
                    break;
                case "0":
                    imageRightFour.sprite = ListNumberPERFECT[0];
                    break;
                case "1":
                    imageRightFour.sprite = ListNumberPERFECT[1];
                    break;
                case "2":
                    imageRightFour.sprite = ListNumberPERFECT[2];
                    break;
                case "3":
                    imageRightFour.sprite = ListNumberPERFECT[3];
                    break;
                case "4":
                    imageRightFour.sprite = ListNumberPERFECT[4];
                    break;
                case "5":
                    imageRightFour.sprite = ListNumberPERFECT[5];
                    break;
                case "6":
                    imageRightFour.sprite = ListNumberPERFECT[6];
                    break;
                case "7":
                    imageRightFour.sprite = ListNumberPERFECT[7];
                    break;
                case "8":
                    imageRightFour.sprite = ListNumberPERFECT[8];
                    break;
                case "9":
                    imageRightFour.sprite = ListNumberPERFECT[9];
                    break;
                default:
                    break;
            }
        }

        //GREAT/GOOD
        if (_typeScore == 2)
        {
            // Same mapping again from ListNumber, used for both GREAT and GOOD.
            switch (_index1)
            {
                case "Null":
                    imageNumLeft.sprite = ListNumber[10];
                    break;
                case "0":
                    imageNumLeft.sprite = ListNumber[0];
                    break;
                case "1":
                    imageNumLeft.sprite = ListNumber[1];
                    break;
                case "2":
                    imageNumLeft.sprite = ListNumber[2];
                    break;
                case "3":
                    imageNumLeft.sprite = ListNumber[3];
                    break;
                case "4":
                    imageNumLeft.sprite = ListNumber[4];
                    break;
                case "5":
                    imageNumLeft.sprite = ListNumber[5];
                    break;
                case "6":
                    imageNumLeft.sprite = ListNumber[6];
                    break;
                case "7":
                    imageNumLeft.sprite = ListNumber[7];
                    break;
                case "8":
                    imageNumLeft.sprite = ListNumber[8];
                    break;
                case "9":
                    imageNumLeft.sprite = ListNumber[9];
                    break;
                default:
                    break;
            }

            switch (_index2)
            {
                case "Null":
                    imageMid.sprite = ListNumber[10];
                    break;
                case "0":
                    imageMid.sprite = ListNumber[0];
                    break;
                case "1":
                    imageMid.sprite = ListNumber[1];
                    break;
                case "2":
                    imageMid.sprite = ListNumber[2];
                    break;
                case "3":
                    imageMid.sprite = ListNumber[3];
                    break;
                case "4":
                    imageMid.sprite = ListNumber[4];
                    break;
                case "5":
                    imageMid.sprite = ListNumber[5];
                    break;
                case "6":
                    imageMid.sprite = ListNumber[6];
                    break;
                case "7":
                    imageMid.sprite = ListNumber[7];
                    break;
                case "8":
                    imageMid.sprite = ListNumber[8];
                    break;
                case "9":
                    imageMid.sprite = ListNumber[9];
                    break;
                default:
                    break;
            }

            switch (_index3)
            {
                case "Null":
                    imageRight.sprite = ListNumber[10];
                    break;
                case "0":
                    imageRight.sprite = ListNumber[0];
                    break;
                case "1":
                    imageRight.sprite = ListNumber[1];
                    break;
                case "2":
                    imageRight.sprite = ListNumber[2];
                    break;
                case "3":
                    imageRight.sprite = ListNumber[3];
                    break;
                case "4":
                    imageRight.sprite = ListNumber[4];
                    break;
                case "5":
                    imageRight.sprite = ListNumber[5];
                    break;
                case "6":
                    imageRight.sprite = ListNumber[6];
                    break;
                case "7":
                    imageRight.sprite = ListNumber[7];
                    break;
                case "8":
                    imageRight.sprite = ListNumber[8];
                    break;
                case "9":
                    imageRight.sprite = ListNumber[9];
                    break;
                default:
                    break;
            }

            switch (_index4)
            {
                case "Null":
                    imageRightFour.sprite = ListNumber[10];
                    break;
                case "0":
                    imageRightFour.sprite = ListNumber[0];
                    break;
                case "1":
                    imageRightFour.sprite = ListNumber[1];
                    break;
                case "2":
                    imageRightFour.sprite = ListNumber[2];
                    break;
                case "3":
                    imageRightFour.sprite = ListNumber[3];
                    break;
                case "4":
                    imageRightFour.sprite = ListNumber[4];
                    break;
                case "5":
                    imageRightFour.sprite = ListNumber[5];
                    break;
                case "6":
                    imageRightFour.sprite = ListNumber[6];
                    break;
                case "7":
                    imageRightFour.sprite = ListNumber[7];
                    break;
                case "8":
                    imageRightFour.sprite = ListNumber[8];
                    break;
                case "9":
                    imageRightFour.sprite = ListNumber[9];
                    break;
                default:
                    break;
            }
        }

        // Runs after the sprites are set, whatever _typeScore was, using the same 0.7 reset as the
        // other two animators.
        var timeAnimNum = animImageNum.GetCurrentAnimatorStateInfo(0).normalizedTime;
        if (timeAnimNum > 0.7f)
        {
            timeAnimNum = 0;
        }
        animImageNum.SetFloat("TimeStart", timeAnimNum);

        animImageNum.Play("AnimShowNum");
    }
}
