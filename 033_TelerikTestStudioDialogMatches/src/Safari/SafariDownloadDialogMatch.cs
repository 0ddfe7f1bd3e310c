/*
 * Recognizes the Safari download dialog by walking from the web view control to a Custom parent
 * holder and checking its first three children by index. Child 0 must be a Custom top container,
 * child 1 a Table whose first child's second child holds a Text detail, and child 2 a Custom
 * container with three buttons. Only the Save and Cancel buttons are exposed, and a failed check
 * returns early and leaves Success false.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.Safari
{
	/// <summary>
	/// Used to find the safari download dialog match
	/// </summary>
	internal class SafariDownloadDialogMatch : IDownloadDialogMatch
	{
		public SafariDownloadDialogMatch(AutomationElement dialog)
		{
			if (dialog.GetControlChildrenCount() != 2)
			{
				return;
			}

			// Web View Dialog Contol
			var firstChild = dialog.GetControlFirstChild();
			if (firstChild == null || firstChild.Current.ClassName != "WebViewDialogControl")
			{
				return;
			}

			// Web View Child Host
			var webViewChildHost = firstChild.GetControlFirstChild();
			if (webViewChildHost == null)
			{
				return;
			}

			// Parent Holder
			var parentHolder = webViewChildHost.GetControlFirstChild();
			if (parentHolder == null || parentHolder.Current.ControlType != ControlType.Custom)
			{
				return;
			}

			// Main Container for the dialog
			var dialogTopMostContainer = parentHolder.GetControlChild(0);
			if (dialogTopMostContainer == null || dialogTopMostContainer.Current.ControlType != ControlType.Custom)
			{
				return;
			}

			// Holder Detailed info
			var dialogDetailedInfoContainer = parentHolder.GetControlChild(1);
			if (dialogDetailedInfoContainer == null || dialogDetailedInfoContainer.Current.ControlType != ControlType.Table)
			{
				return;
			}
			var tableHolder = dialogDetailedInfoContainer.GetControlFirstChild();
			if (tableHolder == null)
			{
				return;
			}
			var holderDetailedInfo = tableHolder.GetControlChild(1);
			if (holderDetailedInfo == null)
			{
				return;
			}
			var dialogDetailedInfo = holderDetailedInfo.GetControlFirstChild();
			if (dialogDetailedInfo == null || dialogDetailedInfo.Current.ControlType != ControlType.Text)
			{
				return;
			}

			// Holder for the dialog buttons
			var dialogButtonsContainer = parentHolder.GetControlChild(2);
			if (dialogButtonsContainer == null || dialogButtonsContainer.Current.ControlType != ControlType.Custom)
			{
				return;
			}
			// Buttons are expected in the order Open, Save, Cancel at indexes 0, 1 and 2. Open
			// must be present for the match to succeed even though it is not exposed.
			var openButton = dialogButtonsContainer.GetControlChild(0); // Open button doesn't count as the supported by WebAii Open button
			if (openButton == null || openButton.Current.ControlType != ControlType.Button)
			{
				return;
			}
			var saveButton = dialogButtonsContainer.GetControlChild(1);
			if (saveButton == null || saveButton.Current.ControlType != ControlType.Button)
			{
				return;
			}
			var cancelButton = dialogButtonsContainer.GetControlChild(2);
			if (cancelButton == null || cancelButton.Current.ControlType != ControlType.Button)
			{
				return;
			}
			// Success and the two buttons are set together, so a caller that sees Success true can
			// rely on both being non-null.
			this.Success = true;
			this.SaveButton = saveButton;
			this.CancelButton = cancelButton;
		}

		public AutomationElement OkButton { get; private set; }
		public AutomationElement SaveButton { get; private set; }
		public AutomationElement CancelButton { get; private set; }
		public bool Success { get; private set; }
	}
}
