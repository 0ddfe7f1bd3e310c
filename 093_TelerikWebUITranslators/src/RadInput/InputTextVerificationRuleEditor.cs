using System;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility;

namespace Telerik.Web.UI.Translators.RadInput
{
    /// <summary>
    /// Rule editor for the content of RadInput control.
    /// </summary>
    [CLSCompliant(false)]
    public class InputTextVerificationRuleEditor : RuleEditor<InputTextVerificationDescriptor>
    {
        RuleParameterEditor<string> textEditor;
        StringCompareParameter compareType;

        #region RuleEditor Members

        /// <summary>
        /// Gets a required value used to Initiate active 
        /// toolbox items when the element is from HtmlInputTextBox.
        /// </summary>
        public override string ElementTargetsKey
        {
            // This key ties the editor to RadInput elements in the toolbox.
            get { return "RadInput"; }
        }

        /// <summary>
        /// Initiate the specific rule from a specific descriptor.
        /// </summary>
        /// <param name="descriptor">Specific descriptor.</param>
        public override void InitDescriptor(InputTextVerificationDescriptor descriptor)
        {
            textEditor.SelectedValue = descriptor.Value;
            compareType.SelectedValue = descriptor.CompareType;
        }

        /// <summary>
        /// To do the initialize for specific parameter editor items.
        /// </summary>
        /// <param name="element">Current referred element.</param>
        /// <param name="withoutElement">Whether there is an active element.</param>
        /// <returns>Editor Parameters.</returns>
        public override IRuleParameter[] InitParams(Element element, bool withoutElement)
        {
            //Verification Name
            StaticStringParameter desriptor = new StaticStringParameter("Verify Input Text");

            RadInputHtmlControl radInput = element.As<RadInputHtmlControl>();

            //Compare Type
            compareType = new StringCompareParameter();

            // The current input value is used both as the default and as the initial selection.
            textEditor = new RuleParameterEditor<string>(radInput.InputValue, radInput.InputValue, true);

            return new IRuleParameter[] { desriptor, compareType, textEditor };
        }

        /// <summary>
        /// Save the selected values into the descriptor.
        /// </summary>
        /// <param name="descriptor">The descriptor to be saved.</param>
        public override void SaveDescriptor(ref InputTextVerificationDescriptor descriptor)
        {
            descriptor.Value = textEditor.SelectedValue;
            descriptor.CompareType = compareType.SelectedValue;
        }

        /// <summary>
        /// Validate that the rule is OK before saving.
        /// </summary>
        /// <param name="errorInfo">Message Error.</param>
        /// <returns>true if valid</returns>
        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;
            // Only the compare type has to be chosen; an empty text value still passes validation.
            if (compareType.IsSet)
            {
                return true;
            }
            errorInfo = "Please select a value!";
            return false;
        }

        #endregion
    }
}
