/*
 * Defines a verification step that checks whether one tree node is selected or not selected. The
 * constructor turns the recorded selected state into Is or IsNot and keeps the node title for
 * display. During a run, ExtractData stores KendoTreeNode.Selected under the key Selected. Verify
 * rebuilds the expected boolean from IsOrIsNot and compares the two through the base class.
 * NodeSelectedQuickTask creates this step from a node's live Selected and NodeName values.
 */
namespace Telerik.TestStudio.Translators.KendoUI.TreeView
{
    #region using declarations
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.TestingFramework.Controls.KendoUI;
    using Telerik.TestStudio.Translators.KendoUI.Common;
    #endregion

    /// <summary>
    /// KendoUITreeNodeSelectedVerificationDescriptor class
    /// </summary>
    [DataContract(Name = "KendoUITreeNodeSelectedVerificationDescriptor")]
    [Serializable]
    public class KendoUITreeNodeSelectedVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        #region fields
        /// <summary>
        /// Used only to build the description text; Verify and ExtractData ignore it.
        /// </summary>
        private string title;
        #endregion

        #region constructor
        /// <summary>
        /// state is the node's Selected value at record time, and title is its NodeName.
        /// </summary>
        public KendoUITreeNodeSelectedVerificationDescriptor(Element kendoNode, bool state, string title)
            : base(kendoNode)
        {
            
            // The boolean is turned into Is or IsNot so the user can later flip the check in the
            // step's properties. For example, true gives Is and false gives IsNot.
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.title = title;
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoTreeNode));
        }
        public KendoUITreeNodeSelectedVerificationDescriptor()
        { }

        #endregion
        #region properties

        /// <summary>
        /// The current node title.
        /// </summary>
        [DataMember(Name = "Title")]
        [Description("The current node title.")]
        [Category("Behavior")]
        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                OnPropertyChanged("Title");
            }
        }
        #endregion

        #region overrides
        /// <summary>
        /// Gets a description of the verification
        /// </summary>
        protected override string Description
        {
            get
            {
                // Return only the name when the step extracts the value into a data-bind variable
                if (StepType == AutomationDescriptorType.Extraction) return "Node state";

                // For a node titled Home with IsNot, this gives "'Home' node is not Selected".
                return
                    string.Format("'{0}' node {1} Selected",
                        Title,
                        IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        /// <summary>
        /// Get failure message
        /// </summary>
        protected override string FailureMessage
        {
            get { return "IsNodeSelected verification failed"; }
        }
        /// <summary>
        /// Gets quick tasks.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[1] { new NodeSelectedQuickTask() };
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.VerificationResult.ExtractData"/>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key Selected must match the one read in Verify.
            dataStore.Add("Selected", this.ControlElement.As<KendoTreeNode>().Selected);
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.VerificationProvider.Verify"/>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            var value = dataStore.GetValue<bool>("Selected");
            // Is maps back to true and IsNot to false. For example, with IsNot on a node that is
            // now selected, value is true and expected is false, so the two differ.
            bool expected = (IsOrIsNot == SimpleBooleanLogic.Is);

            return GenerateVerificationResult(value, expected);
        }
        /// <see cref="ArtOfTest.Common.Design.Extensibility.Action.ToCode"/>
        public override void ToCode()
        {
            // The generated code checks KendoTreeNode.Selected and has no compare operator,
            // because the check is plain is or is not.
            ToCode(typeof(KendoTreeNode), "Selected");
        }
        #endregion
    }
}
