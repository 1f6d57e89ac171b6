/*
 * A dictionary keyed by T1 whose values are inner dictionaries keyed by T2. The indexer creates an
 * empty inner dictionary on first access, so this[a][b] = v works at once. ContainsKey(a, b)
 * checks both levels without creating anything.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!base.ContainsKey(key))
            {
                base.Add(key, new Dictionary<T2, T3>());
            }
            Dictionary<T2, T3> ret;
            this.TryGetValue(key, out ret);
            return ret;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> ret;
        this.TryGetValue(key1, out ret);

        if (ret == null)
        {
            return false;
        }

        return ret.ContainsKey(key2);
    }
}
