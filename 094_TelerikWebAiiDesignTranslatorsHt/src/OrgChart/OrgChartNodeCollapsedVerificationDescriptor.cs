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
    /// This object defines a verification of the collapsed state of an OrgChart node.
    /// </summary>
    [Serializable]
    [DataContract(Name = "OrgChartNodeCollapsedVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadOrgChart")]
    public class OrgChartNodeCollapsedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Members

        //Private property data member. Use the relavent Public accessor
        private string nodeIndex;

        #endregion //Members

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public OrgChartNodeCollapsedVerificationDescriptor()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public OrgChartNodeCollapsedVerificationDescriptor(Element node, bool value, string index)
            :
                base("RadOrgChartNode", node)
        {
            // true maps to "is collapsed" and false to "is not collapsed".
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // The index only labels the step. Verify does not compare it.
            nodeIndex = index;

            // Just to make sure the control type is correctly set always
            TargetsCustomControlTypes.Add(ControlName, typeof(RadOrgChartNode));
        }

        #endregion //Constructors

        #region Public Properties

        /// <summary>
        /// The index of the node: available for vizualization only
        /// </summary>
        [Category("Behavior")]
        [Description("The index of the node: available for vizualization only")]
        [DataDriven]
        [DataMember(Name = "NodeIndex")]
        public string NodeIndex
        {
            get
            {
                return nodeIndex;
            }
            set
            {
                nodeIndex = value;
                this.OnPropertyChanged("NodeIndex");
            }
        }



        #endregion //Public Properties

        #region Protected Overrides

        /// <summary>
        /// A quick task shows a short generic label. A full step names the node index and whether
        /// it is expected to be collapsed.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("OrgChart node collapsed state");
                }
                else
                {
                    // Example: index "1" with IsNot gives "node'1' 'is not' collapsed".
                    return string.Format("node'{0}' '{1}' collapsed", 
                        nodeIndex, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("OrgChart node collapsed verification failed"); }
        }

        /// <summary>
        /// This is the function that verification/actions need to implement to extract data
        /// from the controls.
        /// </summary>
        /// <param name="targetHost"></param>
        /// <param name="dataStore"></param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // This reads the node's own Collapsed flag, not GroupCollapsed. The key must match the
            // one used in Verify.
            dataStore.Add("Collapsed", ControlElement.As<RadOrgChartNode>().Collapsed);
        }

        /// <summary>
        /// This function should perform any verification using the extracted data. It will be run
        /// during an automated execution run in order to verify automatically the desired results.
        /// </summary>
        /// <param name="dataStore"></param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Passes when the live Collapsed value equals the expectation stored in IsOrIsNot.
            bool expected = this.IsOrIsNot == SimpleBooleanLogic.Is;
            bool actual = dataStore.GetValue<bool>("Collapsed");

            return GenerateVerificationResult(actual, expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new NodeCollapsedQuickTask() };
        }

        public override void ToCode()
        {
            // Generated code reads Collapsed from the node, mirroring ExtractData.
            ToCode(typeof(RadOrgChartNode), "Collapsed");
        }

        #endregion
    }
}
