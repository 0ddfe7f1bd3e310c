using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    /// <summary>
    /// Verifies the selected view of RadScheduler
    /// <remarks>
    /// Note this descriptor is also a quick task and can
    /// be invoked from the element's context menu.
    /// </remarks>
    /// </summary>
    public class SelectedViewQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// The view captured in Initialize, used for the menu text and passed to the descriptor
        /// from GetTask.
        /// </summary>
        private ViewNavigationType view;

        // The message to show to the user for what this QuickTask will verify.
        // [ex. this represents the string "verify that red is selected"]
        protected override string DisplayMessage
        {
            get
            {
                // The view is shown by its enum name.
                return string.Format("selected view is '{0}'",view);
            }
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
            // A new descriptor on every call, holding the view captured in Initialize.
            return new SelectedViewVerificationDescriptor(ControlElement, view);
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
            // ControlElement is set here; GetTask depends on it.
            base.Initialize(currentElement);

            RadSchedulerHtmlControl scheduler = currentElement.As<RadSchedulerHtmlControl>();
            // The item is hidden while the advanced form is open.
            if(scheduler.AdvancedFormVisible)
                return false;
            // Only assigned when the form is closed, so a hidden item leaves the old view in
            // place.
            this.view = scheduler.SelectedView;
            return true;
        }
    }
}
