using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// The filter of a dynamic test list (and of a run-result query): conditions on named properties of
    /// the object matched (a test's FriendlyName, OwnerName, RelativePath, Priority, CustomProperty1-3, or
    /// a run result's properties). A filter without conditions accepts everything.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    [Serializable]
    public class Filter
    {
        private Dictionary<string, string> _conditions = new Dictionary<string, string>();

        // The lists name a test's name, owner and path FriendlyName, OwnerName and RelativePath (the dynamic list
        // builder, TestListNode.GetFilteredList); a test and the runner's LTest name them Name, Owner and Path.
        private static readonly Dictionary<string, string> OtherNames = new Dictionary<string, string>
        {
            { "FriendlyName", "Name" }, { "OwnerName", "Owner" }, { "RelativePath", "Path" }
        };

        /// <summary>
        /// Property name and the value (compared as text, case-insensitively) it must have.
        /// </summary>
        [JsonProperty]
        public Dictionary<string, string> Conditions
        {
            get { return _conditions; }
            set { _conditions = value ?? new Dictionary<string, string>(); }
        }

        public bool AcceptAll
        {
            get { return _conditions.Count == 0; }
        }

        /// <summary>
        /// True when every condition's property of the object has the wanted value; an object without
        /// such a property does not match.
        /// </summary>
        public bool Match(object item)
        {
            foreach (KeyValuePair<string, string> condition in _conditions)
            {
                PropertyInfo property = item == null ? null : item.GetType().GetProperty(condition.Key);
                string otherName;
                if (property == null && item != null && OtherNames.TryGetValue(condition.Key, out otherName))
                    property = item.GetType().GetProperty(otherName);
                if (property == null)
                    return false;

                object value = property.GetValue(item, null);
                if (!string.Equals(Convert.ToString(value), condition.Value, StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            return true;
        }
    }
}
