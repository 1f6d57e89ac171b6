/*
 * Drives a left and a right TireTrace together, mirroring their sideways positions.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerTrace : MonoBehaviour
{
    [SerializeField] private TireTrace rightTrace;
    [SerializeField] private TireTrace leftTrace;

    public void Activate()
    {
        rightTrace.Activate();
        leftTrace.Activate();
    }

    public void Deactivate()
    {
        rightTrace.Deactivate();
        leftTrace.Deactivate();
    }

    public void UpdateBrakeTrace(Vector3 _pos)
    {
        leftTrace.transform.localPosition = _pos;
        // Mirrors across x: (0.5, 0, -1) puts the left trace at x 0.5 and the right trace at x
        // -0.5.
        _pos.x *= -1.0f;
        rightTrace.transform.localPosition = _pos;
    }
    public void UpdateLineWidth(float width)
    {
        rightTrace.UpdateLineWidth(width);
        leftTrace.UpdateLineWidth(width);
    }

    public void UpdateDistance(float dis)
    {
        rightTrace.UpdateDistance(dis);
        // Opposite signs place the traces on either side; 0.8 gives the right trace x 0.8 and the
        // left trace x -0.8.
        leftTrace.UpdateDistance(-dis);
    }
}
