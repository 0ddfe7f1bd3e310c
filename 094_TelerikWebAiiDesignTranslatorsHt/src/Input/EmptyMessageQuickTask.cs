/*
 * Reads EmptyMessage from the targeted input during Initialize and reports success only when it
 * holds text. The captured message is reused for the display text and passed to
 * EmptyMessageVerificationDescriptor by GetTask.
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
    /// QuickTask for verifying that the EmptyMessage property is set.
    /// </summary>
    public class EmptyMessageQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Members

        /// <summary>
        /// Message captured in Initialize; it can be null when the control has none.
        /// </summary>
        private string emptyMessage;

        #endregion

        #region Protected Members

        protected override string DisplayMessage
        {
            get { return string.Format("empty message is '{0}'.", emptyMessage); }
        }

        #endregion

        #region Public Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            // Initialize the RadControl.
            base.Initialize(currentElement);

            // Get the current state.
            InputControl input = ControlElement.As<InputControl>();
            emptyMessage = input.EmptyMessage;
            
            // Both null and "" return false, so only controls with a non-empty message succeed.
            return !string.IsNullOrEmpty(emptyMessage);
        }

        public override AutomationDescriptor GetTask()
        {
            // The captured message becomes the descriptor's expected text.
            return new EmptyMessageVerificationDescriptor(ControlElement, emptyMessage);
        }

        #endregion

    }
}
