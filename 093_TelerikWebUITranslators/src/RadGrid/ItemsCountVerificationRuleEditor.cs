/*
 * Builds an items-count verification for a RadGrid table view. InitParams must run first, because
 * it creates the parameter editors that InitDescriptor, SaveDescriptor and Validate read and
 * write. It also seeds the count choices from the live table. The rule reads as count type, the
 * fixed text " Items count", is/is not, and then a count.
 */
using System;
using System.Collections.Generic;

using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.TestTemplates;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    [CLSCompliant(false)]
    public class ItemsCountVerificationRuleEditor : RuleEditor<ItemsCountVerificationDescriptor>
    {
        /// <summary>
        /// Is/is-not selector. It stays null until InitParams creates it.
        /// </summary>
        private RuleParameterEditor<SimpleBooleanLogic> voperator;

        private RuleParameterEditor<ItemCountType> itemCountType;
        private RuleParameterEditor<int> countEditor;

        #region RuleEditor<ItemsCountVerificationDescriptor> Members

        public override string ElementTargetsKey
        {
            get { return "RadGridTable"; }
        }

        public override void InitDescriptor(ItemsCountVerificationDescriptor descriptor)
        {
            voperator.SelectedValue = descriptor.IsOrIsNot;

            this.itemCountType.SelectedValue = descriptor.CountType;
            this.countEditor.SelectedValue = descriptor.ItemsCount;
        }

        public override IRuleParameter[] InitParams(Element element, bool withoutElement)
        {
            // The count type is limited to Displayed, Selected or Virtual.
            itemCountType = new RuleParameterEditor<ItemCountType>("state?", ItemCountType.Displayed, ItemCountType.Selected, ItemCountType.Virtual);
            StaticStringParameter descriptionPart1 = new StaticStringParameter(" Items count");
            voperator = new RuleParameterEditor<SimpleBooleanLogic>("is/is not?", false);
            var radGridTableView = element.As<RadGridTableViewHtmlControl>();
            // Suggested counts come from GetCount, so the element must convert to
            // RadGridTableViewHtmlControl.
            countEditor = new RuleParameterEditor<int>("count?", GetCount(radGridTableView));

            return new IRuleParameter[] { itemCountType, descriptionPart1, voperator, countEditor };
        }

        public override void SaveDescriptor(ref ItemsCountVerificationDescriptor descriptor)
        {
            // Stores "RadGridTable" as the descriptor's control name.
            descriptor.ControlName = ElementTargetsKey;
            descriptor.IsOrIsNot = this.voperator.SelectedValue;

            descriptor.CountType = this.itemCountType.SelectedValue;
            descriptor.ItemsCount = this.countEditor.SelectedValue;
        }

        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;
            // Only the operator and the count type must be set; the count editor is not checked
            // here.
            if (voperator.IsSet && this.itemCountType.IsSet)
            {
                return true;
            }
            else
            {
                errorInfo = "Please select a value!";
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Suggests page size, selected item count (0 when row selection is off) and virtual item
        /// count, in that order, with duplicates dropped and first occurrences kept. Example:
        /// PageSize 10, selection off, VirtualItemCount 10 gives [10, 0].
        /// </summary>
        private static int[] GetCount(RadGridTableViewHtmlControl table)
        {
            List<int> values = new List<int>(
                new int[] { table.PageSize,
                            table.AllowRowSelection ? table.SelectedItems.Count : 0,
                            table.VirtualItemCount });
            List<int> uniqueValues = new List<int>();

            foreach (int value in values)
            {
                if (!uniqueValues.Contains(value))
                {
                    uniqueValues.Add(value);
                }
            }

            return uniqueValues.ToArray();
        }
    }
}
