/*
 * Reuses the EnabledQuickTask flow for RadInput controls, swapping in the "empty" keyword, the
 * InputState.IsEmpty state and the control's IsEmpty flag, which serves as both the read value and
 * the validation result.
 */
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.Web.UI.Translators.RadInput
{
    public class EmptyQuickTask : EnabledQuickTask
    {
        protected override string ValueKeyword
        {
            get
            {
                return "empty";
            }
        }

        protected override InputState State
        {
            get
            {
                return InputState.IsEmpty;
            }
        }

        protected override bool GetInputValue(RadInputHtmlControl input)
        {
            return input.IsEmpty;
        }

        protected override bool ValidateValue(RadInputHtmlControl input)
        {
            return input.IsEmpty;
        }
    }
}
