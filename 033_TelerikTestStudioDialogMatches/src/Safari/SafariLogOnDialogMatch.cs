/*
 * Recognizes a Safari logon dialog by descending from the web view control to a parent holder. It
 * reads the credential fields from the holder's child at index 2 and the buttons from its last
 * child. Success, the two edit fields and the log-in button are set together only after every
 * check passes; any early return leaves all of them null.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.Safari
{
	internal class SafariLogOnDialogMatch : ILogOnDialogMatch
	{
		public SafariLogOnDialogMatch(AutomationElement dialog)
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

			// Of the four children, only indexes 1 and 3 are read, as the user and password
			// holders; indexes 0 and 2 are not inspected.
			var webUi = parentHolder.GetControlChild(2); // message, web and button holder
			if (webUi == null || webUi.GetControlChildrenCount() != 4)
			{
				return;
			}

			var userInputHolder = webUi.GetControlChild(1); // username input holder
			if (userInputHolder == null)
			{
				return;
			}

			var userInput = userInputHolder.GetControlFirstChild(); // username input
			if (userInput == null || userInput.Current.ControlType != ControlType.Edit)
			{
				return;
			}

			var passwordInputHolder = webUi.GetControlChild(3); // password input holder
			if (passwordInputHolder == null)
			{
				return;
			}
			var passwordInput = passwordInputHolder.GetControlFirstChild(); // password input
			if (passwordInput == null || passwordInput.Current.ControlType != ControlType.Edit)
			{
				return;
			}

			// Two buttons are required, and the first is taken as the log-in button; the second is
			// not checked or stored.
			var buttonHolder = parentHolder.GetControlLastChild();
			if (buttonHolder == null || buttonHolder.GetControlChildrenCount() != 2)
			{
				return;
			}

			var loginButton = buttonHolder.GetControlFirstChild();
			if (loginButton == null || loginButton.Current.ControlType != ControlType.Button)
			{
				return;
			}

			this.Success = true;
			this.UserEdit = userInput;
			this.PassEdit = passwordInput;
			this.LogInButton = loginButton;
		}

		public AutomationElement UserEdit { get; private set; }
		public AutomationElement PassEdit { get; private set; }
		public AutomationElement LogInButton { get; private set; }
		public bool Success { get; private set; }
	}
}
