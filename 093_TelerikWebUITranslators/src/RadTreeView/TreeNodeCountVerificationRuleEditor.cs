/*
 * Builds the rule editor for TreeViewNodesCountVerificationDescriptor on RadTreeView elements.
 * InitParams creates the sentence parts: node type, the fixed "nodes count" text, is/not and
 * count. It must run before the other methods, since it assigns the editor fields they read.
 * InitDescriptor copies an existing descriptor into the editors, SaveDescriptor copies the choices
 * back, and Validate decides whether the choices may be saved.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadTreeView
{
    [CLSCompliant(false)]
    public class TreeNodeCountVerificationRuleEditor : RuleEditor<TreeViewNodesCountVerificationDescriptor>
    {
        private RuleParameterEditor<SimpleBooleanLogic> voperator;
        private RuleParameterEditor<TreeNodesType> nodesType;
        private RuleParameterEditor<int> count;

        public override string ElementTargetsKey
        {
            get
            {
                return "RadTreeView";
            }
        }

        public override void InitDescriptor(TreeViewNodesCountVerificationDescriptor descriptor)
        {
            voperator.SelectedValue = descriptor.IsOrIsNot;
            nodesType.SelectedValue = descriptor.NodesType;
            count.SelectedValue = descriptor.NodesCount;
        }

        public override IRuleParameter[] InitParams(Element element, bool withoutElement)
        {
            nodesType = new RuleParameterEditor<TreeNodesType>("Nodes type?", false);
            StaticStringParameter nodesCount = new StaticStringParameter("nodes count");
            voperator = new RuleParameterEditor<SimpleBooleanLogic>("is/not?", false);
            // The count choices come from the live tree: all nodes, root nodes and selected nodes,
            // with repeated values removed.
            count = new RuleParameterEditor<int>("count?", GetNodesCount(element.As<RadTreeViewHtmlControl>()));

            return new IRuleParameter[] 
            {
                nodesType,
                nodesCount,
                voperator,
                count
            };
        }

        public override void SaveDescriptor(ref TreeViewNodesCountVerificationDescriptor descriptor)
        {
            descriptor.NodesType = nodesType.SelectedValue;
            descriptor.NodesCount = count.SelectedValue;
            descriptor.IsOrIsNot = voperator.SelectedValue;
        }

        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;
            // The count editor is not checked, so validation passes as soon as the operator and
            // node type are set.
            if (voperator.IsSet && nodesType.IsSet)
            {
                return true;
            }
            errorInfo = "Please select a value!";
            return false;
        }

        private static int[] GetNodesCount(RadTreeViewHtmlControl treeview)
        {
            List<int> ret = new List<int>(new int[] 
            { 
                treeview.AllNodes.Count,
                treeview.RootNodes.Count,
                treeview.SelectedNodes.Count
            });

            List<int> finalResult = new List<int>();
            foreach (int i in ret)
            {
                // Keeps the first occurrence of each value in order. For example, counts of 5 all,
                // 2 root and 2 selected give the choices 5 and 2.
                if (!finalResult.Contains(i))
                {
                    finalResult.Add(i);
                }
            }

            return finalResult.ToArray();
        }
    }
}
