namespace Gravity.ShootArrow
{
    /// <summary>
    /// An item row or reference, named by its kind and id. Both are get-only here, so a reference
    /// can stay immutable while the table rows add setters.
    /// </summary>
    public interface IItemData
    {
        ItemType ItemType { get; }

        string ItemID { get; }
    }
}
