using System;
using System.Windows;
using System.Windows.Interop;

namespace Telerik.JustMock.AddIn.Dialogs
{
	/// <summary>
	/// A WPF window that hosts one view and is owned by a native window, the IDE's main window, so
	/// CenterOwner and modality follow it.
	/// </summary>
	public class WpfHostWindow<T> : Window where T : FrameworkElement, new()
	{
		public WpfHostWindow(IntPtr owner)
		{
			this.View = new T();
			this.Content = this.View;
			this.SizeToContent = SizeToContent.WidthAndHeight;
			new WindowInteropHelper(this).Owner = owner;
		}

		public T View { get; private set; }
	}
}
