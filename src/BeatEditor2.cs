/*
 * Edits a saved chart on a full grid of maxBeat rows by six lanes, with lanes 0 to 2 forming a
 * left half and 3 to 5 a right half. Load reads the JSON file in a coroutine and only then runs
 * Init, which needs the loaded chart because it gives BaseShootBeats that chart's bpm and rate
 * before the grid is built, painted by Create and counted. Clicks go to HandleOnClickPoint, which
 * places, moves or removes notes in patternNote.listBeatNotes, leaving full beats and same-half
 * clicks to CheckDual; every change refreshes the count panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using System;

public class BeatEditor2 : MonoBehaviour
{
    public BaseShootBeats baseShootBeats;
    public GameObject prefebBeat;
    public GameObject content;
    public List<NoteSetting> noteSettingList;
    public AudioSource audioX;

    /// <summary>
    /// The loaded chart; unset until LoadPlz finds the file, so Init and every click depend on a
    /// finished load.
    /// </summary>
    PatternNote patternNote;
    /// <summary>
    /// Beat count from BaseShootBeats; sets the number of grid rows.
    /// </summary>
    int maxBeat;

    PatternNote.DataNote.ETypeNote setTypeNote;
    /// <summary>
    /// Thirteen texts for totals and per-type counts, filled by LoadAmountNoteData.
    /// </summary>
    public List<Text> amountNoteList;
    /// <summary>
    /// Note colours by type, indexed 0 tap, 1 holdFirst, 2 hold, 3 holdLast, 4 flickLeft, 5
    /// flickRight; needs at least six entries.
    /// </summary>
    public List<Color> listColor;
    /// <summary>
    /// Per-lane note counts; needs as many texts as the chart reports lanes.
    /// </summary>
    public List<Text> listTxtLine;
    /// <summary>
    /// Starts the song paused with the chart's bpm and rate, then builds the grid, paints the
    /// loaded notes and fills the counts; InitSetPoint must follow GetMaxBeat and Create must
    /// follow InitSetPoint.
    /// </summary>
    void Init()
    {
        // Replaces any list set in the inspector, so noteSettingList holds only the points built
        // here.
        noteSettingList = new List<NoteSetting>();
        setTypeNote = PatternNote.DataNote.ETypeNote.tap;


        baseShootBeats.SetSong(audioX, patternNote.bpmSong, patternNote.rateBeat);
        baseShootBeats.StartBeatSong(0.0f);
        maxBeat = baseShootBeats.GetMaxBeat;
        baseShootBeats.IsPause = true;

        InitSetPoint();
        Create();
        LoadAmountNoteData();
    }

    public int CompareByIndexBeat(PatternNote.BeatNotes a, PatternNote.BeatNotes b)
    {
        return a.indexBeat.CompareTo(b.indexBeat);
    }
    /// <summary>
    /// Builds maxBeat × 6 points under content in beat-major order, so the list runs lane 0 to 5
    /// for beat 0, then for beat 1; 500 beats give 3000 points. Each label reads like "L4C12" for
    /// lane 4 at beat 12, and lOrR marks lanes 0 to 2 "l" and 3 to 5 "R".
    /// </summary>
    private void InitSetPoint()
    {
        for (int i = 0; i < maxBeat; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                var point = Instantiate(prefebBeat);
                point.transform.SetParent(content.transform);
                point.GetComponent<Text>().text = "L" + j + "C" + i;
                NoteSetting noteSetting = point.GetComponent<NoteSetting>();
                noteSetting.lane = j;
                noteSetting.index = i;
                noteSetting.lOrR = noteSetting.lane <= 2 ? "l" : "R";
                noteSetting.action = HandleOnClickPoint;
                noteSettingList.Add(noteSetting);

            }

        }
    }




    /// <summary>
    /// Applies a click on the point at beat noteSetting.index. With no group at that beat, a
    /// non-dual note of setTypeNote is inserted in order. With two or more notes, CheckDual
    /// decides. With one note, a click on its lane removes the whole group, a click in the same
    /// half goes to CheckDual, and a click in the other half adds a second, dual note. The point is
    /// then painted by the resulting note's type and the counts refreshed.
    /// </summary>
    public void HandleOnClickPoint(NoteSetting noteSetting)
    {

        Image imageX = noteSetting.image.GetComponent<Image>();
        PatternNote.DataNote dataNoteX = new PatternNote.DataNote();
        bool isCheckDual = false;
        bool isAdded = false;


        //Check List
        foreach (var item in patternNote.listBeatNotes)
        {
            if (item.indexBeat == noteSetting.index)
            {
                // Two or more notes: CheckDual takes over instead of adding.
                if (item.listDataNote.Count >= 2)
                {
                    isCheckDual = true;
                }
                else
                {
                    foreach (var item2 in noteSettingList)
                    {
                        //Check save to add double
                        foreach (var item3 in item.listDataNote)
                        {
                            // The group's only note is checked against the clicked lane on the
                            // first pass, so clicking an occupied lane deletes the whole beat
                            // group and returns before painting; returning at once also keeps the
                            // Remove from breaking the foreach.
                            if (item3.laneNote == noteSetting.lane)
                            {
                                noteSetting.image.SetActive(false);
                                item2.doubleImage.SetActive(false);
                                patternNote.listBeatNotes.Remove(item);
                                LoadAmountNoteData();
                                return;
                            }

                            // item2 is the point showing this note. Same half as the click: hand
                            // over to CheckDual, which moves the note. Other half: the existing
                            // note and its point become dual, and the click adds a partner below.
                            if (item2.index == item.indexBeat && item2.lane == item3.laneNote)
                            {

                                if (item2.lane >= 3)
                                {
                                    if (noteSetting.lane >= 3)
                                    {
                                        item3.laneNote = item2.lane;
                                        isCheckDual = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (noteSetting.lane <= 2)
                                    {
                                        item3.laneNote = item2.lane;
                                        isCheckDual = true;
                                        break;
                                    }
                                }

                                item2.doubleImage.SetActive(true);
                                item3.isDual = true;
                            }
                        }

                        if (isCheckDual == true)
                        {
                            break;
                        }
                    }

                    // The new note is the beat's second, in the other half, so it is added as
                    // dual.
                    if (isCheckDual == false)
                    {
                        noteSetting.isdual = true;
                        noteSetting.doubleImage.SetActive(true);
                        dataNoteX.isDual = true;
                        dataNoteX.laneNote = noteSetting.lane;
                        dataNoteX.typeNote = setTypeNote;

                        item.listDataNote.Add(dataNoteX);
                        isAdded = true;
                    }
                }
                break;
            }
        }


        if (isCheckDual == true)
        {
            dataNoteX = CheckDual(noteSetting, dataNoteX);
        }
        else if (isAdded == false)
        {
            dataNoteX.isDual = false;
            dataNoteX.laneNote = noteSetting.lane;
            dataNoteX.typeNote = setTypeNote;
            PatternNote.BeatNotes beatNotesX = new PatternNote.BeatNotes();
            beatNotesX.listDataNote.Add(dataNoteX);
            bool isBig = true;
            // Inserts while keeping listBeatNotes sorted by indexBeat, as Save leaves it: with
            // groups at beats 4 and 9, a click at beat 6 goes before 9, and one at beat 12 is
            // appended because isBig stays true.
            for (int i = 0; i < patternNote.listBeatNotes.Count; i++)
            {
                if (patternNote.listBeatNotes[i].indexBeat >= noteSetting.index)
                {
                    isBig = false;

                    if (patternNote.listBeatNotes[i].indexBeat != noteSetting.index)
                    {
                        beatNotesX.indexBeat = noteSetting.index;
                        patternNote.listBeatNotes.Insert(i, beatNotesX);

                        print(beatNotesX.indexBeat);
                        break;
                    }
                    else
                    {
                        patternNote.listBeatNotes[i].listDataNote.Add(dataNoteX);
                        break;


                    }
                }

            }

            if (isBig == true)
            {
                beatNotesX.indexBeat = noteSetting.index;
                patternNote.listBeatNotes.Add(beatNotesX);
                print(beatNotesX.indexBeat);
            }
        }





        //Draw Color
        switch (dataNoteX.typeNote)
        {
            // Colours come from listColor, so the palette is set in the inspector rather than
            // fixed in code as in BeatEditor.
            case PatternNote.DataNote.ETypeNote.none:
                imageX.color = Color.white;
                noteSetting.image.SetActive(false);

                break;
            case PatternNote.DataNote.ETypeNote.tap:
                imageX.color = listColor[0];
                noteSetting.image.SetActive(true);

                break;
            case PatternNote.DataNote.ETypeNote.holdFirst:
                imageX.color = listColor[1];
                noteSetting.image.SetActive(true);

                break;
            case PatternNote.DataNote.ETypeNote.hold:
                imageX.color = listColor[2];
                noteSetting.image.SetActive(true);
                break;
            case PatternNote.DataNote.ETypeNote.holdLast:
                imageX.color = listColor[3];
                noteSetting.image.SetActive(true);
                break;
            case PatternNote.DataNote.ETypeNote.flickLeft:
                imageX.color = listColor[4];
                noteSetting.image.SetActive(true);
                break;

            case PatternNote.DataNote.ETypeNote.flickRight:
                imageX.color = listColor[5];
                noteSetting.image.SetActive(true);
                break;

            default:
                break;
        }
        LoadAmountNoteData();
    }








    /// <summary>
    /// Resolves a click at a beat whose group is full or shares the click's half, walking that
    /// group's notes in order and returning the note the caller paints. A dual note in the other
    /// half is skipped. A dual note in the same half is moved to the clicked lane with setTypeNote
    /// after that half's visible points in the row are blanked, or removed if the click hits its
    /// own lane. A non-dual note is moved likewise after the row is blanked, or its whole group
    /// removed if the click hits its lane.
    /// </summary>
    private PatternNote.DataNote CheckDual(NoteSetting noteSetting, PatternNote.DataNote dataNoteX)
    {

        foreach (var item in patternNote.listBeatNotes)
        {
            if (item.indexBeat == noteSetting.index)
            {
                foreach (var item2 in item.listDataNote)
                {
                    if (item2.isDual == true)
                    {
                        // Example: beat 8 holds dual notes in lanes 4 and 1 and lane 2 is clicked;
                        // lane 4 is in the other half and skipped, then lane 1's note moves to
                        // lane 2.
                        if (item2.laneNote <= 2)
                        {
                            if (noteSetting.lane > 2)
                            {
                                continue;
                            }
                            else
                            {
                                if (item2.laneNote != noteSetting.lane)
                                {
                                    foreach (var item3 in noteSettingList)
                                    {
                                        //Check save to add double
                                        if (item3.index == item.indexBeat && item3.lane <= 2)
                                        {
                                            if (item3.image.activeSelf)
                                            {
                                                item3.doubleImage.SetActive(false);
                                                item3.image.SetActive(false);
                                            }

                                        }
                                    }

                                }
                                else
                                {
                                    // Same lane: the note is removed and the clicked point
                                    // blanked; any right-half point of this row showing a double
                                    // marker hides it, and notes in lanes other than that point's
                                    // lose isDual. Returning right after the Remove ends the
                                    // foreach it would otherwise break.
                                    item.listDataNote.Remove(item2);
                                    noteSetting.doubleImage.SetActive(false);
                                    noteSetting.image.SetActive(false);
                                    foreach (var item3 in noteSettingList)
                                    {
                                        //Check save to add double
                                        if (item3.index == item.indexBeat && item3.lane >= 3)
                                        {
                                            if (item3.doubleImage.activeSelf)
                                            {
                                                item3.doubleImage.SetActive(false);

                                                foreach (var itemDataNote in item.listDataNote)
                                                {
                                                    if (itemDataNote.laneNote != item3.lane)
                                                    {
                                                        itemDataNote.isDual = false;
                                                    }
                                                }
                                            }


                                        }
                                    }





                                    return dataNoteX;
                                }



                                // Moves the existing note object into the clicked lane in place,
                                // so the group keeps its count and the returned item2 drives the
                                // paint.
                                item2.laneNote = noteSetting.lane;
                                item2.typeNote = setTypeNote;
                                item2.isDual = true;
                                noteSetting.doubleImage.SetActive(true);
                                noteSetting.image.SetActive(true);

                                return item2;
                            }
                        }
                        else
                        {
                            if (noteSetting.lane < 3)
                            {
                                continue;
                            }
                            else
                            {
                                if (item2.laneNote != noteSetting.lane)
                                {
                                    foreach (var item3 in noteSettingList)
                                    {
                                        //Check save to add double
                                        if (item3.index == item.indexBeat && item3.lane >= 3)
                                        {
                                            if (item3.image.activeSelf)
                                            {
                                                item3.doubleImage.SetActive(false);
                                                item3.image.SetActive(false);
                                            }

                                        }
                                    }

                                }
                                else
                                {
                                    item.listDataNote.Remove(item2);
                                    noteSetting.doubleImage.SetActive(false);
                                    noteSetting.image.SetActive(false);
                                    foreach (var item3 in noteSettingList)
                                    {
                                        //Check save to add double
                                        if (item3.index == item.indexBeat && item3.lane <= 2)
                                        {
                                            if (item3.doubleImage.activeSelf)
                                            {
                                                item3.doubleImage.SetActive(false);

                                                foreach (var itemDataNote in item.listDataNote)
                                                {
                                                    if (itemDataNote.laneNote != item3.lane)
                                                    {
                                                        itemDataNote.isDual = false;
                                                    }
                                                }
                                            }


                                        }
                                    }



                                    return dataNoteX;
                                }


                                item2.laneNote = noteSetting.lane;
                                item2.typeNote = setTypeNote;
                                item2.isDual = true;
                                noteSetting.doubleImage.SetActive(true);
                                noteSetting.image.SetActive(true);

                                return item2;
                            }
                        }



                    }
                    else
                    {
                        // For a non-dual note the lane test does not depend on item3: with a
                        // different lane every visible point of the row is blanked before the move
                        // below; with the same lane the whole group is removed at the row's first
                        // point, lane 0 by InitSetPoint's order, and that point is blanked.
                        foreach (var item3 in noteSettingList)
                        {
                            if (item.indexBeat == item3.index)
                            {
                                if (item2.laneNote != noteSetting.lane)
                                {
                                    if (item3.image.activeSelf)
                                    {
                                        item3.doubleImage.SetActive(false);
                                        item3.image.SetActive(false);
                                    }

                                }
                                else
                                {
                                    patternNote.listBeatNotes.Remove(item);

                                    item3.doubleImage.SetActive(false);
                                    item3.image.SetActive(false);
                                    return dataNoteX;
                                }
                            }
                        }

                        // Moves the lone note to the clicked lane as non-dual and returns it for
                        // painting.
                        item2.laneNote = noteSetting.lane;
                        item2.typeNote = setTypeNote;
                        item2.isDual = false;
                        noteSetting.doubleImage.SetActive(false);
                        return item2;
                    }

                }
            }
        }
        // No group at this beat: the caller's dataNoteX comes back unchanged.
        return dataNoteX;
    }


    /// <summary>
    /// Sorts the beat groups by indexBeat and writes the chart back to the file it was loaded from.
    /// </summary>
    public void Save()
    {
        patternNote.listBeatNotes.Sort(CompareByIndexBeat);
        // Same path as BeatEditor.Save, so both editors read and write one file.
        FileData.Create(Application.dataPath + "/Lanvodor_edit.json", JSON.Create(patternNote));
    }

    /// <summary>
    /// Starts LoadPlz as a coroutine, so the grid is built later, once the file read completes.
    /// </summary>
    public void Load()
    {
        StartCoroutine(LoadPlz());

    }

    /// <summary>
    /// Loads the chart the grid editor saved.
    /// </summary>
    public IEnumerator LoadPlz()
    {
        var filePath = Application.dataPath + "/Lanvodor_edit.json";

        var www = new WWW("file://" + filePath);
        yield return www;
        if (File.Exists(filePath))
        {
            patternNote = JSON.Load<PatternNote>(www.text);
            Init();
        }



    }

    /// <summary>
    /// Paints each loaded note onto the point with the same beat and lane, showing the double
    /// marker for dual notes; it scans every point for each group, so 3000 points and 400 groups
    /// mean 1.2 million checks.
    /// </summary>
    public void Create()
    {
        foreach (var item in patternNote.listBeatNotes)
        {
            foreach (var item2 in noteSettingList)
            {
                if (item2.index == item.indexBeat)
                {
                    foreach (var item3 in item.listDataNote)
                    {
                        if (item3.laneNote == item2.lane)
                        {
                            switch (item3.typeNote)
                            {
                                case PatternNote.DataNote.ETypeNote.none:
                                    item2.image.GetComponent<Image>().color = Color.white;
                                    item2.image.SetActive(false);

                                    break;
                                case PatternNote.DataNote.ETypeNote.tap:
                                    item2.image.GetComponent<Image>().color = listColor[0];
                                    item2.image.SetActive(true);

                                    break;
                                case PatternNote.DataNote.ETypeNote.holdFirst:
                                    item2.image.GetComponent<Image>().color = listColor[1];
                                    item2.image.SetActive(true);

                                    break;
                                case PatternNote.DataNote.ETypeNote.hold:
                                    item2.image.GetComponent<Image>().color = listColor[2];
                                    item2.image.SetActive(true);
                                    break;
                                case PatternNote.DataNote.ETypeNote.holdLast:
                                    item2.image.GetComponent<Image>().color = listColor[3];
                                    item2.image.SetActive(true);
                                    break;
                                case PatternNote.DataNote.ETypeNote.flickLeft:
                                    item2.image.GetComponent<Image>().color = listColor[4];
                                    item2.image.SetActive(true);
                                    break;

                                case PatternNote.DataNote.ETypeNote.flickRight:
                                    item2.image.GetComponent<Image>().color = listColor[5];
                                    item2.image.SetActive(true);
                                    break;

                                default:
                                    break;
                            }
                            if (item3.isDual)
                            {
                                item2.doubleImage.SetActive(true);

                            }
                        }
                    }
                }
            }
        }
    }





    /// <summary>
    /// Same mapping as BeatEditor: 0 tap, 1 flickLeft, 2 flickRight, 3 holdFirst, 4 hold, 5
    /// holdLast; other values keep the current type.
    /// </summary>
    public void OnClickCheckType(int eType)
    {

        switch (eType)
        {
            case 0:
                setTypeNote = PatternNote.DataNote.ETypeNote.tap;

                break;
            case 1:
                setTypeNote = PatternNote.DataNote.ETypeNote.flickLeft;

                break;
            case 2:
                setTypeNote = PatternNote.DataNote.ETypeNote.flickRight;

                break;
            case 3:
                setTypeNote = PatternNote.DataNote.ETypeNote.holdFirst;

                break;
            case 4:
                setTypeNote = PatternNote.DataNote.ETypeNote.hold;

                break;
            case 5:
                setTypeNote = PatternNote.DataNote.ETypeNote.holdLast;

                break;
            default:
                break;
        }

    }



    /// <summary>
    /// Asks the chart to recount, writes the per-lane counts, then weighs taps ×2, holds ×1 and
    /// swifts ×4 to give each kind its share of the weighted total.
    /// </summary>
    private void LoadAmountNoteData()
    {//6 line 0 - 5 
        patternNote.ReadAmountNote();


        for (int i = 0; i < patternNote.GetAmountNote.listNoteLine.Count; i++)
        {
            // The n0 format adds group separators by the current culture, so 1234 shows as 1,234
            // in English.
            listTxtLine[i].text = patternNote.GetAmountNote.listNoteLine[i].ToString("n0");
        }


        int amountTap = patternNote.GetAmountNote.tap * 2;
        int amountHold = patternNote.GetAmountNote.hold;
        int amountSwift = patternNote.GetAmountNote.swift * 4;

        int amountTotalCombo1 = (amountTap + amountHold + amountSwift);

        // Example: 10 taps, 30 holds and 5 swifts weigh 20, 30 and 20 of 70, shown as 29%, 43% and
        // 29%; rounding each share on its own lets the sum miss 100. With no notes each division
        // is 0/0, which is NaN in float arithmetic.
        int tapPercentage = Mathf.RoundToInt((amountTap / (float)amountTotalCombo1) * 100);
        int holdPercentage = Mathf.RoundToInt((amountHold / (float)amountTotalCombo1) * 100);
        int swiftPercentage = Mathf.RoundToInt((amountSwift / (float)amountTotalCombo1) * 100);


        // amountNoteList needs 13 texts; slots 1, 11 and 12 pair a weighted percentage with the
        // raw count.
        amountNoteList[0].text = patternNote.GetAmountNote.total.ToString("N0");
        amountNoteList[1].text = tapPercentage + "%       " + patternNote.GetAmountNote.tap.ToString("N0");
        amountNoteList[2].text = patternNote.GetAmountNote.dualTap.ToString("N0");
        amountNoteList[3].text = patternNote.GetAmountNote.holdFirst.ToString("N0");
        amountNoteList[4].text = patternNote.GetAmountNote.holdMid.ToString("N0");
        amountNoteList[5].text = patternNote.GetAmountNote.holdLast.ToString("N0");
        amountNoteList[6].text = patternNote.GetAmountNote.dualHold.ToString("N0");

        amountNoteList[7].text = patternNote.GetAmountNote.swiftLeft.ToString("N0");
        amountNoteList[8].text = patternNote.GetAmountNote.swiftRight.ToString("N0");
        amountNoteList[9].text = patternNote.GetAmountNote.dualSwift.ToString("N0");

        amountNoteList[10].text = patternNote.GetAmountNote.dual.ToString("N0");
        amountNoteList[11].text = holdPercentage + "%       " + patternNote.GetAmountNote.hold.ToString("N0");
        amountNoteList[12].text = swiftPercentage + "%       " + patternNote.GetAmountNote.swift.ToString("N0");
    }



}
