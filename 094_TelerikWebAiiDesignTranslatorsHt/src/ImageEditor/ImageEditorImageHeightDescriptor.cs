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
    /// Implements verification descriptor for evaluating the RadImageEditor's imageHeight.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ImageEditorImageHeightDescriptor")]
    public class ImageEditorImageHeightDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Holds the expected height of the edited image, which is separate from the control's own
        /// height.
        /// </summary>
        private int imageHeightValue;
        /// <summary>
        /// Creates an instance of a ImageEditorImageHeightDescriptor descriptor.
        /// </summary>
        public ImageEditorImageHeightDescriptor(Element imageEditor, int imageHeight) : base(imageEditor)
        {
            // Stores the expected image height given when the step is created from the live
            // control.
            this.imageHeightValue = imageHeight;
            // Registers the control type under the base class's ControlName key, tying this step
            // to RadImageEditor elements.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        /// <summary>
        /// Creates an instance of a ImageEditorImageHeightDescriptor descriptor.
        /// </summary>
        public ImageEditorImageHeightDescriptor()
        {
        }

        /// <summary>
		/// Gets or sets the RadImageEditor imageHeight to evaluate in the verification process.
		/// </summary>
		[Description("The ImageEditor height.")]
        [SentenceParam("", IsExtractedValue = true)]
        [DataMember(Name = "ImageEditorImageHeight")]
        [Category("Behavior")]
        public int ImageEditorImageHeight
        {
            get
            {
                return imageHeightValue;
            }
            set
            {
                imageHeightValue = value;
                // Must match the property and DataMember name so designer refresh and persistence
                // agree.
                OnPropertyChanged("ImageEditorImageHeight");
            }
        }

        /// <summary>
        /// RadImageEditor imageHeight
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extraction steps get a fixed label; other step types show the operator and the
                // expected image height.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadImageEditor image height .";
                }
                else
                {
                    return string.Format("RadImageEditor image height  '{0}' '{1}'.", CompareType, ImageEditorImageHeight);
                }
            }
        }

        /// <summary>
        /// FailureMessage of RadImageEditor imageHeight.
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format("{0}: imageEditor height by operator '{1}' verification failed!", "RadImageEditor", CompareType); }
        }

         /// <summary>
		/// RadImageEditor imageHeight verification descriptor quick tasks.
		/// </summary>
		/// <returns></returns>
		public override IQuickTask[] GetQuickTasks()
		{	
			return new IQuickTask[]
			{
				new ImageEditorImageHeightQuicktask()
			};
		}

        /// <summary>
		/// Extract expected RadImageEditor imageHeight.
		/// </summary>
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
            // Reads ImageHeight, not Height; the key must match the one read in Verify.
            dataStore.Add("ImageEditorImageHeight", ControlElement.As<RadImageEditor>().ImageHeight);
		}

        /// <summary>
        /// Verify expected and actual RadImageEditor imageHeight.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // BindData lets a data-bound value replace the stored image height at run time.
            int expected = this.BindData<int>("ImageEditorImageHeight");
            int actual = dataStore.GetValue<int>("ImageEditorImageHeight");
            // Actual first, expected second, as the base comparer takes them.
            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Generates the coe for this descriptor.
        /// </summary>
        public override void ToCode()
        {
            // Maps the control's ImageHeight property to ImageEditorImageHeight in the generated
            // code.
            ToCode(typeof(RadImageEditor), "ImageHeight", "ImageEditorImageHeight");
        }
    }
}
