/*
 * Verifies a count of RadTreeView nodes, where NodesType chooses which count is read: all nodes,
 * root nodes or selected nodes. NodesCount and NodesType are data-driven, serialized properties
 * that raise OnPropertyChanged when set. Description, Verify and ToCode each switch on NodesType
 * to pick the matching text, live collection or property path. Unlike the bool checks, IsNot here
 * means the count must differ from NodesCount.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters;

using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadTreeView
{
    [Serializable]
    [DataContract(Name = "TreeViewNodesCountVerificationDescriptor")]
    [RuleEditor("TreeNodes Count", typeof(TreeNodeCountVerificationRuleEditor))]
    public class TreeViewNodesCountVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// The expected count, exposed as NodesCount.
        /// </summary>
        private int count;
        /// <summary>
        /// Which node collection is counted, exposed as NodesType.
        /// </summary>
        private TreeNodesType nodesType;

        /// <summary>
        /// Sets no element but still registers the target control type; count stays 0 and nodesType
        /// holds the enum's zero value.
        /// </summary>
        public TreeViewNodesCountVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeViewHtmlControl));
        }

        /// <summary>
        /// IsOrIsNot is not set here, so it keeps the base class's value until it is changed.
        /// </summary>
        public TreeViewNodesCountVerificationDescriptor(Element treeView, int count, TreeNodesType type)
            : base(treeView)
        {
            this.count = count;
            this.nodesType = type;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeViewHtmlControl));
        }

        [Description("The TreeView nodes type.")]
        [Category("Behavior")]
        [DataMember(Name = "NodesCount")]
        [DataDriven]
        public int NodesCount
        {
            get { return count; }
            set { count = value; OnPropertyChanged("NodesCount"); }
        }

        [Description("The TreeView nodes type.")]
        [Category("Behavior")]
        [DataMember(Name = "NodesType")]
        [DataDriven]
        public TreeNodesType NodesType
        {
            get { return nodesType; }
            set { nodesType = value; OnPropertyChanged("NodesType"); }
        }

        protected override string Description
        {
            get
            {
                // Any NodesType outside the three handled values gives 'unimplemented type'. For
                // example, Root with Is and 2 gives "root nodes count is '2'.".
                switch (NodesType)
                {
                    default:
                        return "unimplemented type";
                    case TreeNodesType.All:
                        return string.Format("all nodes count {0} '{1}'.",
                                             IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", NodesCount);
                    case TreeNodesType.Root:
                        return string.Format("root nodes count {0} '{1}'.",
                                             IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", NodesCount);
                    case TreeNodesType.Selected:
                        return string.Format("selected nodes count {0} '{1}'.",
                                             IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", NodesCount);
                }
            }
        }

        public override void Verify(Browser targetBrowser)
        {
            RadTreeViewHtmlControl rtv = ControlElement.As<RadTreeViewHtmlControl>();
            // Starts at 0, so a NodesType with no case below is compared as a count of 0.
            int actualNodesCount = 0;
            switch (NodesType)
            {
                case TreeNodesType.All:
                    actualNodesCount = rtv.AllNodes.Count;
                    break;
                case TreeNodesType.Root:
                    actualNodesCount = rtv.RootNodes.Count;
                    break;
                case TreeNodesType.Selected:
                    actualNodesCount = rtv.SelectedNodes.Count;
                    break;
                default:
                    break;
            }

            // Is fails when the counts differ and IsNot fails when they are equal. For example, Is
            // with NodesCount 3 against 4 selected nodes fails with expected '3' and actual '4'.
            if (((IsOrIsNot == SimpleBooleanLogic.Is) && (NodesCount != actualNodesCount)) ||
                ((IsOrIsNot == SimpleBooleanLogic.IsNot) && (NodesCount == actualNodesCount)))
            {
                string message = string.Format("RadTreeView: '{0}' nodes count verification failed", NodesType.ToString());
                // For IsNot the expected text gets a 'not ' prefix, such as 'not 3'.
                string expectedValue = (IsOrIsNot == SimpleBooleanLogic.Is ? NodesCount.ToString() : "not " + NodesCount);
                throw new VerificationException(targetBrowser, this, message, expectedValue, actualNodesCount.ToString());
            }
            
        }

        #region IQuickTask methods
        public override IQuickTask[] GetQuickTasks()
        {
            // Three quick tasks, one for each node type handled here.
            return new IQuickTask[]{new TreeViewAllNodesCountQuickTask(),new TreeViewSelectedNodesCount(),new TreeViewRootNodesCount()};
        }
        #endregion

        #region Automation methods
        public override void ToCode()
        {
            base.ToCode();
            string message = string.Format("RadTreeView: '{0}' nodes count verification failed", NodesType.ToString());
            // Each property path matches the collection Verify counts for that type; a NodesType
            // with no case adds nothing after base.ToCode.
            switch (NodesType)
            {
                case TreeNodesType.All:
                    ToCode(message, typeof (RadTreeViewHtmlControl), "AllNodes.Count", NodesCount, IsOrIsNot == SimpleBooleanLogic.Is);
                    break;
                case TreeNodesType.Root:
                    ToCode(message, typeof (RadTreeViewHtmlControl), "RootNodes.Count", NodesCount, IsOrIsNot == SimpleBooleanLogic.Is);
                    break;
                case TreeNodesType.Selected:
                    ToCode(message, typeof (RadTreeViewHtmlControl), "SelectedNodes.Count", NodesCount, IsOrIsNot == SimpleBooleanLogic.Is);
                    break;
            }
        }
        #endregion
    }
}
