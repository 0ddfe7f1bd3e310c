/*
 * Supplies the rule editor for checking a tab's state. InitParams builds a sentence of four
 * parameters (fixed text, tab name, is or is not, and state) from the selected tab. InitDescriptor
 * loads a saved descriptor into them, Validate requires all three choices, and SaveDescriptor
 * writes them back. The editor fields are created only in InitParams, so it must run before the
 * other methods.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadTabStrip
{
    [global::System.CLSCompliant(false)]
    public class TabStateVerificationRuleEditor : RuleEditor<TabStateVerificationDescriptor>
    {
        #region Fields (3) 

        private RuleParameterEditor<SimpleBooleanLogic> voperator;
        private RuleParameterEditor<TabState> verificationType;
        private RuleParameterEditor<string> tabTextEditor;

        #endregion Fields 

        #region Properties (1) 

        public override string ElementTargetsKey
        {
            get { return "Tab"; }
        }

        #endregion Properties 

        #region Methods (4) 

        public override void InitDescriptor(TabStateVerificationDescriptor descriptor)
        {
            voperator.SelectedValue = descriptor.IsOrIsNot;
            verificationType.SelectedValue = descriptor.StateType;
            tabTextEditor.SelectedValue = descriptor.TabText;
        }

        public override IRuleParameter[] InitParams(Element element, bool withoutElement)
        {
            var stringParam = new StaticStringParameter("Verify tab ");
            RadTabHtmlControl tab = element.As<RadTabHtmlControl>();

            // The current tab's text is the starting choice, picked from the names of its sibling
            // tabs.
            tabTextEditor = new RuleParameterEditor<string>(tab.Text, GetTabNames(tab));
            tabTextEditor.SelectedValue = tab.Text;
            voperator = new RuleParameterEditor<SimpleBooleanLogic>("is/is not?", false);
            verificationType = new RuleParameterEditor<TabState>("state?", false);

            return new IRuleParameter[] { stringParam, tabTextEditor, voperator, verificationType };
        }

        public override void SaveDescriptor(ref TabStateVerificationDescriptor descriptor)
        {
            // ControlName is set to "Tab" on every save.
            descriptor.ControlName = ElementTargetsKey;
            // A null TabText marks a descriptor being saved for the first time. UpdateElement must
            // run before TabText is assigned below, or this check would never see null.
            if (descriptor.TabText == null)
            {
                descriptor.UpdateElement(tabTextEditor.SelectedValue);
            }

            descriptor.TabText = tabTextEditor.SelectedValue;
            descriptor.IsOrIsNot = voperator.SelectedValue;
            descriptor.StateType = verificationType.SelectedValue;
        }

        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;
            if (voperator.IsSet && verificationType.IsSet && tabTextEditor.IsSet)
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
        /// Lists the texts of the tabs on the same level as the given tab. A Level 0 tab yields the
        /// strip's RootTabs, and a deeper tab yields its parent tab's Tabs. Duplicate texts are
        /// kept, and the order follows the collection.
        /// </summary>
        private static string[] GetTabNames(RadTabHtmlControl tab)
        {
            RadTabStripHtmlControl tabStrip = tab.Parent<RadTabStripHtmlControl>();
            IList<RadTabHtmlControl> tabs = tab.Level == 0 ? tabStrip.RootTabs : tab.Parent<RadTabHtmlControl>().Tabs;
            List<string> result = new List<string>();
            foreach (RadTabHtmlControl item in tabs)
            {
                result.Add(item.Text);
            }

            return result.ToArray();
        }

        #endregion Methods 
    }
}
