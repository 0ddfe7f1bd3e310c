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
    /// This descriptor defines the action of invoking "KendoTreeNode ChildNodesCount" on a "KendoTreeNode" Html object.
	/// </summary>
	/// <remarks> The following verifications are available as methods on KendoTreeNode control: ChildNodesCount.
	/// </remarks>
    [Serializable]
    [DataContract(Name = "KendoUIChildNodesCountVerificationDescriptor")]
    public class KendoUIChildNodesCountVerificationDescriptor : KendoUINumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected number of child nodes, editable and data driven.
        /// </summary>
        private int count;
        private string title;
		/// <summary>
        /// Parameterless constructor is required for deserialization of descriptors. 
        /// </summary>
        public KendoUIChildNodesCountVerificationDescriptor() : base()
        {}

        /// <summary>
        /// The count and title are passed in by the code that creates the descriptor, with the node
        /// element as the target.
        /// </summary>
        public KendoUIChildNodesCountVerificationDescriptor (Element kendoTreeNode, int count, string title) : base(kendoTreeNode)
        {
            this.count = count;
            this.title = title;
            TargetsCustomControlTypes.Add(this.ControlName, typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTreeNode));
        }

        /// <summary>
        /// The member name "ChildNodesCount" is shared by serialization, the data store key and the
        /// BindData lookup.
        /// </summary>
        [DataMemberAttribute(Name = "ChildNodesCount")]
        [Category("Behavior")]
        [DataDrivenAttribute()]
        [Description("Get or set  thie root nodes count of the tree.")]
        public int ChildNodesCount
        {
            get { return this.count; }
            set
            {
                this.count = value;
                OnPropertyChanged("ChildNodesCount");
            }
        }

        /// <summary>
        /// Title is used only in the description and is not data driven.
        /// </summary>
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
                // For a data extraction step, only a short label is shown, without the comparison.
                if (StepType == AutomationDescriptorType.Extraction)
                    return "ChildNodes Count";

                // Example description: Nodes count in 'Item 1' group 'Equal' '3'.
                return String.Format("Nodes count in \'{0}\' group \'{1}\' \'{2}\'", Title, CompareType, ChildNodesCount);
            }
        }

        /// <summary>
        /// Use this method to extract any stored verification data. Any verifications that this method
        /// extracts should be added to the dataStore.
        /// </summary>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the live child count from the page during playback.
            var value = this.ControlElement.As<KendoTreeNode>().ChildNodesCount;
            // The key must match the one read back in Verify.
            dataStore.Add("ChildNodesCount", value);
        }

        /// <summary>
        /// Those are the default error messages that you wish to use with the main
        /// verification case
        /// </summary>
        protected override string FailureMessage
        {
            get { return "ChildNodes count verification failed"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[] { new ChildNodesCountQuickTask() };
        }

        /// <summary>
        /// Use this method to verify your control-specific state and to take the pass/fail action.
        /// This method should return VerificationResult.Failed in case that you wish to cause
        /// descriptor to fail. The data used for verifications should be read using the read methods
        /// in dataStore.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int value = dataStore.GetValue<Int32>("ChildNodesCount");
            // BindData may replace the stored count with a value from a data source when the step
            // is data driven.
            var expected = BindData<int>("ChildNodesCount");
            // The comparison operator comes from the base class, so "greater than 2" passes with 3
            // children.
            return GenerateVerificationResult(value, expected); 
        }

        /// <summary>
        /// This method should generate control-specific verification code in both C# and VB.NET.
        /// </summary>
        public override void ToCode()
        {
            // Uses the ChildNodesCount property for both the binding name and the control property
            // in generated code.
            base.ToCode(typeof(KendoTreeNode), "ChildNodesCount", "ChildNodesCount", true);
        }
    }
}
