/*
 * Builds the rule editor that checks how many items a toolbar has. InitParams creates the editors
 * for items type, operator and count from the selected toolbar, and the count choices come from
 * the toolbar's current totals. InitDescriptor, SaveDescriptor and Validate read those fields
 * afterwards, so InitParams must run first.
 */
using System;
using System.Collections.Generic;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility.Editors;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadToolBar
{
    [CLSCompliant(false)]
    public class ToolBarItemsCountVerificationRuleEditor : RuleEditor<ToolBarItemsCountVerificationDescriptor>
    {
        private RuleParameterEditor<SimpleBooleanLogic> voperator;
        private RuleParameterEditor<ToolBarItemsType> itemsType;
        private RuleParameterEditor<int> count;

        /// <summary>
        /// Voverride the default value of the edited element bind key, by providing a custom string to identify the value to bind the new edited element to.
        /// </summary>
        public override string ElementTargetsKey
        {
            // The element key under which the edited toolbar is bound for this rule.
            get { return "RadToolBar"; }
        }

        public override void InitDescriptor(ToolBarItemsCountVerificationDescriptor descriptor)
        {
            // Copies a saved descriptor into the editors created by InitParams.
            voperator.SelectedValue = descriptor.IsOrIsNot;
            itemsType.SelectedValue = descriptor.ToolBarItemsType;
            count.SelectedValue = descriptor.ItemsCount;
        }

        /// <summary>
        /// Create and initialize parameter list.
        /// </summary>
        /// <param name="element">The edited element</param>
        /// <param name="withoutElement">True if the "Selected Element" option is not a valid option.</param>
        /// <returns>Array of Rule Parameters</returns>
        public override IRuleParameter[] InitParams(Element element, bool withoutElement)
        {
            itemsType = new RuleParameterEditor<ToolBarItemsType>("Items type?", false);
            StaticStringParameter go = new StaticStringParameter(string.Format("items count"));
            voperator = new RuleParameterEditor<SimpleBooleanLogic>("is/not?", false);
            // The count choices are taken from the selected toolbar as it is at this moment.
            count = new RuleParameterEditor<int>("count?", GetItemsCount(element.As<RadToolBarHtmlControl>()));

            // The parameters are shown in this order, reading "items type, items count, is/not,
            // count".
            return new IRuleParameter[] { itemsType, go, voperator, count };
        }

        public override void SaveDescriptor(ref ToolBarItemsCountVerificationDescriptor descriptor)
        {
            descriptor.ToolBarItemsType = itemsType.SelectedValue;
            descriptor.ItemsCount = count.SelectedValue;
           
            descriptor.IsOrIsNot = voperator.SelectedValue;
        }

        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;
            // Both the type editor and the operator editor must be set. Otherwise the generic
            // message is returned.
            if (voperator.IsSet && itemsType.IsSet)
            {
                return true;
            }
            else
            {
                errorInfo = "Please select a value!";
                return false;
            }
        }

        private static int[] GetItemsCount(RadToolBarHtmlControl toolBar)
        {
            // Two candidates are offered: the count of all items and the count of root items.
            List<int> counts = new List<int>(new int[] { toolBar.AllItems.Count, toolBar.RootItems.Count });
            
            List<int> muList = new List<int>();
            // Equal counts collapse into one: 4 root items with none nested give [4], while 7
            // items in all with 4 at the root give [7, 4].
            foreach (int c in counts)
            {
                if (!muList.Contains(c))
                {
                    muList.Add(c);
                }
            }

            return muList.ToArray();
        }
    }
}
