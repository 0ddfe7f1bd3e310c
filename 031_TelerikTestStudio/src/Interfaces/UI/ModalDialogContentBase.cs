/*
 * Base for WPF content shown inside a modal dialog: subclasses override the virtual members to
 * supply title, buttons, button text and prompt handling. To ask the host for a change, content
 * calls the On... methods, each of which raises an internal event that only code in this assembly
 * can subscribe to. With no subscriber, such a call does nothing. By default the content has no
 * title, is resizable, lists no buttons and does not handle prompts.
 */
using System;
using System.Windows.Controls;
using System.Windows.Forms;

namespace Telerik.TestStudio.Interfaces.UI
{
	public class ModalDialogContentBase : System.Windows.Controls.UserControl
	{
		public virtual bool OnPrePrompt(DialogResult prompt)
		{
			return false;
		}
		public virtual void OnPostPrompt(DialogResult prompt, bool closeCancelled)
		{
		}
		public virtual string Title
		{
			get
			{
				return string.Empty;
			}
		}
		public virtual bool CanResize
		{
			get
			{
				return true;
			}
		}
		public virtual DialogResult[] GetButtons()
		{
			return null;
		}
		public virtual string OverrideButtonText(DialogResult button)
		{
			return string.Empty;
		}
		public virtual void InitializeButtonStates()
		{
		}
		internal event ButtonStateChangedEventHandler ButtonStateChanged;
		public virtual void OnButtonStateChanged(DialogResult button, bool enabled)
	    {
			// Copying the delegate to a local first means a handler removed between the null check
			// and the call cannot cause a null invocation.
			var handler = this.ButtonStateChanged;
			if (handler != null)
			{
				handler(this, new ButtonStateChangedEventArgs(button, enabled));
			}
	    }
		internal event Action<double, double> RequestSizeChange;
		public virtual void OnRequestSizeChange(double width, double height)
		{
			if (RequestSizeChange != null)
			{
				RequestSizeChange(width, height);
			}
		}
		internal event Action<string> RequestTitleChange;
		public virtual void OnRequestTitleChange(string title)
		{
			if (RequestTitleChange != null)
			{
				RequestTitleChange(title);
			}
		}
		internal event Action<double, double> RequestPositionChange;
		/// <summary>
		/// The arguments arrive as top then left, unlike the width then height order of the size
		/// request.
		/// </summary>
		public virtual void OnRequestPositionChange(double top, double left)
		{
			if (RequestPositionChange != null)
			{
				RequestPositionChange(top, left);
			}
		}
		internal event Action<DialogResult> DialogResultAction;
		public virtual void OnDialogResultAction(DialogResult result)
		{
			if (DialogResultAction != null)
			{
				DialogResultAction(result);
			}
		}
	}
	public delegate void ButtonStateChangedEventHandler(object sender, ButtonStateChangedEventArgs e);
}
