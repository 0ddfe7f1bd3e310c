using System;
using System.Windows.Forms;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Quick task that offers a verification of whether client row selection is allowed on the
    /// grid, using the state read when it is initialized.
    /// </summary>
    public class AllowRowSelectionQuickTask : RadControlQuickTask
    {
        private bool isAllowed;

        /// <summary>
        /// Gets the message that will be displayed to represent this quick task.
        /// </summary>
        protected override string DisplayMessage
        {
            get { return String.Format("client selection {0} allowed.", isAllowed ? "is" : "is not"); }
        }
        
        /// <summary>
        /// This method is used by the QuickTasks engine to detect if current element has this quick action available.
        /// </summary>
        /// <param name="currentElement">The current element for which this method is being invoked to initialize.</param>
        /// <returns>Return a boolean that specifies whether this quick action can work for the current element. If this method returns false, the quick action engine ignores this action.</returns>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadGridHtmlControl gridControl = currentElement.As<RadGridHtmlControl>();
            // Captured once here; GetTask reuses this value rather than reading the grid again.
            isAllowed = gridControl.AllowRowSelection;
            return true;
        }

        /// <summary>
        /// Gets the QuickTaskDescriptor for this QuickTask.
        /// </summary>
        /// <returns>Returns the QuickTaskDescriptor for this QuickTask.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The verification is always built for single selection, whatever selection mode the
            // grid uses.
            return new AllowRowSelectionVerificationDescriptor(ControlElement, SelectionType.Single, isAllowed);
        }
    }
}
