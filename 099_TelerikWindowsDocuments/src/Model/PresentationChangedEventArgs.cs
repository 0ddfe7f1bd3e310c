using System;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Provides arguments for the <see cref="RadDocument.PresentationChanged"/> event.
    /// </summary>
    public class PresentationChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets a value indicating whether the presentation changed due to a user initiated action.
        /// </summary>
        /// <value>When false, the change was triggered because of a change of other properties e.g. <see cref="RadDocument.ActiveSectionIndex"/> and <see cref="RadDocument.CaretPosition"/>.</value>
        internal bool IsUserInitiated { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationChangedEventArgs" /> class.
        /// </summary>
        public PresentationChangedEventArgs()
            : this(true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationChangedEventArgs" /> class.
        /// </summary>
        /// <param name="isUserInitiated">when true the event was first when updating the visuals of the control</param>
        internal PresentationChangedEventArgs(bool isUserInitiated)
        {
            // The parameterless constructor passes true, so an event raised with default arguments
            // counts as user initiated.
            this.IsUserInitiated = isUserInitiated;
        }
    }
}
