/*
 * Quick tasks that offer ready-made verification steps for Kendo menus, menu items and menu
 * options. Each one follows the same sequence. Initialize wraps the picked element as the matching
 * Kendo type and copies one or two of its values into fields. DisplayMessage shows those values to
 * the user, and GetTask builds the matching verification descriptor from the same values. GetTask
 * and DisplayMessage therefore depend on Initialize having run first; before that the fields hold
 * their defaults (false, 0 or null). Only the two title tasks can decline, by returning false from
 * Initialize when the title is null or empty.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;

namespace Telerik.TestStudio.Translators.KendoUI.Menu
{
	/// <summary>
	/// Offers a check of the menu's closeOnClick flag; the message calls it ClickToClose.
	/// </summary>
	public class CloseOnClickQuickTask : KendoUIQuickTask
	{
		private bool closeOnClick;

		protected override string DisplayMessage
		{
			get { return string.Format("ClickToClose property is '{0}' ", closeOnClick); }
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			// The base call runs before ControlElement is read, and every task in this group keeps
			// that order.
			base.Initialize(currentElement);
			KendoMenu menu = ControlElement.As<KendoMenu>();
			closeOnClick = menu.closeOnClick;
			return true;
		}

		public override AutomationDescriptor GetTask()
		{
			return new KendoUIMenuCloseOnClickVerificationDescriptor(ControlElement, closeOnClick);
		}
	}

	/// <summary>
	/// Captures a menu item's index together with its title, so the message reads, for example,
	/// "'File' index is '0'".
	/// </summary>
	public class MenuItemIndexQuickTask : KendoUIQuickTask
	{
		private int index;
		private string title;

		protected override string DisplayMessage
		{
			get { return string.Format("'{0}' index is '{1}'", title, index); }
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement);
			KendoMenuItem menuItem = ControlElement.As<KendoMenuItem>();
			index = menuItem.MenuItemIndex;
			title = menuItem.MenuItemTitle;
			return true;
		}

		public override AutomationDescriptor GetTask()
		{
			return new KendoUIMenuItemIndexVerificationDescriptor(ControlElement, index, title);
		}
	}

	/// <summary>
	/// Title check for a menu item; the item's title is both displayed and passed on as the
	/// expected value.
	/// </summary>
	public class MenuItemTitleQuickTask : KendoUIQuickTask
	{
		private string name;

		protected override string DisplayMessage
		{
			get { return string.Format("MenuItem title is '{0}'", name); }
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement);
			KendoMenuItem menuItem = ControlElement.As<KendoMenuItem>();
			name = menuItem.MenuItemTitle;
			// An empty or missing title makes the task unavailable, so it never produces a check
			// against an empty title.
			return !string.IsNullOrEmpty(name);
		}

		public override AutomationDescriptor GetTask()
		{
			return new KendoUIMenuItemTitleVerificationDescriptor(ControlElement, name);
		}
	}

	/// <summary>
	/// Works like the menu item index task, but reads MenuOptionIndex and MenuOptionTitle from a
	/// KendoMenuOption.
	/// </summary>
	public class MenuOptionIndexQuickTask : KendoUIQuickTask
	{
		private int index;
		private string title;

		protected override string DisplayMessage
		{
			get { return string.Format("'{0}' index is '{1}'", title, index); }
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement);
			KendoMenuOption menuOption = ControlElement.As<KendoMenuOption>();
			index = menuOption.MenuOptionIndex;
			title = menuOption.MenuOptionTitle;
			return true;
		}

		public override AutomationDescriptor GetTask()
		{
			return new KendoUIMenuOptionIndexVerificationDescriptor(ControlElement, index, title);
		}
	}

	/// <summary>
	/// Feeds KendoUIMenuOptionTitleVerificationDescriptor; like the item title task, it declines
	/// options that have no title.
	/// </summary>
	public class MenuOptionTitleQuickTask : KendoUIQuickTask
	{
		private string name;

		protected override string DisplayMessage
		{
			get { return string.Format("MenuOption title is '{0}'", name); }
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement);
			KendoMenuOption menuOption = ControlElement.As<KendoMenuOption>();
			name = menuOption.MenuOptionTitle;
			return !string.IsNullOrEmpty(name);
		}

		public override AutomationDescriptor GetTask()
		{
			return new KendoUIMenuOptionTitleVerificationDescriptor(ControlElement, name);
		}
	}

	/// <summary>
	/// Disabled check for a menu option; the title is carried into the message and the descriptor,
	/// giving for example "'Copy' MenuOption is not disabled".
	/// </summary>
	public class IsDisabledOptionQuickTask : KendoUIQuickTask
	{
		private bool value;
		private string title;

		protected override string DisplayMessage
		{
			get { return string.Format("'{0}' MenuOption {1} disabled", title, value ? "is" : "is not"); }
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement);
			KendoMenuOption menuOption = ControlElement.As<KendoMenuOption>();
			value = menuOption.Disabled;
			title = menuOption.MenuOptionTitle;
			return true;
		}

		public override AutomationDescriptor GetTask()
		{
			return new KendoUIMenuOptionDisabledVerificationDescriptor(ControlElement, value, title);
		}
	}

	/// <summary>
	/// Counts the options under a menu item through AllOptions on KendoMenuItem, not on the menu
	/// itself.
	/// </summary>
	public class OptionsCountQuickTask : KendoUIQuickTask
	{
		private int count;

		protected override string DisplayMessage
		{
			get { return string.Format("Menu options count is {0}", count); }
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement);
			KendoMenuItem menuItem = ControlElement.As<KendoMenuItem>();
			count = menuItem.AllOptions.Count;
			return true;
		}

		public override AutomationDescriptor GetTask()
		{
			return new KendoUIMenuOptionsCountVerificationDescriptor(ControlElement, count);
		}
	}

	/// <summary>
	/// Orientation task; GetTask is declared before Initialize, but it still uses the type that
	/// Initialize captured.
	/// </summary>
	public class MenuOrientationQuickTask : KendoUIQuickTask
	{
		private MenuOrientationType type;

		protected override string DisplayMessage
		{
			get { return string.Format("orientation is '{0}'.", type); }
		}

		public override AutomationDescriptor GetTask()
		{
			return new KendoMenuOrientationVerificationDescriptor(ControlElement, type);
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement);
			KendoMenu menu = ControlElement.As<KendoMenu>();
			type = menu.OrientationType;
			return true;
		}
	}

	/// <summary>
	/// Offers the openOnClick check; the captured flag becomes the IsOrIsNot choice of the created
	/// descriptor.
	/// </summary>
	public class OpenOnClickQuickTask : KendoUIQuickTask
	{
		private bool openOnClick;

		protected override string DisplayMessage
		{
			get { return string.Format("ClickToOpen property is '{0}' ", openOnClick); }
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement);
			KendoMenu menu = ControlElement.As<KendoMenu>();
			openOnClick = menu.openOnClick;
			return true;
		}

		public override AutomationDescriptor GetTask()
		{
			return new KendoUIMenuOpenOnClickVerificationDescriptor(ControlElement, openOnClick);
		}
	}

	/// <summary>
	/// Menu item counterpart of IsDisabledOptionQuickTask; it reads Disabled and MenuItemTitle from
	/// a KendoMenuItem.
	/// </summary>
	public class IsDisabledQuickTask : KendoUIQuickTask
	{
		private bool value;
		private string title;

		protected override string DisplayMessage
		{
			get { return string.Format("'{0}' MenuItem {1} disabled", title, value ? "is" : "is not"); }
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement);
			KendoMenuItem menuItem = ControlElement.As<KendoMenuItem>();
			value = menuItem.Disabled;
			title = menuItem.MenuItemTitle;
			return true;
		}

		public override AutomationDescriptor GetTask()
		{
			return new KendoUIMenuItemDisabledVerificationDescriptor(ControlElement, value, title);
		}
	}

	/// <summary>
	/// Counts the menu's root entries through AllMenus, the same value
	/// KendoUIMenuItemsCountVerificationDescriptor extracts.
	/// </summary>
	public class ItemsCountQuickTask : KendoUIQuickTask
	{
		private int count;

		protected override string DisplayMessage
		{
			get { return string.Format("Menu items count is {0}", count); }
		}

		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement);
			KendoMenu menu = ControlElement.As<KendoMenu>();
			count = menu.AllMenus.Count;
			return true;
		}

		public override AutomationDescriptor GetTask()
		{
			return new KendoUIMenuItemsCountVerificationDescriptor(ControlElement, count);
		}
	}
}
