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
    /// Implements verification descriptor for evaluating the RadImageEditor's height.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ImageEditorHeightDescriptor")]
    public class ImageEditorHeightDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Holds the control's own expected height, not the height of the image inside it.
        /// </summary>
        private int heightValue;
        /// <summary>
        /// Creates an instance of a ImageEditorHeightDescriptor descriptor.
        /// </summary>
        public ImageEditorHeightDescriptor(Element imageEditor, int height) : base(imageEditor)
        {
            // Stores the expected height given when the step is created from the live control.
            this.heightValue = height;
            // Registers the control type under the base class's ControlName key, tying this step
            // to RadImageEditor elements.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        /// <summary>
        /// Creates an instance of a ImageEditorHeightDescriptor descriptor.
        /// </summary>
        public ImageEditorHeightDescriptor()
        {
        }

        /// <summary>
		/// Gets or sets the RadImageEditor height to evaluate in the verification process.
		/// </summary>
		[DataMember(Name = "ImageEditorHeight")]
        [Category("Behavior")]
        [SentenceParam("", IsExtractedValue = true)]
        [Description("The ImageEditor height.")]
        public int ImageEditorHeight
        {
            get
            {
                return heightValue;
            }
            set
            {
                heightValue = value;
                // Must match the property and DataMember name so designer refresh and persistence
                // agree.
                OnPropertyChanged("ImageEditorHeight");
            }
        }

        /// <summary>
        /// RadImageEditor height
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extraction steps get a fixed label; other step types show the operator and the
                // expected height.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadImageEditor height .";
                }
                else
                {
                    return string.Format("RadImageEditor control height  '{0}' '{1}'.", CompareType, ImageEditorHeight);
                }
            }
        }

        /// <summary>
        /// FailureMessage of RadImageEditor height.
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format("{0}: imageEditor height by operator '{1}' verification failed!", "RadImageEditor", CompareType); }
        }

         /// <summary>
		/// RadImageEditor height verification descriptor quick tasks.
		/// </summary>
		/// <returns></returns>
		public override IQuickTask[] GetQuickTasks()
		{	
			return new IQuickTask[]
			{
				new ImageEditorHeightQuicktask()
			};
		}

        /// <summary>
		/// Extract expected RadImageEditor height.
		/// </summary>
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
            // Key must match the one read back in Verify.
            dataStore.Add("ImageEditorHeight", ControlElement.As<RadImageEditor>().Height);
		}

        /// <summary>
        /// Verify expected and actual RadImageEditor height.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // BindData lets a data-bound value replace the stored height at run time.
            int expected = this.BindData<int>("ImageEditorHeight");
            int actual = dataStore.GetValue<int>("ImageEditorHeight");
            // Actual first, expected second, as the base comparer takes them.
            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Generates the coe for this descriptor.
        /// </summary>
        public override void ToCode()
        {
            // Maps the control's Height property to ImageEditorHeight in the generated code.
            ToCode(typeof(RadImageEditor), "Height", "ImageEditorHeight");
        }
    }
}
