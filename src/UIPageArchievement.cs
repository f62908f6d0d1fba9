/*
 * Builds a scrolling list of achievement boxes from a list of BoxArchivement.Data and reuses the
 * box objects across calls. Init hides every existing box. UpdateBoxRanking then refills boxes in
 * order and instantiates new ones under the scroll content when the list is longer than the pool.
 * Each box's collect event is routed to HandleOnClickCollect, which re-raises the id on this
 * page's OnClickCollect, so listeners attach in one place.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPageArchievement : UIBase
{
    [System.Serializable]
    public class EventClick : UnityEngine.Events.UnityEvent<string>
    {

    }
    public EventClick OnClickCollect;

    [System.Serializable]
    public class Data
    {
        public List<BoxArchivement.Data> listDataBoxArchivement;
        public Data()
        {
            listDataBoxArchivement = new List<BoxArchivement.Data>();
        }
    }

    public Data data;

    /// <summary>
    /// A pool of created boxes that only grows. Boxes beyond the current data count stay hidden, so
    /// 8 boxes followed by a list of 5 leaves boxes 5 to 7 inactive.
    /// </summary>
    private List<BoxArchivement> listObjBoxArchivement;
    public BoxArchivement prefabBoxArchivement;
    public ScrollRect scollRect;

    public Animator AnimUIPageArchievement;

    public void Init (Data _data)
    {
        data = _data;

        if (listObjBoxArchivement == null)
        {
            listObjBoxArchivement = new List<BoxArchivement>();
        }
        else
        {
            for (int i = 0 ; i < listObjBoxArchivement.Count; i++)
            {
                listObjBoxArchivement[i].gameObject.SetActive(false);
            }
        }

        UpdateBoxRanking(data.listDataBoxArchivement);
    }

    void UpdateBoxRanking(List <BoxArchivement.Data> _listDataBoxArchivement)
    {
        data.listDataBoxArchivement = _listDataBoxArchivement;
        for (int i = 0; i < data.listDataBoxArchivement.Count; i++)
        {
            if (i < listObjBoxArchivement.Count)
            {
                // Removing the listener before adding it keeps exactly one HandleOnClickCollect
                // listener on a reused box. Without this, repeated Init calls would forward a
                // single click several times.
                listObjBoxArchivement[i].OnClickCollect.RemoveListener(HandleOnClickCollect);
                listObjBoxArchivement[i].OnClickCollect.AddListener(HandleOnClickCollect);
                listObjBoxArchivement[i].Init(data.listDataBoxArchivement[i]);
                listObjBoxArchivement[i].gameObject.SetActive(true);
            }
            else
            {
                CreateBoxRanking(data.listDataBoxArchivement[i]);
            }
        }
    }

    void CreateBoxRanking (BoxArchivement.Data _dataBoxArchivement)
    {
        BoxArchivement tmpBoxAchievement = Instantiate(prefabBoxArchivement);
        // Parenting to the scroll content places the box in the scrolled area. Scale is reset to
        // one after reparenting.
        tmpBoxAchievement.transform.SetParent(scollRect.content);
        tmpBoxAchievement.transform.localScale = Vector3.one;
        tmpBoxAchievement.OnClickCollect.AddListener(HandleOnClickCollect);
        tmpBoxAchievement.Init(_dataBoxArchivement);
        listObjBoxArchivement.Add(tmpBoxAchievement);

    }

    public override void OpenUI(System.Action _actionComplete = null)
    {
        base.OpenUI(_actionComplete);
        AnimUIPageArchievement.Play("AnimOpen");
        FinishOpenUI();
    }

    public override void CloseUI(System.Action _actionComplete = null)
    {
        base.CloseUI(_actionComplete);
        AnimUIPageArchievement.Play("AnimClose");
        FinishCloseUI();
    }

    public void HandleOnClickCollect(string _idArchivement)
    {
        OnClickCollect.Invoke(_idArchivement);
    }
}
