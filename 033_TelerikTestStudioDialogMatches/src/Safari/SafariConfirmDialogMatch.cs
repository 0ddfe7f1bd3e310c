/*
 * Recognizes a Safari confirm dialog by descending from the dialog element through the web view
 * control to a parent holder. It then checks three of the holder's children by index: a
 * single-child holder, a container with a text message, and a two-button container. Any failed
 * check returns early, so Success stays false and both buttons stay null.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.Safari
{
	/// <summary>
	/// Confirm Dialog for Safari browser
	/// </summary>
	internal class SafariConfirmDialogMatch : IConfirmDialogMatch
	{
		/// <summary>
		/// On a match the first of the two buttons is OkButton and the last one CancelButton.
		/// </summary>
		public SafariConfirmDialogMatch(AutomationElement dialog)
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

			var messageAndButtonsHolder = parentHolder.GetControlChild(0);
			if (messageAndButtonsHolder == null || messageAndButtonsHolder.GetControlChildrenCount() != 1)
			{
				return;
			}

			var messageAndButtons = parentHolder.GetControlChild(1);
			if (messageAndButtons == null)
			{
				return;
			}

			// The message text is located only to confirm the layout; it is not stored.
			var message = messageAndButtons.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Text);
			if (message == null)
			{
				return;
			}

			var buttons = parentHolder.GetControlChild(2);
			if (buttons == null || buttons.GetControlChildrenCount() != 2)
			{
				return;
			}

			var okButton = buttons.GetControlFirstChild();
			if (okButton.Current.ControlType != ControlType.Button)
			{
				return;
			}

			this.Success = true;
			this.OkButton = okButton;
			// The last button is taken as Cancel without a control type check; only the first
			// button's type is verified.
			this.CancelButton = buttons.GetControlLastChild();
		}

		public AutomationElement OkButton { get; private set; }
		public AutomationElement CancelButton { get; private set; }
		public bool Success { get; private set; }
	}
}
