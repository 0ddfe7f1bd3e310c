/*
 * Applies the EnabledQuickTask flow to the read-only state. ValidateValue admits only read-only
 * inputs, GetInputValue stores IsReadOnly, and State tags the descriptor as InputState.IsReadOnly.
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
    /// QuickTask for verifying the ReadOnly state of a RadInput.
    /// </summary>
    public class ReadOnlyQuickTask : EnabledQuickTask
    {
        #region Protected Methods

        protected override string ValueKeyword
        {
            // Replaces the enabled/disabled wording, giving "input is read only.".
            get { return "read only"; }
        }
        protected override InputState State
        {
            get { return InputState.IsReadOnly; }
        }

        #endregion

        #region Public Methods

        protected override bool GetInputValue(InputControl input)
        {
            return input.IsReadOnly;
        }

        protected override bool ValidateValue(InputControl input)
        {
            // Reads the same property as GetInputValue, so the stored Value is true whenever
            // Initialize succeeds.
            return input.IsReadOnly;
        }

        #endregion
    }
}
