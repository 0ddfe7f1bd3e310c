/*
 * Hosts a SchedulerDialog in a window and exposes it through the schedule view's dialog host
 * interfaces. Its header and templates follow its content and data context, and its owner is
 * resolved from ScheduleView.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls.ScheduleView;
using System.Windows.Interop;

namespace Telerik.Windows.Controls
{
	public class SchedulerWindow : RadWindow, IScheduleViewDialogHostExtended
	{
		public SchedulerWindow()
		{
			// Each binding uses the window itself as its source. The header templates track
			// whichever SchedulerDialog is placed in Content, and the header shows the data
			// context.
			var headerTemplateBinding = new Binding("Content.HeaderTemplate") { Source = this };
			this.SetBinding(HeaderTemplateProperty, headerTemplateBinding);

			Binding headerIconTemplateBinding = new Binding("Content.IconTemplate") { Source = this };
			this.SetBinding(IconTemplateProperty, headerIconTemplateBinding);

			var headerBinding = new Binding("DataContext") { Source = this };
			this.SetBinding(HeaderProperty, headerBinding);
		}

		public ScheduleViewBase ScheduleView { get; set; }

		public void Show(bool isModal)
		{
			this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

			// Content must be a SchedulerDialog here, because the as cast yields null for anything
			// else.
			SchedulerDialog content = this.Content as SchedulerDialog;
			content.Focus();

			if (isModal)
			{
				this.ShowDialog();
			}
			else
			{
				this.Show();
			}
		}

		protected override ContentControl GetWindowOwner()
		{
			// Outside a browser host, the owner is the WPF window that contains the schedule view;
			// inside a browser host, the base behavior is kept.
			if (!BrowserInteropHelper.IsBrowserHosted)
			{
				return Window.GetWindow(this.ScheduleView);
			}

			return base.GetWindowOwner();
		}

		protected override IntPtr GetWindowOwnerHandle()
		{
			// If the schedule view has an interop adapter, that adapter's handle becomes the owner
			// handle; otherwise the base handle is used.
			var windowInteropabilityAdapter = WindowInteropabilityHelper.GetWindowInteropabilityAdapter(this.ScheduleView);
			if(windowInteropabilityAdapter == null)
			{
				return base.GetWindowOwnerHandle();
			}

			return windowInteropabilityAdapter.Handle;
		}

		event EventHandler<WindowPreviewClosedEventArgs> IScheduleViewDialogHostExtended.PreviewClosed
		{
			add
			{
				this.PreviewClosed += value;
			}
			remove
			{
				this.PreviewClosed -= value;
			}
		}

		event EventHandler<WindowClosedEventArgs> IScheduleViewDialogHost.Closed
		{
			add
			{
				this.Closed += value;
			}
			remove
			{
				this.Closed -= value;
			}
		}

		object IScheduleViewDialogHost.DataContext
		{
			get
			{
				return this.DataContext;
			}
			set
			{
				this.DataContext = value;
			}
		}

		Style IScheduleViewDialogHost.Style
		{
			get
			{
				return this.Style;
			}
			set
			{
				this.Style = value;
			}
		}

		void IScheduleViewDialogHost.Close()
		{
			this.Close();
		}
	}
}
