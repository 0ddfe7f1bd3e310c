/*
 * Wraps a tab control, checked against the UI Automation tab control-type id, with a required
 * selection pattern. Its items are the direct children that pass IsTabItem, and the selected tab
 * is found through PatternActions.Selection.
 */
using System;
using System.Linq;
using Interop.UIAutomationClient;
using ArtOfTest.WebAii.DesktopAutomation.Patterns;
using ArtOfTest.WebAii.DesktopAutomation.FindExpressions;

namespace ArtOfTest.WebAii.DesktopAutomation.Controls
{
	public class DesktopTab : DesktopControl
	{
		private DesktopSelectionPattern selectionPattern;

		protected override void InitControl(DesktopElement element)
		{
			ValidateControlType(UIA_ControlTypeIds.UIA_TabControlTypeId, "Tab");
			selectionPattern = new DesktopSelectionPattern(element);
		}

		private bool IsTabItem(IUIAutomationElement element)
		{
			// A null element is rejected before any property is read. Otherwise the element must
			// have the tab-item control type and also report the selection-item pattern as
			// available.
			return element != null &&
				element.CurrentControlType == UIA_ControlTypeIds.UIA_TabItemControlTypeId &&
				Convert.ToBoolean(element.GetCurrentPropertyValue((int)UIA_PropertyIds.UIA_IsSelectionItemPatternAvailablePropertyId));
		}

		public DesktopTabItem[] GetItems()
		{
			return Element.Find.AllByMatch(elm => IsTabItem(elm.NativeElement), maxLevelDepth: 1)
				.Select(elm => elm.As<DesktopTabItem>()).ToArray();
		}

		public DesktopTabItem GetSelectedItem()
		{
			return PatternActions.Selection.FirstSelectedItem<DesktopTabItem>(selectionPattern);
		}
	}
}
