/*
 * Checks a RadWindow's status text against an expected string using a selectable comparison.
 * ExtractData copies the live Status into the value store. Verify later compares that copy with
 * the expected value resolved through BindData and leaves the result to the base
 * GenerateVerificationResult. OnSentenceLoad pre-fills a newly authored live step with the
 * window's current status.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Window
{
    /// <summary>
    /// This DataContract name differs from the class name and is what serialized steps record, so
    /// it has to stay the same for stored steps to load.
    /// </summary>
    [Serializable]
    [DataContract(Name = "StatusNewVerificationDescriptor")]
    [Sentence("Window status", "Window status {CompareType} {Status}")]
    public class StatusStringCompareVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Backing field for Status; holds the expected text, never the extracted one.
        /// </summary>
        private string expectedValue;
        #region Constructors
        /// <summary>
        /// Only this constructor adds RadWindow to TargetsCustomControlTypes; the parameterless one
        /// does not.
        /// </summary>
        public StatusStringCompareVerificationDescriptor(Element radWindow, string expectedValue) :
            base(radWindow)
        {
            this.expectedValue = expectedValue;

            this.TargetsCustomControlTypes.Add(ControlName,
                typeof(RadWindow));
        }

        /// <summary>
        /// Needed for any serialization of actions to work
        /// Serialization uses this constructor and the Deserialization
        /// constructor to do its work.
        /// </summary>
        public StatusStringCompareVerificationDescriptor() : base() { }
        #endregion

        #region Public Properties
        [DataMember(Name = "Status")]
        [Category("Behavior")]
        [Description("The status of the Window.")]
        [DataDriven]
        [SentenceParam("Status?", IsExtractedValue = true)]
        public string Status
        {
            get { return this.expectedValue; }
            set
            {
                this.expectedValue = value;
                this.OnPropertyChanged("Status");
            }
        } 
        #endregion 

        #region Protected Properties
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "status";
                }
                // The extra quote characters wrap the compare type, so with Status "Loading" both
                // values appear quoted: "RadWindow status '<compare type>' 'Loading'."
                return String.Format("RadWindow status {0} '{1}'.", '\'' + this.CompareType.ToString() + '\'', this.Status);
            }
        }
        
        protected override string FailureMessage
        {
            get { return "RadWindow: Status verification failed"; }
        } 
        #endregion

        #region Public Methods
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            {
                new StatusStringCompareQuickTask ()
            };
        }

        /// <summary>
        /// Stores the live status under "Status", the key Verify reads back.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("Status", this.ControlElement.As<RadWindow>().Status);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Expected comes from BindData by property name rather than straight from the field;
            // actual comes from the store filled by ExtractData.
            string expectedValue = this.BindData<string>("Status");
            string actualValue = dataStore.GetValue<string>("Status");
            return this.GenerateVerificationResult(actualValue, expectedValue);
        }

        public override void ToCode()
        {
            // The generated code reads the RadWindow Status property and compares it with this
            // descriptor's Status.
            this.ToCode(typeof(RadWindow), "Status", "Status");
        }

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            
        }

        public void OnParameterChanged(SentenceParam param, Sentence constatus)
        {
          
        }

        public void OnSentenceLoad(Sentence constatus)
        {
            // Acts only for a live descriptor whose Status is still unset, so loading a step never
            // overwrites a value the user already entered.
            if (constatus.HasLiveDescriptor && !constatus.Params["Status"].IsSet)
            {
                constatus.Params["CompareType"].Value = this.CompareType;
                constatus.Params["Status"].Value = this.ControlElement.As<RadWindow>().Status;
            }
        }
        #endregion
    }
}
