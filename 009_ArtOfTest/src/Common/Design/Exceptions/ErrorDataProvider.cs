using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Collections.ObjectModel;

namespace ArtOfTest.Common.Design.Exceptions
{
    /// <summary>
    /// Named bag of error details. Only _info is serialized to JSON, and its values are plain
    /// objects.
    /// </summary>
    [Serializable()]
    [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
    public class ErrorDataProvider : IErrorDataProvider
    {
        /// <summary>
        /// Dictionary to store info
        /// </summary>
        [JsonProperty] Dictionary<string, object> _info;

        /// <summary>
        /// ctor
        /// </summary>
        public ErrorDataProvider()
        {
            _info = new Dictionary<string, object>();
        }

        /// <summary>
        /// Set an element in the collection
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public virtual void Set(string key, object value)
        {
            // A key that already exists is overwritten instead of throwing on a duplicate.
            if (_info.ContainsKey(key))
            {
                _info[key] = value;
                return;
            }

            _info.Add(key, value);
        }

        /// <summary>
        /// Get by key. returning null if not found
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public virtual object Get(string key)
        {
            if (_info.ContainsKey(key))
            {
                return _info[key];
            }
            // A missing key and a stored null both give null.
            return null;
        }

        public virtual IList<string> Keys
        {
            // Returns a snapshot; later Set calls do not change a list already handed out.
            get { return new ReadOnlyCollection<string>(new List<string>(_info.Keys)); }
        }

        /// <summary>
        /// get by key and cast as <typeparam name="T"></typeparam>. returning default(T) if not found
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        public virtual T Get<T>(string key)
        {
            // For a missing key a reference type gets null, but a value type throws instead of
            // getting default(T). A mismatched stored type also throws.
            return (T)Get(key);
        }

        /// <summary>
        /// Get object by key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public virtual object this[string key]
        {
            get { return Get(key); }
            set { Set(key, value); }
        }

    }
}
