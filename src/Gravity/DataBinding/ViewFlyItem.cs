namespace Gravity.DataBinding
{
    /// <summary>
    /// An entry of UIFlyItemBinder's list of flying views. The binder keeps the list but never
    /// fills it, so the entry carries nothing.
    /// </summary>
    public class ViewFlyItem
    {
    }
}
