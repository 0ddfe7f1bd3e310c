/*
 * Defines a tree view verification step that compares the total number of nodes against an
 * expected number. Unlike the root-node check, it counts every node through
 * KendoTreeView.AllNodes. The constructor keeps the count seen at record time. During a run,
 * ExtractData stores the live total under the key TreeNodesCount, and Verify pairs it with the
 * expected value from BindData for the number-comparer base. TreeNodesCountQuickTask creates the
 * step, and ToCode emits the same property path.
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
    /// KendoUITreeNodesCountVerificationDescriptor class
    /// </summary>
    [DataContract(Name = "KendoUITreeNodesCountVerificationDescriptor")]
    [Serializable]
    public class KendoUITreeNodesCountVerificationDescriptor : KendoUINumberComparerVerificationDescriptor
    {
        #region fields
        /// <summary>
        /// Backs TreeNodesCount and holds the expected total node count; it is persisted through
        /// that property's DataMember name.
        /// </summary>
        private int count;
        #endregion

        #region constructor
        public KendoUITreeNodesCountVerificationDescriptor()
        { }

        /// <summary>
        /// TreeNodesCountQuickTask passes AllNodes.Count here, so the expected value starts equal
        /// to the tree's total when the step was made.
        /// </summary>
        public KendoUITreeNodesCountVerificationDescriptor(Element kendoTreeView, int count)
            : base(kendoTreeView)
        {
            this.count = count;
            // Records that ControlName refers to a KendoTreeView.
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoTreeView));
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the nodes count of the tree. 
        /// </summary>
        [Description("Get or set the nodes count of the tree.")]
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name = "TreeNodesCount")]
        public int TreeNodesCount
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged("TreeNodesCount");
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
                if (StepType == AutomationDescriptorType.Extraction) return "TreeNodes Count";

                // With 12 nodes, this gives "Treeview nodes count '<CompareType>' '12'".
                return
                    string.Format("Treeview nodes count '{0}' '{1}'",
                        CompareType,
                        TreeNodesCount);
            }
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.VerificationProvider.ExtractData"/>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost,
            DescriptorValueStore dataStore)
        {
            // This counts nodes at every level. For a tree with 2 roots that have 3 children each,
            // the stored value is 8, where the root-node check would see 2.
            var value = ControlElement.As<KendoTreeView>().AllNodes.Count;
            // The key must match the one read in Verify.
            dataStore.Add("TreeNodesCount", value);
        }

        /// <summary>
        /// Get failure message
        /// </summary>
        protected override string FailureMessage
        {
            get { return "TreeNodes count verification failed"; }
        }

        /// <summary>
        /// Gets quick tasks.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[1] { new TreeNodesCountQuickTask() };
        }

        /// <see cref="ArtOfTest.Common.Design.Extensibility.VerificationProvider.Verify"/>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            var actual = dataStore.GetValue<int>("TreeNodesCount");

            // The expected value is resolved through BindData under the property's name, which is
            // marked DataDriven.
            var expected = BindData<int>("TreeNodesCount");

            return GenerateVerificationResult(actual, expected);
        }
        /// <see cref="ArtOfTest.Common.Design.Extensibility.Action.ToCode"/>
        public override void ToCode()
        {
            // The path "AllNodes.Count" is passed as one string so the generated code reads the
            // count through the collection.
            ToCode(typeof(KendoTreeView), "AllNodes.Count", "TreeNodesCount", true);
        }
        #endregion
    }
}
