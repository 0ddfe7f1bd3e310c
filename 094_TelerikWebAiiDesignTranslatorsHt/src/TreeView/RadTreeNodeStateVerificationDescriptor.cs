/*
 * Verifies whether one tree node is or is not in a chosen boolean state, as a design-time test
 * step. It is built with the node element, the state to check, the expected truth and the node's
 * text. At run time ExtractData reads the live node's flag for that state into the value store,
 * and Verify compares it with the expected truth taken from IsOrIsNot. The
 * IExtendedParamEditorInfo members support the sentence editor: they offer sibling node texts for
 * the Text parameter, and choosing a different text re-targets ControlElement to the matching
 * sibling.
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
    /// Verifies RadTreeNode's enabled, checked, expanded, expandable, selected and visible state.
    /// </summary>
    [Sentence("TreeNode State", "Verify Node{Text}{IsOrIsNot}{State}")]
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadTreeView",
                                                        Name = "RadTreeNodeStateVerificationDescriptor")]
    public class RadTreeNodeStateVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region fields

        private string text;
        private TreeNodeState nodeState;

        #endregion
        #region constructors

        /// <summary>
        /// Parameterless constructor. It registers the same control-name-to-type mapping as the
        /// full constructor, so a descriptor created without an element is still resolved as a tree
        /// node.
        /// </summary>
        public RadTreeNodeStateVerificationDescriptor()
            :
            base("RadTreeNode")
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(Telerik.WebAii.Controls.Html.RadTreeNode));
        }

        /// <summary>
        /// Verifies RadTreeNode's enabled, checked, expanded, expandable, selected and visible state.
        /// </summary>
        /// <param name="node">The RadTreeNode element.</param>
        /// <param name="state">The state to verify.</param>
        /// <param name="value">The bool value to verify.</param>
        /// <param name="text">The text of the RadTreeNode.</param>
        public RadTreeNodeStateVerificationDescriptor(Element node, TreeNodeState state, bool value, string text)
            :
            base("RadTreeNode", node)
        {
            this.nodeState = state;
            // The incoming bool becomes the base class's IsOrIsNot, and Verify later turns it back
            // into the expected value: true maps to Is and false maps to IsNot.
            this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.text = text;
            TargetsCustomControlTypes.Add(ControlName, typeof(Telerik.WebAii.Controls.Html.RadTreeNode));
        }

        #endregion
        #region properties

        /// <summary>
        /// Text appears in messages and in the sentence editor, but ExtractData and Verify never
        /// read it. The node that is checked is always ControlElement, and OnParameterChanged
        /// re-targets that element when Text is edited.
        /// </summary>
        [Category("Behavior")]
        [SentenceParam("text?",
            DisableTextBoxEdit = true)]
        [DataDriven]
        [ReadOnly(true)]
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Text")]
        [Description("Gets or sets the node text to verify.")]
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        /// <summary>
        ///  Gets or sets the state to verify.
        /// </summary>
        [Description("The tree node state.")]
        [SentenceParam("state?")]
        [System.Runtime.Serialization.DataMemberAttribute(Name = "State")]
        [Category("Behavior")]
        public TreeNodeState State
        {
            get
            {
                return nodeState;
            }
            // Changing State also changes which node flag ExtractData reads and the store key that
            // ExtractData and Verify share, because both use State.ToString().
            set
            {
                nodeState = value;
                OnPropertyChanged("State");
            }
        }
        #endregion
        #region overrides

        protected override string Description
        {
            get
            {
                // In action mode the description is only the node text. Otherwise it reads, for
                // example, 'Root' is not 'Expanded' when Text is "Root", IsOrIsNot is IsNot and
                // State is Expanded.
                if (StepType == AutomationDescriptorType.Action)
                    return Text;

                return string.Format("'{0}' {1} '{2}'",
                    Text,
                    IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                    State.ToString());
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadTreeNode '{0}' state '{1}' verification failed",
                    Text,
                    State);
            }
        }

        /// <summary>
        /// Reads only the flag that State names from the live node. A State value that matches none
        /// of the cases leaves isInState false.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadTreeNode node = ControlElement.As<RadTreeNode>();
            bool isInState = false;

            switch (State)
            {
                case TreeNodeState.Enabled:
                    isInState = node.Enabled;
                    break;

                case TreeNodeState.Checked:
                    isInState = node.Checked;
                    break;

                case TreeNodeState.Expanded:
                    isInState = node.Expanded;
                    break;

                case TreeNodeState.Expandable:
                    isInState = node.Expandable;
                    break;

                case TreeNodeState.Selected:
                    isInState = node.Selected;
                    break;

                case TreeNodeState.Visible:
                    isInState = node.Visible;
                    break;
            }
            // The key is the state's name, for example "Checked", so Verify must build the same
            // key from the same State.
            dataStore.Add(State.ToString(), isInState);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value is true for Is and false for IsNot. For example, IsNot with State
            // Expanded on a collapsed node gives actual false and expected false, which
            // GenerateVerificationResult then compares.
            bool expected = (IsOrIsNot == SimpleBooleanLogic.Is);
            bool actual = dataStore.GetValue<bool>(State.ToString());

            return GenerateVerificationResult(actual, expected);
        }
	

        #endregion
        #region Quick tasks

        /// <summary>
        /// Adds Quick tasks for the Expanded, Expandable, Checked and Selected state.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            // Quick tasks are offered for four of the six states. Enabled and Visible have no
            // quick task in this list.
            return new IQuickTask[] { new NodeExpandedQuickTask(),
                                    new NodeExpandableQuickTask(),
                                    new NodeCheckedQuickTask(),
                                    new NodeSelectedQuickTask()
            };
        }

        #endregion
        #region Code Generation

        public override void ToCode()
        {
            // The generated code names the node property after the state, for example "Selected".
            ToCode(typeof(Telerik.WebAii.Controls.Html.RadTreeNode), this.State.ToString());
        }

        /// <summary>
        /// Re-targets the descriptor to a sibling with the given text. A node at Level 0 is looked
        /// up through its parent tree and a deeper node through its parent node. ControlElement is
        /// then replaced with the found node's base element.
        /// </summary>
        public void UpdateElement(string newNodeText)
        {
            RadTreeNode node = ControlElement.As<RadTreeNode>();
            RadTreeNode newSelectedNode = node.Level == 0 ? node.Parent<RadTreeView>().FindNodeByText(newNodeText) :
                node.Parent<RadTreeNode>().FindNodeByText(newNodeText);
            ControlElement = newSelectedNode.BaseElement;
        }

        #endregion
        #region IExtendedParamEditorInfo Members

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            RadTreeNode node = ControlElement.As<RadTreeNode>();
            RadTreeView tree = node.Parent<RadTreeView>();
            // Siblings are the tree's root nodes for a node at Level 0, and the parent node's
            // child nodes otherwise. The target node itself is part of this list.
            IList<RadTreeNode> nodes = node.Level == 0 ? tree.RootNodes : node.Parent<RadTreeNode>().Nodes;

            List<string> nodesText = new List<string>();


            // Each distinct text is listed once, in first-seen order. For example, siblings "A",
            // "B", "A" give ["A", "B"].
            foreach (RadTreeNode n in nodes)
            {
                if (!nodesText.Contains(n.Text))
                {
                    nodesText.Add(n.Text);
                }
            }
            // The texts are stored under "Text" so that the editor's Text parameter offers them as
            // choices.
            valueStore.Add("Text", nodesText);
        }

        /// <summary>
        /// Runs only with a live descriptor and only when the Text parameter changed. The element
        /// is re-targeted only if the current node has non-empty text that differs from the new
        /// value.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                if (param.Property.Name == "Text")
                {
                    RadTreeNode node = ControlElement.As<RadTreeNode>();
                    if (!String.IsNullOrEmpty(node.Text) && node.Text != context.Params["Text"].Value.ToString())
                    {
                        UpdateElement(context.Params["Text"].Value.ToString());
                    }

                }
            }
        }
        /// <summary>
        /// With a live descriptor and Text not yet set, fills Text from the current node and copies
        /// IsOrIsNot and State into the sentence. If Text is already set, all three parameters are
        /// left unchanged.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                if (!context.Params["Text"].IsSet)
                {
                    RadTreeNode selectedNode = ControlElement.As<RadTreeNode>();
                    context.Params["Text"].Value = selectedNode.Text;
                    context.Params["IsOrIsNot"].Value = IsOrIsNot;
                    context.Params["State"].Value = State;
                }
            }
        }
        #endregion
    }
}
