using System.Collections.Generic;

namespace Gravity.ExcelSerializer
{
    /// <summary>
    /// A sheet cell holding a list of values, one per row index (a JSON array in the data files).
    /// </summary>
    public class ListDataColumn<T> : List<T>, IDataColumn<T>
    {
        public T GetValue(long row)
        {
            return this[(int)row];
        }
    }
}
