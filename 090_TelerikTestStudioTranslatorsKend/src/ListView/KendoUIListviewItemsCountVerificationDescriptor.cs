using System;
using System.ComponentModel;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using System.Runtime.Serialization;
using Telerik.TestingFramework.Controls.KendoUI;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestStudio.Translators.KendoUI.Properties;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;

namespace Telerik.TestStudio.Translators.KendoUI.ListView
{
    /// <summary>
    /// The data contract name is stored with saved tests and must stay fixed.
    /// </summary>
    [DataContract(Name = "KendoUIListviewItemsCountVerificationDescriptor")]
    [Serializable]
    public class KendoUIListviewItemsCountVerificationDescriptor : KendoUINumberComparerVerificationDescriptor
    {
        #region Ctors
        private int count;
        /// <summary>
        /// Initializes a new instance of the <see cref="KendoUIListviewItemsCountVerificationDescriptor"/> class.
        /// </summary>
        public KendoUIListviewItemsCountVerificationDescriptor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KendoUIListviewItemsCountVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="kendoListView">The kendo ListView.</param>
        /// <param name="count">The count.</param>
        public KendoUIListviewItemsCountVerificationDescriptor(Element kendoListView,int count) : base(kendoListView)
        {
            this.count = count;
            // Registers the list view control type so generated code can access it by ControlName.
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoListView)); 
        }
        #endregion

        #region properties (3)
        /// <summary>
        /// Get or set the items count of the ListView. 
        /// </summary>
        [DataMember(Name = "ItemsCount")]
        [Category("Behavior")]
        [Description("Get or set the items count of the ListView.")]
        [DataDriven]
        public int ItemsCount
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged("ItemsCount"); 
            }
        }

        #endregion

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get 
            {
                // Extraction steps show a short label; other steps show the comparison and expected
                // count, e.g. "'Equals' '5'" for a count of 5.
                if (StepType == AutomationDescriptorType.Extraction)
                    return "Items Count";
                else
                    return string.Format("ListView items count (current page) '{0}' '{1}'",CompareType, ItemsCount); 
            }
        }

        /// <summary>
        /// Executes the when looking for modification.
        /// </summary>
        /// <param name="targetHost">The target host.</param>
        /// <param name="dataStore">The data store.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The count reflects only the items rendered on the current page, as the description
            // says.
            int count = ControlElement.As<KendoListView>().ItemsCount;
            dataStore.Add("ItemsCount", count);  
        }

        /// <summary>
        ///Description of the failure message that shall get logged upon execution failure
        /// </summary>
        protected override string FailureMessage
        {
            get { return "Items count verification failed"; }
        }

        /// <summary>
        /// Gets the quick tasks.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[] { new ItemsCountQuickTask(), };
        }

        /// <summary>
        /// Verifies the specified data store.
        /// </summary>
        /// <param name="dataStore">The data store.</param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int capturedCount = dataStore.GetValue<int>("ItemsCount");
            // The expected value comes from BindData, so a data-driven binding can replace the
            // stored ItemsCount at run time.
            int verifyCount = BindData<int>("ItemsCount");

            return GenerateVerificationResult(capturedCount,verifyCount);

        }

        /// <summary>
        /// Generates Code DOM for this verification
        /// </summary>
        public override void ToCode()
        {
            // The property name and data key are the same string; both must match the key used in
            // ExtractData.
            ToCode(typeof(KendoListView), "ItemsCount", "ItemsCount", true); 
        }
    }
}
