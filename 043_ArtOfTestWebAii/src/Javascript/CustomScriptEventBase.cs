using System.Collections.Generic;
using System.Web;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using ArtOfTest.Common;


namespace ArtOfTest.WebAii.Javascript
{
    /// <summary>
    /// Extended class from ScriptEvent containing custom fields specific to Custom event type
    /// </summary>
    [DataContract]
    public abstract class CustomScriptEventBase : ScriptEvent
    {
        /// <summary>
        /// Serialized under the name "customFields"; the setter lets deserialization replace the
        /// whole dictionary.
        /// </summary>
        [DataMember(Name="customFields")]
        public  Dictionary<string, string> Internal
        {
            get 
            {
                return _customFields;
            }
            set
            {
                _customFields = value;
            }
        }
        private Dictionary<string, string> _customFields = new Dictionary<string, string>();
        
        /// <summary>
        /// Helper accessor for the custom fields collection used to set and
        /// retrieve custom fields.
        /// </summary>
        /// <param name="key">The case sensitive name of the custom field.</param>
        /// <returns>Returns a dictionary collection containing the custom key value pair.</returns>
        public string this[string key]
        {
            // Reading a missing key throws KeyNotFoundException; assigning adds the key or
            // overwrites it.
            get { return _customFields[key]; }
            set { _customFields[key] = value; }
        }
    }
}
