/*
 * Shows one line of dialog text. Init sets the text quietly, while PlayDialog sets it and replays
 * the "DialogPopup" animator state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dialog : MonoBehaviour
{
    public Text dialogTxt;
    public Animator dialogAnim;
    string strDialog;

    public void Init(string _str)
    {
        strDialog = _str;
        dialogTxt.text = strDialog;
    }
    public void PlayDialog(string _str)
    {
        strDialog = _str;
        dialogTxt.text = strDialog;
        dialogAnim.Play("DialogPopup");
    }

}
