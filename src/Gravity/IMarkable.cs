/*
 * Declares a type that exposes a settable integer DirtyFlags value.
 */
namespace Gravity
{
    public interface IMarkable
    {
        int DirtyFlags { get; set; }
    }
}
