/*
 * Steps a character's lines through a Dialog one click at a time. Init stores the data, resets the
 * index and clears the text. Each OnBoxDialogClick plays the next line and reports its index
 * through actionOnChange. Once the lines run out, the click raises actionFinishDialog instead.
 * SetLeft and SetRigtht move the name box to one of two anchor positions.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class BoxDialog : MonoBehaviour
{

    private Data data;
    public System.Action<int> actionOnChange;
    public Action actionFinishDialog;
    public Text txtName;
    public Dialog dialog;
    public RectTransform boxName;
    public RectTransform posLeft;
    public RectTransform posRight;
    /// <summary>
    /// Index of the next line to play; it is reset only by Init.
    /// </summary>
    int indexDialog;


    [System.Serializable]
    public class Data
    {
        public string nameCharacter;
        public List<string> listDataDialog;

        public Data()
        {
            listDataDialog = new List<string>();
        }
    }

    public void Init(Data _data)
    {
        data = _data;
        indexDialog = 0;
        txtName.text = data.nameCharacter;
        // Shows empty text without playing the popup animation.
        dialog.Init("" );
    }

    public void OpenBoxDialog()
    {
        OnBoxDialogClick();
    }

    public void SetLeft()
    {
        boxName.position = posLeft.position;
    }

    public void SetRigtht()
    {
        boxName.position = posRight.position;
    }

    public void OnBoxDialogClick()
    {
        if (indexDialog >= data.listDataDialog.Count)
        {
            HandleFinishDialog();
        }
        else
        {
            PlayDialog(data.listDataDialog[indexDialog]);
            // Runs after the line starts playing and gets the index of the line just shown.
            actionOnChange(indexDialog);

        }
        // Advances on both branches, including the finishing one.
        indexDialog++;
    }

    void PlayDialog(string _dialog)
    {
        dialog.PlayDialog(_dialog);
    }

    public void HandleFinishDialog()
    {
        if (actionFinishDialog != null)
            actionFinishDialog();
    }

}
