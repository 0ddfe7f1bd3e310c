using System;

namespace ArtOfTest.WebAii.Documentation
{
    /// <summary>
    /// Why a member is left out of the generated documentation.
    /// </summary>
    public enum IgnoreReason
    {
        /// <summary>
        /// Not applicable: the member means nothing to the user of the wrapper.
        /// </summary>
        NA,
    }

    /// <summary>
    /// Leaves a member out of the generated documentation, for the reason given.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class IgnoreAttribute : Attribute
    {
        public IgnoreAttribute(IgnoreReason reason)
        {
            Reason = reason;
        }

        public IgnoreReason Reason { get; private set; }
    }
}
