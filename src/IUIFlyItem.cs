/*
 * Configures a UI item that flies to a target: count, icon, type and direction.
 */
using DG.Tweening;
using UnityEngine;

public interface IUIFlyItem
{
    BooleanEvent TriggerEvent { get; set;}

    int FlyCount { get; set;}

    string IconName { get; set;}

    UIItemFlyManager.TargetType FlyItemType { get; set;}
    bool FlyDown { get; set;}
}
