/*
 * Quick task that snapshots a RadEditor's HTML in Initialize and proposes an exact-match
 * verification of that HTML.
 */
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadEditor
{
	public class EditorHtmlQuickTask : RadControlQuickTask
	{
		#region Protected Methods

		protected override string DisplayMessage
		{
			get { return string.Format(" html is: '{0}'", html); }
		}
		#endregion

		#region IQuickTask Members

		public override bool Initialize(Element currentElement)
		{
			base.Initialize(currentElement, "RadEditor");

			radEditor = currentElement.As<RadEditorHtmlControl>();
			html = radEditor.Html;

			// Offered even when the captured HTML is empty.
			return true;
		}

		public override AutomationDescriptor GetTask()
		{
			// Exact comparison, so the captured markup must match as a whole.
			return new EditorHtmlVerificationDescriptor(ControlElement, html, StringCompareType.Exact);
		}

		#endregion

		#region Private Members and Properties

		private RadEditorHtmlControl radEditor;
		private string html;

		#endregion
	}
}
