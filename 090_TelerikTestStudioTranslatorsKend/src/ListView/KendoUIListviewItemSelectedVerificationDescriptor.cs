using System;
using System.ComponentModel;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.TestStudio.Translators.KendoUI.Properties;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.TestStudio.Translators.KendoUI.ListView
{
    /// <summary>
    /// The data contract name is stored with saved tests and must stay fixed.
    /// </summary>
    [DataContract(Name = "KendoUIListviewItemSelectedVerificationDescriptor")]
    [Serializable]
    public class KendoUIListviewItemSelectedVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        private int index = 0; 

        /// <summary>
        /// The state flag becomes Is or IsNot; the index only feeds the description.
        /// </summary>
        public KendoUIListviewItemSelectedVerificationDescriptor(Element kendoListviewItem, bool state, int index)
            : base(kendoListviewItem)
        {
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.index = index; 
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoListViewItem));
        }
        public KendoUIListviewItemSelectedVerificationDescriptor()
        {
        }

        #region properties (3)

        /// <summary>
        /// Gets or sets the current ListviewItem index.
        /// </summary>
        /// <value>The index.</value>
        [DataMember(Name = "ListviewItemIndex")]
        [Category("Behavior")]
        [Description("The current ListviewItem index.")]
        public int ListviewItemIndex
        {
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged("ListviewItemIndex");
            }
        }
        #endregion

        
        /// <summary>
        /// Gets the description
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get
            {
            if (StepType == AutomationDescriptorType.Extraction)
                return "ListviewItem state";
            else
                return string.Format("ListViewItem with index'{0}' {1} Selected", ListviewItemIndex, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"); 
            }
        }


        /// <summary>
        ///Description of the failure message that shall get logged upon execution failure
        /// </summary>
        protected override string FailureMessage
        {
            get { return "ListViewItem Selected verification failed"; }
        }

        /// <summary>
        /// Gets the quick tasks.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[] { new IsSelectedQuickTask(), };
        }

        /// <summary>
        /// Executes the when looking for modification.
        /// </summary>
        /// <param name="targetHost">The target host.</param>
        /// <param name="dataStore">The data store.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
           // The selected flag is read from the stored element, not looked up by
           // ListviewItemIndex.
           bool selectedResult = ControlElement.As<KendoListViewItem>().Selected; 
           dataStore.Add("IsSelected",selectedResult);
        }

        /// <summary>
        /// Verify the selected state of a ListView item
        /// </summary>
        /// <param name="dataStore"></param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool isSelectedCondition = dataStore.GetValue<bool>("IsSelected");
            // The expected value comes only from IsOrIsNot: Is expects true, IsNot expects false.
            bool isSelected = this.IsOrIsNot == SimpleBooleanLogic.Is;

            return GenerateVerificationResult(isSelectedCondition, isSelected);
        }

        /// <summary>
        /// Generates Code DOM for this verification
        /// </summary>
        public override void ToCode()
        {
            // Generated code checks the Selected property of the item.
            ToCode(typeof(KendoListViewItem), "Selected"); 
        }
    }
}
