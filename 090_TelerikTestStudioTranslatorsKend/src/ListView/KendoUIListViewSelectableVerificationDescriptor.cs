/*
 * Verifies the selection mode a Kendo list view reports through its Selectable string. ExtractData
 * stores the live value under the key ListViewSelectable. Verify reads that value back and
 * compares it with the expected value bound under the same name, and the Is/IsNot setting decides
 * whether a match passes. The IsSelectable quick task creates this step from the current value,
 * and ToCode emits the same check against KendoListView.Selectable.
 */
using System;
using System.ComponentModel;
using Telerik.TestStudio.Translators.KendoUI.Common;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestingFramework.Controls.KendoUI;

namespace Telerik.TestStudio.Translators.KendoUI.ListView
{
    [DataContract(Name = "KendoUIListViewSelectableVerificationDescriptor")]
    [Serializable]
    public class KendoUIListViewSelectableVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        private string selectable; 
        
        public KendoUIListViewSelectableVerificationDescriptor(Element kendoListView, bool state,string selectable)
            : base(kendoListView)
        {
            // true maps to Is and false to IsNot.
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.selectable = selectable; 
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoListView));
        }
        public KendoUIListViewSelectableVerificationDescriptor()
        {
        }

        #region properties (3)

        /// <summary>
        /// Gets or sets the ListView selection option
        /// </summary>
        [DataMember(Name = "ListViewSelectable")]
        [Category("Behavior")]
        [Description("The current Listview selection option.")]
        [DataDriven]
        public string ListViewSelectable
        {
            get { return selectable; }
            set
            {
                selectable = value;
                // Notifies under the property name, which is also the DataMember name and the key
                // the other methods use.
                OnPropertyChanged("ListViewSelectable");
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
                // Extraction steps get a fixed label. Other steps spell out the expectation, for
                // example "Current ListView selection is 'multiple'" for an Is step with that
                // value.
                if (StepType == AutomationDescriptorType.Extraction)
                    return "Listview state";
                else
                    return string.Format("Current ListView selection {0} '{1}' ", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", ListViewSelectable); 
            }
        }


        /// <summary>
        ///Description of the failure message that shall get logged upon execution failure
        /// </summary>
        protected override string FailureMessage
        {
            get { return "ListView Selectable verification failed"; }
        }

        /// <summary>
        /// Gets the quick tasks.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // A single quick task, which captures the current mode when it is initialized.
            return new KendoUIQuickTask[] { new IsSelectableQuickTask(), };
        }

        /// <summary>
        /// Executes the when looking for modification.
        /// </summary>
        /// <param name="targetHost">The target host.</param>
        /// <param name="dataStore">The data store.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            string selectableResult = ControlElement.As<KendoListView>().Selectable;
            // This key string must match the one Verify reads through dataStore.GetValue.
            dataStore.Add("ListViewSelectable", selectableResult);        }

        /// <summary>
        /// Verify the selection option of a ListView
        /// </summary>
        /// <param name="dataStore"></param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string capturedSelectable = dataStore.GetValue<string>("ListViewSelectable");
            // The expected value is fetched through BindData under the same name as the DataDriven
            // property.
            string verifySelectable = BindData<string>("ListViewSelectable");

            // The base class turns the captured and expected strings into a result, applying the
            // Is/IsNot setting.
            return GenerateVerificationResult(capturedSelectable, verifySelectable); 

        }


        /// <summary>
        /// Generates Code DOM for this verification
        /// </summary>
        public override void ToCode()
        {
            // Generated code reads KendoListView.Selectable and compares it with the bound
            // ListViewSelectable value.
            ToCode(typeof(KendoListView), "Selectable", BindDataCode("ListViewSelectable"));
        }
    }
}
