/*
 * Plugs the IsValid state into the EnabledQuickTask flow. ValidateValue lets only invalid inputs
 * through, GetInputValue then records IsValid, and State marks the descriptor as
 * InputState.IsValid.
 */
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using InputControl = Telerik.WebAii.Controls.Html.RadInput;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    /// <summary>
    /// QuickTask for verifying the Valid state of a RadInput.
    /// </summary>
    public class IsValidQuickTask : EnabledQuickTask
    {
        #region Protected Methods

        protected override string ValueKeyword
        {
            // Fixed wording, because only invalid inputs qualify; the message reads "input is not
            // valid.".
            get { return "not valid"; }
        }
        protected override InputState State
        {
            // Sent to InputStateVerificationDescriptor together with the captured Value.
            get { return InputState.IsValid; }
        }

        #endregion

        #region Public Methods

        protected override bool GetInputValue(InputControl input)
        {
            return input.IsValid;
        }

        protected override bool ValidateValue(InputControl input)
        {
            // Inverted gate: valid inputs make Initialize return false, so the recorded Value is
            // false.
            return (!input.IsValid);
        }

        #endregion
    }
}
