/*
 * Reuses the inherited enabled-state quick task logic for RadInput controls, supplying the
 * read-only keyword, the IsReadOnly state and the input's IsReadOnly flag instead.
 */
namespace Telerik.Web.UI.Translators.RadInput
{
    public class ReadOnlyQuickTask : EnabledQuickTask
    {
        protected override string ValueKeyword
        {
            get
            {
                return "read only";
            }
        }

        protected override InputState State
        {
            get
            {
                return InputState.IsReadOnly;
            }
        }

        protected override bool GetInputValue(RadInputHtmlControl input)
        {
            return input.IsReadOnly;
        }

        /// <summary>
        /// Returns the same flag as GetInputValue, so validation passes only while the input is
        /// read only.
        /// </summary>
        protected override bool ValidateValue(RadInputHtmlControl input)
        {
            return input.IsReadOnly;
        }
    }
}
