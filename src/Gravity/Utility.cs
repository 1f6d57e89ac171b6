/*
 * Exchanges two variables' values in place through ref, using one temporary.
 */
namespace Gravity
{
    public static class Utility
    {
        public static void Swap<T>(ref T a, ref T b)
        {
            T temp = a;
            a = b;
            b = temp;
        }
    }
}
