/*
 * Builds a value verification for a RadInput control. InitParams must run first, because it
 * creates the editors the other members use. The rule reads "RadInput ", value type, is/is not,
 * and then a value. Value choices come from the live control's four value properties.
 * SaveDescriptor copies the selections back, and Validate requires all three selectors to be set.
 */
using System;
using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadInput
{
    [CLSCompliant(false)]
    public class InputValueVerificationRuleEditor : RuleEditor<InputValueVerificationDescriptor>
    {
        private RuleParameterEditor<SimpleBooleanLogic> voperator;

        private RuleParameterEditor<InputValueType> valueTypeEditor;
        private RuleParameterEditor<string> valueEditor;

        #region RuleEditor<InputValueVerificationDescriptor> Members

        public override string ElementTargetsKey
        {
            get { return "RadInput"; }
        }

        public override void InitDescriptor(InputValueVerificationDescriptor descriptor)
        {
            this.voperator.SelectedValue = descriptor.IsOrIsNot;

            this.valueTypeEditor.SelectedValue = descriptor.ValueType;
            this.valueEditor.SelectedValue = descriptor.Value;
        }

        public override IRuleParameter[] InitParams(Element element, bool withoutElement)
        {
            StaticStringParameter descriptionPart1 =
                new StaticStringParameter("RadInput ");
            valueTypeEditor = new RuleParameterEditor<InputValueType>("type?", false);
            voperator = new RuleParameterEditor<SimpleBooleanLogic>("is/is not?", false);
            // The element must convert to RadInputHtmlControl, whose current values become the
            // suggested choices.
            valueEditor = new RuleParameterEditor<string>("value?", GetInputValues(
                element.As<RadInputHtmlControl>()));

            return new IRuleParameter[] { descriptionPart1, valueTypeEditor, voperator, valueEditor };
        }

        public override void SaveDescriptor(ref InputValueVerificationDescriptor descriptor)
        {
            descriptor.IsOrIsNot = this.voperator.SelectedValue;

            descriptor.ValueType = this.valueTypeEditor.SelectedValue;
            descriptor.Value = this.valueEditor.SelectedValue;
        }

        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;
            // The operator, the value type and the value must all be set; otherwise the error text
            // is returned with false.
            if (voperator.IsSet && valueTypeEditor.IsSet && valueEditor.IsSet)
            {
                return true;
            }
            else
            {
                errorInfo = "Please select a value!";
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Gathers InputValue, EditValue, DisplayValue and TextBoxValue in that order and keeps the
        /// first occurrence of each. Example: "5", "5", "$5.00", "5" gives ["5", "$5.00"]. A null
        /// value is kept once, since List.Contains matches null.
        /// </summary>
        private static string[] GetInputValues(RadInputHtmlControl input)
        {
            List<string> values = new List<string>(
                new string[] { input.InputValue, input.EditValue, input.DisplayValue, input.TextBoxValue });
            List<string> uniqueValues = new List<string>();

            foreach (string value in values)
            {
                if (!uniqueValues.Contains(value))
                {
                    uniqueValues.Add(value);
                }
            }

            return uniqueValues.ToArray();
        }
    }
}
