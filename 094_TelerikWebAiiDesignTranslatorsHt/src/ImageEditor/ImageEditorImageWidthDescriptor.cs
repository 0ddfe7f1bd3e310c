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
    /// Implements verification descriptor for evaluating the RadImageEditor's imageWidth.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ImageEditorImageWidthDescriptor")]
    public class ImageEditorImageWidthDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Holds the expected width of the edited image, which is separate from the control's own
        /// width.
        /// </summary>
        private int imageWidthValue;
        /// <summary>
        /// Creates an instance of a ImageEditorImageWidthDescriptor descriptor.
        /// </summary>
        public ImageEditorImageWidthDescriptor(Element imageEditor, int imageWidth) : base(imageEditor)
        {
            // Stores the expected image width given when the step is created from the live
            // control.
            this.imageWidthValue = imageWidth;
            // Registers the control type under the base class's ControlName key, tying this step
            // to RadImageEditor elements.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        /// <summary>
        /// Creates an instance of a ImageEditorImageWidthDescriptor descriptor.
        /// </summary>
        public ImageEditorImageWidthDescriptor()
        {
        }

        /// <summary>
		/// Gets or sets the expected RadImageEditor imageWidth.
		/// </summary>
		[DataMember(Name = "ImageEditorImageWidth")]
        [Description("The ImageEditor width.")]
        [SentenceParam("", IsExtractedValue = true)]
        [Category("Behavior")]
        public int ImageEditorImageWidth
        {
            get
            {
                return imageWidthValue;
            }
            set
            {
                imageWidthValue = value;
                // Must match the property and DataMember name so designer refresh and persistence
                // agree.
                OnPropertyChanged("ImageEditorImageWidth");
            }
        }

        /// <summary>
        /// RadImageEditor imageWidth
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extraction steps get a fixed label; other step types show the operator and the
                // expected image width.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadImageEditor image width .";
                }
                else
                {
                    return string.Format("RadImageEditor image width  '{0}' '{1}'.", CompareType, ImageEditorImageWidth);
                }
            }
        }

        /// <summary>
        /// FailureMessage of RadImageEditor imageWidth.
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format("{0}: imageEditor width by operator '{1}' verification failed!", "RadImageEditor", CompareType); }
        }

        /// <summary>
		/// RadImageEditor imageWidth verification descriptor quick tasks.
		/// </summary>
		/// <returns></returns>
		public override IQuickTask[] GetQuickTasks()
		{	
			return new IQuickTask[]
			{
				new ImageEditorImageWidthQuicktask()
			};
		}

        /// <summary>
		/// Extract expected RadImageEditor imageWidth.
		/// </summary>
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
            // Reads ImageWidth, not Width; the key must match the one read in Verify.
            dataStore.Add("ImageEditorImageWidth", ControlElement.As<RadImageEditor>().ImageWidth);
		}

        /// <summary>
        /// Verify expected and actual RadImageEditor imageWidth.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // BindData lets a data-bound value replace the stored image width at run time.
            int expected = this.BindData<int>("ImageEditorImageWidth");
            int actual = dataStore.GetValue<int>("ImageEditorImageWidth");
            // Actual first, expected second, as the base comparer takes them.
            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Generates the coe for this descriptor.
        /// </summary>
        public override void ToCode()
        {
            // Maps the control's ImageWidth property to ImageEditorImageWidth in the generated
            // code.
            ToCode(typeof(RadImageEditor), "ImageWidth", "ImageEditorImageWidth");
        }
    }
}
