/*
 * Captures the caret position of the targeted input control in Initialize and wraps it in a
 * CaretPositionVerificationDescriptor. The display text and GetTask both use that stored number,
 * so Initialize must come first.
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
    /// QuickTask for verifying the caret position value.
    /// </summary>
    public class CaretPositionQuickTask : RadControlQuickTask
    {
        #region Members

        /// <summary>
        /// Caret index read in Initialize; it stays 0 until then.
        /// </summary>
        private int position;

        #endregion

        #region Protected Members

        protected override string DisplayMessage
        {
            get { return string.Format("caret position is '{0}'.", position); }
        }

        #endregion

        #region Public Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            // Initialize the RadControl.
            base.Initialize(currentElement);

            // Get the current state.
            InputControl input = ControlElement.As<InputControl>();
            position = input.CaretPosition;

            // Only a positive position succeeds: a caret at index 0 (the start) returns false, and
            // a caret at 5 returns true.
            return position > 0;
        }

        public override AutomationDescriptor GetTask()
        {
            // Hands over the position captured during Initialize, not a live value.
            return new CaretPositionVerificationDescriptor(ControlElement, position);
        }

        #endregion
    }
}
