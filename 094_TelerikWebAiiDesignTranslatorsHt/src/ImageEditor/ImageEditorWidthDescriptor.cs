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
    /// Implements verification descriptor for evaluating the RadImageEditor's width.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ImageEditorWidthDescriptor")]
    public class ImageEditorWidthDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Holds the control's own expected width, not the width of the image inside it.
        /// </summary>
        private int widthValue;
        /// <summary>
        /// Creates an instance of a ImageEditorWidthDescriptor descriptor.
        /// </summary>
        public ImageEditorWidthDescriptor(Element imageEditor, int width) : base(imageEditor)
        {
            // Stores the expected width given when the step is created from the live control.
            this.widthValue = width;
            // Registers the control type under the base class's ControlName key, tying this step
            // to RadImageEditor elements.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        /// <summary>
        /// Creates an instance of a ImageEditorWidthDescriptor descriptor.
        /// </summary>
        public ImageEditorWidthDescriptor()
        {
        }

        /// <summary>
		/// Gets or sets the RadImageEditor width to evaluate in the verification process.
		/// </summary>
        [Category("Behavior")]
        [SentenceParam("", IsExtractedValue = true)]
        [DataMember(Name = "ImageEditorWidth")]
        [Description("The ImageEditor width.")]
        public int ImageEditorWidth
        {
            get
            {
                return widthValue;
            }
            set
            {
                widthValue = value;
                // Must match the property and DataMember name so designer refresh and persistence
                // agree.
                OnPropertyChanged("ImageEditorWidth");
            }
        }

        /// <summary>
        /// RadImageEditor width
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extraction steps get a fixed label; other step types show the operator and the
                // expected width.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadImageEditor width .";
                }
                else
                {
                    return string.Format("RadImageEditor control width  '{0}' '{1}'.", CompareType, ImageEditorWidth);
                }
            }
        }

        /// <summary>
        /// FailureMessage of RadImageEditor width.
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format("{0}: imageEditor width by operator '{1}' verification failed!", "RadImageEditor", CompareType); }
        }

         /// <summary>
		/// RadImageEditor width verification descriptor quick tasks.
		/// </summary>
		/// <returns></returns>
		public override IQuickTask[] GetQuickTasks()
		{	
			return new IQuickTask[]
			{
				new ImageEditorWidthQuicktask()
			};
		}

        /// <summary>
		/// Extract expected RadImageEditor width.
		/// </summary>
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
            // Key must match the one read back in Verify.
            dataStore.Add("ImageEditorWidth", ControlElement.As<RadImageEditor>().Width);
		}

        /// <summary>
        /// Verify expected and actual RadImageEditor width.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // BindData lets a data-bound value replace the stored width at run time.
            int expected = this.BindData<int>("ImageEditorWidth");
            int actual = dataStore.GetValue<int>("ImageEditorWidth");
            // Actual first, expected second, as the base comparer takes them.
            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Generates the coe for this descriptor.
        /// </summary>
        public override void ToCode()
        {
            // Maps the control's Width property to ImageEditorWidth in the generated code.
            ToCode(typeof(RadImageEditor), "Width", "ImageEditorWidth");
        }
    }
}
