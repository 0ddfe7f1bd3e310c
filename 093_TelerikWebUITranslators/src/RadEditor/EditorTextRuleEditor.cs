/*
 * Editor for a RadEditor text verification, built from a compare-mode parameter and a text
 * parameter. InitParams creates both and must run before InitDescriptor, SaveDescriptor or
 * Validate, which all read them.
 */
using System;

using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

namespace Telerik.Web.UI.Translators.RadEditor
{
    [CLSCompliant(false)]
    public class EditorTextRuleEditor : RuleEditor<EditorTextVerificationDescriptor>
	{
		public EditorTextRuleEditor() { }

		#region Public Members and Properties
        public override string ElementTargetsKey
        {
            get { return "RadEditor"; }
        }

		public override void InitDescriptor(EditorTextVerificationDescriptor descriptor)
		{
			editorText.SelectedValue = descriptor.Text;
			// Both values are restored, so reopening an existing descriptor shows its saved text
			// and mode.
			compareMode.SelectedValue = descriptor.CompareType;
		}

		public override IRuleParameter[] InitParams(Element element, bool withoutElement)
		{
            RadEditorHtmlControl editor = element.As<RadEditorHtmlControl>();

			compareMode = new StringCompareParameter();
            // Seeded from the editor's current Text, which is passed as both arguments.
            editorText = new RuleParameterEditor<string>(editor.Text, editor.Text, true);

			return new IRuleParameter[] { compareMode, editorText };
		}			

		public override void SaveDescriptor(ref EditorTextVerificationDescriptor descriptor)
		{
            descriptor.Text = editorText.SelectedValue;
            descriptor.CompareType = compareMode.SelectedValue;
		}

		public override bool Validate(out string errorInfo)
		{
			errorInfo = String.Empty;
			
			// The text itself is not checked, so an empty value is accepted.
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
		private RuleParameterEditor<string> editorText;
		private StringCompareParameter compareMode;
		#endregion
	}
}
