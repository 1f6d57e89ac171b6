/*
 * Switches the screen bend effect on and off, updates its shader each frame and steers its
 * horizontal direction through an Animator parameter. A static Instance finds the scene's
 * controller lazily. Enabling or disabling the component turns the bend on or off, and Update is
 * public so other components can drive it too.
 */
using UnityEngine;

public class RenderController : MonoBehaviour
{
    private static RenderController instance;
    /// <summary>
    /// Looks the object up on first use and caches it; if none exists it logs and returns null.
    /// </summary>
    public static RenderController Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(RenderController)) as RenderController;
                if (!instance)
                    Debug.Log("Can not find RenderController instance");
            }
            return instance;
        }
    }

    public BendController bendController;
    public Animator bendAnimator;

    void OnEnable()
    {
        SetEnable(true);
    }

    void OnDisable()
    {
        SetEnable(false);
    }

    public void Update()
    {
        bendController.UpdateShader();
    }

    public void SetEnable(bool enable)
    {
        if (enable)
        {
            bendController.EnableBend();
        }
        else
        {
            bendController.DisableBend();
        }
    }

    public enum BendDirection
    {
        Down,
        Up,
        Left,
        Right,
        Center
    }

    /// <summary>
    /// Only Left and Right set Horizontal to -1 or 1; Down, Up and Center all reset it to 0.
    /// </summary>
    public void SetBendDirection(BendDirection direction)
    {
        switch (direction)
        {
            case BendDirection.Left:
                bendAnimator.SetInteger("Horizontal", -1);
                break;

            case BendDirection.Right:
                bendAnimator.SetInteger("Horizontal", 1);
                break;

            default:
                bendAnimator.SetInteger("Horizontal", 0);
                break;
        }
    }
}
