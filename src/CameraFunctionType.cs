/*
 * Names the camera effects: zooming in, zooming out and shaking.
 */
using DG.Tweening;
using CommonComponent;
using UnityEngine.UI;
using UnityEngine;

public enum CameraFunctionType
{
    ZOOM_IN,
    ZOOM_OUT,
    SHAKE
}
