using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    /// <summary>
    /// Defines the descriptor for the RadRibbonBarGroup.ItemCount property.
    /// </summary>
    [Serializable]
    [DataContract(Name = "GroupItemCountCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class GroupItemCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        #region Fields
        /// <summary>
        /// count is the expected item count. Serialized steps are matched against the data contract
        /// name GroupItemCountCountVerificationDescriptor, not the class name, so changing it would
        /// break saved steps.
        /// </summary>
        int count;
        int index;
        int tabIndex;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of GroupItemCountVerificationDescriptor.
        /// </summary>
        public GroupItemCountVerificationDescriptor()
        {
            // Unlike the other descriptors here, the parameterless constructor also registers the
            // group wrapper type, so an instance built this way has it registered as well.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadRibbonBarGroup));
        }

        /// <summary>
        /// Creates a new instance of GroupItemCountVerificationDescriptor.
        /// </summary>
        public GroupItemCountVerificationDescriptor(Element group, int count, int tabIndex, int groupIndex) : base(group)
        {
            // The parameter order is count, then tabIndex, then groupIndex.
            this.count = count;
            this.index = groupIndex;
            this.tabIndex = tabIndex;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadRibbonBarGroup));
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Group item count.
        /// </summary>
        [DataDriven]
        [SentenceParam(ParamName = "count?", IsExtractedValue = true), DataMember, Description("The Group item count.")]
        [Category("Behavior")]
        public int ItemCount
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged("ItemCount");
            }
        }

        /// <summary>
        /// Gets or sets the index of the ribbon bar group to validate.
        /// </summary>
        [DataDriven]
        [DataMember(Name = "GroupIndex"), Description("Get or set the group index to validate.")]
        [Category("Behavior")]
        public int GroupIndex
        {
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged("GroupIndex");
            }
        }

        /// <summary>
        /// Gets or sets the ribbon bar tab index to validate.
        /// </summary>
        [DataDriven]
        [DataMember(Name = "TabIndex"), Description("Get or set the tab index to validate.")]
        [Category("Behavior")]
        public int TabIndex
        {
            get { return tabIndex; }
            set
            {
                tabIndex = value;
                OnPropertyChanged("TabIndex");
            }
        }
        /// <summary>
        /// Returns the displayed step instance name based on step type.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // Example: tab 0, group 1, count 5 gives "tab'0'->group'1''5' item count".
                    return String.Format("tab'{0}'->group'{1}''{2}' item count", TabIndex, GroupIndex, ItemCount);
                }
                // The CompareType value is printed between the words "item count" and the expected
                // number.
                return String.Format("tab'{0}'->group'{1}' item count '{2}' '{3}'.", TabIndex, GroupIndex, CompareType, ItemCount);
            }
        }

        protected override string FailureMessage
        {
            // The message names the comparison mode but not the group or the tab index.
            get { return String.Format("{0}: '{1}' item count verification failed", "RibbonBarGroup", CompareType); }
        }
        #endregion
        #region Snapshot and verification

        //Extract states and any numeric or text values.  
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadRibbonBarGroup groupCTL = ControlElement.As<RadRibbonBarGroup>();
            int itemCount = groupCTL.ItemCount;
            dataStore.Add("ItemCount", itemCount);
        }

        //The method that peforms the actual verification. 
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int rcvd = dataStore.GetValue<int>("ItemCount");
            // The expected count is read through BindData for ItemCount rather than from the count
            // field, matching the [DataDriven] property.
            int expected = BindData<int>("ItemCount");

            // The received count goes first and the expected count second.
            return GenerateVerificationResult(rcvd, expected);
        }

        #endregion

        /// <summary>
        /// Called by the Runtime to launch the descriptor's quick task UI
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new RibbonBarGroupItemCountQuickTask() };
        }

        /// <summary>
        /// Called by ActionModel runtime to generate a unit test code implementation of this action.
        /// </summary>
        public override void ToCode()
        {
            //Return a language-independent descriptor model 
            //and the framework will generate code for any language supported.
            ToCode(typeof(RadRibbonBarGroup), "ItemCount", "ItemCount", false);
        }
    }
}
