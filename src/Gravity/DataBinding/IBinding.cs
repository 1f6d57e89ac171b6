/*
 * Declares a binding that attaches to a source object, detaches again, and reports whether it is
 * attached.
 */
namespace Gravity.DataBinding
{
    public interface IBinding
    {
        bool IsBound { get; }

        void Bind(object source);

        void Unbind();
    }
}
