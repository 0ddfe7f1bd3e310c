/*
 * Edits a panel bar items-count verification as a sentence of parameters: item type, the fixed
 * words "items count", is/is not, and a count. InitParams creates the parameter editors,
 * InitDescriptor fills them from an existing descriptor, and SaveDescriptor writes them back, so
 * InitParams must run before either of the others. The count choices come from the live control
 * when an element is given.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadPanelBar
{
    [CLSCompliant(false)]
    public class PanelBarItemsCountVerificationRuleEditor : RuleEditor<PanelBarItemsCountVerificationDescriptor>
    {
        #region Private Members

        RuleParameterEditor<Common.SimpleBooleanLogic> voperator;
        RuleParameterEditor<PanelItemType> itemsType;
        RuleParameterEditor<int> count;

        #endregion
        
        #region Properties

        public override string ElementTargetsKey
        {
            get { return "RadPanelBar"; }
        }

        #endregion

        #region Public methods

        public override void InitDescriptor(PanelBarItemsCountVerificationDescriptor descriptor)
        {
            voperator.SelectedValue = descriptor.IsOrIsNot;
            itemsType.SelectedValue = descriptor.PanelItemsType;
            count.SelectedValue = descriptor.ItemsCount;
        }

        /// <summary>
        /// Returns the editors in display order, which is the order in which they read as a
        /// sentence.
        /// </summary>
        public override IRuleParameter[] InitParams(Element element, bool withoutElement)
        {
            this.itemsType = new RuleParameterEditor<PanelItemType>("Items type?", false);
            StaticStringParameter parameterText1 = new StaticStringParameter(string.Format("items count"));
            this.voperator = new RuleParameterEditor<Common.SimpleBooleanLogic>("is/not?", false);
            
            // The count choices are taken from the live panel bar when the editor opens with an
            // element.
            this.count = new RuleParameterEditor<int>("count?",
                withoutElement ? new int[0] : GetItemsCount(element.As<RadPanelBarHtmlControl>()));

            return new IRuleParameter[] { 
                this.itemsType,
                parameterText1, 
                this.voperator, 
                this.count};
        }

        public override void SaveDescriptor(ref PanelBarItemsCountVerificationDescriptor descriptor)
        {
            descriptor.PanelItemsType = this.itemsType.SelectedValue;
            descriptor.ItemsCount = this.count.SelectedValue;
            descriptor.IsOrIsNot = this.voperator.SelectedValue;
        }

        /// <summary>
        /// Only the operator and item type must be set for the rule to pass; the same message is
        /// given whichever is missing.
        /// </summary>
        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;
            if (this.voperator.IsSet && this.itemsType.IsSet )
            {
                return true;
            }
            errorInfo = "Please select a value!";
            return false;
        }

        #endregion

        #region Private helper methods

        private static int[] GetItemsCount(RadPanelBarHtmlControl panelbar)
        {
            // Collects the all-items and root-items counts and drops the second when equal: 7 and
            // 3 give [7, 3], while 4 and 4 give [4].
            List<int> itemsCount = new List<int>(new int[] { panelbar.AllItems.Count, panelbar.RootItems.Count});
            List<int> distictValues  = new List<int>();
            foreach (int count in itemsCount)
                if (!distictValues.Contains(count))
                    distictValues.Add(count);
            return distictValues.ToArray();
        }
        #endregion
    }
}
