/*
 * Runs a scrolling chart editor: a fixed grid of ten rows per lane shows a window of beats
 * starting at index, and a click places or removes a note at beat index plus the point's row.
 * Start builds the grid, gives BaseShootBeats a fixed bpm of 122.02 and rate 4, pauses it and
 * copies its beat times into audioTime. Notes are tracked twice: laneRow maps a beat-and-lane key
 * to each clicked note, and patternNote.listBeatNotes groups notes by beat, which HandleBeatPos
 * repaints from. Unpaused, HandleOnBeatPosition scrolls the window; OnSelectTime jumps to a typed
 * time; Save writes patternNote out as JSON.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class BeatEditor : MonoBehaviour
{
    public BaseShootBeats baseShootBeats;
    public AudioSource audioX;

    /// <summary>
    /// Start time of each beat as read from baseShootBeats, one entry per beat, so audioTime[b]
    /// labels beat b.
    /// </summary>
    public List<float> audioTime;
    /// <summary>
    /// Filled in Start with one default note per beat in audioTime: a non-dual tap in lane 1.
    /// </summary>
    public PatternNote.BeatNotes patternNoteBeat;
    /// <summary>
    /// The chart that clicks edit; its listBeatNotes groups notes by indexBeat, one group per beat
    /// that a click has touched.
    /// </summary>
    public PatternNote patternNote;
    public List<Text> textList;
    public List<Text> timeTextList;
    private bool isPause;
    public GameObject prefreb;
    /// <summary>
    /// One parent per lane; a lane's position in this list becomes the lane number of the points
    /// built under it.
    /// </summary>
    public List<GameObject> laneList;

    /// <summary>
    /// Passed to BaseShootBeats as the rate and saved by Save as rateBeat.
    /// </summary>
    private const int beatStep = 4;
    public int maxBeat;
    public Text playBtn;
    public const float delay = 2.0f;

    /// <summary>
    /// Keyed by beat index and lane joined as text, so beat 15 in lane 4 gives "154"; a key is
    /// unique only while lane numbers have one digit. Its entries decide whether a click removes a
    /// note and cap each beat at two notes.
    /// </summary>
    public Dictionary<string, PatternNote.DataNote> laneRow;
    /// <summary>
    /// First beat shown in the grid; a point in row r stands for beat index + r.
    /// </summary>
    public int index;
    /// <summary>
    /// Type given to the next placed note; changed by OnClickCheckType.
    /// </summary>
    public PatternNote.DataNote.ETypeNote setTypeNote;
    public List<NoteSetting> noteSettingList;

    public InputField inputField;

    public float timeToPlay;

    void Start()
    {

        index = 0;
        timeToPlay = 0;
        // Builds the point grid first; points only call back on a click, which comes after laneRow
        // below exists.
        InitSetPoint();
        isPause = true;
        laneRow = new Dictionary<string, PatternNote.DataNote>();
        setTypeNote = PatternNote.DataNote.ETypeNote.tap;


        // Save writes the same bpm literal and beatStep into the chart, so both places must change
        // together.
        baseShootBeats.SetSong(audioX, 122.02f, beatStep);
        baseShootBeats.StartBeatSong(0.0f);
        maxBeat = baseShootBeats.GetMaxBeat;
        // Starts the song at 0 but paused, to match isPause set above.
        baseShootBeats.IsPause = true;
        audioTime = new List<float>();
        audioTime = baseShootBeats.GetListTimeBeat;
        patternNote = new PatternNote();
        patternNoteBeat = new PatternNote.BeatNotes();
        patternNoteBeat.listDataNote = new List<PatternNote.DataNote>();

        // Labels the first window of beats; audioTime needs at least timeTextList.Count entries or
        // the list indexer throws.
        for (int i = 0; i < timeTextList.Count; i++)
        {
            timeTextList[i].text = audioTime[index + i].ToString("F2");
        }

        for (int i = 0; i < audioTime.Count; i++)
        {
            var dataNote = new PatternNote.DataNote();
            dataNote.laneNote = 1;
            dataNote.isDual = false;
            dataNote.typeNote = PatternNote.DataNote.ETypeNote.tap;
            patternNoteBeat.listDataNote.Add(dataNote);
        }


        if (isPause == false)
        {
            SetShowText(0);
        }

        Load();

    }

    public void Save()
    {
        // Writes patternNote, the click-edited chart, not patternNoteBeat, as the play reads it:
        // with its bpm and rate, and its beats in order with no empty ones.
        patternNote.bpmSong = 122.02f;
        patternNote.rateBeat = beatStep;
        patternNote.listBeatNotes.RemoveAll(b => b.listDataNote.Count == 0);
        patternNote.listBeatNotes.Sort(CompareByIndexBeat);
        // Writes Lanvodor_edit.json under Application.dataPath, the same file BeatEditor2 loads
        // and saves.
        FileData.Create(Application.dataPath + "/Lanvodor_edit.json", JSON.Create(patternNote));
    }

    public void Load()
    {
    }

    /// <summary>
    /// Orders beat groups by ascending indexBeat for List.Sort.
    /// </summary>
    public int CompareByIndexBeat(PatternNote.BeatNotes a, PatternNote.BeatNotes b)
    {
        return a.indexBeat.CompareTo(b.indexBeat);
    }

    /// <summary>
    /// Creates ten points per lane, row j at local y -356 + 79.6·j, so row 0 sits at -356 and row 9
    /// at 360.4; each point's text is the lane object's name followed by the row number.
    /// </summary>
    private void InitSetPoint()
    {
        for (int i = 0; i < laneList.Count; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                var point = Instantiate(prefreb);
                point.transform.SetParent(laneList[i].transform);
                point.transform.localPosition = new Vector3(0, -356, 0);
                point.transform.localPosition += Vector3.up * j * 79.6f;
                point.GetComponent<Text>().text = laneList[i].name + j.ToString();
                NoteSetting noteSetting = point.GetComponent<NoteSetting>();
                noteSetting.lane = i;
                noteSetting.index = j;
                // Every point reports clicks to HandleOnClickPoint, which adds index to this row
                // to find the beat.
                noteSetting.action = HandleOnClickPoint;
                noteSettingList.Add(noteSetting);

            }

        }
    }


    /// <summary>
    /// Relabels the window; textList and timeTextList must be the same length. Near the end the
    /// window stops at the last beats.
    /// </summary>
    private void SetShowText(int indexText)
    {
        // Clamps the start so the window fits: with 100 beats and 10 labels a request for 95
        // starts at 90 and shows beats 90 to 99. Only the upper end is clamped.
        indexText = Mathf.Min(indexText, audioTime.Count - textList.Count);
        for (int i = 0; i < textList.Count; i++)
        {
            textList[i].text = (indexText + i).ToString();
            timeTextList[i].text = audioTime[indexText + i].ToString("F2");
        }
    }


    /// <summary>
    /// Jumps the window to the first beat whose time is at or after the typed seconds, parsed with
    /// the current culture: with beat times 1.0, 1.5, 2.0 and input 1.2, beat 1 is chosen and
    /// baseShootBeats is moved to it. If the time is past the last beat nothing changes and the
    /// text stays; text that is not a number raises FormatException, which is printed.
    /// </summary>
    public void OnSelectTime()
    {
        try
        {
            var inputTime = float.Parse(inputField.text);
            for (int i = 0; i < audioTime.Count; i++)
            {
                if (audioTime[i] >= inputTime)
                {
                    index = i;
                    SetShowText(i);
                    HandleBeatPos(i);
                    inputField.text = "";
                    baseShootBeats.IndexBeat = i;
                    return;

                }
            }
        }
        catch (System.FormatException ex)
        {
            print(ex);
        }
    }

    /// <summary>
    /// Repaints the window starting at index: it first blanks every point, then for each beat group
    /// and each point whose row plus index equals the group's beat, shows the note in that point's
    /// lane with its type colour, plus the double marker if the note is dual. A later note in the
    /// same lane overwrites an earlier one's paint. The window start is stored in this.index at the
    /// end.
    /// </summary>
    public void HandleBeatPos(int index)
    {
        foreach (NoteSetting item in noteSettingList)
        {
            item.image.GetComponent<Image>().color = Color.white;
            item.image.SetActive(false);
            item.doubleImage.SetActive(false);
        }

        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 10; j++)
            {

                if (patternNote.listBeatNotes.Count != 0)
                {
                    for (int k = 0; k < patternNote.listBeatNotes.Count; k++)
                    {
                        foreach (NoteSetting item in noteSettingList)
                        {

                            if (item.index + index == patternNote.listBeatNotes[k].indexBeat)
                            {

                                foreach (PatternNote.DataNote note in patternNote.listBeatNotes[k].listDataNote)
                                {
                                    if (note.laneNote == item.lane)
                                    {
                                        switch (note.typeNote)
                                        {
                                            case PatternNote.DataNote.ETypeNote.none:
                                                item.image.GetComponent<Image>().color = Color.white;
                                                item.image.SetActive(false);

                                                break;
                                            case PatternNote.DataNote.ETypeNote.tap:
                                                item.image.GetComponent<Image>().color = Color.cyan;
                                                item.image.SetActive(true);

                                                break;
                                            case PatternNote.DataNote.ETypeNote.holdFirst:
                                                item.image.GetComponent<Image>().color = Color.yellow;
                                                item.image.SetActive(true);

                                                break;
                                            case PatternNote.DataNote.ETypeNote.hold:
                                                // Hold is the even mix of yellow and red and
                                                // holdLast one part yellow to two parts red, so the
                                                // three hold stages run from yellow towards red;
                                                // alpha stays 1 in both mixes.
                                                item.image.GetComponent<Image>().color = (Color.yellow + Color.red) / 2.0f;
                                                item.image.SetActive(true);
                                                break;
                                            case PatternNote.DataNote.ETypeNote.holdLast:
                                                item.image.GetComponent<Image>().color = (Color.yellow + Color.red * 2.0f) / 3.0f;
                                                item.image.SetActive(true);
                                                break;
                                            case PatternNote.DataNote.ETypeNote.flickLeft:
                                                item.image.GetComponent<Image>().color = Color.green;
                                                item.image.SetActive(true);
                                                break;

                                            case PatternNote.DataNote.ETypeNote.flickRight:
                                                // Half green, half blue, set apart from flickLeft's
                                                // plain green.
                                                item.image.GetComponent<Image>().color = (Color.green + Color.blue) / 2.0f;
                                                item.image.SetActive(true);
                                                break;

                                            default:
                                                break;
                                        }
                                        if (note.isDual)
                                        {
                                            item.doubleImage.SetActive(true);

                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }
        this.index = index;
    }


    /// <summary>
    /// Moves the window to a new beat while playing; when paused it only records index.
    /// </summary>
    public void HandleOnBeatPosition(int index)
    {
        if (isPause == false)
        {
            SetShowText(index);
            HandleBeatPos(index);
        }
        this.index = index;
    }

    /// <summary>
    /// Toggles play and mirrors the state into baseShootBeats; the button then names the action the
    /// next click takes, "Play" while paused.
    /// </summary>
    public void OnClickPause()
    {
        isPause = !isPause;
        baseShootBeats.IsPause = isPause;

        if (isPause == true)
            playBtn.text = "Play";
        else
            playBtn.text = "Pause";



    }

    /// <summary>
    /// Handles a click on a point at beat index + row in its lane. A click on a lane that already
    /// has a note at that beat removes it; otherwise a new note of setTypeNote is placed, unless
    /// that beat already holds two notes, and is appended to the beat's group or to a new group.
    /// </summary>
    public void HandleOnClickPoint(NoteSetting noteSetting)
    {
        print(index + noteSetting.index + "" + noteSetting.lane);

        Image imageX = noteSetting.image.GetComponent<Image>();

        // Remove path: the key is dropped; if other notes share the beat they lose isDual and
        // visible points in the row hide their double markers; then the clicked lane's note is
        // removed and its point blanked.
        if (laneRow.ContainsKey(index + noteSetting.index + "" + noteSetting.lane) &&
            laneRow[index + noteSetting.index + "" + noteSetting.lane].laneNote == noteSetting.lane)
        {
            laneRow.Remove((index + noteSetting.index + "" + noteSetting.lane));
            foreach (var item in patternNote.listBeatNotes)
            {
                if (item.indexBeat == index + noteSetting.index)
                {
                    foreach (var itemDataNote in item.listDataNote)
                    {
                        if (itemDataNote.laneNote != noteSetting.lane)
                        {
                            itemDataNote.isDual = false;
                            foreach (NoteSetting noteSet in noteSettingList)
                            {
                                if (noteSet.index + index == item.indexBeat)
                                {
                                    if (noteSet.image.activeSelf)
                                    {
                                        noteSet.doubleImage.SetActive(false);

                                    }
                                }
                            }
                        }
                    }

                    foreach (var itemDataNote in item.listDataNote)
                    {
                        if (itemDataNote.laneNote == noteSetting.lane)
                        {
                            // The return right after the Remove ends the foreach, which would
                            // otherwise fail on the changed list.
                            item.listDataNote.Remove(itemDataNote);
                            imageX.color = Color.white;
                            noteSetting.image.SetActive(false);
                            noteSetting.doubleImage.SetActive(false);
                            return;
                        }
                    }
                }
            }
            return;
        }


        // Counts the lanes 0 to 5 already used at this beat; with two placed, say lanes 1 and 4 at
        // beat 20, any further click at beat 20 is ignored.
        var amountDual = 0;
        for (int i = 0; i < 6; i++)
        {
            if (laneRow.ContainsKey(index + noteSetting.index + "" + i))
            {
                amountDual += 1;
            }
        }
        if (amountDual >= 2)
        {
            return;
        }



        PatternNote.DataNote dataNoteX = new PatternNote.DataNote();

        dataNoteX.laneNote = noteSetting.lane;
        // isDual starts from the point's own isdual flag; it is set true below when the beat's
        // group reaches two notes.
        dataNoteX.isDual = noteSetting.isdual;
        dataNoteX.typeNote = setTypeNote;






        switch (dataNoteX.typeNote)
        {
            case PatternNote.DataNote.ETypeNote.none:
                imageX.color = Color.white;
                noteSetting.image.SetActive(false);

                break;
            case PatternNote.DataNote.ETypeNote.tap:
                imageX.color = Color.cyan;
                noteSetting.image.SetActive(true);

                break;
            case PatternNote.DataNote.ETypeNote.holdFirst:
                imageX.color = Color.yellow;
                noteSetting.image.SetActive(true);

                break;
            case PatternNote.DataNote.ETypeNote.hold:
                imageX.color = (Color.yellow + Color.red) / 2.0f;
                noteSetting.image.SetActive(true);
                break;
            case PatternNote.DataNote.ETypeNote.holdLast:
                imageX.color = (Color.yellow + Color.red * 2.0f) / 3.0f;
                noteSetting.image.SetActive(true);
                break;
            case PatternNote.DataNote.ETypeNote.flickLeft:
                imageX.color = Color.green;
                noteSetting.image.SetActive(true);
                break;

            case PatternNote.DataNote.ETypeNote.flickRight:
                imageX.color = (Color.green + Color.blue) / 2.0f;
                noteSetting.image.SetActive(true);
                break;

            default:
                break;
        }


        if (laneRow.ContainsKey(index + noteSetting.index + "" + noteSetting.lane) == true)
        {
            laneRow[index + noteSetting.index + "" + noteSetting.lane] = dataNoteX;
            var beatNotes1 = new PatternNote.BeatNotes();
            beatNotes1.listDataNote[index + noteSetting.index] = dataNoteX;
            beatNotes1.indexBeat = index + noteSetting.index;
            foreach (var item in patternNote.listBeatNotes)
            {
                if (item.indexBeat == index + noteSetting.index)
                {
                    item.listDataNote = beatNotes1.listDataNote;
                    return;
                }
            }
        }
        else
        {
            // New note: recorded in laneRow, then appended to the beat's existing group or else to
            // a new group added at the end, so listBeatNotes stays in click order until Save sorts
            // it.
            laneRow.Add((index + noteSetting.index + "" + noteSetting.lane), dataNoteX);
            var beatNotesX = new PatternNote.BeatNotes();
            beatNotesX.listDataNote.Add(dataNoteX);
            beatNotesX.indexBeat = index + noteSetting.index;

            for (int j = 0; j < patternNote.listBeatNotes.Count; j++)
            {
                if (patternNote.listBeatNotes[j].indexBeat == index + noteSetting.index)
                {
                    patternNote.listBeatNotes[j].listDataNote.Add(dataNoteX);
                    // A second note makes the beat dual: every visible point in that row shows its
                    // double marker and every note in the group gets isDual.
                    if (patternNote.listBeatNotes[j].listDataNote.Count >= 2)
                    {
                        foreach (NoteSetting noteSet in noteSettingList)
                        {
                            if (noteSet.index + index == patternNote.listBeatNotes[j].indexBeat)
                            {
                                if (noteSet.image.activeSelf)
                                {
                                    noteSet.doubleImage.SetActive(true);

                                }
                            }
                        }

                        foreach (var itemDataNote in patternNote.listBeatNotes[j].listDataNote)
                        {
                            itemDataNote.isDual = true;

                        }
                    }
                    return;
                }

            }

            patternNote.listBeatNotes.Add(beatNotesX);
        }


    }

    /// <summary>
    /// Maps type buttons to note types: 0 tap, 1 flickLeft, 2 flickRight, 3 holdFirst, 4 hold, 5
    /// holdLast; any other value keeps the current type, so none cannot be chosen here.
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


}
