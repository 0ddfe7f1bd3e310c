/*
 * Verifies how many nodes of one kind a tree holds: all, root, selected or checked. It is a
 * numeric comparison step. Count quick tasks build it with the tree element, a count and the node
 * kind. At run time ExtractData counts the live tree's nodes of that kind into "NodeCount", and
 * Verify compares that number with the bound expected count using CompareType. ToCode turns
 * NodeType into a collection count expression, and the IExtendedParamEditorInfo members supply
 * counts to the sentence editor and refresh NodeCount whenever NodeType is changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.TreeView
{
    /// <summary>
    /// The sentence template fills NodeType, CompareType and NodeCount, so these property names
    /// must match the parameter names used in OnParameterChanged.
    /// </summary>
    [Sentence("Tree Node Count", "Verify {NodeType}{CompareType}{NodeCount}")]
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadTreeView",
                                                        Name = "TreeViewNodesCountVerificationDescriptor")]
    public class TreeViewNodeCountVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// This is the expected count, exposed and bound through NodeCount.
        /// </summary>
        private int count;
        private TreeNodeType type;

        /// <summary>
        /// Verifies the number of RadTreeView nodes.
        /// </summary>
        public TreeViewNodeCountVerificationDescriptor()
        {
            // Even the parameterless constructor maps ControlName to the tree view type, so a
            // descriptor without an element still resolves as a tree.
            TargetsCustomControlTypes.Add(ControlName, typeof(Telerik.WebAii.Controls.Html.RadTreeView));
        }

        /// <summary>
        /// Verifies the number of RadTreeView nodes.
        /// </summary>
        /// <param name="treeView">The RadTreeView element.</param>
        /// <param name="count">The node count.</param>
        /// <param name="type">The type of nodes to count.</param>
        public TreeViewNodeCountVerificationDescriptor(Element treeView, int count, TreeNodeType type)
            : base(treeView)
        {
            // Unlike the node descriptors, the base receives only the element and no control name.
            this.count = count;
            this.type = type;
            TargetsCustomControlTypes.Add(ControlName, typeof(Telerik.WebAii.Controls.Html.RadTreeView));
        }

        #region Properties

        /// <summary>
        /// The nodes count.
        /// </summary>
        [Description("The TreeView node count.")]
        [SentenceParam("count?",
            IsExtractedValue = true)]
        [Category("Behavior")]
        [DataDriven]
        [System.Runtime.Serialization.DataMemberAttribute]
        public int NodeCount
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
                OnPropertyChanged("NodeCount");
            }
        }

        /// <summary>
        /// NodeType is serialized and also selects which collection ExtractData and ToCode count.
        /// Changing it changes both the measurement and the generated code.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        [SentenceParam("type?",
          IsExtractedValue = true)]
        [Description("The TreeView node type.")]
        [Category("Behavior")]
        [DataDriven]
        public TreeNodeType NodeType
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
                OnPropertyChanged("NodeType");
            }
        }

        #endregion
        #region Overrides

        protected override string Description
        {
            get
            {
                // Example: NodeType Root and NodeCount 3 give 'Root' node count, followed by the
                // comparison and '3', outside action mode.
                if (StepType == AutomationDescriptorType.Action)
                    return string.Format("'{0}' node count", NodeType);

                return string.Format("'{0}' node count '{1}' '{2}'.",
                    NodeType,
                    CompareType,
                    NodeCount);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // The failure message names the node kind and the comparison, but neither count.
                return string.Format("{0}: '{1}' node count '{2}' verification failed",
                    "RadTreeView",
                    NodeType,
                    CompareType);
            }
        }

        /// <summary>
        /// Counts the collection of the live tree that NodeType selects. A NodeType matching no
        /// case leaves count at 0.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadTreeView tree = ControlElement.As<RadTreeView>();
            int count = 0;
            switch (NodeType)
            {
                case TreeNodeType.All:
                    count = tree.AllNodes.Count;
                    break;
                case TreeNodeType.Root:
                    count = tree.RootNodes.Count;
                    break;
                case TreeNodeType.Selected:
                    count = tree.SelectedNodes.Count;
                    break;
                case TreeNodeType.Checked:
                    count = tree.CheckedNodes.Count;
                    break;
            }
            // The key "NodeCount" matches the property name that Verify binds for the expected
            // value.
            dataStore.Add("NodeCount", count);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actual = dataStore.GetValue<int>("NodeCount");
            // The expected value comes through BindData using the NodeCount property name, which
            // is marked DataDriven.
            int expected = BindData<int>("NodeCount");
            return GenerateVerificationResult(actual, expected);
        }

        #endregion
        #region Quick tasks
        /// <summary>
        /// Adds Quick tasks.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            // One quick task is offered per node kind. The checked-count task returns false from
            // Initialize when the tree has check boxes disabled.
            return new IQuickTask[] { new TreeViewAllNodeCountQuickTask(),
                                    new TreeViewSelectedNodeCount(),
                                    new TreeViewCheckedNodeCount(),
                                    new TreeViewRootNodeCount()
            };
        }

        #endregion
        #region Code Generation

        public override void ToCode()
        {
            // Stays empty if NodeType matches none of the cases.
            string treeNodeProperty = string.Empty;
            switch (NodeType)
            {
                case TreeNodeType.All:
                    treeNodeProperty = "AllNodes.Count";
                    break;
                case TreeNodeType.Root:
                    treeNodeProperty = "RootNodes.Count";
                    break;
                case TreeNodeType.Selected:
                    treeNodeProperty = "SelectedNodes.Count";
                    break;
                case TreeNodeType.Checked:
                    treeNodeProperty = "CheckedNodes.Count";
                    break;
            }

            // The property passed is a path such as "CheckedNodes.Count" rather than a single
            // property name, so generated code counts the same collection that ExtractData counts.
            ToCode(typeof(Telerik.WebAii.Controls.Html.RadTreeView),
                treeNodeProperty,
                "NodeCount", true);
        }

        #endregion

        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// Offers editor choices for NodeCount as a list of four counts, in this order: all nodes,
        /// root nodes, selected nodes and ChildNodes.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            RadTreeView tree = ControlElement.As<RadTreeView>();

            List<int> menuItemsTexts = new List<int>();
            menuItemsTexts.Add(tree.AllNodes.Count);
            menuItemsTexts.Add(tree.RootNodes.Count);
            menuItemsTexts.Add(tree.SelectedNodes.Count);
            menuItemsTexts.Add(tree.ChildNodes.Count);
            valueStore.Add("NodeCount", menuItemsTexts);
        }

        /// <summary>
        /// With a live descriptor, a change to NodeType recounts the matching collection and writes
        /// the result into the NodeCount parameter. A value matching no case writes 0. CompareType
        /// is also set from the descriptor's current value.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                RadTreeView tree = ControlElement.As<RadTreeView>();
                int trackedCount = 0;
                if (param.Property.Name == "NodeType")
                {
                    // The switch uses the parameter's string form, for example "Checked", which
                    // selects CheckedNodes.Count.
                    switch (param.Value.ToString())
                    {
                        case "Root":
                            trackedCount = tree.RootNodes.Count;
                            break;
                        case "All":
                            trackedCount = tree.AllNodes.Count;
                            break;
                        case "Selected":
                            trackedCount = tree.SelectedNodes.Count;
                            break;
                        case "Checked":
                            trackedCount = tree.CheckedNodes.Count;
                            break;
                    }
                    context.Params["NodeCount"].Value = trackedCount;
                    context.Params["CompareType"].Value = CompareType;
                }
            }
        }
        /// <summary>
        /// Nothing is pre-filled when the sentence loads.
        /// </summary>
        public void OnSentenceLoad(Sentence context) { }

        #endregion
    }// TreeViewNodeCountVerficationDescriptor
}
