using System;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.TreeView
{
    /// <summary>
    /// Rad tree node child nodes count verify action.
    /// </summary>
    [ Serializable()]
    [ DataContract(Name="RadTreeNodeChildNodesCountVerificationDescriptor" , Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadTreeView")]
    public class TreeNodeChildNodeCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        #region Fields
        /// <summary>
        /// The expected child count recorded at capture time. Verify reads it through BindData, so
        /// data binding can override it.
        /// </summary>
        int count;
        string nodeText;
        #endregion

        #region Constructors

        public TreeNodeChildNodeCountVerificationDescriptor()
        {
        }

        public TreeNodeChildNodeCountVerificationDescriptor(Element node, int count, string text)
            : base("RadTreeNode", node)
        {
            this.count = count;
            this.nodeText = text;

            // The verification target is registered as a RadTreeNode so that ExtractData can wrap
            // it as one.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeNode));
        }
        #endregion

        /// <summary>
        /// Serialized under the name "Text". Renaming this name in DataMember would break steps
        /// that are already saved.
        /// </summary>
        [Description("Get or set the node text to validate."),
        DataMember(Name = "Text"),
        ReadOnly(true),
        Category("Behavior"),
        DataDriven]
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

        [Description("Get or set the child node count to validate."),
        Category("Behavior"),
        DataDriven,
        DataMember,
        SentenceParam("count", IsExtractedValue = true)]
        public int NodeCount
        {
            get
            {
                return this.count;
            }
            set
            {
                this.count = value;
                OnPropertyChanged("NodeCount");
            }
        }


        #region VerificationDescriptor overrides
        /// <summary>Gets the descriptor's description.</summary>
        /// <remarks>This string is used to display the descriptor in GUI fields
        /// (such as the Test Editor and Execution Log).</remarks>
        protected override string Description
        {
            get
            {
                // An extraction step shows only the subject. Other step types also show the
                // comparison, for example "'Root' child node count 'Exact' '3'.".
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("'{0}' child node count", Text);
                }
                else
                {
                    return string.Format("'{0}' child node count '{1}' '{2}'.", Text, CompareType, NodeCount);
                }
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("{0}: node '{1}' child node count '{2}' verification failed", "RadTreeNode", Text, CompareType); }
        }

        /// <summary>
        /// Extracts the data that is needed to compare the test result.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Counts only direct children, and uses the live node at the moment of verification.
            int actualPosition = this.ControlElement.As<RadTreeNode>().Nodes.Count; 

            // The "NodeCount" key must match the key Verify reads back.
            dataStore.Add("NodeCount", actualPosition);
        }

        /// <summary>
        /// Compares the expected and actual child node count.
        /// </summary>
        public override VerificationResult Verify(ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            //1. Get the extracted child node count of the RadTreeNode
            int actual = dataStore.GetValue<int>("NodeCount");

            //2. Get the expected count. RuntTime value (coming from code) -> DesigTime value (coming from xml recorded value).
            int expected = this.BindData<int>("NodeCount");

            return GenerateVerificationResult(actual, expected);
        }

        // ----------- ToCode -----------

        /// <summary>Generate code that represents this descriptor.</summary>
        public override void ToCode()
        {
            // The generated code compares RadTreeNode.Nodes.Count against the NodeCount value.
            ToCode(typeof(RadTreeNode), "Nodes.Count", "NodeCount", true);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TreeNodeChildNodesCount() };
        }

        #endregion

    }
}
