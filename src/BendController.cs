/*
 * Sends a bend curve to all shaders as global vectors and applies the same curve to points on the
 * CPU. EnableBend loads the property IDs and sends all three values. UpdateShader then resends
 * only the values that changed since its previous call, and DisableBend sets all three to zero.
 */
using UnityEngine;

public class BendController : MonoBehaviour
{
    public Vector2 bendSize;
    public Vector2 bendBias;
    public Transform pivotPoint = null;

    //ShaderID
    private int bendSizeID;
    private int bendBiasID;
    private int pivotPositionID;

    //LastValue
    private Vector2 lastBendSize;
    private Vector2 lastBendBias;
    private Vector3 lastPivotPosition;

    /// <summary>
    /// The shader receives bendSize multiplied by this factor, while TransformPoint uses bendSize
    /// unscaled.
    /// </summary>
    private const float BendSizeScale = 0.001f;

    public Vector3 PivotPosition
    {
        get
        {
            // Without a pivot transform, the bend is measured from the world origin.
            if(pivotPoint != null)
            {
                return pivotPoint.position;
            }
            return Vector3.zero;
        }
    }

    /// <summary>
    /// Only LoadID sets the property IDs, and only EnableBend or DisableBend calls it, so one of
    /// those must run before this method.
    /// </summary>
    public void UpdateShader()
    {
        Vector3 pivotPosition = PivotPosition;

        if (pivotPosition != lastPivotPosition)
        {
            Shader.SetGlobalVector(pivotPositionID, pivotPosition);

        }

        if(bendSize != lastBendSize)
        {
            Shader.SetGlobalVector(bendSizeID, bendSize * BendSizeScale);
        }

        // Clamps each bias component to zero or above before it is compared and sent; for example,
        // (-2, 3) becomes (0, 3).
        bendBias = Vector3.Max(Vector3.zero, bendBias);

        if (bendBias != lastBendBias)
        {
            Shader.SetGlobalVector(bendBiasID, bendBias);
        }

        lastBendBias = bendBias;
        lastBendSize = bendSize;
        lastPivotPosition = pivotPosition;
    }

    private void LoadID()
    {
        bendSizeID = Shader.PropertyToID("_G_BendSize");
        bendBiasID = Shader.PropertyToID("_G_BendBias");
        pivotPositionID = Shader.PropertyToID("_G_PivotPosition");
    }


    public void EnableBend()
    {
        LoadID();
        Shader.SetGlobalVector(pivotPositionID, PivotPosition);
        Shader.SetGlobalVector(bendSizeID, bendSize * BendSizeScale);
        Shader.SetGlobalVector(bendBiasID, bendBias);
    }

    public void DisableBend()
    {
        LoadID();
        Shader.SetGlobalVector(pivotPositionID, Vector3.zero);
        Shader.SetGlobalVector(bendSizeID, Vector3.zero);
        Shader.SetGlobalVector(bendBiasID, Vector3.zero);
    }

    public Vector3 TransformPoint(Vector3 point)
    {
        var localPoint = point - PivotPosition;
        // Points no further than bias.x past the pivot along z stay unbent. For example, a z
        // offset of 5 with bias.x 2 gives f = 3, so with bendSize.x 0.1 the point moves 0.9 along
        // x.
        var f = Mathf.Max(0, localPoint.z - bendBias.x);
        var g = Mathf.Max(0, localPoint.z - bendBias.y);
        var ff = f * f;
        var gg = g * g;
        return point + new Vector3(bendSize.x * ff, bendSize.y * gg, 0);
    }
}
