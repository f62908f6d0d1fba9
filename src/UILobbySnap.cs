/*
 * Keeps a horizontal carousel of lobby promotion cards snapped to the card nearest a center
 * marker, with dot indicators showing the current card. Init fills a reusable pool of card and dot
 * objects from the data and measures one slot's width. After that, Update runs _CheckPos every
 * frame: it picks the nearest active card, eases the container toward that card's slot and
 * repaints the dots. _StartDrag and _EndDrag pause and resume the snapping.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class UILobbySnap : MonoBehaviour
{
    [Serializable]
    public class EventOnClick : UnityEvent<string> { }

    [Serializable]
    public class Data
    {
        public List<UIPageLobbyPromotion.Data> listDataPromotion;

        public Data()
        {
            listDataPromotion = new List<UIPageLobbyPromotion.Data>();
        }
    }


    /// <summary>
    /// Set by Init and read by _CheckPos every frame, so Init must run before the first Update.
    /// </summary>
    Data data;

    public RectTransform container;
    public UIPageLobbyPromotion lobbyPromotion;
    public EventOnClick onClickNews;
    public List<UIPageLobbyPromotion> listPromotion;
    public List<GameObject> listPinkdot;
    public RectTransform center;
    public Transform parentDot;
    public GameObject _pinkDot;
    public UIPageLobby pageLobby;


    public Sprite[] Showpink;

    public float[] distance;
    public bool dragging;
    public float newsDistance;
    public int CurrentNum;
    public float SetSnap;

    public void Init(Data _data)
    {
        this.data = _data;
        this.CheckPoolObj();

        int numberOfPanel = listPromotion.Count;
        distance = new float[numberOfPanel];

        // Width of one slot is the card template width plus the layout spacing, e.g. 600 + 20 =
        // 620.
        this.SetSnap = this.lobbyPromotion.GetComponent<RectTransform>().sizeDelta.x + this.container.GetComponent<HorizontalLayoutGroup>().spacing;
    }

    /// <summary>
    /// Hides every pooled card, then fills pooled cards by index, one per data entry. New cards are
    /// instantiated only past the pool's end, so repeated Init calls reuse objects. Dots are shown
    /// the same way, one per data entry.
    /// </summary>
    private void CheckPoolObj()
    {
        for (int i = 0; i < this.listPromotion.Count; i++)
        {
            this.listPromotion[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < this.data.listDataPromotion.Count; i++)
        {
            if (i < this.listPromotion.Count)
            {
                this.listPromotion[i].Init(data.listDataPromotion[i]);
                this.listPromotion[i].gameObject.SetActive(true);
            }
            else
            {
                this._CreatePromotion(data.listDataPromotion[i]);
            }
        }

        for (int i = 0; i < this.listPinkdot.Count; i++)
        {
            this.listPinkdot[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < this.data.listDataPromotion.Count; i++)
        {
            if (i < listPinkdot.Count)
            {
                this.listPinkdot[i].gameObject.SetActive(true);
            }
            else
            {
                this._CreatePinkDot();
            }
        }

        for (int i = this.data.listDataPromotion.Count; i < this.listPinkdot.Count; i++)
        {
            this.listPinkdot[i].gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        this._CheckPos();
    }

    /// <summary>
    /// Adds a card to the pool for a data entry beyond it. localScale is reset because SetParent
    /// keeps world scale by default. The click handler is wired only here, not for cards reused
    /// from the pool.
    /// </summary>
    private void _CreatePromotion(UIPageLobbyPromotion.Data _data)
    {
        var _promo = Instantiate(this.lobbyPromotion, this.transform.position, Quaternion.identity);
        _promo.Init(_data);
        _promo.transform.SetParent(this.container);
        _promo.transform.localScale = new Vector3(1, 1, 1);
        _promo.actionHandleOnClickNews = this.pageLobby._HandleOnClickNews;
        this.listPromotion.Add(_promo);
    }

    /// <summary>
    /// Each call covers part of the remaining gap to pos, using t = deltaTime * 10. At 60 fps t is
    /// about 0.17, so the container eases in smoothly. Mathf.Lerp clamps t, so a frame longer than
    /// 0.1 s lands exactly on pos.
    /// </summary>
    public void _Snap(float pos)
    {
        float x = Mathf.Lerp(container.anchoredPosition.x, pos, Time.deltaTime * 10);
        Vector2 goTo = new Vector2(x, container.anchoredPosition.y);
        container.anchoredPosition = goTo;
    }

    public void _CheckPos()
    {

        if (this.data.listDataPromotion.Count <= 0)
        {
            return;
        }
        if (!dragging)
        {
            for (int i = 0; i < listPromotion.Count; i++)
            {
                // Hidden pool cards get float.MaxValue, so they never count as nearest.
                this.distance[i] = listPromotion[i].gameObject.activeSelf ? Mathf.Abs(center.transform.position.x - listPromotion[i].transform.position.x) : float.MaxValue;
            }

            float checkMin = Mathf.Min(this.distance);

            // On a tie the highest index wins, because later matches overwrite CurrentNum.
            for (int i = 0; i < listPromotion.Count; i++)
            {
                if (checkMin == distance[i])
                {
                    this.CurrentNum = i;
                }
            }

            // Container x that puts card CurrentNum where the first card sits: e.g. CurrentNum 2,
            // SetSnap 620 and first card local x 310 give 2 * -620 - 310 = -1550.
            this.newsDistance = this.CurrentNum * -SetSnap + -(this.listPromotion[0].GetComponent<RectTransform>()).localPosition.x;
            this._Snap(newsDistance);
            this._ChangePinkPos(this.CurrentNum);
        }
    }

    public void _CreatePinkDot()
    {

        for (int i = 0; i < listPromotion.Count; i++)
        {
            Vector3 goTo = new Vector3(1, 1, 1);
            GameObject imgNewPinkDot = Instantiate(_pinkDot, goTo, Quaternion.identity);
            imgNewPinkDot.transform.SetParent(parentDot);
            this.listPinkdot.Add(imgNewPinkDot);
        }
    }

    /// <summary>
    /// Paints every dot with Showpink[1], then the dot at CurrentNum with Showpink[0]. Showpink
    /// needs two sprites, and CurrentNum must be a valid dot index.
    /// </summary>
    public void _ChangePinkPos(int b)
    {
        for (int i = 0; i < listPinkdot.Count; i++)
        {
            listPinkdot[i].GetComponent<Image>().sprite = Showpink[1];
        }
        listPinkdot[CurrentNum].GetComponent<Image>().sprite = Showpink[0];
    }

    /// <summary>
    /// While dragging is true, _CheckPos neither snaps nor repaints dots. Clearing it lets the next
    /// frame snap to the nearest card.
    /// </summary>
    public void _StartDrag()
    {
        this.dragging = true;
    }
    public void _EndDrag()
    {
        this.dragging = false;
    }
}
