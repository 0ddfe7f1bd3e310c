using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using Telerik.TestingFramework.Controls.KendoUI;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.TreeView
{
    /// <summary>
    /// This descriptor defines the action of invoking "KendoTreeNode NodeIndex" on a "KendoTreeNode" Html object.
    /// </summary>
    /// <remarks> The following verifications are available as methods on KendoTreeNode control: NodeIndex.
    /// </remarks>
    [Serializable]
    [DataContract(Name = "KendoUINodeIndextVerificationDescriptor")]
    public class KendoUINodeIndexVerificationDescriptor : KendoUINumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected index of the node, editable and data driven.
        /// </summary>
        private int index;
        private string title;

        /// <summary>
        /// Parameterless constructor is required for deserialization of descriptors. 
        /// </summary>
        public KendoUINodeIndexVerificationDescriptor()
            : base()
        { }

        public KendoUINodeIndexVerificationDescriptor(Element kendoTreeNode, int index, string title)
            : base(kendoTreeNode)
        {
            this.index = index;
            this.title = title;
            TargetsCustomControlTypes.Add(this.ControlName, typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTreeNode));
        }

        /// <summary>
        /// "TreeNodeIndex" is the serialized name, the data store key and the binding name, while
        /// the control property is NodeIndex.
        /// </summary>
        [DataMemberAttribute(Name = "TreeNodeIndex")]
        [Category("Behavior")]
        [DataDrivenAttribute()]
        [Description("Get or set the index of the node.")]
        public int TreeNodeIndex
        {
            get { return this.index; }
            set
            {
                index = value;
                OnPropertyChanged("TreeNodeIndex");
            }
        }

        [DataMemberAttribute(Name = "Title")]
        [Category("Behavior")]
        [Description("The current node title.")]
        public string Title
        {
            get { return this.title; }
            set
            {
                this.title = value;
                OnPropertyChanged("Title");
            }
        }

        /// <summary>
        /// Provides a description for this action.
        /// </summary>
        protected override string Description
        {
            get
            {
                // A data extraction step shows only this label.
                if (StepType == AutomationDescriptorType.Extraction)
                    return "TreeNodeIndex is";

                // Example description: Index of node 'Item 1' 'Equal' '0'.
                return String.Format("Index of node \'{0}\' \'{1}\' \'{2}\'", Title, CompareType, TreeNodeIndex);
            }
        }

        /// <summary>
        /// Use this method to extract any stored verification data. Any verifications that this method
        /// extracts should be added to the dataStore.
        /// </summary>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the control's NodeIndex but stores it under TreeNodeIndex, the key Verify
            // expects.
            var value = this.ControlElement.As<KendoTreeNode>().NodeIndex;
            dataStore.Add("TreeNodeIndex", value);
        }

        /// <summary>
        /// Those are the default error messages that you wish to use with the main
        /// verification case
        /// </summary>
        protected override string FailureMessage
        {
            get { return "TreeNode index verification failed"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[] { new TreeNodeIndexQuickTask() };
        }

        /// <summary>
        /// Use this method to verify your control-specific state and to take the pass/fail action.
        /// This method should return VerificationResult.Failed in case that you wish to cause
        /// descriptor to fail. The data used for verifications should be read using the read methods
        /// in dataStore.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int value = dataStore.GetValue<Int32>("TreeNodeIndex");
            // BindData may replace the stored index with a value from a data source.
            var expected = BindData<int>("TreeNodeIndex");
            return GenerateVerificationResult(value, expected);
        }

        /// <summary>
        /// This method should generate control-specific verification code in both C# and VB.NET.
        /// </summary>
        public override void ToCode()
        {
            // The binding name and control property differ, so both are passed for the generated
            // code to read NodeIndex.
            base.ToCode(typeof(KendoTreeNode), "NodeIndex", "TreeNodeIndex", true);
        }
    }
}
