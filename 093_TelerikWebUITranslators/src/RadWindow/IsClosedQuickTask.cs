using System;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadWindow
{
    /// <summary>
    /// Suggests a check on whether a window is closed, built from the window's state when the task
    /// is created.
    /// </summary>
    public class IsClosedQuickTask : RadControlQuickTask
    {
        private bool isClosed;

        protected override string DisplayMessage
        {
            // Produces text such as " is closed." or " is not closed.".
            get { return String.Format(" {0} closed.", isClosed ? "is" : "is not"); }
        }

        #region IQuickTask Members
        /// <summary>
        /// Initializes the quick task by populating the specified current element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        /// <returns>True if initialized successfully.</returns>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadWindowHtmlControl radWindow = currentElement.As<RadWindowHtmlControl>();
            this.isClosed = radWindow.IsClosed;
            return true;
        }
        #endregion

        /// <summary>
        /// Gets the task.
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // The descriptor gets the flag read in Initialize.
            return new IsClosedVerificationDescriptor(this.ControlElement, this.isClosed);
        }
    }
}
