using System.Collections.Generic;

namespace Telerik.Windows.Documents.UI.Annotations
{
    /// <summary>
    /// A dictionary that, like a hashtable, gives the default value (null) for a key it does not hold.
    /// </summary>
    internal class DictionaryHashtable<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public new TValue this[TKey key]
        {
            get
            {
                TValue value;
                this.TryGetValue(key, out value);
                return value;
            }
            set
            {
                base[key] = value;
            }
        }
    }
}
