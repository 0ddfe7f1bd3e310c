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
    /// This descriptor defines the action of invoking "KendoUITreeNodeExpanded" on a "KendoTreeNode" Html object.
	/// </summary>
	/// <remarks> The following verifications are available as methods on KendoTreeNode control: IsNodeExpanded.
	/// </remarks>
    [Serializable]
    [DataContract(Name = "KendoUITreeNodeExpandedVerificationDescriptor")]
    public class KendoUITreeNodeExpandedVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Node title, used only in the description.
        /// </summary>
        private string title;

        public KendoUITreeNodeExpandedVerificationDescriptor (Element kendoNode, bool state, string title) : base(kendoNode)
        {
            // True becomes Is, so the step expects the node to be expanded.
            this.IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.title = title;
            TargetsCustomControlTypes.Add(this.ControlName, typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTreeNode));
        }
		/// <summary>
        /// Parameterless constructor is required for deserialization of descriptors. 
        /// </summary>
        public KendoUITreeNodeExpandedVerificationDescriptor() : base()
        {}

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
                // A data extraction step shows a short label instead of the expectation.
                if (StepType == AutomationDescriptorType.Extraction)
                    return "Node state";

                // Example description: 'Item 1' node is Expanded.
                return String.Format("\'{0}\' node {1} Expanded", Title, (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not");
            }
        }

        /// <summary>
        /// Those are the default error messages that you wish to use with the main
        /// verification case
        /// </summary>
        protected override string FailureMessage
        {
            get { return "IsNodeExpanded verification failed"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[] { new NodeExpandedQuickTask() };
        }

        /// <summary>
        /// Use this method to extract any stored verification data. Any verifications that this method
        /// extracts should be added to the dataStore.
        /// </summary>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "Expanded" has to match the one read in Verify.
            dataStore.Add("Expanded", this.ControlElement.As<KendoTreeNode>().Expanded);
        }
        /// <summary>
        /// Use this method to verify your control-specific state and to take the pass/fail action.
        /// This method should return VerificationResult.Failed in case that you wish to cause
        /// descriptor to fail. The data used for verifications should be read using the read methods
        /// in dataStore.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool value = dataStore.GetValue<Boolean>("Expanded");
            // The expected state is derived from IsOrIsNot; only this choice is edited, not a
            // bool.
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            return GenerateVerificationResult(value, expected);
        }

        /// <summary>
        /// This method should generate control-specific verification code in both C# and VB.NET.
        /// </summary>
        public override void ToCode()
        {
            // The generated code compares the node's Expanded property.
            base.ToCode(typeof(KendoTreeNode), "Expanded");
        }
    }
}
