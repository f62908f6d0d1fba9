/*
 * Runs a horizontal card carousel for picking a starting member. Init either rebuilds the cards
 * from the prefab when the count changes or re-initializes the existing ones. CreateAlbum lays the
 * cards out 150 units apart and enables the per-frame work. Each frame, Update finds the card
 * nearest the Center marker. While not dragging, it eases the panel toward that card, and
 * SortLayer scales and layers the cards and reports a newly centered card's id through
 * OnSelectCard. StartDrag and EndDrag switch between these modes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISelectStartMember: MonoBehaviour
{
    [System.Serializable]
    public class EventSelectAlbum : UnityEngine.Events.UnityEvent<string>
    {
    }
    public EventSelectAlbum OnSelectCard;
    

    [System.Serializable]
    public class Data
    {
        public List <UI_CardFull.Data> listDataCard;
        public Data ()
        {
            listDataCard = new List<UI_CardFull.Data>();
        }
    }

    public Data data;

    public List<UI_CardFull> listObjCard;
    public GameObject prefabCard;
    public GameObject BoxCard;
    public RectTransform panel;
    public RectTransform Center;
    public ScrollRect scrollRect;

    public Image ImgDown;
    public Image ImgUp;
    /// <summary>
    /// Sized in CreateAlbum only when there are at least two cards. Update refills it every frame.
    /// </summary>
    float[] Distance; // ระยะของการ์ดพวกนั้นมีเท่าไหร

    bool Dragging = false;

    /// <summary>
    /// The spacing between the first two cards, read from their anchored positions. With a spacing
    /// of 150, centering card 2 targets a panel x of -300.
    /// </summary>
    int ImgAlbumDistance;
    private int minImgAlbumNum;//ตัวที่อยูใกล้จุด 0  จุด center
    List<float> listPosXCard;
    private bool isCreate = false;

    /// <summary>
    /// idSelect holds the last id sent, so OnSelectCard fires only on a change. isSelect lets
    /// SortLayer accept one centered card until StartDrag or Init clears it.
    /// </summary>
    private string idSelect;
    private bool isSelect = false;
    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        if (isCreate)
        {
            // A single card cannot scroll. Both arrows are hidden, horizontal scrolling is turned
            // off, the panel is pinned at zero, and the card is held at scale 0.7.
            if (listObjCard.Count == 1)
            {
                ImgDown.gameObject.SetActive(false);
                ImgUp.gameObject.SetActive(false);
                scrollRect.horizontal = false;
                panel.anchoredPosition = Vector2.zero;
                listObjCard[0].GetComponent<RectTransform>().localScale = new Vector3(0.7f, 0.7f, 1f);
            }
            else if (listObjCard.Count > 1)
            {
                scrollRect.horizontal = true;

                for (int i = 0; i < listObjCard.Count; i++)
                {
                    Distance[i] = Mathf.Abs(Center.transform.position.x - listObjCard[i].transform.position.x);
                }
                float minDitance = Mathf.Min(Distance);
                for (int a = 0; a < listObjCard.Count; a++)
                {
                    if (minDitance == Distance[a])
                    {
                        minImgAlbumNum = a;
                    }
                }
                //AnimationScaleCard
                if (!Dragging)
                {
                    //NotDrag
                    LerpToAlbum(minImgAlbumNum * -ImgAlbumDistance);
                }
                else
                {
                    // While dragging, the same scaling and layering as SortLayer run, but the
                    // panel is not moved and no card is selected.
                    for (int i = 0; i < listObjCard.Count ; i++)
                    {
                        float tmpPosX = listObjCard[i].GetComponent<RectTransform>().anchoredPosition.x + panel.GetComponent<RectTransform>().anchoredPosition.x;
                        float localScale = 840 - Mathf.Clamp(Mathf.Abs(tmpPosX), 0, 840);
                        float scalePercent = localScale / 1050;
                        listObjCard[i].GetComponent<RectTransform>().localScale = new Vector3(scalePercent, scalePercent, 1f);
                        listObjCard[i].transform.SetSiblingIndex((int)(localScale / 150));
                    }
                }
            }
        }
    }

    void LerpToAlbum(int position)
    {
        // Each frame covers a fraction Time.deltaTime * 5 of the remaining gap, so the motion
        // slows near the target. At 60 fps that is about 8% of the gap per frame.
        float newX = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * 5f);
        Vector2 newPosition = new Vector2(newX, panel.anchoredPosition.y);
        panel.anchoredPosition = newPosition;
        SortLayer();
    }
    public void StartDrag()
    {
        Dragging = true;

        isSelect = false;
    }
    public void EndDrag()
    {
        Dragging = false;
    }

    public void Init(Data _data)
    {
        listPosXCard = new List<float>();
        isSelect = false;
        idSelect = null;
        // Card objects are destroyed and rebuilt only when the count differs. With an equal count
        // they are reused and just re-initialized with the new data.
        if (listObjCard.Count != _data.listDataCard.Count)
        {
            // destroy prefab
            foreach (UI_CardFull obj in listObjCard)
            {
                Destroy(obj.gameObject);
            }

            listObjCard.Clear();


            data = _data;
            CreateAlbum(data.listDataCard);
        }
        else
        {
            data = _data;
            UpdateAlbum(data.listDataCard);
        }
    }

    

    void CreateAlbum (List<UI_CardFull.Data> _listDataAlbum)
    {
        for (int i = 0; i < data.listDataCard.Count; i++)
        {
            // indexLast points at the previous card, which the second branch uses to place this
            // card 150 to its right. Three cards land at x = 0, 150 and 300.
            int indexLast = i - 1;

            if (listObjCard.Count == 0)
            {
                GameObject tempPrefab = Instantiate(prefabCard, new Vector3(0, 0, 0), Quaternion.identity);
                UI_CardFull cardFull = tempPrefab.GetComponent<UI_CardFull>();
                listObjCard.Add(cardFull);
                tempPrefab.transform.SetParent(BoxCard.transform);
                tempPrefab.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                listPosXCard.Add(tempPrefab.GetComponent<RectTransform>().localPosition.x);
                tempPrefab.GetComponent<RectTransform>().localScale = new Vector3 (1, 1, 1);
                cardFull.Init (data.listDataCard [i],UI_CardFull.TypeDisplay.Default);
            }
            else if (listObjCard.Count >= 1)
            {
                GameObject tempPrefab = Instantiate(prefabCard, new Vector3(0, 0, 0), Quaternion.identity);
                UI_CardFull cardFull = tempPrefab.GetComponent<UI_CardFull>();
                listObjCard.Add(cardFull);
                tempPrefab.transform.SetParent(BoxCard.transform);
                tempPrefab.GetComponent<RectTransform>().localPosition = new Vector3(listObjCard[indexLast].transform.localPosition.x + 150, 0, 0);
                listPosXCard.Add(tempPrefab.GetComponent<RectTransform>().localPosition.x);
                tempPrefab.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                cardFull.Init(data.listDataCard[i], UI_CardFull.TypeDisplay.Default);
            }
        }

        // With zero cards Update does nothing, and with one card it takes the single-card branch,
        // so Distance and the spacing are never read in those cases.
        if (listObjCard.Count > 1)
        {
            int num = listObjCard.Count;
            Distance = new float[num];// checkpos space 
            ImgAlbumDistance = (int)Mathf.Abs(listObjCard[1].GetComponent<RectTransform>().anchoredPosition.x - listObjCard[0].GetComponent<RectTransform>().anchoredPosition.x);
        }
        isCreate = true;
    }
    void UpdateAlbum(List<UI_CardFull.Data> _listDataAlbum)
    {
        for (int i = 0; i < data.listDataCard.Count; i++)
        {
            listObjCard[i].Init(data.listDataCard[i], UI_CardFull.TypeDisplay.Default);
        }
    }

    void SortLayer ()
    {
        for (int i = 0; i < listObjCard.Count; i++)
        {
            // The card's anchored x plus the panel's drives scale and layer. An offset of 0 gives
            // 840 / 1050 = 0.8 and sibling index 5. An offset of 420 gives 0.4 and index 2. An
            // offset of 840 or more gives 0, so cards nearer the center draw on top.
            float tmpPosX = listObjCard[i].GetComponent<RectTransform>().anchoredPosition.x + panel.GetComponent<RectTransform>().anchoredPosition.x;
            float localScale = 840 - Mathf.Clamp(Mathf.Abs(tmpPosX), 0, 840);
            float scalePercent = localScale / 1050;
            listObjCard[i].GetComponent<RectTransform>().localScale = new Vector3(scalePercent, scalePercent, 1f);
            listObjCard[i].transform.SetSiblingIndex((int)(localScale / 150));

            // A card within 60 units either side counts as centered. The down arrow hides on the
            // first card and the up arrow on the last.
            if (tmpPosX > -60 && tmpPosX < 60 && !isSelect)
            {
                if (i == 0)
                {
                    ImgDown.enabled = false;
                }
                else
                {
                    ImgDown.enabled = true;
                }

                if (i == listObjCard.Count - 1)
                {
                    ImgUp.enabled = false;
                }
                else
                {
                    ImgUp.enabled = true;
                }
                isSelect = true;

                if (idSelect != listObjCard[i].data.IdCard)
                {
                    idSelect = listObjCard[i].data.IdCard;
                    OnSelectCard.Invoke(listObjCard[i].data.IdCard);
                }
            }
        }
                 
    }

}
