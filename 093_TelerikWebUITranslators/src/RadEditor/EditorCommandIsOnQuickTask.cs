/*
 * Quick task that captures whether a RadEditor command is on and turns that state into an is-on
 * verification.
 */
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadEditor
{
	public class EditorCommandIsOnQuickTask : RadControlQuickTask
	{
		#region Protected Methods

		protected override string DisplayMessage
		{
			// Reads the command stored by Initialize, so Initialize must run first; e.g. "Bold is
			// On."
			get { return string.Format("{0} {1} On.", radEditorCommand.CommandName, isOn ? "is" : "is not"); }
		}
		#endregion

		#region IQuickTask Members

		public override bool Initialize(Element currentElement)
		{
			base.Initialize(currentElement, "RadEditorCommand");

			radEditorCommand = currentElement.As<RadEditorCommandHtmlControl>();
			isOn = radEditorCommand.IsOn;

			// Offered whatever the command's state.
			return true;
		}

		public override AutomationDescriptor GetTask()
		{
			return new EditorCommandIsOnVerificationDescriptor(ControlElement, isOn);
		}

		#endregion

		#region Private Members and Properties

		private RadEditorCommandHtmlControl radEditorCommand;
		private bool isOn;

		#endregion
	}
}
