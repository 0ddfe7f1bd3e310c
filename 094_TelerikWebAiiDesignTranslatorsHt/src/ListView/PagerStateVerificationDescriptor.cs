using System;
using System.Collections.Generic;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ListView
{
    /// <summary>
    /// Step descriptor that checks either the list view's page count or its page size against an
    /// expected number, using the comparison chosen in CompareType.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "PagerStateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadListView")]
    [Sentence("Page count or size", "{CountOrSize} {CompareType} {CountOrSizeValue}")]
    public class PagerStateVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        private PagerStateType countOrSize;
        private int countOrSizeValue;

        public PagerStateVerificationDescriptor(Element radListView, PagerStateType countOrSize, int countOrSizeValue)
            : base(radListView)
        {
            this.countOrSize = countOrSize;
            this.countOrSizeValue = countOrSizeValue;
            // Every construction path registers the control type under ControlName, so the
            // descriptor resolves its target as a RadListView whichever constructor ran.
            this.TargetsCustomControlTypes.Add(ControlName,typeof(RadListView));
        }

        /// <summary>
        /// Parameterless constructor used when the descriptor is rebuilt from a saved test; the
        /// fields keep their defaults until the data members are restored.
        /// </summary>
        public PagerStateVerificationDescriptor() : base()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadListView));
        }

        [Description("PageCount or PageSize.")]
        [SentenceParam("Count/Size?", IsExtractedValue = true)]
        [Category("Behavior")]
        [System.Runtime.Serialization.DataMember(Name = "CountOrSize")]
        public PagerStateType CountOrSize
        {
            get { return countOrSize; }
            set { countOrSize = value; OnPropertyChanged("CountOrSize"); }
        }

        /// <summary>
        /// Expected number for the comparison; whether it means a page count or a page size depends
        /// on CountOrSize.
        /// </summary>
        [SentenceParam("value?", IsExtractedValue = true)]
        [DataDriven]
        [System.Runtime.Serialization.DataMember(Name = "CountOrSizeValue")]
        [Category("Behavior")]
        [Description("PageCount or PageSize.")]
        public int CountOrSizeValue
        {
            get { return countOrSizeValue; }
            set { countOrSizeValue = value; OnPropertyChanged("CountOrSizeValue"); }
        }

        protected override string Description
        {
            get
            {
                //if we are rendering the descriptor as an extraction step ("AutomationDescriptorType.Extraction")
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // The extraction step leaves out the comparison and the expected value, so only the
                    // property being checked is shown.
                    return String.Format("Current page {0} of the ListView",
                        (CountOrSize == PagerStateType.PageCount ? "count" : "size"));
                }
                else
                {
                    return String.Format("Current page {0} of the ListView '{1}' '{2}'",
                        (CountOrSize == PagerStateType.PageCount ? "count" : "size"),CompareType,CountOrSizeValue);
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadListView pager state verification failed.";
            }
        }

        #region AutomationDescriptor methods

        /// <summary>
        /// No quick tasks are offered from this descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[0];
        }

        /// <summary>
        /// Implements the Data Extraction of this verification
        /// </summary>
        /// <param name="targetHost"></param>
        /// <param name="dataStore"></param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the live value from the page into the store under the same "CountOrSize" key
            // whichever property is chosen, so Verify can read it without knowing which one was
            // extracted.
            RadListView radListView = this.ControlElement.As<RadListView>();

            // A CountOrSize value outside the two handled cases adds nothing to the store, so the
            // later GetValue in Verify has no entry to read.
            switch (this.CountOrSize)
            {
                case PagerStateType.PageSize:
                    dataStore.Add("CountOrSize", radListView.PageSize);
                    break;
                case PagerStateType.PageCount:
                    dataStore.Add("CountOrSize", radListView.PageCount);
                    break;
            }
        }

        /// <summary>
        /// Implements the Verification of this descriptor
        /// </summary>
        /// <param name="dataStore"></param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The extracted control value goes first and the stored expectation second; the base
            // class compares them with CompareType.
            int controlValue = dataStore.GetValue<int>("CountOrSize");
            int appValue = countOrSizeValue;
            return base.GenerateVerificationResult(controlValue, appValue);
        }

        /// <summary>
        /// Implements the Code Generation of this verification
        /// </summary>
        public override void ToCode()
        {
            // Generated code reads the property named by the enum value, PageCount or PageSize,
            // and compares it with the data member "CountOrSizeValue".
            ToCode(typeof(RadListView), this.CountOrSize.ToString(), "CountOrSizeValue");
        }

        #endregion

        #region Design Time Methods

        /// <summary>
        /// Retrieves editor extended info. This function is used not only to kickin
        /// the combobox editor, but mainly to retrieve the actual values we'll be using
        /// In our case, the page count and the page size
        /// </summary>
        /// <param name="valueStore"></param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            RadListView radListView = this.ControlElement.As<RadListView>();

            // The list holds both candidates, count first and size second, because the editor is
            // filled before the user picks which property to check. For example, with 5 pages of
            // 10 items the list is [5, 10].
            List<int> dropDownItemValues = new List<int>();
            dropDownItemValues.Add(radListView.PageCount);
            dropDownItemValues.Add(radListView.PageSize);
            valueStore.Add("CountOrSizeValue", dropDownItemValues);
        }

        /// <summary>
        /// This is fired when a parameter is loaded. We can use this notification to intervene and provide
        /// custom logic on this parameter. In our case, we want to preset the value after the "CountOrSize" parameter
        /// is loaded.
        /// </summary>
        /// <param name="param"></param>
        /// <param name="context"></param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Presetting needs a live control to read from, so without a live descriptor the
            // parameter is left unchanged.
            if (context.HasLiveDescriptor)
            {
                //If this is the type parameter.
                if (param.Property.Name == "CountOrSize")
                {
                    //Get the control element
                    RadListView radListView = this.ControlElement.As<RadListView>();

                    // Selecting Count or Size replaces the expected value with the control's
                    // current one, so a freshly built sentence passes against the page as it
                    // stands.
                    switch ((PagerStateType)param.Value)
                    {
                        case PagerStateType.PageCount:
                            context.Params["CountOrSizeValue"].Value = radListView.PageCount;
                            break;
                        case PagerStateType.PageSize:
                            context.Params["CountOrSizeValue"].Value = radListView.PageSize;
                            break;
                    }
                }
            }
        }

        public void OnSentenceLoad(Sentence context)
        {
            // Pushes the stored values into the sentence so a reopened step shows what was saved
            // rather than the defaults.
            context.Params["CompareType"].Value = this.CompareType;
            context.Params["CountOrSize"].Value = this.CountOrSize;
            context.Params["CountOrSizeValue"].Value = this.CountOrSizeValue;
        }

        #endregion

    }
}
