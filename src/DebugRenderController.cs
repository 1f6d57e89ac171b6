/*
 * Forwards enable, disable and per-frame updates to a chosen RenderController, in edit mode as
 * well, and does nothing while no controller is assigned.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DebugRenderController : MonoBehaviour
{
    public RenderController controller;

    void OnEnable()
    {
        if (controller != null)
        {
            controller.SetEnable(true);
        }
    }

    void OnDisable()
    {
        if (controller != null)
        {
            controller.SetEnable(false);
        }
    }

    void Update()
    {
        if (controller != null)
        {
            controller.Update();
        }
    }
}
