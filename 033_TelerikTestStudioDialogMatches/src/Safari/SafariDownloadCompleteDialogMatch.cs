/*
 * Treats a dialog as Safari's download-complete window when its class name is the overlapped
 * Safari window class and its first control child is a Window, setting Success and nothing else.
 */
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;

namespace Telerik.TestStudio.DialogMatches.Safari
{
	/// <summary>
	/// Used to monitor if the download complete dialog has started
	/// </summary>
	internal class SafariDownloadCompleteDialogMatch : IDownloadCompleteDialogMatch
	{
		public SafariDownloadCompleteDialogMatch(AutomationElement dialog)
		{
			if (dialog.Current.ClassName != "SafariOverlappedWindow")
			{
				return;
			}

			var firstChild = dialog.GetControlFirstChild();
			if (firstChild == null || firstChild.Current.ControlType != ControlType.Window)
			{
				return;
			}

			this.Success = true;
		}

		public bool Success { get; private set; }
	}
}
