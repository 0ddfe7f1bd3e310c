/*
 * Builds a ComboBox text verification from a live RadComboBox. InitParams must run first, because
 * it creates the compare-mode and text parameters that every other member reads, and it seeds the
 * text with the combo's current Text. SaveDescriptor copies the chosen values into the descriptor.
 * Validate only requires that a compare mode is set.
 */
using System;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadComboBox
{
    [CLSCompliant(false)]
    public class ComboBoxTextVerificationRuleEditor : RuleEditor<ComboBoxTextComparisonVerificationDescriptor>
	{
		public ComboBoxTextVerificationRuleEditor() { }

		#region Public Members and Properties
        public override string ElementTargetsKey
        {
            get { return "RadComboBox"; }
        }

		public override void InitDescriptor(ComboBoxTextComparisonVerificationDescriptor descriptor)
		{
			// Only the text is copied back from an existing descriptor.
			text.SelectedValue = descriptor.Text;
		}

		public override IRuleParameter[] InitParams(Element element, bool withoutElement)
		{
            compareMode = new StringCompareParameter();
            RadComboBoxHtmlControl combo = element.As<RadComboBoxHtmlControl>();
            // The combo's current text is passed as both arguments, so the editor opens on what
            // the page shows; withoutElement is not consulted.
            text = new RuleParameterEditor<string>(combo.Text, combo.Text,  true);

			return new IRuleParameter[] { compareMode, text };
		}	

		public override void SaveDescriptor(ref ComboBoxTextComparisonVerificationDescriptor descriptor)
		{
            // Taking ElementTargetsKey keeps the descriptor's ControlName equal to "RadComboBox",
            // the key this editor targets.
            descriptor.ControlName = this.ElementTargetsKey;
			descriptor.Text = text.SelectedValue;
			descriptor.CompareType = compareMode.SelectedValue;
		}

		public override bool Validate(out string errorInfo)
		{
			errorInfo = String.Empty;
			
			if(compareMode.IsSet)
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

		#region Private Members and Properties
		private StringCompareParameter compareMode;
        private RuleParameterEditor<string> text;
		#endregion
	}
}
