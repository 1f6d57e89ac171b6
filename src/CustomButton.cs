/*
 * A Button that also raises its own UnityEvents on pointer down, pointer up, enter and exit, on
 * top of the normal Button behaviour. Each override runs the Button handler first and only then
 * invokes the matching event, so listeners see the button's state after it has been updated.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class CustomButton : Button
{
    [Serializable]
    public class ButtonPressEvent : UnityEvent
    {
    }

    [SerializeField]
    public ButtonPressEvent onPress = new ButtonPressEvent();

    [SerializeField]
    public ButtonPressEvent onPressRelease = new ButtonPressEvent();

    [SerializeField]
    public ButtonPressEvent onPointerEnter = new ButtonPressEvent();

    [SerializeField]
    public ButtonPressEvent onPointerExit = new ButtonPressEvent();

    protected CustomButton()
    {
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        onPress.Invoke();
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        onPressRelease.Invoke();
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        onPointerEnter.Invoke();
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        onPointerExit.Invoke();
    }
}
