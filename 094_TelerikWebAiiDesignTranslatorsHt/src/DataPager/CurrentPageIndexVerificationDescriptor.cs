namespace Telerik.WebAii.Design.Translators.Html.DataPager
{
    using System;
    using System.ComponentModel;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a verification for checking the current page index in RadDataPager.
    /// </summary>
    [Serializable]
    [DataContract(Name = "CurrentPageIndexVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadDataPager")]
    [Sentence("Current page index.", "Current page index {CompareType} {PageIndex}")]
    public class CurrentPageIndexVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Fields

        /// <summary>
        /// Stores the expected page index compared against the live CurrentPageIndex.
        /// </summary>
        private int index;

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of CurrentPageIndexVerificationDescriptor.
        /// </summary>
        /// <param name="dataPager">The RadDataPager element.</param>
        /// <param name="currentPageIndex">The current page index.</param>
        public CurrentPageIndexVerificationDescriptor(Element dataPager, int currentPageIndex)
            : base(dataPager)
        {
            this.index = currentPageIndex;

            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadDataPager));
        }

        /// <summary>
        /// Creates an instance of CurrentPageIndexVerificationDescriptor
        /// </summary>
        public CurrentPageIndexVerificationDescriptor()
        {
        }

        #endregion

        #region Props

        /// <summary>
        /// Gets or sets the current page index.
        /// </summary>
        [SentenceParam("Index?", IsExtractedValue = true)]
        [Description("The current page index.")]
        [DataDriven]
        [Category("Behavior")]
        [DataMember(Name = "PageIndex")]
        public int PageIndex
        {
            get { return this.index; }
            set
            {
                this.index = value;
                this.OnPropertyChanged("PageIndex");
            }
        }

        /// <summary>
        /// Gets a message that describes this specific object instance.
        /// </summary>
        protected override string Description
        {
            get
            {
                // An extraction step is described without its comparison or expected value.
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "current page index";

                return string.Format("current page index '{0}' '{1}'.", this.CompareType, this.PageIndex);
            }
        }

        /// <summary>
        /// Gets a message when the verification is completed but failed.
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format("current page index '{0}' verification failed", this.CompareType); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the usefull tasks for this context.
        /// </summary>
        /// <returns>An array of quick tasks.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            CurrentPageIndexQuickTask calendarSelectedDateQuickTask = new CurrentPageIndexQuickTask();
            return new IQuickTask[] { calendarSelectedDateQuickTask };
        }

        /// <summary>
        /// Extracts the control property value in order to be verify later.
        /// </summary>
        /// <param name="dataStore">The descriptor value store.</param>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The store key "PageIndex" must match the key read back in Verify.
            dataStore.Add("PageIndex", this.ControlElement.As<RadDataPager>().CurrentPageIndex);
        }

        /// <summary>
        /// Verifies this verification descriptor and returns the verification result.
        /// </summary>
        /// <param name="dataStore">The extracted values.</param>
        /// <returns>A verification result.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actual = dataStore.GetValue<int>("PageIndex");
            // The expected value goes through BindData under "PageIndex", the name used by the
            // property's DataMember.
            int expected = base.BindData<int>("PageIndex");

            return this.GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Converts this object to its equivalent code representation in the form of a test automation high-level language.
        /// </summary>
        public override void ToCode()
        {
            // "CurrentPageIndex" is the RadDataPager property read in generated code, and
            // "PageIndex" is this descriptor's property holding the expected value.
            base.ToCode(typeof(RadDataPager), "CurrentPageIndex", "PageIndex");
        }

        /// <summary>
        /// Gets the extended information for the data binding editor.
        /// </summary>
        /// <param name="valueStore">The value store.</param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Called by sentence context menu when a specified sentence parameter has changed.
        /// </summary>
        /// <param name="param">The parameter that has changed.</param>
        /// <param name="context">The current sentence.</param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Only a change of CompareType on a live descriptor reloads the expected index from
            // the control. Other parameter changes are ignored.
            if (context.HasLiveDescriptor)
            {
                if (param.Property.Name == "CompareType")
                {
                    RadDataPager dataPager = this.ControlElement.As<RadDataPager>();
                    context.Params["PageIndex"].Value = dataPager.CurrentPageIndex;
                }
            }
        }

        /// <summary>
        /// Called by sentence when the sentence is loaded.
        /// </summary>
        /// <param name="context">The current sentence.</param>
        public void OnSentenceLoad(Sentence context)
        {
            // Copies the stored comparison into the sentence when it loads, so the editor shows
            // the saved CompareType.
            context.Params["CompareType"].Value = this.CompareType;
        }

        #endregion 
    }
}
