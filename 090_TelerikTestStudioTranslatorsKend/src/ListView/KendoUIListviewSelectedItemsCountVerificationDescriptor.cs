using System;
using System.ComponentModel;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestStudio.Translators.KendoUI.Common;
using System.Runtime.Serialization;
using Telerik.TestingFramework.Controls.KendoUI;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.KendoUI.Properties;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.TestStudio.Translators.KendoUI.ListView
{
    /// <summary>
    /// The data contract name is stored with saved tests and must stay fixed.
    /// </summary>
    [DataContract(Name = "KendoUIListviewSelectedItemsCountVerificationDescriptor")]
    [Serializable]
    public class KendoUIListviewSelectedItemsCountVerificationDescriptor : KendoUINumberComparerVerificationDescriptor
    {
        #region Ctors
        private int count;
        /// <summary>
        /// Initializes a new instance of the <see cref="KendoUIListviewSelectedItemsCountVerificationDescriptor"/> class.
        /// </summary>
        public KendoUIListviewSelectedItemsCountVerificationDescriptor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KendoUIListviewSelectedItemsCountVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="kendoListView">The kendo ListView.</param>
        /// <param name="count">The count.</param>
        public KendoUIListviewSelectedItemsCountVerificationDescriptor(Element kendoListView, int count)
            : base(kendoListView)
        {
            this.count = count;
            // Registers the list view control type for generated code.
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoListView)); 
        }
        #endregion

        #region properties (3)
        /// <summary>
        /// Get or set the items count of the ListView. 
        /// </summary>
        [DataMember(Name = "SelectedItemsCount")]
        [Category("Behavior")]
        [Description("Get or set the items count of the ListView.")]
        [DataDriven]
        public int SelectedItemsCount
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged("SelectedItemsCount"); 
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
                // Extraction steps show a short label; otherwise the text shows the expected count, e.g.
                // "'2'" for two selected items.
                if (StepType == AutomationDescriptorType.Extraction)
                    return "SelectedItems Count";
                else
                    return string.Format("ListView selected items count '{0}'", SelectedItemsCount);

            }
        }

        /// <summary>
        /// Executes the when looking for modification.
        /// </summary>
        /// <param name="targetHost">The target host.</param>
        /// <param name="dataStore">The data store.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the live count of selected items from the list view at run time.
            int count = ControlElement.As<KendoListView>().SelectedItemsCount;
            dataStore.Add("SelectedItemsCount", count);
        }

        /// <summary>
        ///Description of the failure message that shall get logged upon execution failure
        /// </summary>
        protected override string FailureMessage
        {
            get { return "SelectedItems count verification failed"; }
        }

        /// <summary>
        /// Gets the quick tasks.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[] { new SelectedItemsCountQuickTask(), };
        }

        /// <summary>
        /// Verifies the specified data store.
        /// </summary>
        /// <param name="dataStore">The data store.</param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int capturedCount = dataStore.GetValue<int>("SelectedItemsCount");
            // BindData lets a data-driven binding replace the stored expected count.
            int verifyCount = BindData<int>("SelectedItemsCount");

            return GenerateVerificationResult(capturedCount, verifyCount);

        }

        /// <summary>
        /// Generates Code DOM for this verification
        /// </summary>
        public override void ToCode()
        {
            // The property name and data key are the same, matching the key written in
            // ExtractData.
            ToCode(typeof(KendoListView), "SelectedItemsCount", "SelectedItemsCount", true); 
        }

    }
}
