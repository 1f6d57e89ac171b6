/*
 * Wraps the object's TrailRenderer so a trail can be restarted, stopped, given a constant width
 * and moved sideways.
 */
using UnityEngine;

[RequireComponent(typeof(TrailRenderer))]
public class TireTrace : MonoBehaviour
{
    private TrailRenderer trail;


    private void Awake()
    {
        trail = GetComponent<TrailRenderer>();
    }

    public void Activate()
    {
        // Clearing first drops the old points so the new trail does not join the previous one.
        trail.Clear();
        trail.enabled = true;
    }

    public void Deactivate()
    {
        trail.enabled = false;
    }

    public void UpdateLineWidth(float width)
    {
        trail.startWidth = width;
        trail.endWidth = width;
    }

    public void UpdateDistance(float dis)
    {
        Vector3 pos = this.transform.localPosition;
        // Only x changes; y and z keep their local values.
        pos.x = dis;
        this.transform.localPosition  = pos;
    }
}
