/*
 * Builds a vertical album carousel that snaps to the entry nearest a center marker and reports
 * which album lands there. Init rebuilds the entries from a prefab when the album count changes,
 * or re-initialises the existing ones when it stays the same. CreateAlbum stacks the entries 330
 * units apart and sets isCreate, which turns on the per-frame work in Update. Each frame Update
 * finds the entry nearest Center. While not dragging, it eases the panel toward that entry through
 * LerpToAlbum, whose SortLayer scales and tints the entries, snaps to one within 60 units and
 * raises OnSelectAlbum when its Id changes. StartDrag and EndDrag switch dragging on and off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

public class UI_SelectAlbum : UIBase {

    [System.Serializable]
    public class EventSelectAlbum : UnityEvent<string> { }
    /// <summary>
    /// Raised with the album Id each time a snap lands on an album other than the last one
    /// reported.
    /// </summary>
    public EventSelectAlbum OnSelectAlbum;

    [System.Serializable]
    public class Data
    {
        public List<UI_Album.Data> listDataAlbum;
        public Data()
        {
            listDataAlbum = new List<UI_Album.Data>();
        }
    }

    public Data data;

    public List<UI_Album> listObjAlbum;
    public GameObject prefabAlbum;

    public GameObject BoxAlbum;

    public RectTransform panel; //Holder Gameobject
    public RectTransform Center;   //center to compare the distance for each album
    public ScrollRect scrollRect;
    public Image ImgDown,ImgUp;

    private float[] Distance;   //All album distance to center
    private bool Dragging = false; //Is it draging? 
    /// <summary>
    /// Set once in CreateAlbum from the first two entries, so it is 330 with the spacing used
    /// there.
    /// </summary>
    private int ImgAlbumDistance; // will hold the distance between the buttons
    private int minImgAlbumNum; //index of the album nearest to the center

    /// <summary>
    /// Update does nothing until CreateAlbum has run at least once.
    /// </summary>
    private bool isCreate = false;

    /// <summary>
    /// Last Id sent through OnSelectAlbum, so snapping again onto the same album raises nothing.
    /// </summary>
    private string idSelect = "";

    void Start()
    {
    }
    /// <summary>
    /// Set after a snap so SortLayer snaps only once; StartDrag clears it to allow the next snap.
    /// </summary>
    bool isSelect = false;
    void Update()
    {
        if (isCreate)
        {
            // With a single album the arrows are hidden, scrolling is off and the entry is fixed
            // at 1.5 scale; SortLayer never runs here, so OnSelectAlbum is not raised. Distance is
            // only allocated when there are two or more entries.
            if (listObjAlbum.Count == 1)
            {
                ImgDown.gameObject.SetActive(false) ;
                ImgUp.gameObject.SetActive(false);
                scrollRect.vertical = false;
                panel.anchoredPosition = Vector2.zero ;
                listObjAlbum[0].GetComponent<RectTransform>().localScale = new Vector3(1.5f, 1.5f, 1.5f);
            }else if (listObjAlbum.Count > 1)
            {
                scrollRect.vertical = true;
                for (int i = 0; i < listObjAlbum.Count; i++)                 //  This for loop will calculate the distance of each button from the center of the Layout 
                {
                    // Measured along world y only, since the carousel scrolls vertically.
                    Distance[i] = Mathf.Abs(Center.transform.position.y - listObjAlbum[i].transform.position.y);
                }

                float minDistance = Mathf.Min(Distance);                 // to get the min distance from the Distance array 

                for (int i = 0; i < listObjAlbum.Count; i++)                // to get the Album buttons order
                {
                    // On a tie the later index wins, because the loop keeps overwriting: distances
                    // [40, 10, 10] give index 2.
                    if (minDistance == Distance[i])
                    {
                        minImgAlbumNum = i;
                    }
                }


                if (!Dragging)                // If the user is not dragging the layout, lerp to button  
                {
                    // Entries sit at local y = 330 × index, so the target panel y for entry 2 is
                    // -660, which brings that entry to the panel origin.
                    LerpToAlbum(minImgAlbumNum * -ImgAlbumDistance);
                }else
                {
                    // While dragging, only the scale and tint from SortLayer are applied; no snap
                    // or event fires until the drag ends.
                    for (int i = 0; i < listObjAlbum.Count; i++)
                    {
                        // Sending every entry to index 0 first, then near-center ones to index 2,
                        // makes the enlarged entries draw after the others.
                        listObjAlbum[i].transform.SetSiblingIndex(0);
                        float PosYAlbum = listObjAlbum[i].GetComponent<RectTransform>().anchoredPosition.y + panel.GetComponent<RectTransform>().anchoredPosition.y;

                        // The offset is the entry's y plus the panel's y, so 0 means the entry
                        // sits at the panel origin. Only entries within 100 units are enlarged.
                        if (PosYAlbum > -100 && PosYAlbum < 100)
                        {
                            float ValueScale = 1;
                            if (PosYAlbum < 0 || PosYAlbum > 0)
                            {
                                // Scale falls off linearly: an offset of 40 gives 0.6, so scale is
                                // 1.3; an offset of 0 skips this and keeps 1, giving the same 1.5
                                // the formula would.
                                ValueScale = (100 - Mathf.Abs(PosYAlbum)) / 100;
                            }

                            listObjAlbum[i].ImgAlbum.color = new Color(1, 1, 1);
                            listObjAlbum[i].GetComponent<RectTransform>().localScale = new Vector3(1 + (ValueScale / 2), 1 + (ValueScale / 2), 1 + (ValueScale / 2));
                            listObjAlbum[i].transform.SetSiblingIndex(2);
                        }
                        else
                        {
                            listObjAlbum[i].ImgAlbum.color = new Color(0.6f, 0.6f, 0.6f);
                            listObjAlbum[i].GetComponent<RectTransform>().localScale = Vector3.one;
                        }
                    }
                }
            }
        }
    }

    void LerpToAlbum(int position)
    {
        // The factor deltaTime × 5 is about 0.083 at 60 fps, so each frame the panel covers
        // roughly 8% of the remaining gap and eases in without overshooting.
        float newY = Mathf.Lerp(panel.anchoredPosition.y, position, Time.deltaTime * 5f);
        Vector2 newPosition = new Vector2(panel.anchoredPosition.x, newY);
        panel.anchoredPosition = newPosition;

        // Runs on every frame without dragging, so the snap check in SortLayer is repeated as the
        // panel settles.
        SortLayer();
    }
    
    public void StartDrag()
    {
        Dragging = true;
        // Clearing isSelect lets the next SortLayer snap and report again after this drag.
        isSelect = false;
    }

    public void EndDrag()
    {
        Dragging = false;
    }

    public void Init(Data _data)
    {
        // A different count destroys all entries and rebuilds them. Destroy takes effect at the
        // end of the frame, but the list is cleared at once, so later code never sees the old
        // entries.
        if (listObjAlbum.Count != _data.listDataAlbum.Count) {
            foreach (var item in listObjAlbum)
            {
                Destroy(item.gameObject);
            }
            listObjAlbum.Clear();

            data = _data;
            CreateAlbum(data.listDataAlbum);
        }
        else
        {
            data = _data;
            UpdateAlbum(data.listDataAlbum);
        }
    }

    void CreateAlbum(List<UI_Album.Data> _listDataAlbum)
    {
        // Reads from the data field rather than the parameter, so data must be assigned before
        // this is called, as Init does.
        for (int i = 0; i < data.listDataAlbum.Count; i++)
        {
            int indexBefore = i - 1;
            // The list is always cleared before this runs, so this branch is taken only for i = 0
            // and indexBefore is valid in the other branch.
            if (listObjAlbum.Count == 0) {
                GameObject spawnObj = Instantiate(prefabAlbum, new Vector3(0, 0, 0), Quaternion.identity);
                UI_Album newObj = spawnObj.GetComponent<UI_Album>();
                listObjAlbum.Add(newObj);
                // SetParent keeps the world transform, so local position and scale are reset right
                // after it.
                spawnObj.transform.SetParent(BoxAlbum.transform);
                spawnObj.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                spawnObj.GetComponent<RectTransform>().localScale = Vector3.one;

                newObj.Init(data.listDataAlbum[i]);
            }
            else if(listObjAlbum.Count >= 1)
            {
                GameObject spawnObj = Instantiate(prefabAlbum, new Vector3(0, 0, 0), Quaternion.identity);
                UI_Album newObj = spawnObj.GetComponent<UI_Album>();
                listObjAlbum.Add(newObj);
                spawnObj.transform.SetParent(BoxAlbum.transform);
                // Each entry goes 330 units above the previous one: 0, 330, 660 and so on.
                spawnObj.GetComponent<RectTransform>().localPosition = new Vector3(0, listObjAlbum[indexBefore].transform.localPosition.y + 330f, 0);
                spawnObj.GetComponent<RectTransform>().localScale = Vector3.one;

                newObj.Init(data.listDataAlbum[i]);
            }
        }
        if (listObjAlbum.Count > 1)
        {
            int arraySize = listObjAlbum.Count;
            // Sized to the entry count so Update can store one distance per entry.
            Distance = new float[arraySize];
            ImgAlbumDistance = (int)Mathf.Abs(listObjAlbum[1].GetComponent<RectTransform>().anchoredPosition.y - listObjAlbum[0].GetComponent<RectTransform>().anchoredPosition.y);
        }
        isCreate = true;
    }

    /// <summary>
    /// Relies on Init having checked that the entry count equals the data count, so every index
    /// exists.
    /// </summary>
    void UpdateAlbum(List<UI_Album.Data> _listDataAlbum)
    {
        for (int i = 0; i < data.listDataAlbum.Count; i++)
        {
            listObjAlbum[i].Init(data.listDataAlbum[i]);
        }
    }

    /// <summary>
    /// Uses two windows: within ±100 units an entry is enlarged and brightened; within ±60, and
    /// only when no snap has happened yet, the panel jumps to that entry and selects it.
    /// </summary>
    void SortLayer()
    {
        for (int i = 0; i < listObjAlbum.Count; i++)
        {
            listObjAlbum[i].transform.SetSiblingIndex(0);
            float PosYAlbum = listObjAlbum[i].GetComponent<RectTransform>().anchoredPosition.y + panel.GetComponent<RectTransform>().anchoredPosition.y;

            if (PosYAlbum > -100 && PosYAlbum < 100)
            {
                float ValueScale = 1;
                if (PosYAlbum < 0 || PosYAlbum > 0)
                {
                    ValueScale = (100 - Mathf.Abs(PosYAlbum)) / 100;
                }

                listObjAlbum[i].ImgAlbum.color = new Color(1, 1, 1);
                listObjAlbum[i].GetComponent<RectTransform>().localScale = new Vector3(1 + (ValueScale / 2), 1 + (ValueScale / 2), 1 + (ValueScale / 2));
                listObjAlbum[i].transform.SetSiblingIndex(2);
                var Min = -60;
                var Max = 60;
                if (PosYAlbum > Min && PosYAlbum < Max && !isSelect)
                {
                    // Puts the panel at minus the entry's y so the entry's offset becomes exactly
                    // 0; x is also reset to 0.
                    panel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -listObjAlbum[i].GetComponent<RectTransform>().anchoredPosition.y);

                    // Entry 0 is the lowest, so the down arrow is hidden there; the last entry
                    // hides the up arrow.
                    if (i == 0)
                    {
                        ImgDown.enabled = false;
                    }
                    else
                    {
                        ImgDown.enabled = true;
                    }

                    if (i == listObjAlbum.Count - 1)
                    {
                        ImgUp.enabled = false;
                    }
                    else
                    {
                        ImgUp.enabled = true;
                    }
                    isSelect = true;
                    if (idSelect != listObjAlbum[i].data.Id)
                    {
                        idSelect = listObjAlbum[i].data.Id;
                        OnSelectAlbum.Invoke(listObjAlbum[i].data.Id);
                    }
                }
            }
            else
            {
                // Entries outside the ±100 window return to normal scale with a dimmed grey tint.
                listObjAlbum[i].ImgAlbum.color = new Color(0.6f, 0.6f, 0.6f);
                listObjAlbum[i].GetComponent<RectTransform>().localScale = Vector3.one;
            }
        }
    }
}
