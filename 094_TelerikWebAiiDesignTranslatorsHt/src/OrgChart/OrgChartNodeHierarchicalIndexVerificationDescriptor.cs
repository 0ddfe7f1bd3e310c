using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.OrgChart
{
    /// <summary>
    /// This object defines a verification where we have the hierarchical index of a selected
    /// OrgChart node and a expected value. We will then compare these values amongst each other using
    /// the built in SimpleStringCompare enum.
    /// </summary>
    [Serializable]
    [DataContract(Name = "OrgChartNodeHierarchicalIndexVerificationDescriptor")]
    public class OrgChartNodeHierarchicalIndexVerificationDescriptor : StringComparerVerificationDescriptor
    {
        #region Members

        //Private property data member. Use the relavent Public accessor
        private string nodeIndex;
      
        #endregion //Members

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public OrgChartNodeHierarchicalIndexVerificationDescriptor()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public OrgChartNodeHierarchicalIndexVerificationDescriptor(Element list, string nodeIndex)
            : base("RadOrgChartNode", list)
        {
            // Holds the expected hierarchical index, kept as text and compared using CompareType.
            this.nodeIndex = nodeIndex;

            // Just to make sure the control type is correctly set always
            TargetsCustomControlTypes.Add(ControlName, typeof(RadOrgChartNode));
        }

        #endregion //Constructors

        #region Public Properties

        /// <summary>
        /// Get or set the OrgChart node hierarchical index.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set the OrgChart node hierarchical index.")]
        [DataMember(Name = "NodeHierarchicalIndex")]
        public string NodeHierarchicalIndex
        {
            get
            {
                return nodeIndex;
            }
            set
            {
                nodeIndex = value;
                this.OnPropertyChanged("NodeHierarchicalIndex");
            }
        }

        #endregion //Public Properties

        #region Protected Overrides

        /// <summary>
        /// Example: CompareType Exact and "0:2" give "node hierarchical index 'Exact' '0:2'.".
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("node hierarchical index");
                }
                else
                {
                    return string.Format("node hierarchical index '{0}' '{1}'.",
                        this.CompareType, this.NodeHierarchicalIndex);
                }
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("OrgChart node hierarchical index '{0}' verification failed", this.CompareType); }
        }

        /// <summary>
        /// This is the function that verification/actions need to implement to extract data
        /// from the controls.
        /// </summary>
        /// <param name="targetHost"></param>
        /// <param name="dataStore"></param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "NodeIndex" must match the one read in Verify.
            string index = ControlElement.As<RadOrgChartNode>().HierarchicalIndex;

            // Always use the same data names in order to access the extracted data in the
            // verify function.
            dataStore.Add("NodeIndex", index);
        }

        /// <summary>
        /// This function should perform any verification using the extracted data. It will be run
        /// during an automated execution run in order to verify automatically the desired results.
        /// </summary>
        /// <param name="dataStore"></param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Retrieve the extracted node index
            string actual = dataStore.GetValue<string>("NodeIndex");

            // Data-driven runs can replace the expected index through the NodeHierarchicalIndex
            // binding.
            string expected = BindData<string>("NodeHierarchicalIndex");
            return GenerateVerificationResult(actual, expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new OrgChartNodeHierarchicalIndexQuickTask() };
        }

        public override void ToCode()
        {
            // Generated code compares HierarchicalIndex with the NodeHierarchicalIndex property.
            ToCode(typeof(RadOrgChartNode), "HierarchicalIndex", "NodeHierarchicalIndex");
        }

        #endregion
    }
}
