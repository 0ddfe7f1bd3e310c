/*
 * Recognizes an Edge Chromium notification by converting the window handle to an automation
 * element and walking a fixed pane chain. The path runs from the first child Pane to its last
 * child Pane, then to that pane's first child, whose last child must be a Button. That button
 * becomes CloseButton, and Success is set together with it.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.WindowBased
{
	internal class EdgeChromiumDeveloperExtNotificationMatch : IEdgeChromiumDeveloperExtNotificationMatch
	{
		public EdgeChromiumDeveloperExtNotificationMatch(ArtOfTest.Common.Win32.Window window)
		{
			var automationElement = AutomationElement.FromHandle(window.Handle);
			var mainParentPane = automationElement.GetControlFirstChild();
			if (mainParentPane == null || mainParentPane.Current.ControlType != ControlType.Pane)
				return;

			var containingInfoPane = mainParentPane.GetControlLastChild();
			if (containingInfoPane == null || containingInfoPane.Current.ControlType != ControlType.Pane)
				return;

			var infoPane = containingInfoPane.GetControlFirstChild();
			if (infoPane == null || containingInfoPane.Current.ControlType != ControlType.Pane)
				return;

			// Any early return leaves both CloseButton and Success at their defaults.
			var closeButton = infoPane.GetControlLastChild();
			if (closeButton == null || closeButton.Current.ControlType != ControlType.Button)
				return;

			this.CloseButton = closeButton;
			this.Success = true;
		}

		public AutomationElement CloseButton { get; private set; }
		public bool Success { get; private set; }
	}
}
