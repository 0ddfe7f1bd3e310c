/*
 * Checks whether a RadTextBox is in multi-line mode. Initialize is given the name "RadTextBox",
 * rejects every other input type, and then reads IsMultiline through the text-box wrapper. The
 * flag drives the display text and is handed to MultilineVerificationDescriptor by GetTask.
 */
using System;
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
    /// QuickTask for verifying the IsMultiline property for a RadTextBox.
    /// </summary>
    public class MultilineQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Members

        /// <summary>
        /// Flag captured in Initialize; it stays false for non-text-box inputs.
        /// </summary>
        private bool isMultiline;

        #endregion
        
        #region Protected Members

        protected override string DisplayMessage
        {
            // String.Empty or "not " produces either "is in multi-line mode" or "is not in
            // multi-line mode".
            get { return string.Format("is {0}in multi-line mode", (isMultiline) ? String.Empty : "not "); }
        }

        #endregion

        #region Public Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            // Initialize the RadControl.
            base.Initialize(currentElement, "RadTextBox");

            // Validate the input type.
            InputControl input = ControlElement.As<InputControl>();
            // The generic RadInput view is used only for the type check; only a TextBox is read
            // again through the RadTextBox wrapper.
            if (input.InputType != Telerik.WebAii.Controls.Html.RadInputControlType.TextBox)
            {
                return false;
            }

            // Get the input value.
            isMultiline = ControlElement.As<Telerik.WebAii.Controls.Html.RadTextBox>().IsMultiline;
            
            // Single-line text boxes return false, so the task succeeds only for multi-line ones.
            return isMultiline;
        }

        public override AutomationDescriptor GetTask()
        {
            // Passes the flag captured during Initialize.
            return new MultilineVerificationDescriptor(ControlElement, isMultiline);
        }

        #endregion
    }
}
