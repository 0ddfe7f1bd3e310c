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
    /// Implements verification descriptor for evaluating the RadImageEditor's left.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ImageEditorLeftDescriptor")]
    public class ImageEditorLeftDescriptor : NumberComparerVerificationDescriptor
    {
        private int leftValue;
        /// <summary>
        /// Creates an instance of a ImageEditorLeftDescriptor descriptor.
        /// </summary>
        public ImageEditorLeftDescriptor(Element imageEditor, int left) : base(imageEditor)
        {
            // Stores the expected left given when the step is created from the live control.
            this.leftValue = left;
            // Registers the control type under the base class's ControlName key, tying this step
            // to RadImageEditor elements.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        /// <summary>
        /// Creates an instance of a ImageEditorLeftDescriptor descriptor.
        /// </summary>
        public ImageEditorLeftDescriptor()
        {
        }

        /// <summary>
		/// Gets or sets the RadImageEditor left to evaluate in the verification process.
		/// </summary>
		[Category("Behavior")]
        [Description("The ImageEditor left.")]
        [SentenceParam("", IsExtractedValue = true)]
        [DataMember(Name = "ImageEditorLeft")]
        public int ImageEditorLeft
        {
            get
            {
                return leftValue;
            }
            set
            {
                leftValue = value;
                // Must match the property and DataMember name so designer refresh and persistence
                // agree.
                OnPropertyChanged("ImageEditorLeft");
            }
        }

        /// <summary>
        /// RadImageEditor left
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extraction steps get a fixed label; other step types show the operator and the
                // expected left.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadImageEditor left .";
                }
                else
                {
                    return string.Format("RadImageEditor control left  '{0}' '{1}'.", CompareType, ImageEditorLeft);
                }
            }
        }

        /// <summary>
        /// FailureMessage of RadImageEditor left.
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format("{0}: imageEditor left by operator '{1}' verification failed!", "RadImageEditor", CompareType); }
        }

         /// <summary>
		/// RadImageEditor left verification descriptor quick tasks.
		/// </summary>
		/// <returns></returns>
		public override IQuickTask[] GetQuickTasks()
		{	
			return new IQuickTask[]
			{
				new ImageEditorLeftQuicktask()
			};
		}

        /// <summary>
		/// Extract expected RadImageEditor left.
		/// </summary>
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
            // Key must match the one read back in Verify.
            dataStore.Add("ImageEditorLeft", ControlElement.As<RadImageEditor>().Left);
		}

        /// <summary>
        /// Verify expected and actual RadImageEditor left.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // BindData lets a data-bound value replace the stored left at run time.
            int expected = this.BindData<int>("ImageEditorLeft");
            int actual = dataStore.GetValue<int>("ImageEditorLeft");
            // Actual first, expected second, as the base comparer takes them.
            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Generates the coe for this descriptor.
        /// </summary>
        public override void ToCode()
        {
            // Maps the control's Left property to ImageEditorLeft in the generated code.
            ToCode(typeof(RadImageEditor), "Left", "ImageEditorLeft");
        }
    }
}
