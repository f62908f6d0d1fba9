/*
 * Builds a promotion carousel from a list of sprites and keeps it snapped to the card nearest a
 * center marker, with one indicator dot per card plus next and previous buttons. Init instantiates
 * dots and cards from templates, highlights the current dot and measures one slot. Update then
 * runs _CheckPos each frame, unless a drag is in progress, to pick the nearest card, ease the
 * panel toward its slot and repaint the dots. The button handlers raise their events and shift the
 * panel by one slot.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class UILobbySnapControl : UIBase
{
    [Serializable]
    public class Data
    {
        public List<Sprite> promo;

        public Data()
        {
            promo = new List<Sprite>();
        }
    }


    public Data data;

    public UnityEvent onClickNextNews;
    public UnityEvent onClickPreviousNews;
    public List<GameObject> pinkdotList;
    public List<GameObject> promoList;
    public Transform parentDot;
    public Transform parentContainer;
    public GameObject _newsObj;
    public GameObject _promoObj;
    public Button nextNews;
    public Button previousNews;
    public Button promotionNews;
    public RectTransform panel;
    public RectTransform center;


    public float[] distance;
    public bool dragging;
    public float newsDistance;
    public int CurrentNum;
    public float SetSnap;
    public UIPageLobby uipagelobby;

    public Sprite[] Showpink;

    /// <summary>
    /// Each call instantiates new dots and cards and appends them to the lists, so a second Init
    /// adds a second set instead of reusing objects.
    /// </summary>
    public void Init(Data _data)
    {
        this.data = _data;
        this._CreatePinkDot();
        this._CreatePromo();

        // The dot refresh indexes pinkdotList at CurrentNum, so it runs only when there is at
        // least one sprite.
        if (this.data.promo.Count != 0)
        {
            this._ChangePinkPos(this.CurrentNum);
        }
        int numberOfPanel = promoList.Count;
        distance = new float[numberOfPanel];

        // One slot is the card template width plus the panel's layout spacing, e.g. 600 + 20 =
        // 620.
        this.SetSnap = this._promoObj.GetComponent<RectTransform>().sizeDelta.x + panel.GetComponent<HorizontalLayoutGroup>().spacing;
    }

    public void Update()
    {
        this._CheckPos();
    }

    public void _CheckPos()
    {

        if (this.data.promo.Count <= 0)
        {
            return;
        }
        if (!dragging)
        {
            for (int i = 0; i < promoList.Count; i++)
            {
                // Every card is measured, whether active or not.
                this.distance[i] = Mathf.Abs(center.transform.position.x - promoList[i].transform.position.x);
            }

            float checkMin = Mathf.Min(this.distance);

            for (int i = 0; i < promoList.Count; i++)
            {
                // On a tie the highest index wins, because later matches overwrite CurrentNum.
                if (checkMin == distance[i])
                {
                    this.CurrentNum = i;
                }
            }

            // Panel x that brings card CurrentNum to the first card's place: e.g. CurrentNum 1,
            // SetSnap 620 and first card local x 310 give -620 - 310 = -930.
            this.newsDistance = this.CurrentNum * -SetSnap + -(this.promoList[0].GetComponent<RectTransform>()).localPosition.x;
            this._Snap(newsDistance);
            this._ChangePinkPos(this.CurrentNum);
        }
    }

    public void _Snap(float pos)
    {
        // Moves the panel part of the way per call, using t = deltaTime * 10 (about 0.17 at 60
        // fps). Mathf.Lerp clamps t at 1 on slow frames.
        float x = Mathf.Lerp(panel.anchoredPosition.x, pos, Time.deltaTime * 10);
        Vector2 goTo = new Vector2(x, panel.anchoredPosition.y);
        panel.anchoredPosition = goTo;
    }

    public void _ChangePinkPos(int b)
    {
        for (int i = 0; i < pinkdotList.Count; i++)
        {
            pinkdotList[i].GetComponent<Image>().sprite = Showpink[1];
        }
        pinkdotList[CurrentNum].GetComponent<Image>().sprite = Showpink[0];
    }

    public void _StartDrag()
    {
        this.dragging = true;
    }
    public void _EndDrag()
    {
        this.dragging = false;
    }

    /// <summary>
    /// Creates one dot per sprite under parentDot. Nothing is created while _newsObj is unset.
    /// </summary>
    public void _CreatePinkDot()
    {

        for (int i = 0; i < this.data.promo.Count; i++)
        {
            if (this._newsObj != null)
            {
                Vector3 goTo = new Vector3(1, 1, 1);
                GameObject imgNewPinkDot = Instantiate(_newsObj, goTo, Quaternion.identity);
                imgNewPinkDot.transform.SetParent(parentDot);
                this.pinkdotList.Add(imgNewPinkDot);
            }
        }
    }

    public void _CreatePromo()
    {
        for (int i = 0; i < this.data.promo.Count; i++)
        {
            if (this._promoObj != null)
            {
                Vector3 goTo = new Vector3(1, 1, 1);
                GameObject imgNewPromo = Instantiate(_promoObj, goTo, Quaternion.identity);
                imgNewPromo.transform.SetParent(parentContainer);
                this.promoList.Add(imgNewPromo);
            }

            // Resizes the container on each pass to fit the cards so far: count × (width +
            // spacing). For example, 3 cards of width 600 with spacing 20 give 1860.
            float widthPage = promoList.Count * this._promoObj.GetComponent<RectTransform>().sizeDelta.x + promoList.Count * panel.GetComponent<HorizontalLayoutGroup>().spacing;
            parentContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(widthPage, parentContainer.GetComponent<RectTransform>().sizeDelta.y);

            // Index i refers to the card just added, which holds while promoList started empty and
            // the template is set.
            this.promoList[i].GetComponent<Image>().sprite = this.data.promo[i];
            this.promoList[i].GetComponent<Button>().onClick.AddListener(_HandleOnClickPromotion);
        }

        if (this.data.promo.Count != 0)
        {
            this.StartCoroutine(this._DelayToGetPos());
        }
    }

    /// <summary>
    /// Waits for the end of the frame so the layout group has positioned the new cards. It then
    /// aligns the container's x with the first card's local x.
    /// </summary>
    IEnumerator _DelayToGetPos()
    {
        yield return new WaitForEndOfFrame();
        this.parentContainer.transform.localPosition = new Vector2(this.promoList[0].GetComponent<RectTransform>().localPosition.x, this.parentContainer.transform.localPosition.y);
    }


    /// <summary>
    /// Raises onClickNextNews on every click, even on the last card. Only when a further dot exists
    /// does it shift the panel one slot left and advance CurrentNum and the highlight. Later
    /// _CheckPos frames still recompute CurrentNum from distances.
    /// </summary>
    public void _OnclickNextNews()
    {
        this.onClickNextNews.Invoke();
        if (CurrentNum + 1 < pinkdotList.Count)
        {
            panel.anchoredPosition += new Vector2(-SetSnap, 0);
            _Snap(newsDistance);
            CurrentNum += 1;
            this._ChangePinkPos(CurrentNum);
        }

    }

    /// <summary>
    /// Mirror of the next handler. The event always fires, and the slot moves right only while
    /// CurrentNum is above 0.
    /// </summary>
    public void _OnClickPreviousNews()
    {
        this.onClickPreviousNews.Invoke();
        if (CurrentNum > 0)
        {
            panel.anchoredPosition += new Vector2(SetSnap, 0);
            _Snap(newsDistance);
            CurrentNum -= 1;
            this._ChangePinkPos(CurrentNum);
        }

    }

    public void _HandleOnClickPromotion()
    {

    }
}
