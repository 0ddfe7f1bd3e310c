using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// The 'Grid Data Item Index' quick task.
    /// </summary>
    public class GridDataItemIndexQuickTask : Telerik.Web.UI.Translators.Common.RadControlQuickTask
    {
        #region Members and Constructors

        private int index;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the description that will be used as the message in the Automation Explorer
        /// window for this Quick Task.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("item index is '{0}'.", index);
            }
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Initializes this class with the Element, provided by the System.
        /// </summary>
        /// <param name="currentElement">The element selected from
        /// the browser as the source of this quick task.</param>
        /// <returns>A boolean value indicating to continue execution (true) or
        /// push back to the user (false).  Return false only if you have made
        /// appropriate user notifications.</returns>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadGridDataItem");

            RadGridDataItemHtmlControl item = currentElement.As<RadGridDataItemHtmlControl>();
            // Captured once when the task opens and stored in the descriptor.
            index = item.ItemIndex;

            return true;
        }        

        /// <summary>
        /// Create an instance of the descriptor for this automation task.
        /// </summary>
        /// <returns>The descriptor</returns>
        public override AutomationDescriptor GetTask()
        {
            // Verifies the index captured in Initialize.
            return new GridDataItemIndexVerificationDescriptor(ControlElement, index);
        }

        #endregion
    }
}
