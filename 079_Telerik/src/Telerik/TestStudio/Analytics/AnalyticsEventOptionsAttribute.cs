using System;

namespace Telerik.TestStudio.Analytics
{
    /// <summary>
    /// Category, action and label for an analytics event. Each stays null unless set.
    /// </summary>
    public class AnalyticsEventOptionsAttribute : Attribute
    {

        /// <summary>
        /// Analytics event category
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Analytics event action
        /// </summary>
        public string Action { get; set; }

        /// <summary>
        /// Analytics event label
        /// </summary>
        public string Label { get; set; }
    }
}
