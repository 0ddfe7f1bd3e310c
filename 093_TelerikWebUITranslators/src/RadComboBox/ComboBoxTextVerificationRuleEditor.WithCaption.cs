/*
 * Edits a text-comparison verification for a combo box. InitParams builds the caption,
 * compare-mode and text parameters from the live control. Validate requires a compare mode to be
 * chosen, and SaveDescriptor copies the text and compare mode onto the descriptor. comboText and
 * compareMode are created only in InitParams, so InitDescriptor, SaveDescriptor and Validate need
 * it to have run first.
 */
using System;
using System.Windows.Forms;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.Web.UI.Translators.RadComboBox
{
    [CLSCompliant(false)]
    public class ComboBoxTextVerificationRuleEditor : RuleEditor<ComboBoxTextComparisonVerificationDescriptor>
    {
        private RuleParameterEditor<string> comboText;
        private StringCompareParameter compareMode;

        public override string ElementTargetsKey
        {
            get { return "RadComboBox"; }
        }

        /// <summary>
        /// Restores only the text from an existing descriptor; compareMode keeps the fresh
        /// parameter built in InitParams, so descriptor.CompareType is not loaded back.
        /// </summary>
        public override void InitDescriptor(ComboBoxTextComparisonVerificationDescriptor descriptor)
        {
            comboText.SelectedValue = descriptor.Text;
        }

        public override IRuleParameter[] InitParams(Element element, bool withoutElement)
        {
            // Three slots, filled as caption, compare mode, then text; the text starts out as the
            // combo's current Text.
            IRuleParameter[] currentParameters = new IRuleParameter[3];

            currentParameters[0] = new StaticStringParameter("Verify ComboBox Text");

            // For ComboBox control...
            RadComboBoxHtmlControl currentComboBoxHtmlControl = element.As<RadComboBoxHtmlControl>();

            // Then current values shown to user would be...
            compareMode = new StringCompareParameter();

            // Determine the current values
            comboText = new RuleParameterEditor<string>(currentComboBoxHtmlControl.Text, currentComboBoxHtmlControl.Text, true);

            currentParameters[1] = compareMode;
            currentParameters[2] = comboText;

            return currentParameters;
        }

        public override void SaveDescriptor(ref ComboBoxTextComparisonVerificationDescriptor descriptor)
        {
            descriptor.Text = comboText.SelectedValue;
            descriptor.CompareType = compareMode.SelectedValue;
        }

        /// <summary>
        /// Only the compare mode is checked, so an empty text still passes validation.
        /// </summary>
        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;

            if (compareMode.IsSet)
            {
                return true;
            }
            else
            {
                errorInfo = "Please select a value!";
                return false;
            }
        }
    }
}
