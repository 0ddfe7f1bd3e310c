using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.RadToolBar;
using Telerik.Web.UI.Translators;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadToolBar
{
    /// <summary>
    /// The 'item clicked' quick task.
    /// </summary>
    public class ItemClickedQuickTask : RadControlQuickTask
    {
        #region Protected Directives

        private int itemIndex;
        private bool isClicked;

        /// <summary>
        /// Gets the description that will be used as the message in the Automation Explorer
        /// window for this Quick Task.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Shows the item's index, not its text.
                return string.Format("item '{0}' is {1}", itemIndex, isClicked? "clicked" : "not clicked");
            }
        }

        /// <summary>
        /// Create an instance of the descriptor for this automation task.
        /// </summary>
        /// <returns>The descriptor</returns>
        public override ArtOfTest.WebAii.Design.Extensibility.Descriptors.
            AutomationDescriptor GetTask()
        {
            // Returns no descriptor, so this task only displays the clicked state and cannot add a
            // verification step.
            return null;
        }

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
            // Sets "RadToolBarItem" as the control name before the element is converted.
            base.Initialize(currentElement, "RadToolBarItem");

            // Handle any task specific initialization here.
            RadToolBarItemHtmlControl control = currentElement.As<RadToolBarItemHtmlControl>();

            // Read once at initialization and not refreshed afterwards.
            isClicked = control.Clicked;
            itemIndex = control.Index;

            return true;
        }

        #endregion
    }
}
