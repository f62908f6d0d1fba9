/*
 * Runs tutorial dialogs on pages. Each one is looked up in listTutorials, either by a per-page
 * step index saved in MemoryData or by a tutorial id. A match is stored in Bank.ClientData under
 * "dataTutorial" and a PopUpDialog is opened on the page. In the closing callback, page-based
 * checks save the next step and then either chain the next dialog or trigger a page button. When
 * nothing matches, the stored data is cleared and the optional callback runs. All state lives in
 * instance fields, so a new check replaces the page, entry and callback of one still in progress.
 */
using DataStruct;
using System;
using System.Collections.Generic;
using UnityEngine;

public class TutorialScript : MonoBehaviour
{
    protected static TutorialScript tutorialScript;

    public List<DataTutorial> listTutorials;

    private PageBase pageBase;

    private DataTutorial dataTutorial;

    private int indexTutorial;

    /// <summary>
    /// Run by EndCheck, and kept across chained dialogs.
    /// </summary>
    private Action actionCheck;

    /// <summary>
    /// True for page-based checks, which advance the saved step on close. Id-based checks set it to
    /// false.
    /// </summary>
    private bool isSaveIndex;


    protected static TutorialScript getInstance
    {
        get
        {
            if (tutorialScript == null)
            {
                tutorialScript = FindObjectOfType<TutorialScript>();
                return tutorialScript;
            }
            return tutorialScript;
        }
    }

    public static void CheckTutorial(PageBase _pageBase, Action _actionCheck = null)
    {
        getInstance._CheckTutorial(_pageBase, _actionCheck);
    }

    public static void CheckTutorial(string _id, PageBase _pageBase, Action _actionCheck = null)
    {
        getInstance._CheckTutorial(_id, _pageBase, _actionCheck);
    }

    protected void _CheckTutorial(PageBase _pageBase, Action _actionCheck)
    {
        isSaveIndex = true;

        actionCheck = _actionCheck;

        if (CheckDataTutorial(_pageBase))
        {
            PlayTutorial(_pageBase);
            return;
        }
        EndCheck();
    }

    protected void _CheckTutorial(string _id, PageBase _pageBase, Action _actionCheck)
    {
        isSaveIndex = false;

        actionCheck = _actionCheck;

        if (CheckDataTutorial(_id))
        {
            PlayTutorial(_pageBase);
            return;
        }
        EndCheck();
    }

    private bool CheckDataTutorial(PageBase _pageBase)
    {
        // The key is per page. For example, a page whose pageOrder casts to 3 reads
        // "indexTutorial_3".
        indexTutorial = MemoryData.LoadDataInt("indexTutorial_" + (int)_pageBase.pageOrder, 0);

        // Reset so that a failed lookup does not leave the previous entry behind.
        dataTutorial = new DataTutorial();

        for (int i = 0; i < listTutorials.Count; i++)
        {
            // An entry must match both the saved step and this page, and the first such entry
            // wins.
            if (indexTutorial == listTutorials[i].indexTutorial && _pageBase.pageOrder == listTutorials[i].indexPage)
            {
                dataTutorial = listTutorials[i];
                return true;
            }
        }

        return false;
    }

    private bool CheckDataTutorial(string _id)
    {
        dataTutorial = new DataTutorial();

        for (int i = 0; i < listTutorials.Count; i++)
        {
            if (listTutorials[i].idTutorial == _id)
            {
                dataTutorial = listTutorials[i];
                return true;
            }
        }

        return false;
    }

    private void PlayTutorial(PageBase _pageBase)
    {
        pageBase = _pageBase;
        Bank.ClientData.SetData("dataTutorial", dataTutorial, false);
        // ClosePopUpDialog is handed over as the callback that continues the sequence.
        pageBase.CallPopupPage(OrderPages.EPage.PopUpDialog, ClosePopUpDialog, true);
    }

    private void AddIndexTutorial(PageBase _pageBase)
    {
        indexTutorial++;
        MemoryData.SaveData("indexTutorial_" + (int)_pageBase.pageOrder, indexTutorial);
    }

    private void ClosePopUpDialog(bool _isLockClick)
    {
        // Captured before AddIndexTutorial increments the step, so CheckHandleButton sees the step
        // that was just shown.
        int newIndex = indexTutorial;

        if (isSaveIndex)
        {
            // The step is saved first, so it counts as seen whether the next dialog chains or a
            // button is triggered.
            AddIndexTutorial(pageBase);
            // When the lock flag is false, the next step chains. When it is true, control goes to
            // the page button for the finished step, and EndCheck is not called on that path.
            if (!_isLockClick)
            {
                if (CheckDataTutorial(pageBase))
                {
                    PlayTutorial(pageBase);
                    return;
                }
                else
                {
                    EndCheck();
                }
            }
            else
                CheckHandleButton(pageBase, newIndex);
        }
        else
        {
            EndCheck();
        }
    }

    private void CheckHandleButton(PageBase _pageBase, int _index)
    {
        // Steps are counted per page: step 0 on the lobby and dance pages, and step 1 on team
        // select. Any other step or page does nothing.
        if (_pageBase.pageOrder == OrderPages.EPage.PageLobby)
        {
            if (_index == 0)
            {
                pageBase.GetComponent<PageLobby>().HandleOnClickLetDance();
            }
        }
        else if (pageBase.pageOrder == OrderPages.EPage.PageDance)
        {
            if (_index == 0)
            {
                pageBase.GetComponent<PageDance>().OnClickLiveLock();
            }
        }
        else if (pageBase.pageOrder == OrderPages.EPage.PageSelectTeamDance)
        {
            if (_index == 1)
            {
                pageBase.GetComponent<PageSelectTeamDance>().OnClickLiveBtn();
            }
        }
    }

    private void EndCheck()
    {
        // The shared tutorial data is cleared before the callback runs.
        Bank.ClientData.ClearData("dataTutorial");
        if (actionCheck != null)
            actionCheck();
    }
}
