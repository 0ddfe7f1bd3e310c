/*
 * Recognizes the Edge Chromium notification that mentions the disable-site-isolation-trials flag
 * and finds its close button. From the window's automation element it descends through the
 * BrowserRootView child, the child named for the browser, its first child and that child's last
 * child. It then takes the first Group and the first ToolBar inside it, and searches every Text
 * descendant of that toolbar.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.WindowBased
{
	internal class EdgeChromiumSecurityNotificationDialogMatch : IEdgeChromiumSecurityNotificationDialogMatch
	{
		public EdgeChromiumSecurityNotificationDialogMatch(ArtOfTest.Common.Win32.Window window)
		{
			// A null window returns at once, leaving Success false and CloseButton null.
			if (window == null)
				return;

			var automationElement = AutomationElement.FromHandle(window.Handle);
			var browserRootView = automationElement.GetControlFirstChild(ch => ch.Current.ClassName == "BrowserRootView");
			if (browserRootView == null)
				return;

			var mainChrome = browserRootView.GetControlFirstChild(ch => ch.Current.Name == "Microsoft Edge");
			if (mainChrome == null)
				return;

			var infoHolder = mainChrome.GetControlFirstChild();
			if (infoHolder == null)
				return;

			var batch = infoHolder.GetControlLastChild();
			if (batch == null)
				return;

			var pane = batch.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Group);
			if (pane == null)
				return;

			var toolBar = pane.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.ToolBar);
			if (toolBar == null)
				return;


			var infoTextButtonContainer = toolBar.FindAll(TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Text));

			if (infoTextButtonContainer == null)
				return;

			// Only the first matching text is used, and CloseButton comes from its next Button
			// sibling. If no such sibling exists, the match fails.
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
