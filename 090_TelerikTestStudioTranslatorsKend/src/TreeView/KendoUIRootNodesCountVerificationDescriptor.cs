/*
 * Defines a tree view verification step that checks how many top-level nodes the tree has against
 * an expected number. At record time the constructor keeps the count seen on the control. During a
 * run, ExtractData reads KendoTreeView.RootNodes into the value store under the key
 * RootNodesCount. Verify then reads that value back, gets the expected number from BindData, and
 * passes both to the number-comparer base, whose CompareType sets the operator. ToCode emits the
 * same check as generated code.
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
    /// KendoUIRootNodesCountVerificationDescriptor class
    /// </summary>
    [DataContract(Name = "KendoUIRootNodesCountVerificationDescriptor")]
    [Serializable]
    public class KendoUIRootNodesCountVerificationDescriptor : KendoUINumberComparerVerificationDescriptor
    {
        #region fields
        /// <summary>
        /// Backs RootNodesCount and holds the expected number of root nodes; it is persisted
        /// through that property's DataMember name.
        /// </summary>
        private int count;
        #endregion

        #region constructor
        public KendoUIRootNodesCountVerificationDescriptor()
        { }

        /// <summary>
        /// RootNodesCountQuickTask passes kendo.RootNodes here, so the expected value starts equal
        /// to what the tree showed when the step was made.
        /// </summary>
        public KendoUIRootNodesCountVerificationDescriptor(Element kendoTreeView, int count)
            : base(kendoTreeView)
        {
            this.count = count;
            // Records that ControlName refers to a KendoTreeView.
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoTreeView));
        }

        #endregion
        #region properties

        /// <summary>
        /// Gets or sets  thie root nodes count of the tree. 
        /// </summary>
        [DataMember(Name = "RootNodesCount")]
        [DataDriven]
        [Description("Get or set  thie root nodes count of the tree.")]
        [Category("Behavior")]
        public int RootNodesCount
        {
            get { return count; }
            set
            {
                count = value;
                // The name passed must match the property name, or listeners bound to
                // RootNodesCount miss the change.
                OnPropertyChanged("RootNodesCount");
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
                if (StepType == AutomationDescriptorType.Extraction) return "RootNodes Count";

                // With a count of 3, the text reads "Treeview root nodes count '<CompareType>'
                // '3'", naming the operator and the expected number.
                return
                    string.Format("Treeview root nodes count '{0}' '{1}'",
                        CompareType,
                        RootNodesCount);
            }
        }
        /// <see cref="ArtOfTest.Common.Design.Extensibility.VerificationResult.ExtractData"/>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost,
            DescriptorValueStore dataStore)
        {
            // RootNodes is itself the count, with no .Count call needed; only top-level nodes are
            // counted, not their descendants.
            var value = ControlElement.As<KendoTreeView>().RootNodes;
            // Verify reads this same key back, so the two strings must stay identical.
            dataStore.Add("RootNodesCount", value);
        }

        /// <summary>
        /// Get failure message
        /// </summary>
        protected override string FailureMessage
        {
            get { return "RootNodes count verification failed"; }
        }

        /// <summary>
        /// Gets quick tasks.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[1] { new RootNodesCountQuickTask() };
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.VerificationProvider.Verify"/>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            var actual = dataStore.GetValue<int>("RootNodesCount");

            // The expected value is resolved through BindData under the property's name, which is
            // the name also marked DataDriven.
            var expected = BindData<int>("RootNodesCount");

            return GenerateVerificationResult(actual, expected);
        }
        /// <see cref="ArtOfTest.Common.Design.Extensibility.Action.ToCode"/>
        public override void ToCode()
        {
            // The generated code reads KendoTreeView.RootNodes and checks it against the value
            // named RootNodesCount.
            ToCode(typeof(KendoTreeView), "RootNodes", "RootNodesCount", true);
        }

        #endregion
    }
}
