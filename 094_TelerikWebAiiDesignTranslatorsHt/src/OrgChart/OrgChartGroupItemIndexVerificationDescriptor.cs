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
    /// This object defines a verification where we have a string of text from a selected
    /// OrgChart node and a expected value. We will then compare these values amongst each other using
    /// the built in SimpleStringCompare enum.
    /// </summary>
    [Serializable]
    [DataContract(Name = "OrgChartGroupItemIndexVerificationDescriptor")]
    public class OrgChartGroupItemIndexVerificationDescriptor : StringComparerVerificationDescriptor
    {
        #region Members

        //Private property data member. Use the relavent Public accessor
        private string itemText;
        /// <summary>
        /// The text is shown in the description only. Verify compares the index alone.
        /// </summary>
        private string itemIndex;
      
        #endregion //Members

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public OrgChartGroupItemIndexVerificationDescriptor()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public OrgChartGroupItemIndexVerificationDescriptor(Element list, string nodeText, string nodeIndex)
            : base("RadOrgChartItem", list)
        {
            // The base is given the control name "RadOrgChartItem", while the registered custom
            // type is RadOrgChartGroupItem.
            itemText = nodeText;
            itemIndex = nodeIndex;

            // Just to make sure the control type is correctly set always
            TargetsCustomControlTypes.Add(ControlName, typeof(RadOrgChartGroupItem));
        }

        #endregion //Constructors

        #region Public Properties

        /// <summary>
        /// Get or set the OrgChart group item text.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set the OrgChart group item text.")]
        [ReadOnly(true)]
        [DataDriven]
        [DataMember(Name="Text")]
        public string GroupItemText
        {
            get
            {
                return itemText;
            }
            set
            {
                itemText = value;
                this.OnPropertyChanged("GroupItemText");
            }
        }

        /// <summary>
        /// Get or set the OrgChart group index.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set the OrgChart group item index.")]
        [DataMember(Name = "GroupItemIndex")]
        public string GroupItemIndex
        {
            get
            {
                return itemIndex;
            }
            set
            {
                itemIndex = value;
                this.OnPropertyChanged("GroupItemIndex");
            }
        }
        
        #endregion //Public Properties

        #region Protected Overrides

        /// <summary>
        /// Example: text "Sales", CompareType Exact and index "2" give "node 'Sales' index 'Exact'
        /// '2'.".
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("node '{0}' index", GroupItemText);
                }
                else
                {
                    return string.Format("node '{0}' index '{1}' '{2}'.",
                        this.GroupItemText, this.CompareType, this.GroupItemIndex);
                }
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("OrgChart group item index '{0}' verification failed", this.CompareType); }
        }

        /// <summary>
        /// This is the function that verification/actions need to implement to extract data
        /// from the controls.
        /// </summary>
        /// <param name="targetHost"></param>
        /// <param name="dataStore"></param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The index is stored as a string and compared as text, so "02" and "2" differ under
            // an exact match.
            string index = ControlElement.As<RadOrgChartGroupItem>().Index;

            // Always use the same data names in order to access the extracted data in the
            // verify function.
            dataStore.Add("ItemIndex", index);
        }

        /// <summary>
        /// This function should perform any verification using the extracted data. It will be run
        /// during an automated execution run in order to verify automatically the desired results.
        /// </summary>
        /// <param name="dataStore"></param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Retrieve the extracted item index
            string actual = dataStore.GetValue<string>("ItemIndex");

            // BindData lets a data-driven run supply the expected index. Otherwise it falls back
            // to the property value.
            string expected = BindData<string>("GroupItemIndex");
            return GenerateVerificationResult(actual, expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new OrgChartGroupItemIndexQuickTask() };
        }

        public override void ToCode()
        {
            // Generated code compares RadOrgChartGroupItem.Index with the GroupItemIndex property.
            ToCode(typeof(RadOrgChartGroupItem), "Index", "GroupItemIndex");
        }

        #endregion
    }
}
