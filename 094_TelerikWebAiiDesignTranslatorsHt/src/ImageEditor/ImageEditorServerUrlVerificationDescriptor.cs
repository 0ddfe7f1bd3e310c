using System;
using ArtOfTest.Common.Design.Extensibility;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.ObjectModel;
namespace Telerik.WebAii.Design.Translators.Html.ImageEditor
{
    /// <summary>
    /// Implements verification descriptor for evaluating the RadImageEditor's serverUrl.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ImageEditorServerUrlVerificationDescriptor")]
    [Sentence("ImageEditor serverUrl", "ImageEditor serverUrl {CompareType} {ImageEditorServerUrl}")]
    public class ImageEditorServerUrlVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        private string imageEditorServerUrl;
        /// <summary>
        /// Creates an instance of a ImageEditorServerUrlVerificationDescriptor descriptor.
        /// </summary>
        public ImageEditorServerUrlVerificationDescriptor(Element imageEditor, string value) : base(imageEditor)
        {
            // The expected URL may be null; comparing it is left to the base string comparer.
            this.imageEditorServerUrl = value;
            // Registers the control type under the base class's ControlName key, tying this step
            // to RadImageEditor elements.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        /// <summary>
        /// Creates an instance of a ImageEditorServerUrlVerificationDescriptor descriptor.
        /// </summary>
        public ImageEditorServerUrlVerificationDescriptor()
        {
            // Unlike the numeric descriptors, the parameterless constructor also registers the
            // target type, so instances built this way still carry it.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        /// <summary>
        /// Gets or sets the RadImageEditor serverUrl value to evaluate in the verification process.
        /// </summary>
        [DataDriven]
        [DataMember(Name = "ImageEditorServerUrl")]
        [SentenceParam("ImageEditorServerUrl?", IsExtractedValue = true)]
        [Category("Behavior")]
        [Description("The ImageEditor serverUrl to verify.")]
        public string ImageEditorServerUrl
        {
            get
            {
                return imageEditorServerUrl;
            }
            set
            {
                imageEditorServerUrl = value;
                // The name must match the property, the DataMember and the SentenceParam key used
                // in OnSentenceLoad.
                OnPropertyChanged("ImageEditorServerUrl");
            }
        }

        /// <summary>
        /// RadImageEditor serverUrl
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extraction steps get a fixed label; other step types show the quoted operator and the
                // expected URL.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadImageEditor serverUrl";
                }
                else
                {
                    // The operator is wrapped in quotes by hand before formatting; for example, a
                    // Contains operator with "/handler" gives: RadImageEditor serverUrl 'Contains'
                    // '/handler'.
                    return string.Format("RadImageEditor serverUrl {0} '{1}'.", '\'' + CompareType.ToString() + '\'', ImageEditorServerUrl);
                }
            }
        }

        /// <summary>
        /// FailureMessage of RadImageEditor serverUrl.
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format("{0}: serverUrl by operator '{1}' verification failed!", "RadImageEditor", CompareType); }
        }

         /// <summary>
		/// RadImageEditor serverUrl verification descriptor quick tasks.
		/// </summary>
		/// <returns></returns>
		public override IQuickTask[] GetQuickTasks()
		{	
			return new IQuickTask[]
			{
				new ImageEditorServerUrlQuickTask()
			};
		}

        /// <summary>
		/// Extract expected RadImageEditor serverUrl.
		/// </summary>
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
            // Reads the current URL from the live page; this is the actual value at run time.
            string value = ControlElement.As<RadImageEditor>().ServerUrl;
            // Key must match the one read back in Verify.
            dataStore.Add("ImageEditorServerUrl", value);                            
		}

        /// <summary>
        /// Verify expected and actual RadImageEditor serverUrl.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected URL comes through BindData, which is what lets the DataDriven attribute
            // feed values from a data source.
            string expected = this.BindData<string>("ImageEditorServerUrl");
            string actual = dataStore.GetValue<string>("ImageEditorServerUrl");
            // Actual first, expected second, as the base comparer takes them.
            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Generates the coe for this descriptor.
        /// </summary>
        public override void ToCode()
        {
            // Maps the control's ServerUrl property to ImageEditorServerUrl in the generated code.
            ToCode(typeof(RadImageEditor), "ServerUrl", "ImageEditorServerUrl");
        }

        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// Gets any extra parameter editor info needed in the designer.
        /// 
        /// </summary>
        /// <param name="valueStore">The valueStore object of the descriptor when the last instance was
        /// executed (if executed at least 1 time). Null if not.</param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Called when a parameter is changed in the designer.
        /// </summary>
        /// <param name="param">The changed parameter</param>
        /// <param name="context">The context sentence</param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        /// <summary>
        /// Called when a sentence is loaded in the designer.
        /// </summary>
        /// <param name="context">The sentence being loaded.</param>        
        public void OnSentenceLoad(Sentence context)
        {
            // Prefills only when a live control exists and the user has not set a value, so a
            // typed value is never overwritten.
            if (context.HasLiveDescriptor && !context.Params["ImageEditorServerUrl"].IsSet)
            {
                // Copies the current operator into the sentence so it shows next to the prefilled
                // value.
                context.Params["CompareType"].Value = CompareType;
                // Seeds the expected value with the URL the page currently reports.
                context.Params["ImageEditorServerUrl"].Value = ControlElement.As<RadImageEditor>().ServerUrl;
            }
        }

        #endregion
    }
}
