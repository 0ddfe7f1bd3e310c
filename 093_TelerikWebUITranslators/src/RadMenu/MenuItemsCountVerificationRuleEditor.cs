/*
 * Builds the rule editor that checks how many items a RadMenu has. InitParams creates the editors
 * for items type, operator and count, and offers the menu's total and root item counts as count
 * choices. InitDescriptor copies a descriptor's values into those editors and SaveDescriptor
 * copies them back, so InitParams must run before either. Validate accepts once the operator and
 * the items type are chosen.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.ObjectModel;
using System;
using System.Collections.Generic;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadMenu
{
	[CLSCompliant(false)]
	public class MenuItemsCountVerificationRuleEditor : RuleEditor<MenuItemsCountVerificationDescriptor>
	{
		private RuleParameterEditor<SimpleBooleanLogic> voperator;
		private RuleParameterEditor<MenuItemsType> itemsType;
		private RuleParameterEditor<int> count;

        /// <summary>
        /// This key ties the editor to RadMenu targets.
        /// </summary>
        public override string ElementTargetsKey
		{
			get
			{
				return "RadMenu";
			}
		}
		public override void InitDescriptor(MenuItemsCountVerificationDescriptor descriptor)
		{
			this.voperator.SelectedValue = descriptor.IsOrIsNot;
			this.itemsType.SelectedValue = descriptor.MenuItemsType;
			this.count.SelectedValue = descriptor.ItemsCount;
		}

		public override IRuleParameter[] InitParams(Element element, bool withoutElement)
		{
			this.itemsType = new RuleParameterEditor<MenuItemsType>("Items type?", false);
			StaticStringParameter staticEquals = new StaticStringParameter(string.Format("items count"));
			this.voperator = new RuleParameterEditor<SimpleBooleanLogic>("is/not?", false);
            this.count = new RuleParameterEditor<int>("count?", GetItemsCount(element.As<RadMenuHtmlControl>()));
			return new IRuleParameter[] { this.itemsType, staticEquals, this.voperator, this.count };
		}

		public override void SaveDescriptor(ref MenuItemsCountVerificationDescriptor descriptor)
		{
			descriptor.MenuItemsType = this.itemsType.SelectedValue;
			descriptor.ItemsCount = this.count.SelectedValue;
			descriptor.IsOrIsNot = this.voperator.SelectedValue;
		}

		public override bool Validate(out string errorInfo)
		{
            errorInfo = String.Empty;
			if (this.voperator.IsSet && itemsType.IsSet)
			{
				return true;
			}
			else
			{
				errorInfo = String.Format("Please select a value!");
				return false;
			}
		}

		private static int[] GetItemsCount(RadMenuHtmlControl menu)
		{
			// Keeps the first occurrence of each count, in order. A menu with 7 items, 3 of them
			// root, offers 7 and 3, while a menu with only 4 root items offers just 4.
			List<int> coll = new List<int>(new int[] { menu.AllItems.Count, menu.RootItems.Count });
			List<int> result = new List<int>();
			foreach (int val in coll)
			{
				if (!result.Contains(val))
				{
					result.Add(val);
				}
			}
			return result.ToArray();
		}
	}
}
