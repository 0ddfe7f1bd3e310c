/*
 * Carries which dialog button, named by its DialogResult, should become enabled or disabled; both
 * values are set once in the constructor and then only read.
 */
using System;
using System.Windows.Forms;

namespace Telerik.TestStudio.Interfaces.UI
{
	public class ButtonStateChangedEventArgs : EventArgs
	{
		private DialogResult _button;
		private bool _enabled;
		public ButtonStateChangedEventArgs(DialogResult button, bool enabled)
		{
			_button = button;
			_enabled = enabled;
		}
		public DialogResult Button
		{
			get
			{
				return _button;
			}
		}
		public bool Enabled
		{
			get
			{
				return _enabled;
			}
		}
	}
}
