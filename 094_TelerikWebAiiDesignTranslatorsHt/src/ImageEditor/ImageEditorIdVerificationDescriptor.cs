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
    /// Implements verification descriptor for evaluating the RadImageEditor's ID.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ImageEditorIdVerificationDescriptor")]
    [Sentence("ImageEditor client ID", "ImageEditor client ID {CompareType} {ImageEditorID}")]
    public class ImageEditorIdVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        private string imageEditorId;
        /// <summary>
        /// Creates an instance of a ImageEditorIdVerificationDescriptor descriptor.
        /// </summary>
        public ImageEditorIdVerificationDescriptor(Element imageEditor, string id) : base(imageEditor)
        {
            // The expected client ID may be null; comparing it is left to the base string
            // comparer.
            this.imageEditorId = id;
            // Registers the control type under the base class's ControlName key, tying this step
            // to RadImageEditor elements.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        /// <summary>
        /// Creates an instance of a ImageEditorIdVerificationDescriptor descriptor.
        /// </summary>
        public ImageEditorIdVerificationDescriptor()
        {
            // The parameterless constructor also registers the target type, so instances built
            // this way still carry it.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        /// <summary>
        /// Gets or sets the RadImageEditor ID value to evaluate in the verification process.
        /// </summary>
        [DataDriven]
        [DataMember(Name = "ImageEditorID")]
        [SentenceParam("ImageEditorID?", IsExtractedValue = true)]
        [Category("Behavior")]
        [Description("The RadImageEditor client ID to verify.")]
        public string ImageEditorID
        {
            get
            {
                return imageEditorId;
            }
            set
            {
                imageEditorId = value;
                // The name must match the property, the DataMember and the SentenceParam key used
                // in OnSentenceLoad.
                OnPropertyChanged("ImageEditorID");
            }
        }

        /// <summary>
        /// RadImageEditor ID
        /// </summary>
        protected override string Description
        {
            get 
            {
                // Extraction steps get a fixed label; other step types show the quoted operator and the
                // expected ID.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadImageEditor ID";
                }
                else
                {
                    // The operator is quoted by hand, giving text like: RadImageEditor ID 'Exact'
                    // 'editor1'.
                    return string.Format("RadImageEditor ID {0} '{1}'.", '\'' + CompareType.ToString() + '\'', ImageEditorID);
                }
            }
        }

        /// <summary>
        /// FailureMessage of RadImageEditor ID.
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format("{0}: id by operator '{1}' verification failed!", "RadImageEditor", CompareType); }
        }

         /// <summary>
		/// RadImageEditor ID verification descriptor quick tasks.
		/// </summary>
		/// <returns></returns>
		public override IQuickTask[] GetQuickTasks()
		{	
			return new IQuickTask[]
			{
				new ImageEditorIDQuickTask()
			};
		}

        /// <summary>
		/// Extract expected RadImageEditor ID.
		/// </summary>
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
            // Reads ClientId from the live page; this is the actual value at run time.
            string value = ControlElement.As<RadImageEditor>().ClientId;
            // Key must match the one read back in Verify.
            dataStore.Add("ImageEditorID", value);                            
		}

        /// <summary>
        /// Verify expected and actual RadImageEditor ID.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected ID comes through BindData, so the DataDriven attribute can feed values
            // from a data source.
            string expected = this.BindData<string>("ImageEditorID");
            string actual = dataStore.GetValue<string>("ImageEditorID");
            // Actual first, expected second, as the base comparer takes them.
            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Generates the coe for this descriptor.
        /// </summary>
        public override void ToCode()
        {
            // The control property is ClientId while the descriptor property is ImageEditorID;
            // both names must stay as written.
            ToCode(typeof(RadImageEditor), "ClientId", "ImageEditorID");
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
            if (context.HasLiveDescriptor && !context.Params["ImageEditorID"].IsSet)
            {
                // Copies the current operator into the sentence so it shows next to the prefilled
                // value.
                context.Params["CompareType"].Value = CompareType;
                // Seeds the expected value with the client ID the page currently reports.
                context.Params["ImageEditorID"].Value = ControlElement.As<RadImageEditor>().ClientId;
            }
        }

        #endregion
    }
}
