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
    /// Verification to verify the level of an OrgChart node
    /// </summary>
    [Serializable]
    [DataContract(Name = "OrgChartNodeLevelVerificationDescriptor")]
    public class OrgChartNodeLevelVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        #region Members

        /// <summary>
        /// The expected node level, compared using the base class's CompareType.
        /// </summary>
        private int level;

        #endregion //Members

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public OrgChartNodeLevelVerificationDescriptor()
        {
            // Just to make sure the control type is correctly set always
            TargetsCustomControlTypes.Add(ControlName, typeof(RadOrgChartNode));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public OrgChartNodeLevelVerificationDescriptor(Element list, int level)
            : base(list)
        {
            this.level = level;

            // Just to make sure the control type is correctly set always
            TargetsCustomControlTypes.Add(ControlName, typeof(RadOrgChartNode));
        }

        #endregion //Constructors

        #region Public Properties

        /// <summary>
        /// The OrgChart node level.
        /// </summary>
        [Category("Behavior")]
        [Description("Get the node level")]
        [DataMember(Name = "NodeLevel")]
        public int NodeLevel
        {
            get
            {
                return level;
            }
            set
            {
                level = value;
                this.OnPropertyChanged("NodeLevel");
            }
        }

        #endregion //Public Properties

        #region Protected Overrides

        /// <summary>
        /// Example: CompareType Equal and 2 give "node level 'Equal' '2'.".
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("node level");
                }
                else
                {
                    return string.Format("node level '{0}' '{1}'.",
                        this.CompareType, this.NodeLevel);
                }
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("{0}: node level '{1}' verification failed", "RadOrgChart", this.CompareType); }
        }

        /// <summary>
        /// This is the function that verification/actions need to implement to extract data
        /// from the controls.
        /// </summary>
        /// <param name="targetHost"></param>
        /// <param name="dataStore"></param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The level is read from the live node on each run.
            RadOrgChartNode node = ControlElement.As<RadOrgChartNode>();

            // Always use the same data names in order to access the extracted data in the
            // verify function.
            dataStore.Add("NodeLevel", node.NodeLevel);
        }

        /// <summary>
        /// This function should perform any verification using the extracted data. It will be run
        /// during an automated execution run in order to verify automatically the desired results.
        /// </summary>
        /// <param name="dataStore"></param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Retrieve the extracted node level
            int actual = dataStore.GetValue<int>("NodeLevel");
            // BindData resolves the expected level from NodeLevel, or from bound data when there
            // is any.
            int expected = this.BindData<int>("NodeLevel");
            return GenerateVerificationResult(actual, expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new OrgChartNodeLevelQuickTask() };
        }

        public override void ToCode()
        {
            // Generated code compares RadOrgChartNode.NodeLevel with NodeLevel. The trailing false
            // flag is passed on to the base ToCode.
            ToCode(typeof(RadOrgChartNode), "NodeLevel", "NodeLevel", false);
        }

        #endregion
    }
}
