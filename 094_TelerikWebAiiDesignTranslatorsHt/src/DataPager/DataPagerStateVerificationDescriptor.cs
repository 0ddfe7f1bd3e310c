namespace Telerik.WebAii.Design.Translators.Html.DataPager
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represent a RadDataPager state verification action.
    /// </summary>
    [Serializable]
    [DataContract(Name = "DataPagerStateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadDataPager")]
    [Sentence("Page count or size.", "{CountOrSize} {CompareType} {CountOrSizeValue}")]
    public class DataPagerStateVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Fields

        /// <summary>
        /// The countOrSize field selects whether PageCount or PageSize is checked. One descriptor
        /// serves both.
        /// </summary>
        private PagerStateType countOrSize;
        private int countOrSizeValue;

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of DataPagerStateVerificationDescriptor.
        /// </summary>
        /// <param name="radDataPager">The RadDataPager element.</param>
        /// <param name="countOrSize">PageCount or PageSize verification.</param>
        /// <param name="countOrSizeValue">The PageCount or PageSize value.</param>
        public DataPagerStateVerificationDescriptor(Element radDataPager, PagerStateType countOrSize, int countOrSizeValue)
            : base(radDataPager)
        {
            this.countOrSize = countOrSize;
            this.countOrSizeValue = countOrSizeValue;

            base.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadDataPager));
        }

        /// <summary>
        /// Initializes a new instance of DataPagerStateVerificationDescriptor.
        /// </summary>
        public DataPagerStateVerificationDescriptor()
        {
            base.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadDataPager));
        }

        #endregion

        #region Props

        /// <summary>
        /// Gets or sets a value indicating whether the verification is for PageSize or PageCount.
        /// </summary>
        [Category("Behavior")]
        [Description("PageCount or PageSize.")]
        [SentenceParam("Count/Size?", IsExtractedValue = true)]
        [DataMember(Name = "CountOrSize")]
        public PagerStateType CountOrSize
        {
            get { return this.countOrSize; }
            set
            {
                this.countOrSize = value;
                this.OnPropertyChanged("CountOrSize");
            }
        }

        /// <summary>
        /// Gets or sets the value of the PageCount or PageSize
        /// </summary>
        [DataMember(Name = "CountOrSizeValue")]
        [DataDriven]
        [Category("Behavior")]
        [Description("PageCount or PageSize.")]
        [SentenceParam("value?", IsExtractedValue = true)]
        public int CountOrSizeValue
        {
            get { return this.countOrSizeValue; }
            set
            {
                this.countOrSizeValue = value;
                this.OnPropertyChanged("CountOrSizeValue");
            }
        }

        /// <summary>
        /// Gets a message that describes this specific object instance.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    // An extraction step is described without its comparison or value. Only PageCount
                    // reads "count"; every other value reads "size".
                    return string.Format("current page {0} of the DataPager", this.CountOrSize == PagerStateType.PageCount ? "count" : "size");
                }

                return string.Format("current page {0} of the DataPager '{1}' '{2}'", this.CountOrSize == PagerStateType.PageCount ? "count" : "size",
                    this.CompareType, this.CountOrSizeValue.ToString());
            }
        }

        /// <summary>
        /// Gets a message when the verification is completed but failed.
        /// </summary>
        protected override string FailureMessage
        {
            get { return "RadDataPager state verification failed."; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the usefull tasks for this context.
        /// </summary>
        /// <returns>An array of quick tasks.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[0];
        }

        /// <summary>
        /// Extracts the control property value in order to be verify later.
        /// </summary>
        /// <param name="dataStore">The descriptor value store.</param>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadDataPager dataPager = this.ControlElement.As<RadDataPager>();
            // Only PageSize and PageCount store a value. Any other PagerStateType leaves no
            // "CountOrSize" entry for Verify.
            switch (this.CountOrSize)
            {
                case PagerStateType.PageSize:
                    dataStore.Add("CountOrSize", dataPager.PageSize);
                    break;
                case PagerStateType.PageCount:
                    dataStore.Add("CountOrSize", dataPager.PageCount);
                    break;
            }
        }

        /// <summary>
        /// Verifies this verification descriptor and returns the verification result.
        /// </summary>
        /// <param name="dataStore">The extracted values.</param>
        /// <returns>A verification result.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Here "CountOrSize" is the store key written by ExtractData, and it holds the
            // measured number.
            int actual = dataStore.GetValue<int>("CountOrSize");
            // The expected value is read straight from the field, not through BindData.
            int expected = this.countOrSizeValue;

            return this.GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Converts this object to its equivalent code representation in the form of a test automation high-level language.
        /// </summary>
        public override void ToCode()
        {
            // The enum name becomes the RadDataPager property used in generated code, so PageCount
            // and PageSize must keep matching those property names.
            base.ToCode(typeof(RadDataPager), this.CountOrSize.ToString(), "CountOrSizeValue");
        }

        /// <summary>
        /// Gets the extended information for the data binding editor.
        /// </summary>
        /// <param name="valueStore">The value store.</param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            RadDataPager dataPager = this.ControlElement.As<RadDataPager>();
            // Both live figures are offered to the editor, count first, then size, whichever kind
            // is selected.
            List<int> val = new List<int>();
            val.Add(dataPager.PageCount);
            val.Add(dataPager.PageSize);
            valueStore.Add("CountOrSizeValue", val);
        }

        /// <summary>
        /// Called by sentence context menu when a specified sentence parameter has changed.
        /// </summary>
        /// <param name="param">The parameter that has changed.</param>
        /// <param name="context">The current sentence.</param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                if (param.Property.Name == "CountOrSize")
                {
                    RadDataPager dataPager = this.ControlElement.As<RadDataPager>();
                    // Uses the newly chosen kind from param and fills in the control's current
                    // figure for it. Unknown kinds leave the value alone.
                    switch ((PagerStateType)param.Value)
                    {
                        case PagerStateType.PageCount:
                            context.Params["CountOrSizeValue"].Value = dataPager.PageCount;
                            break;
                        case PagerStateType.PageSize:
                            context.Params["CountOrSizeValue"].Value = dataPager.PageSize;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Called by sentence when the sentence is loaded.
        /// </summary>
        /// <param name="context">The current sentence.</param>
        public void OnSentenceLoad(Sentence context)
        {
            // Restores both the saved comparison and the saved count/size choice when the sentence
            // loads.
            context.Params["CompareType"].Value = this.CompareType;
            context.Params["CountOrSize"].Value = this.CountOrSize;
        }

        #endregion
    }
}
