/*
 * Nests a dictionary under each outer key; the two-key ContainsKey checks both levels without
 * adding anything.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    /// <summary>
    /// Reading a missing outer key adds and returns a new empty inner dictionary.
    /// </summary>
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!ContainsKey(key))
            {
                Add(key, new Dictionary<T2, T3>());
            }

            Dictionary<T2, T3> outVal;
            TryGetValue(key, out outVal);

            return outVal;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> dict;
        TryGetValue(key1, out dict);

        if (dict == null)
        {
            return false;
        }

        return dict.ContainsKey(key2);
    }
}
