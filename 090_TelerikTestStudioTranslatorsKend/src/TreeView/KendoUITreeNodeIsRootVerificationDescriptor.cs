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
    /// This descriptor defines the action of invoking "KendoUITreeNodeIsRoot" on a "KendoTreeNode" Html object.
	/// </summary>
	/// <remarks> The following verifications are available as methods on KendoTreeNode control: IsNodeRoot.
	/// </remarks>
    [Serializable]
    [DataContract(Name = "KendoUITreeNodeIsRootVerificationDescriptor")]
    public class KendoUITreeNodeIsRootVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Node title, used only in the description.
        /// </summary>
        private string title;
        public KendoUITreeNodeIsRootVerificationDescriptor (Element kendoNode, bool state, string title) : base(kendoNode)
        {
            // True becomes Is, meaning the node is expected to be a root node.
            this.IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.title = title;
            TargetsCustomControlTypes.Add(this.ControlName, typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTreeNode));
        }
		/// <summary>
        /// Parameterless constructor is required for deserialization of descriptors. 
        /// </summary>
        public KendoUITreeNodeIsRootVerificationDescriptor() : base()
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
                // A data extraction step gets a short label.
                if (StepType == AutomationDescriptorType.Extraction)
                    return "Node state";

                // Example description: 'Item 1' node is RootNode.
                return String.Format("\'{0}\' node {1} RootNode", Title, (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not");
            }
        }

        /// <summary>
        /// Those are the default error messages that you wish to use with the main
        /// verification case
        /// </summary>
        protected override string FailureMessage
        {
            get { return "IsNodeRoot verification failed"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[] { new NodeRootQuickTask() };
        }

        /// <summary>
        /// Use this method to extract any stored verification data. Any verifications that this method
        /// extracts should be added to the dataStore.
        /// </summary>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "IsRoot" has to match the one read in Verify.
            dataStore.Add("IsRoot", this.ControlElement.As<KendoTreeNode>().IsRoot);
        }
        /// <summary>
        /// Use this method to verify your control-specific state and to take the pass/fail action.
        /// This method should return VerificationResult.Failed in case that you wish to cause
        /// descriptor to fail. The data used for verifications should be read using the read methods
        /// in dataStore.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool value = dataStore.GetValue<Boolean>("IsRoot");
            // Passes when the live IsRoot value equals the Is or IsNot choice.
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            return GenerateVerificationResult(value, expected);
        }

        /// <summary>
        /// This method should generate control-specific verification code in both C# and VB.NET.
        /// </summary>
        public override void ToCode()
        {
            // The generated code compares the node's IsRoot property.
            base.ToCode(typeof(KendoTreeNode), "IsRoot");
        }
    }
}
