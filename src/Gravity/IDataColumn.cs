/*
 * Declares a generic column that returns a value of type T for a long row index.
 */
namespace Gravity
{
    public interface IDataColumn<T>
    {
        T GetValue(long row);
    }
}
