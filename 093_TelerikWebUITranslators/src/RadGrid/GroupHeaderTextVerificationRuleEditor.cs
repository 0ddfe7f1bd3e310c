/*
 * Editor for a RadGrid group header text verification. InitParams must run first: it builds a
 * fixed label, a compare mode and a text parameter seeded with the header's current HeaderText, in
 * that display order. InitDescriptor restores both saved values. SaveDescriptor writes them back
 * with ControlName set to "RadGridGroup", and Validate only requires a compare mode.
 */
using System;

using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

namespace Telerik.Web.UI.Translators.RadGrid
{
    [CLSCompliant(false)]
    public class GroupHeaderTextVerificationRuleEditor : RuleEditor<GroupHeaderTextComparisonVerificationDescriptor>
	{
		public GroupHeaderTextVerificationRuleEditor() { }

		#region Public Members and Properties
        public override string ElementTargetsKey
        {
            get { return "RadGridGroup"; }
        }

		public override void InitDescriptor(GroupHeaderTextComparisonVerificationDescriptor descriptor)
		{
			textEditor.SelectedValue = descriptor.HeaderText;
			compareType.SelectedValue = descriptor.CompareType;
		}

		public override IRuleParameter[] InitParams(Element element, bool withoutElement)
		{
            // Display-only label; it is not kept in a field, so nothing reads it back.
            StaticStringParameter staticParam = new StaticStringParameter("Group Header Text");
			compareType = new StringCompareParameter();
            RadGridGroupHeaderHtmlControl groupHeader = element.As<RadGridGroupHeaderHtmlControl>();
            textEditor = new RuleParameterEditor<string>(groupHeader.HeaderText, groupHeader.HeaderText, true);

			return new IRuleParameter[] { staticParam, compareType, textEditor };
		}			

		public override void SaveDescriptor(ref GroupHeaderTextComparisonVerificationDescriptor descriptor)
		{
            // Using ElementTargetsKey keeps ControlName equal to the key this editor targets.
            descriptor.ControlName = ElementTargetsKey;
            descriptor.HeaderText = textEditor.SelectedValue;
            descriptor.CompareType = compareType.SelectedValue;
		}

		public override bool Validate(out string errorInfo)
		{
			errorInfo = String.Empty;
			
			// The header text is not checked, so an empty value is accepted.
			if(compareType.IsSet)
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
		private RuleParameterEditor<string> textEditor;
		private StringCompareParameter compareType;
		#endregion
	}
}
