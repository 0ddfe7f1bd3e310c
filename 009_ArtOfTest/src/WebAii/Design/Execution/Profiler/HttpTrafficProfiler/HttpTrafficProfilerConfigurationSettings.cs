/*
 * A list of HttpTrafficEvent values that serves as a profiler plugin's configuration settings. The
 * JsonArray attribute makes Json.NET write it as a plain array.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ArtOfTest.WebAii.Messaging.Http;
using Newtonsoft.Json;
using Telerik.TestStudio.Interfaces.Profiler;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.HttpTrafficProfiler
{
    /// <summary>
    /// Holds the HTTP traffic events that should be shown in the profiler.
    /// </summary>
    [Serializable]
    [JsonArray]
    public class HttpTrafficProfilerConfigurationSettings : List<HttpTrafficEvent>, IProfilerPluginConfigurationSettings
    {
        public HttpTrafficProfilerConfigurationSettings(IEnumerable<HttpTrafficEvent> list) : base(list)
        {
        }

        public HttpTrafficProfilerConfigurationSettings()
        {
        }

        /// <summary>
        /// Returns a new list with the same elements, so adding to or removing from the copy leaves
        /// this list unchanged.
        /// </summary>
        public IProfilerPluginConfigurationSettings Copy()
        {
            return new HttpTrafficProfilerConfigurationSettings(this);
        }
    }
}
