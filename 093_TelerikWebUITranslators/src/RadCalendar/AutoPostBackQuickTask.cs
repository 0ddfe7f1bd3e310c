using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    /// <summary>
    /// Verifies the RadCalendar AutoPostBack property
    /// <remarks>
    /// Note this descriptor is also a quick task and can
    /// be invoked from the element's context menu.
    /// </remarks>
    /// </summary>
    public class AutoPostBackQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// AutoPostBack value captured in Initialize and passed to the descriptor from GetTask.
        /// </summary>
        private bool value;

        // The message to show to the user for what this QuickTask will verify.
        // [ex. this represents the string "verify that red is selected"]
        protected override string DisplayMessage
        {
            get
            {
                // Example: true gives "auto postback is enabled.", false gives "auto postback is
                // disabled.".
                return string.Format("auto postback is {0}.", value ? "enabled" : "disabled");
            }
        }

        /// <summary>
        /// Initialize is called when the Quick Tasks Menu is requested. You are
        /// passed the context element that the menu was grabbed for. Decide what
        /// you want to do with it.
        /// </summary>
        /// <param name="currentElement">The ActiveElement the menu will be shown for</param>
        /// <returns>bool true if the Quick Task menu item is displayed, false otherwise.</returns>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);

            RadCalendarHtmlControl radCalendarControl = ControlElement.As<RadCalendarHtmlControl>();

            // Read through ControlElement, which base.Initialize has to set first.
            this.value = radCalendarControl.AutoPostBack;
            // The item appears for either AutoPostBack state, so the recorded check can expect
            // enabled or disabled.
            return true;
        }


        /// <summary>
        /// Get the task to perform. Note that you can return different tasks
        /// based on what is selected in the Initialize(..) call. You can use
        /// this to change the smarts of the Quick Task.
        /// <remarks>
        /// NOTE: Do not share VerificationDescriptors objects. Always
        /// return a new object. This method can get called multiple times.
        /// </remarks>
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // A new descriptor on every call, as the remarks above require.
            return new AutoPostBackVerificationDescriptor(ControlElement, value);
        }
    }
}
