/*
 * Draws a five-point line through point1 to point5 with a LineRenderer, in edit mode as well as
 * play mode. Start makes sure a LineRenderer exists, caches the unit direction from posStart to
 * posEnd and lays out the line once through SetLine. ColorLane and ColorExit switch the line
 * between two colour presets. The LightMove coroutine repeatedly slides point3 along the cached
 * direction and redraws, pulling it back to posStart's depth once it passes posEnd on the z axis.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class LineNote : MonoBehaviour
{
    public GameObject point1, point2, point3, point4, point5;
    private Vector3 disMoveLight;
    public GameObject posStart;
    public GameObject posEnd;
    private float speedMove = 300;
    public int numPositions = 6;
    private bool isActiveSkill;
    private LineRenderer lineRenderer;

    void Start()
    {
        // The component is looked up again after AddComponent, so lineRenderer is set whether or
        // not the object already had one.
        lineRenderer = GetComponent<LineRenderer>();
        if (lineRenderer == null)
        {
            gameObject.AddComponent<LineRenderer>();
            lineRenderer = GetComponent<LineRenderer>();
        }
        // Normalized, so speedMove alone sets how far point3 travels per second.
        disMoveLight = (posEnd.transform.position - posStart.transform.position).normalized;
        SetLine();
        isActiveSkill = false;
    }
     
    private void SetLine()
    {
        // numPositions sets the vertex count, while the points below fill indexes 0 to 4 in point
        // order.
        lineRenderer.positionCount = numPositions;
        var _pointA = point1.transform.position;
        var _pointB = point2.transform.position;
        var _pointC = point3.transform.position;
        var _pointD = point4.transform.position;
        var _pointE = point5.transform.position;
        lineRenderer.SetPosition(0, _pointA);
        lineRenderer.SetPosition(1, _pointB);
        lineRenderer.SetPosition(2, _pointC);
        lineRenderer.SetPosition(3, _pointD);
        lineRenderer.SetPosition(4, _pointE);
    }

    /// <summary>
    /// Fades along the line from alpha 0.2 at the start to 0.01 at the end.
    /// </summary>
    public void ColorLane()
    {
        Color c1 = Color.white;
        Color c2 = Color.white;
        c1.a = 0.2f;
        c2.a = 0.01f;
        lineRenderer.SetColors(c1, c2);
    }

    /// <summary>
    /// Gives the whole line one even grey at alpha 0.4.
    /// </summary>
    public void ColorExit()
    {
        Color c1 = Color.gray;
        Color c2 = Color.gray;
        c1.a = 0.4f;
        c2.a = 0.4f;
        lineRenderer.SetColors(c1, c2);
    }

    public void ActiveSkill()
    {
    }

    IEnumerator LightMove()
    {
        while (true)
        {
            lineRenderer.positionCount = numPositions;
            // Positions are read before point3 moves, so the drawn line trails point3 by one step.
            var _pointA = point1.transform.position;
            var _pointB = point2.transform.position;
            var _pointC = point3.transform.position;
            var _pointD = point4.transform.position;
            var _pointE = point5.transform.position;
            // Step length is speed times frame time; for example, 300 × 0.016 s moves point3 4.8
            // units.
            point3.transform.Translate(disMoveLight * speedMove * Time.deltaTime);
            lineRenderer.SetPosition(0, _pointA);
            lineRenderer.SetPosition(1, _pointB);
            lineRenderer.SetPosition(2, _pointC);
            lineRenderer.SetPosition(3, _pointD);
            lineRenderer.SetPosition(4, _pointE);
            // Only depth is compared, so the x and y of point3 are kept when it is pulled back to
            // posStart's z.
            if(point3.transform.position.z >= posEnd.transform.position.z)
            {
                point3.transform.position = new Vector3(point3.transform.position.x, point3.transform.position.y, posStart.transform.position.z);
                var _point3Set = new Vector3(point3.transform.position.x, point3.transform.position.y, point3.transform.position.z);
                lineRenderer.SetPosition(0, _pointA);
                lineRenderer.SetPosition(1, _pointB);
                lineRenderer.SetPosition(2, _point3Set);
                lineRenderer.SetPosition(3, _pointD);
                lineRenderer.SetPosition(4, _pointE);
                StopCoroutine("LightMove");
            }
            yield return new WaitForSeconds(0.03f);
        }
    }
}
