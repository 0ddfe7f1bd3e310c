using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadPanelBar
{
    /// <summary>
    /// Quick task that records whether a panel bar item is focused, together with its text, for the
    /// focus state check.
    /// </summary>
    public class ItemFocusedQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Holds the panel bar item text.
        /// </summary>
        string itemText;

        /// <summary>
        /// Holds whether the item is focused.
        /// </summary>
        bool isFocused;

        /// <summary>
        /// Gets the message as displayed on the tasks list.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Gives text such as "'Home' is focused" or "'Home' is not focused".
                return string.Format("'{0}' is {1}", itemText, (isFocused ? string.Empty : "not ") + "focused");
            }
        }

        /// <summary>
        /// Get a the verification of the focus required for this quick task.
        /// </summary>
        /// <returns>The verification to perform.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The item text is passed along so the descriptor can identify which item's Focused
            // state it checks.
            return new PanelBarItemStateVerificationDescriptor(ControlElement, PanelBarItemState.Focused, isFocused, itemText);
        }

        /// <summary>
        /// Sets the overall information required to perform the action. 
        /// This method is called after the element is recognized as a valid  control and 
        /// before it is being sent to the editor. If the method returns false (meaning that the quick task is 
        /// not in an acceptable state to execute), the quick task will not be displayed to the user.
        /// </summary>
        /// <param name="currentElement">The element to be checked for this control.</param>
        /// <returns></returns>
        public override bool Initialize(ArtOfTest.WebAii.ObjectModel.Element currentElement)
        {
            // Uses the "RadPanelBarItem" control name so the task targets the single item instead
            // of the whole panel bar.
            base.Initialize(currentElement, "RadPanelBarItem");
            RadPanelBarItemHtmlControl item = currentElement.As<RadPanelBarItemHtmlControl>();
            this.isFocused = item.Focused;
            this.itemText = item.Text;
            // Always offered, because an item is either focused or not.
            return true;
        }
    }
}
