/*
 * Abstracts dialogs for view models: message-box prompts, common dialogs and wait notifications,
 * each call passing the requesting ViewModelBase and an untyped context.
 */
using System;
using System.Windows.Forms ;

namespace Telerik.TestingFramework.Wpf
{
	public interface IDialogInvoker
	{
		System.Windows.MessageBoxResult Prompt(ViewModelBase source, object objContext, string strPrompt, string strCaption, System.Windows.MessageBoxButton buttons, System.Windows.MessageBoxResult defaultResult, System.Windows.MessageBoxImage icon, System.Windows.MessageBoxOptions options);
		
		/// <summary>
		/// Overloads mirror each library's ShowDialog: Windows Forms yields DialogResult,
		/// Microsoft.Win32 yields nullable bool.
		/// </summary>
		DialogResult ShowCommonDialog(ViewModelBase source, object objContext, System.Windows.Forms.CommonDialog dialog);
		System.Nullable<bool> ShowCommonDialog(ViewModelBase source, object objContext, Microsoft.Win32.CommonDialog dialog);

		IDisposable	NotifyWait(ViewModelBase source, object objContext);
		void		NotifyWaitUntilIdle(ViewModelBase source, object objContext);
		
		IDisposable NotifyAsyncWait(ViewModelBase source, object objContext);
	}
}
