/*
 * Editor for a RadEditor selection-HTML verification. InitParams must be called before the other
 * members, because it creates both parameters and seeds the HTML with the editor's current
 * SelectionHtml. SaveDescriptor then writes the chosen HTML and compare mode back. Validate passes
 * as soon as a compare mode is picked.
 */
using System;

using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

namespace Telerik.Web.UI.Translators.RadEditor
{
    [CLSCompliant(false)]
    public class EditorSelectionHtmlRuleEditor : RuleEditor<EditorSelectionHtmlVerificationDescriptor>
	{
		public EditorSelectionHtmlRuleEditor() { }

		#region Public Members and Properties
        public override string ElementTargetsKey
        {
            get { return "RadEditor"; }
        }

		public override void InitDescriptor(EditorSelectionHtmlVerificationDescriptor descriptor)
		{
			// Only the selection HTML is restored from an existing descriptor.
			selectionHtml.SelectedValue = descriptor.SelectionHtml;
		}

		public override IRuleParameter[] InitParams(Element element, bool withoutElement)
		{
            RadEditorHtmlControl editor = element.As<RadEditorHtmlControl>();

			compareMode = new StringCompareParameter();
            // The current selection is passed as both arguments; withoutElement is not consulted.
            selectionHtml = new RuleParameterEditor<string>(editor.SelectionHtml, editor.SelectionHtml, true);

			return new IRuleParameter[] { compareMode, selectionHtml };
		}			

		public override void SaveDescriptor(ref EditorSelectionHtmlVerificationDescriptor descriptor)
		{
            descriptor.SelectionHtml = selectionHtml.SelectedValue;
            descriptor.CompareType = compareMode.SelectedValue;
		}

		public override bool Validate(out string errorInfo)
		{
			errorInfo = String.Empty;
			
			// The HTML value itself is not checked, so an empty selection is accepted.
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
		private RuleParameterEditor<string> selectionHtml;
		private StringCompareParameter compareMode;
		#endregion
	}
}
