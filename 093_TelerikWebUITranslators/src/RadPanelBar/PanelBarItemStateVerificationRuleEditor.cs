/*
 * Edits a panel bar item state verification through three parameters: the item text, chosen from
 * the texts of the item and its siblings; an is/is-not operator; and the expected state.
 * InitParams builds the parameter editors from the selected element. It must run before
 * InitDescriptor, Validate or SaveDescriptor, which all read those editor fields. InitDescriptor
 * copies a descriptor's values into the editors, Validate requires all three to be set, and
 * SaveDescriptor writes them back.
 */
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.Collections.Generic;

using System;
namespace Telerik.Web.UI.Translators.RadPanelBar
{
    [CLSCompliant(false)]
    public class PanelBarItemStateVerificationRuleEditor : RuleEditor<PanelBarItemStateVerificationDescriptor>
    {
        RuleParameterEditor<string> itemTextEditor;
        RuleParameterEditor<SimpleBooleanLogic> voperator;
        RuleParameterEditor<PanelBarItemState> verificationType;
        public override string ElementTargetsKey
        {
            get { return "RadPanelBarItem"; }
        }

        /// <summary>
        /// Loads an existing descriptor's text, operator and state into the editors that InitParams
        /// created.
        /// </summary>
        public override void InitDescriptor(PanelBarItemStateVerificationDescriptor descriptor)
        {
            this.itemTextEditor.SelectedValue = descriptor.Text;
            this.voperator.SelectedValue = descriptor.IsOrIsNot;
            this.verificationType.SelectedValue = descriptor.State;
           
        }

        public override IRuleParameter[] InitParams(Element element, bool withoutElement)
        {
            StaticStringParameter title = new StaticStringParameter(string.Format("Verify PanelBarItem"));
           
            RadPanelBarItemHtmlControl currentPanelItem =  element.As<RadPanelBarItemHtmlControl>();

            // The choices are the texts of all items at the current item's level, and the current
            // item's text is preselected.
            this.itemTextEditor = new RuleParameterEditor<string>(currentPanelItem.Text,GetItemsText(currentPanelItem));
            this.itemTextEditor.SelectedValue = currentPanelItem.Text;

            this.voperator = new RuleParameterEditor<SimpleBooleanLogic>("is/is not?", false);
            this.verificationType = new RuleParameterEditor<PanelBarItemState>("state?", false);

            return new IRuleParameter[] { title, itemTextEditor, voperator, verificationType };
        }

        public override void SaveDescriptor(ref PanelBarItemStateVerificationDescriptor descriptor)
        {
            // For a descriptor whose Text is still null, UpdateElement receives the chosen text
            // before Text is assigned below.
            descriptor.ControlName = ElementTargetsKey;
            if (descriptor.Text == null)
            {
                descriptor.UpdateElement(itemTextEditor.SelectedValue);
            }
            descriptor.Text = itemTextEditor.SelectedValue;
            descriptor.State = verificationType.SelectedValue;
            descriptor.IsOrIsNot = voperator.SelectedValue;
        }

        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;

            // Fails when any of the three editors has no selection, and returns the message
            // through errorInfo.
            if (!(voperator.IsSet && verificationType.IsSet && itemTextEditor.IsSet))
            {
                errorInfo = "Please select a value!";
                return false;
            }
            return true;
        }

        private static string[] GetItemsText(RadPanelBarItemHtmlControl panelItem)
        {
            RadPanelBarHtmlControl panelBar = panelItem.Parent<RadPanelBarHtmlControl>();
            // Level 0 items are listed from the panel bar's RootItems, and deeper items from their
            // parent item's Items. The texts keep list order, and duplicates are kept.
            IList<RadPanelBarItemHtmlControl> panelItems = (panelItem.Level == 0) ? panelBar.RootItems : panelItem.Parent<RadPanelBarItemHtmlControl>().Items;
            List<string> itemsText = new List<string>();
            foreach (RadPanelBarItemHtmlControl currentPanelItem in panelItems)
            {
                itemsText.Add(currentPanelItem.Text);
            }

            return itemsText.ToArray();
        }

    }
}
