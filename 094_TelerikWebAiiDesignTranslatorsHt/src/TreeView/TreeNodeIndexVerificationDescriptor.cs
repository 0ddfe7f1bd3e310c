/*
 * Verifies a tree node's index as a numeric comparison step. A quick task builds it with the node
 * element, the node text and the index seen at design time. At run time ExtractData stores the
 * live node's Index under "NodeIndex", and Verify compares it with the expected value bound under
 * the same name, using the base class comparison selected by CompareType. ToCode emits code that
 * checks the same Index property.
 */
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
    /// Verifies the index of a RadTreeNode.
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadTreeView",
                                                        Name = "TreeNodeIndexVerificationDescriptor")]
    public class TreeNodeIndexVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        private string nodeText;
        /// <summary>
        /// This is the expected index captured when the step was created. It is exposed, data-bound
        /// and serialized through NodeIndex.
        /// </summary>
        private int nodeIndex;

        /// <summary>
        /// Verifies the index of a RadTreeNode.
        /// </summary>
        public TreeNodeIndexVerificationDescriptor()
        {
        }

        /// <summary>
        /// Verifies the index of a RadTreeNode.
        /// </summary>
        /// <param name="list">The node element.</param>
        /// <param name="nodeText">The node text.</param>
        /// <param name="nodeIndex">The node index.</param>
        public TreeNodeIndexVerificationDescriptor(Element list, string nodeText, int nodeIndex)
            :
            base("RadTreeNode", list)
        {
            this.nodeText = nodeText;
            this.nodeIndex = nodeIndex;
            // Maps ControlName to the tree node type, so ControlElement can be read as a node in
            // ExtractData.
            TargetsCustomControlTypes.Add(ControlName, typeof(Telerik.WebAii.Controls.Html.RadTreeNode));
        }

        #region Properties

        /// <summary>
        /// Gets the text of the tree node.
        /// </summary>
        [Category("Behavior")]
        [ReadOnly(true)]
        [DataDriven]
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Text")]
        [Description("Get or set the ListBox item text.")]
        public string Text
        {
            get
            {
                return nodeText;
            }
            set
            {
                // NodeText is used only in the description, the failure message and the editor.
                // The run-time comparison never reads it.
                nodeText = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Gets the index of the tree node.
        /// </summary>
        [SentenceParam("index",
           IsExtractedValue = true)]
        [Category("Behavior")]
        [DataDriven]
        [System.Runtime.Serialization.DataMemberAttribute(Name = "NodeIndex")]
        [Description("Get or set the TreeView node index.")]
        public int NodeIndex
        {
            get
            {
                return nodeIndex;
            }
            // Raises a change notification for "NodeIndex". That same name is the key that
            // ExtractData writes and Verify binds, so all three must stay in step.
            set
            {
                nodeIndex = value;
                OnPropertyChanged("NodeIndex");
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
                // In action mode only the node text is shown. Otherwise the text, CompareType and
                // NodeIndex are listed; for example, text "Item 1" with NodeIndex 2 ends in '2'.
                if (StepType == AutomationDescriptorType.Action)
                    return string.Format("node '{0}' index", Text);

                return string.Format("node '{0}' index '{1}' '{2}'.",
                    Text,
                    CompareType,
                    NodeIndex);
            }
        }

        /// <summary>
        /// Gets the message displayed to the user in error list on failure.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                // The failure message names only the comparison, not the node text or the two
                // indexes.
                return string.Format("RadTreeView node index '{0}' verification failed", CompareType);
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the index of the live node at run time, not the captured field. It is stored
            // under "NodeIndex", the key Verify reads back.
            int nodeIndex = ControlElement.As<RadTreeNode>().Index;
            dataStore.Add("NodeIndex", nodeIndex);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actual = dataStore.GetValue<int>("NodeIndex");
            // The expected value is fetched through BindData using the NodeIndex property name,
            // which is the property marked DataDriven.
            int expected = BindData<int>("NodeIndex");
            return GenerateVerificationResult(actual, expected);
        }

        #endregion
        #region Quick Tasks

        /// <summary>
        /// Adds Quick tasks.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            // Offers the one quick task that builds this descriptor from the node's current index.
            return new IQuickTask[] { new TreeNodeIndexQuickTask() };
        }

        #endregion
        #region Code Generation

        public override void ToCode()
        {
            // The generated code checks the node's Index property against the value named
            // NodeIndex.
            ToCode(typeof(Telerik.WebAii.Controls.Html.RadTreeNode),
                "Index",
                "NodeIndex");
        }

        #endregion
    }// TreeNodeIndexVerificationDescriptor
}
