/*
 * Keeps a two-point LineRenderer stretched between two transforms, refreshing both ends each frame
 * after Init until CloseLine hides it. indexLine is only stored, for callers to read.
 */
using UnityEngine;

public class LineDualNote : MonoBehaviour {

    public Transform startPos;
    public Transform lastPos;
    public int indexLine;
    public int numPositionsline = 2;
    public bool isUpdate;

    private LineRenderer lineRenderer;

    public void Init(Transform _startPos, Transform _lastPos, int _indexLine)
    {
        startPos = _startPos;
        lastPos = _lastPos;
        indexLine = _indexLine;
        lineRenderer = GetComponent<LineRenderer>();
        // Reuses an existing LineRenderer and adds one only when the object has none.
        if(lineRenderer == null)
        {
            gameObject.AddComponent<LineRenderer>();
            lineRenderer = GetComponent<LineRenderer>();
        }

        lineRenderer.SetPosition(0, startPos.position);
        lineRenderer.SetPosition(1, lastPos.position);
        lineRenderer.positionCount = numPositionsline;
        gameObject.SetActive(true);

        isUpdate = true;
    }

    // Update is called once per frame
    void Update () {
        // Without this guard, Update would read transforms that Init has not set yet.
        if (!isUpdate) return;

        lineRenderer.SetPosition(0, startPos.position);
        lineRenderer.SetPosition(1, lastPos.position);
    }

    public void CloseLine()
    {
        isUpdate = false;
        gameObject.SetActive(false);
    }
}
