// Stand-in for the camera-path asset's CPC_CameraPath component and its CPC_Point: a chain of
// points, each with two handles (offsets from its position), joined by cubic Bézier curves.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CPC_Point
{
    public Vector3 position;
    /// <summary>Handle towards the previous point, relative to position.</summary>
    public Vector3 handlePrev;
    /// <summary>Handle towards the next point, relative to position.</summary>
    public Vector3 handleNext;
}

public class CPC_CameraPath : MonoBehaviour
{
    public List<CPC_Point> points = new List<CPC_Point>();

    /// <summary>The point at t (0..1) on the curve from points[index] to points[index + 1].</summary>
    public Vector3 GetBezierPosition(int index, float t)
    {
        Vector3 p0 = points[index].position, p3 = points[index + 1].position;
        Vector3 p1 = p0 + points[index].handleNext, p2 = p3 + points[index + 1].handlePrev;
        float u = 1 - t;
        return p0 * (u * u * u) + p1 * (3 * u * u * t) + p2 * (3 * u * t * t) + p3 * (t * t * t);
    }
}
