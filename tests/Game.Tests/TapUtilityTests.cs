using UnityEngine;
using Xunit;

public class TapUtilityTests
{
    /// <summary>
    /// Touch phases advance only when a frame passes, here 0.05 s each.
    /// </summary>
    static void Frame() { Engine.Step(0.05f); }

    [Fact]
    public void OnTheDeviceTheFirstTouchGivesStateAndPosition()
    {
        Engine.Reset();
        var camera = TestScene.Build("camera", go => go.AddComponent<Camera>().orthographic = true).GetComponent<Camera>();
        Frame();
        // With no touch the state is None and the position falls back to zero.
        Assert.Equal(TouchInfo.None, TapUtility.GetTouchInfo());
        Assert.Equal(Vector2.zero, TapUtility.GetTouchPosition());

        Input.SetTouch(new Vector2(360, 640));
        Frame();
        Assert.Equal(TouchInfo.Began, TapUtility.GetTouchInfo());
        Assert.Equal(new Vector2(360, 640), TapUtility.GetTouchPosition());
        // The centre of the 720 x 1280 screen is viewport (0.5, 0.5).
        Assert.Equal(new Vector2(0.5f, 0.5f), TapUtility.GetTouchViewportPosition(camera));
        Frame();
        // A held touch that has not moved reads Stationary on the next frame.
        Assert.Equal(TouchInfo.Stationary, TapUtility.GetTouchInfo());
        // Screen 720 x 1280 and orthographic size 5: the top right corner is (2.8125, 5).
        Input.SetTouch(new Vector2(720, 1280));
        Frame();
        Assert.Equal(TouchInfo.Moved, TapUtility.GetTouchInfo());
        Assert.Equal(new Vector2(2.8125f, 5), TapUtility.GetTouchWorldPosition(camera));
        Input.EndTouch();
        Frame();
        // Ended lasts for one frame, then the state returns to None.
        Assert.Equal(TouchInfo.Ended, TapUtility.GetTouchInfo());
        Frame();
        Assert.Equal(TouchInfo.None, TapUtility.GetTouchInfo());
    }

    [Fact]
    public void InTheEditorTheMouseStandsForTheFinger()
    {
        Engine.Reset();
        Application.isEditor = true;
        Input.mousePosition = new Vector3(30, 40, 0);
        Frame();
        Assert.Equal(TouchInfo.None, TapUtility.GetTouchInfo());
        // Hovering without a press gives None and a zero position, not the mouse position.
        Assert.Equal(Vector2.zero, TapUtility.GetTouchPosition());

        Input.SetMouseButton(0, true);
        Frame();
        Assert.Equal(TouchInfo.Began, TapUtility.GetTouchInfo());
        Assert.Equal(new Vector2(30, 40), TapUtility.GetTouchPosition());
        Frame();
        // Unlike a held touch, a held mouse button reads Moved even though it has not moved.
        Assert.Equal(TouchInfo.Moved, TapUtility.GetTouchInfo());
        Input.SetMouseButton(0, false);
        Frame();
        Assert.Equal(TouchInfo.Ended, TapUtility.GetTouchInfo());
        Frame();
        Assert.Equal(TouchInfo.None, TapUtility.GetTouchInfo());
    }
}
