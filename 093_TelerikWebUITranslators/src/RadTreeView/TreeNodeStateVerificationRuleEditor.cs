using System;
using System.Collections.Generic;

using System.Windows.Forms;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadTreeView
{
    [CLSCompliant(false)]
    public class TreeNodeStateVerificationRuleEditor : RuleEditor<RadTreeNodeStateVerificationDescriptor>
    {
        private RuleParameterEditor<string> itemTextEditor;
        private RuleParameterEditor<SimpleBooleanLogic> voperator;
        private RuleParameterEditor<TreeNodeState> verificationType;

        /// <summary>
        /// This key sets which element targets and quick tasks the editor is linked to.
        /// SaveDescriptor writes it into ControlName.
        /// </summary>
        public override string ElementTargetsKey
        {
            get { return "RadTreeNode"; }
        }

        /// <summary>
        /// Fills the editors from an existing descriptor when a saved rule is reopened.
        /// </summary>
        public override void InitDescriptor(RadTreeNodeStateVerificationDescriptor descriptor)
        {
            this.itemTextEditor.SelectedValue = descriptor.Text;
            this.voperator.SelectedValue = descriptor.IsOrIsNot;
            this.verificationType.SelectedValue = descriptor.State;
        }

        public override IRuleParameter[] InitParams(Element element, bool withoutElement)
        {
            // Parameter which doesn't store data
            var staticString = new StaticStringParameter(string.Format("Verify TreeNode"));

            RadTreeNodeHtmlControl treeNode = element.As<RadTreeNodeHtmlControl>();

            // Declare a new RuleParameterEditor, set default value & avaliable values
            this.itemTextEditor =
                new RuleParameterEditor<string>(treeNode.Text, GetItemsText(treeNode));

            // string SelectedValue
            this.itemTextEditor.SelectedValue = treeNode.Text;

            // boolean SelectedValue
            this.voperator =
                new RuleParameterEditor<SimpleBooleanLogic>("is/is not?", false);

            // enum SelectedValue
            this.verificationType =
                new RuleParameterEditor<TreeNodeState>("state?", false);

            // Return an array rule parameters
            return new IRuleParameter[] { staticString, itemTextEditor, voperator, verificationType };
        }

        public override void SaveDescriptor(ref RadTreeNodeStateVerificationDescriptor descriptor)
        {
            // Update the ControlName. You must do this step in order to update the
            // LiveCell view and chose the right QuickTasks.
            descriptor.ControlName = this.ElementTargetsKey;

            // A null Text means the descriptor has no node yet, so the element is bound from the
            // chosen text first.
            if (descriptor.Text == null)
            {
                descriptor.UpdateElement(this.itemTextEditor.SelectedValue);
            }

            // Set the Message Text
            descriptor.Text = this.itemTextEditor.SelectedValue;
            descriptor.State = this.verificationType.SelectedValue;
            descriptor.IsOrIsNot = this.voperator.SelectedValue;
        }

        /// <summary>
        /// All three choices must be set before the rule can be saved.
        /// </summary>
        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;

            // No errors
            if (this.voperator.IsSet
                && verificationType.IsSet
                && this.itemTextEditor.IsSet)
            {
                return true;
            }

            // Only used if we return false
            errorInfo = @"Please select a value!";

            // If we return false - Validation failed, so
            // The OKButton will be disabled and nothing will happen if clicked.
            return false;
        }

        /// <summary>
        /// Root nodes have no parent node, so they are read from the tree view. Deeper nodes are
        /// read from their parent node.
        /// </summary>
        private static string[] GetItemsText(RadTreeNodeHtmlControl treeNode)
        {
            RadTreeViewHtmlControl treeView = treeNode.Parent<RadTreeViewHtmlControl>();
            IList<RadTreeNodeHtmlControl> nodes = 
                treeNode.Level == 0 ? treeView.RootNodes : treeNode.Parent<RadTreeNodeHtmlControl>().Nodes;
            var texts = new List<string>();
            foreach (RadTreeNodeHtmlControl node in nodes)
            {
                // Duplicate texts are listed once, in order of first appearance.
                if (!texts.Contains(node.Text))
                {
                    texts.Add(node.Text);
                }
            }

            return texts.ToArray();
        }
    }
}
