using System;
using Newtonsoft.Json;
using System.Linq;
using System.Collections.Generic;
using ArtOfTest.Common.Serialization;

namespace ArtOfTest.WebAii.Design.Execution.Profiler
{
    [Serializable]
    [JsonObject()]
    public class PerformanceCounterObjectInfo
    {
        #region Fields

        protected string _strName;
        protected List<string> _counters;
        protected List<string> _instances;
        #endregion

        /// <summary>
        /// Gets the performance counter object name
        /// </summary>
        [JsonProperty()]
        public string Name { get { return _strName; } private set{_strName = value;} }

        /// <summary>
        /// Gets a list of counters names that this performance object exposes.
        /// </summary>
        [JsonProperty()]
        public List<string> Counters { get { return _counters; } private set { _counters = value; } }

        /// <summary>
        /// Gets the list of instance names currently exposed by the performance object.
        /// For instsance, if the object is "Processor". Instances will contain: '_Total', '0, 1', etc..
        /// </summary>
        [JsonProperty()]
        public List<string> Instances { get { return _instances; } private set { _instances = value; } }

        /// <summary>
        /// C'tor
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="counters"></param>
        /// <param name="instances"></param>
        public PerformanceCounterObjectInfo(string strName, IEnumerable<string> counters, IEnumerable<string> instances)
        {
            _strName = strName; 
            // A null counters argument becomes an empty list, so Counters is not null after
            // construction. The input is copied into a new list, and later changes to the source
            // do not reach this object.
            _counters = (counters != null) ? counters.ToList() : Enumerable.Empty<string>().ToList();
            // Instances is handled the same way: null input gives an empty list, and other input
            // is copied into a new list.
            _instances = (instances != null) ? instances.ToList() : Enumerable.Empty<string>().ToList();
        }
    }
}
