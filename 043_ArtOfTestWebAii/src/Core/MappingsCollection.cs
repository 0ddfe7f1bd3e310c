using System;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// Maps a control's keys (e.g. "radmenuitem") to the tags it is known by. A control adds its
    /// defaults in InitializeMappings; the global mappings of the Manager override them.
    /// </summary>
    public class MappingsCollection
    {
        private readonly Dictionary<string, string> _mappings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Adds a mapping, or replaces the one the key has.
        /// </summary>
        public void Add(string key, string value)
        {
            _mappings[key] = value;
        }

        /// <summary>
        /// The value mapped to the key; null when the key has no mapping.
        /// </summary>
        public string Get(string key)
        {
            string value;
            return _mappings.TryGetValue(key, out value) ? value : null;
        }

        public bool Contains(string key)
        {
            return _mappings.ContainsKey(key);
        }

        public IEnumerable<string> Keys
        {
            get { return _mappings.Keys; }
        }
    }
}
