/*
 * Reuses the EnabledQuickTask flow for the IsEmpty state by overriding its hooks. ValidateValue
 * and GetInputValue both read IsEmpty, and State tags the descriptor as InputState.IsEmpty.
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
    /// QuickTask for verifying the Empty state of a RadInput.
    /// </summary>
    public class EmptyQuickTask : EnabledQuickTask
    {
        #region Protected Methods

        protected override string ValueKeyword
        {
            // Replaces the base enabled/disabled wording, so the message reads "input is empty."
            // regardless of Value.
            get { return "empty"; }
        }
        protected override InputState State
        {
            get { return InputState.IsEmpty; }
        }

        #endregion

        #region Public Methods

        protected override bool GetInputValue(InputControl input)
        {
            return input.IsEmpty;
        }

        protected override bool ValidateValue(InputControl input)
        {
            // The gate and the stored value read the same property, so Initialize succeeds only
            // for empty inputs and then records Value as true.
            return input.IsEmpty;
        }

        #endregion
    }
}
