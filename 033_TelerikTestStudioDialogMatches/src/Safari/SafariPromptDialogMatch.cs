/*
 * Recognizes a Safari prompt dialog by descending from the web view control to a parent holder.
 * The holder's child at index 1 must contain a single Edit field, and its last child must hold two
 * buttons, the first of which must be a Button.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.Safari
{
	/// <summary>
	/// Prompt Dialog for Safari
	/// </summary>
	internal class SafariPromptDialogMatch : IPromptDialogMatch
	{
		public SafariPromptDialogMatch(AutomationElement dialog)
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

			// Exactly one control child is allowed in the info container, and that child must be
			// an Edit.
			var infoControl = parentHolder.GetControlChild(1);
			if (infoControl == null || infoControl.GetControlChildrenCount() != 1)
			{
				return;
			}

			var textField = infoControl.GetControlFirstChild();
			if (textField == null || textField.Current.ControlType != ControlType.Edit)
			{
				return;
			}

			// A failed check at any step returns before Success is set, so TextEdit and OkButton
			// stay null.
			var buttons = parentHolder.GetControlLastChild();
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
			this.TextEdit = textField;
			this.OkButton = okButton;
		}

		public AutomationElement OkButton { get; private set; }
		public AutomationElement CancelButton { get; private set; }
		public AutomationElement TextEdit { get; private set; }
		public bool Success { get; private set; }
	}
}
