using System;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    /// <summary>
    /// Containst data for handling the event <see cref="TranslatorUtilities.OnGroupEnabledChanged"/>
    /// </summary>
    public class TranslatorGroupEnabledChangedEventArgs : EventArgs
    {
        string groupName;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="groupName">translator group name</param>
        public TranslatorGroupEnabledChangedEventArgs(string groupName)
        {
            // The group name is fixed at construction and exposed read-only, so every handler sees
            // the same name.
            this.groupName = groupName;
        }

        /// <summary>
        /// Gets the group name
        /// </summary>
        public string GroupName
        {
            get
            {
                // May be null if the constructor was given null.
                return groupName;
            }
        }
    }
}
