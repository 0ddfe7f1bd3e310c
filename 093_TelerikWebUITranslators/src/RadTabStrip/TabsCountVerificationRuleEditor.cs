/*
 * Builds the rule-editor sentence for checking a tab strip's tab count: a tabs-type picker, the
 * fixed text "tabs count", an is/not picker and a count picker. InitParams creates all of these
 * pickers, so it must run before InitDescriptor, SaveDescriptor or Validate. The count choices are
 * read from the live tab strip when InitParams runs. SaveDescriptor copies the picker values into
 * the descriptor, and Validate decides whether the sentence is complete.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadTabStrip
{
    /// <summary>
    /// TabStrip tabs count verification rule editor.
    /// </summary>
    [CLSCompliant(false)]
    public class TabsCountVerificationRuleEditor : RuleEditor<TabsCountVerificationDescriptor>
    {
        #region Members

        private RuleParameterEditor<SimpleBooleanLogic> voperator;
        private RuleParameterEditor<TabsType> tabType;
        private RuleParameterEditor<int> count;

        #endregion

        /// <summary>
        /// Element Targets Key.
        /// </summary>
        public override string ElementTargetsKey
        {
            get { return "RadTabStrip"; }
        }

        public override void InitDescriptor(TabsCountVerificationDescriptor descriptor)
        {
            // Assumes InitParams has already created the pickers; otherwise these assignments
            // dereference null fields.
            voperator.SelectedValue = descriptor.IsOrIsNot;
            tabType.SelectedValue = descriptor.TabsType;
            count.SelectedValue = descriptor.TabsCount;
        }

        /// <summary>
        /// Initalize RuleParameterEditors.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="withoutElement"></param>
        /// <returns></returns>
        public override IRuleParameter[] InitParams(Element element, bool withoutElement)
        {
            tabType = new RuleParameterEditor<TabsType>("Tabs type?", false);
            // String.Format with no arguments returns the text unchanged.
            var verify = new StaticStringParameter(String.Format("tabs count"));
            voperator = new RuleParameterEditor<SimpleBooleanLogic>("is/not?", false);
            // The element is converted to the tab-strip wrapper so that its current tab counts can
            // become the count choices.
            count = new RuleParameterEditor<int>("count?", GetTabsCount(element.As<RadTabStripHtmlControl>()));

            return new IRuleParameter[] { tabType, verify, voperator, count };            
        }

        /// <summary>
        /// Save descriptor details.
        /// </summary>
        /// <param name="descriptor"></param>
        public override void SaveDescriptor(ref TabsCountVerificationDescriptor descriptor)
        {
            descriptor.TabsType = tabType.SelectedValue;
            descriptor.TabsCount = count.SelectedValue;
            descriptor.IsOrIsNot = voperator.SelectedValue;
        }

        /// <summary>
        /// descriptor validate method.
        /// </summary>
        /// <param name="errorInfo"></param>
        /// <returns></returns>
        public override bool Validate(out string errorInfo)
        {
            errorInfo = String.Empty;

            // Only the type and operator pickers must be set; the count picker is not part of this
            // check.
            if (voperator.IsSet && tabType.IsSet)
            {
                return true;
            }
            else
            {
                errorInfo = "Please select a value!";
                return false;
            }
        }

        /// <summary>
        /// Extract available tab counts.
        /// </summary>
        /// <param name="tabStrip"></param>
        /// <returns></returns>
        private static int[] GetTabsCount(RadTabStripHtmlControl tabStrip)
        {
            // Offers the total count and the root-only count, with duplicates removed and the
            // total first. For example, 5 tabs with 3 at root gives [5, 3], while a strip whose 4
            // tabs are all at root gives just [4].
            var counts = new List<int>(new int[] { tabStrip.AllTabs.Count, tabStrip.RootTabs.Count });
            var result = new List<int>();

            foreach (var i in counts)
                if (!result.Contains(i)) result.Add(i);

            return result.ToArray();
        }
    }
}
