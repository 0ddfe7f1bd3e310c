/*
 * Recognizes a Safari alert dialog by walking its UI Automation tree from the dialog element down
 * a fixed chain of first and last control children. Each failed check returns early, leaving
 * Success false and OkButton null. Only when the whole chain matches are both set.
 */
using ArtOfTest.Common.Extensions;
using System.Windows.Automation;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.Safari
{
	internal class SafariAlertDialogMatch : IAlertDialogMatch
	{
		public SafariAlertDialogMatch(AutomationElement dialog)
		{
			if (dialog.GetControlChildrenCount() != 2)
			{
				return;
			}

			var firstChild = dialog.GetControlFirstChild();
			if (firstChild == null || firstChild.Current.ClassName != "WebViewDialogControl")
			{
				return;
			}

			var webViewChildHost = firstChild.GetControlFirstChild();
			if (webViewChildHost == null)
			{
				return;
			}

			var parentHolder = webViewChildHost.GetControlFirstChild();
			if (parentHolder == null)
			{
				return;
			}

			var buttonHolder = parentHolder.GetControlLastChild();
			// Exactly one child is required here, so a holder with two buttons, as the confirm and
			// prompt matches expect, is rejected.
			if (buttonHolder == null || buttonHolder.GetControlChildrenCount() != 1)
			{
				return;
			}

			var okButton = buttonHolder.GetControlLastChild();
			if (okButton.Current.ControlType != ControlType.Button)
			{
				return;
			}

			this.Success = true;
			this.OkButton = okButton;
		}

		public AutomationElement OkButton { get; private set; }

		public bool Success { get; private set; }
	}
}
