using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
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
    /// Verifies a node hierarchical index within a RadTreeNode
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "NodeHierarchicalIndexVerificationDescriptor")]
    public class NodeHierarchicalIndexVerificationDescriptor : StringComparerVerificationDescriptor
    {
        /// <summary>
        /// Both values are captured when the step is created; the index is kept as a string, so it
        /// is compared as text by the string comparer base.
        /// </summary>
        private string nodeText;
        private string nodeIndex;

        /// <summary>
        /// Represents a custom node index value verification.
        /// </summary>
        public NodeHierarchicalIndexVerificationDescriptor()
        {
        }

        /// <summary>
        /// Represents a custom node index value verification.
        /// </summary>
        /// <param name="node">The node element.</param>
        /// <param name="nodeText">The node text.</param>
        /// <param name="index">The verified hierarchical index.</param>
        public NodeHierarchicalIndexVerificationDescriptor(Element node, string nodeText, string index)
            :
            base("RadTreeNode", node)
        {
            this.nodeText = nodeText;
            this.nodeIndex = index;
            // Only this constructor registers RadTreeNode under the control name; the
            // parameterless constructor leaves TargetsCustomControlTypes untouched.
            TargetsCustomControlTypes.Add(ControlName, typeof(Telerik.WebAii.Controls.Html.RadTreeNode));
        }

        #region Properties

        /// <summary>
        /// Gets the text of the tree node.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set the Tree node text.")]
        [ReadOnly(true)]
        [DataDriven]
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Text")]
        public string Text
        {
            get
            {
                return nodeText;
            }
            set
            {
                nodeText = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Gets the hierarchical index of the tree node
        /// </summary>
        [Description("Get or set the RadTreeNode index.")]
        [Category("Behavior")]
        [System.Runtime.Serialization.DataMemberAttribute(Name = "NodeHierarchicalIndex")]
        public string NodeHierarchicalIndex
        {
            get
            {
                return nodeIndex;
            }
            set
            {
                nodeIndex = value;
                OnPropertyChanged("NodeHierarchicalIndex");
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Gets the message displayed in description when adding this descriptor as an action.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Action steps show only the node text. Verification steps add the comparison and
                // expected value, e.g. node 'Home' hierarchical index '<compare>' '<index>'.
                if (StepType == AutomationDescriptorType.Action)
                    return string.Format("node '{0}' hierarchical index", Text);

                return string.Format("node '{0}' hierarchical index '{1}' '{2}'.",
                    Text,
                    CompareType,
                    NodeHierarchicalIndex);
            }
        }

        /// <summary>
        /// Gets the message displayed to the user in error list on failure.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadTreeNode hierarchical index '{0}' verification failed", CompareType);
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // This key must match the one Verify reads and the property name used in ToCode; a
            // rename has to change all three.
            string nodeIndex = ControlElement.As<RadTreeNode>().HierarchicalIndex;
            dataStore.Add("NodeHierarchicalIndex", nodeIndex);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actual = dataStore.GetValue<string>("NodeHierarchicalIndex");
            // The expected value is looked up by property name and the actual value by store key;
            // both use the same string.
            string expected = BindData<string>("NodeHierarchicalIndex");
            return GenerateVerificationResult(actual, expected);
        }

        #endregion

        #region Quick Tasks

        /// <summary>
        /// Adds Quick tasks.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            // The quick task builds this descriptor from the node's text and hierarchical index at
            // that moment.
            return new IQuickTask[] { new TreeNodeHierarchicalIndexQuickTask() };
        }

        #endregion

        #region Code Generation

        public override void ToCode()
        {
            // The strings name the wrapper property and the descriptor property; keep them in step
            // with ExtractData and NodeHierarchicalIndex.
            ToCode(typeof(Telerik.WebAii.Controls.Html.RadTreeNode),
                "HierarchicalIndex",
                "NodeHierarchicalIndex");
        }

        #endregion
    }// NodeHierarchicalIndexVerificationDescriptor
}
