/*
 * Read-only item description: item type, asset name, icon name and grade name.
 */
using UnityEngine;

public interface IItemModel
{
    Gravity.ShootArrow.ItemType ItemType { get; }

    string AssetName { get; }

    string ItemIcon { get; }

    string GradeName { get; }
}
