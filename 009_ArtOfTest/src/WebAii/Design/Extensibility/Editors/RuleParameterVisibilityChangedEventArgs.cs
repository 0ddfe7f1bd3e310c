using System;

using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design.Extensibility.Editors
{
    /// <summary>
    /// This event is raised whenever the visibility of a RuleParameter has changed due to an operation executed
    /// on an associated rule.
    /// </summary>
    public class RuleParameterVisibilityChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Set once in the constructor and read-only afterwards.
        /// </summary>
        bool _isVisible;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        /// <param name="isVisible">Whether the RuleParameter is visible.</param>
        public RuleParameterVisibilityChangedEventArgs(bool isVisible)
        {
            _isVisible = isVisible;
        }

        /// <summary>
        /// Indicates whether or not the current instance of a RuleParameter is visible.
        /// </summary>
        public bool IsVisible
        {
            get { return _isVisible; }
        }
    }
}
