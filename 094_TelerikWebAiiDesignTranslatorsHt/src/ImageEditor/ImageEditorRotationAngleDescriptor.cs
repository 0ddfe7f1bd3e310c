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
    /// Implements verification descriptor for evaluating the RadImageEditor's rotationAngle.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ImageEditorRotationAngleDescriptor")]
    public class ImageEditorRotationAngleDescriptor : NumberComparerVerificationDescriptor
    {
        private int rotationAngleValue;
        /// <summary>
        /// Creates an instance of a ImageEditorRotationAngleDescriptor descriptor.
        /// </summary>
        public ImageEditorRotationAngleDescriptor(Element imageEditor, int rotationAngle) : base(imageEditor)
        {
            // Stores the expected angle given when the step is created from the live control, so
            // the step starts out matching the page.
            this.rotationAngleValue = rotationAngle;
            // Registers the control type under the base class's ControlName key, tying this step
            // to RadImageEditor elements.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        /// <summary>
        /// Creates an instance of a ImageEditorRotationAngleDescriptor descriptor.
        /// </summary>
        public ImageEditorRotationAngleDescriptor()
        {
        }

        /// <summary>
		/// Gets or sets the RadImageEditor rotationAngle value to evaluate in the verification process..
		/// </summary>
		[Category("Behavior")]
        [Description("The ImageEditor rotationAngle.")]
        [SentenceParam("", IsExtractedValue = true)]
        [DataMember(Name = "ImageEditorRotationAngle")]
        public int ImageEditorRotationAngle
        {
            get
            {
                return rotationAngleValue;
            }
            set
            {
                // Writes the field directly, then raises the change with the exact property name
                // so designer bindings refresh.
                rotationAngleValue = value;
                // This name must match the property name and the DataMember name, or the designer
                // will not pick up the change.
                OnPropertyChanged("ImageEditorRotationAngle");
            }
        }

        /// <summary>
        /// RadImageEditor rotationAngle
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extraction steps show a fixed label with no operator or value; other step types show
                // the compare operator and the expected angle.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadImageEditor rotationAngle .";
                }
                else
                {
                    return string.Format("RadImageEditor image rotationAngle  '{0}' '{1}'.", CompareType, ImageEditorRotationAngle);
                }
            }
        }

        /// <summary>
        /// FailureMessage of RadImageEditor rotationAngle.
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format("{0}: imageEditor rotationAngle by operator '{1}' verification failed!", "RadImageEditor" ,CompareType); }
        }

         /// <summary>
		/// RadImageEditor rotationAngle verification descriptor quick tasks.
		/// </summary>
		/// <returns></returns>
		public override IQuickTask[] GetQuickTasks()
		{	
			return new IQuickTask[]
			{
				new ImageEditorRotationAngleQuicktask()
			};
		}

        /// <summary>
		/// Extract expected RadImageEditor rotationAngle.
		/// </summary>
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
            // The key must match the one read back in Verify, or the lookup there will not find
            // the extracted angle.
            dataStore.Add("ImageEditorRotationAngle", ControlElement.As<RadImageEditor>().RotationAngle);
		}

        /// <summary>
        /// Verify expected and actual RadImageEditor rotationAngle.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // BindData resolves the expected angle under the property key, so a data-bound value
            // replaces the stored one at run time.
            int expected = this.BindData<int>("ImageEditorRotationAngle");
            int actual = dataStore.GetValue<int>("ImageEditorRotationAngle");
            // Actual comes first and expected second, in the order the base comparer takes them.
            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Generates the coe for this descriptor.
        /// </summary>
        public override void ToCode()
        {
            // Names the control property to read and the descriptor property that holds the
            // expected value in the generated code.
            ToCode(typeof(RadImageEditor), "RotationAngle", "ImageEditorRotationAngle");
        }
    }
}
