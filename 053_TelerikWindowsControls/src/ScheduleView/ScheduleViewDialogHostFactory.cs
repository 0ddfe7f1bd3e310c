/*
 * Builds the window that hosts a scheduler dialog, linking it to its schedule view and that view's
 * theme.
 */
using System.Windows.Controls;
using System.Windows;
using System.IO.IsolatedStorage;

namespace Telerik.Windows.Controls.ScheduleView
{
	public class ScheduleViewDialogHostFactory: IScheduleViewDialogHostFactory
	{
		/// <summary>
		/// The explicit interface member forwards to the protected virtual overload, so subclasses
		/// can supply a different host.
		/// </summary>
		IScheduleViewDialogHost IScheduleViewDialogHostFactory.CreateNew(ScheduleViewBase scheduleView, DialogType dialogType)
		{
			return this.CreateNew(scheduleView, dialogType);
		}

		protected virtual IScheduleViewDialogHost CreateNew(ScheduleViewBase scheduleView, DialogType dialogType)
		{
			SchedulerWindow dialog = new SchedulerWindow();
			dialog.ResizeMode = ResizeMode.NoResize;
			dialog.Content = new SchedulerDialog();
			
			dialog.ScheduleView = scheduleView;

			StyleManager.SetThemeFromParent(dialog, scheduleView);
			return dialog;
		}
	}
}
