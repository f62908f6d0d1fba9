/*
 * Draws a two-point line between two tracked transforms and re-reads their positions every frame
 * while active. It is tinted one of two colors depending on whether the note is dual. Because it
 * also runs in edit mode, isUpdate holds Update back until Init supplies the endpoints.
 */
using UnityEngine;

[ExecuteInEditMode]
public class HoldNoteLine : MonoBehaviour
{
    private DataLine dataLine;
    /// <summary>
    /// The instance is held by reference, so UpdateStartPos and UpdateLastPos change the caller's
    /// object and take effect on the next Update.
    /// </summary>
    public class DataLine{        
        public Transform startPos;
        public Transform lastPos;
    }

    private LineRenderer lineRenderer;

    public int numPositionsline = 2;
    public bool isUpdate;

    public void Init(DataLine _dataLine, bool _isDual)
    {
        dataLine = _dataLine;

        // Both colors share alpha 0xC8/255, about 0.78, and LineFail keeps that alpha when it
        // switches to gray.
        var colorNormal = new Color(0x66 / 255f, 0xF3 / 255f, 0xCD / 255f, 0xC8 / 255f);
        var colorDual = new Color(0xEE / 255f, 0xC9 / 255f, 0xFF / 255f, 0xC8 / 255f);

        lineRenderer = GetComponent<LineRenderer>();
        if (lineRenderer == null)
        {
            gameObject.AddComponent<LineRenderer>();
            lineRenderer = GetComponent<LineRenderer>();
        }

        lineRenderer.positionCount = numPositionsline;
        if (!_isDual)
        {            
            lineRenderer.SetColors(colorNormal, colorNormal);
        }
        else
        {            
            lineRenderer.SetColors(colorDual, colorDual);
        }
        
        lineRenderer.SetPosition(0, dataLine.startPos.position);
        lineRenderer.SetPosition(1, dataLine.lastPos.position);

        gameObject.SetActive(true);
        isUpdate = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isUpdate) return;

        lineRenderer.SetPosition(0, dataLine.startPos.position);
        lineRenderer.SetPosition(1, dataLine.lastPos.position);
    }

    public void UpdateStartPos(Transform _startPos)
    {
        dataLine.startPos = _startPos;
    }

    public void UpdateLastPos(Transform _lastPos)
    {
        dataLine.lastPos = _lastPos;
    }

    /// <summary>
    /// Stops tracking and hides the object; Init must run again before the line is reused.
    /// </summary>
    public void CloseLine()
    {
        isUpdate = false;
        gameObject.SetActive(false);
    }

    public void LineFail()
    {
        var colorFail = new Color(Color.gray.r, Color.gray.g, Color.gray.b,0xC8 / 255f);
        lineRenderer.SetColors(colorFail, colorFail);
    }
}
