/*
 * Reads the AutoPostBack flag of the targeted input control during Initialize and reports success
 * only when it is on. DisplayMessage and GetTask both read that stored flag, so Initialize must
 * run before either of them.
 */
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using ArtOfTest.WebAii;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using InputControl = Telerik.WebAii.Controls.Html.RadInput;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    /// <summary>
    /// QuickTask for verifying that the AutoPostBack property is enabled.
    /// </summary>
    public class AutoPostBackQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Members

        /// <summary>
        /// Snapshot of AutoPostBack taken in Initialize; it stays false until Initialize runs.
        /// </summary>
        private bool value;

        #endregion

        #region Protected Members

        protected override string DisplayMessage
        {
            get { return string.Format("auto postback is {0}.", (value) ? "enabled" : "not enabled"); }
        }

        #endregion

        #region Public Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            // Initialize the RadControl.
            base.Initialize(currentElement);

            // Get the current state.
            InputControl input = ControlElement.As<InputControl>();
            value = input.AutoPostBack;

            // Returning the flag itself means a control with auto postback off makes Initialize
            // return false.
            return value;
        }

        public override AutomationDescriptor GetTask()
        {
            // Passes the captured flag rather than a fresh read, so the descriptor keeps the state
            // seen during Initialize.
            return new AutoPostBackVerificationDescriptor(ControlElement, value);
        }

        #endregion

    }
}
