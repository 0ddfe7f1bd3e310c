/*
 * Recognizes the browser's notification bar that mentions the disable-site-isolation-trials flag
 * and finds the button beside that text. It converts the window handle to an automation element,
 * then descends through a named top child, its first child, that child's last child and the child
 * at index 2. From there it searches all Text descendants of that holder's first child.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.WindowBased
{
	internal class ChromeSecurityNotificationDialogMatch : IChromeSecurityNotificationDialogMatch
	{
		public ChromeSecurityNotificationDialogMatch(ArtOfTest.Common.Win32.Window window)
		{
			if (window == null)
				return;

			var automationElement = AutomationElement.FromHandle(window.Handle);
			var mainChrome = automationElement.GetControlFirstChild(ch => ch.Current.Name == "Google Chrome");
			if (mainChrome == null)
				return;

			var dialogContainer = mainChrome.GetControlFirstChild();
			if (dialogContainer == null)
				return;

			var mainContainer = dialogContainer.GetControlLastChild();
			if (mainContainer == null)
				return;

			var infoContainer = mainContainer.GetControlChild(2);
			if (infoContainer == null)
				return;

			var infoHolder = infoContainer.GetControlFirstChild();
			if (infoHolder == null)
				return;

			var infoTextButtonContainer = infoHolder.FindAll(TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Text));

			if (infoTextButtonContainer == null)
				return;

			// The first Text whose name contains the flag wins, and its next Button sibling
			// becomes CloseButton. Success is set only if such a sibling was found.
			foreach (AutomationElement infoTextButton in infoTextButtonContainer)
			{
				if (infoTextButton.Current.Name.Contains("disable-site-isolation-trials"))
				{
					this.CloseButton = infoTextButton.GetControlNextSibling(sb => sb.Current.ControlType == ControlType.Button);
					break;
				}
			}

			if (this.CloseButton == null)
				return;

			this.Success = true;
		}

		public AutomationElement CloseButton { get; private set; }
		public bool Success { get; private set; }
	}
}
