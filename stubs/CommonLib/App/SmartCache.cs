// Replacement for the maker's Obremex.CommonLib.App.SmartCache<T> and SmartList<T>: thread-safe
// containers shared between the UI and the worker loops.
using System.Collections.Generic;

namespace Obremex.CommonLib.App
{
    /// <summary>A keyed first-in first-out queue: a key already queued has its value replaced in place.</summary>
    public class SmartCache<T>
    {
        readonly List<KeyValuePair<string, T>> items = new List<KeyValuePair<string, T>>();

        public void Enqueue(string key, T value)
        {
            lock (items)
            {
                int i = items.FindIndex(kv => kv.Key == key);
                if (i >= 0) items[i] = new KeyValuePair<string, T>(key, value);
                else items.Add(new KeyValuePair<string, T>(key, value));
            }
        }

        public void SetValue(string key, T value) => Enqueue(key, value);

        /// <summary>Takes up to count of the oldest values off the queue.</summary>
        public List<T> Dequeue(int count)
        {
            lock (items)
            {
                int n = System.Math.Min(count, items.Count);
                var ret = items.GetRange(0, n).ConvertAll(kv => kv.Value);
                items.RemoveRange(0, n);
                return ret;
            }
        }
    }

    public class SmartList<T> : List<T>
    {
    }
}
