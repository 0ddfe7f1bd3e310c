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
    /// Implements verification descriptor for evaluating the RadImageEditor's top.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ImageEditorTopDescriptor")]
    public class ImageEditorTopDescriptor : NumberComparerVerificationDescriptor
    {
        private int topValue;
        /// <summary>
        /// Creates an instance of a ImageEditorTopDescriptor descriptor.
        /// </summary>
        public ImageEditorTopDescriptor(Element imageEditor, int top) : base(imageEditor)
        {
            // Stores the expected top given when the step is created from the live control.
            this.topValue = top;
            // Registers the control type under the base class's ControlName key, tying this step
            // to RadImageEditor elements.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        /// <summary>
        /// Creates an instance of a ImageEditorTopDescriptor descriptor.
        /// </summary>
        public ImageEditorTopDescriptor()
        {
        }

        /// <summary>
		/// Gets or sets the expected RadImageEditor top to evaluate in the verification process.
		/// </summary>
        [Category("Behavior")]
        [Description("The ImageEditor top.")]
        [SentenceParam("", IsExtractedValue = true)]
        [DataMember(Name = "ImageEditorTop")]
        public int ImageEditorTop
        {
            get
            {
                return topValue;
            }
            set
            {
                topValue = value;
                // Must match the property and DataMember name so designer refresh and persistence
                // agree.
                OnPropertyChanged("ImageEditorTop");
            }
        }

        /// <summary>
        /// RadImageEditor top
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extraction steps get a fixed label; other step types show the operator and the
                // expected top.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadImageEditor top .";
                }
                else
                {
                    return string.Format("RadImageEditor control top  '{0}' '{1}'.", CompareType, ImageEditorTop);
                }
            }
        }

        /// <summary>
        /// FailureMessage of RadImageEditor top.
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format("{0}: imageEditor top by operator '{1}' verification failed!", "RadImageEditor", CompareType); }
        }

         /// <summary>
		/// RadImageEditor top verification descriptor quick tasks.
		/// </summary>
		/// <returns></returns>
		public override IQuickTask[] GetQuickTasks()
		{	
			return new IQuickTask[]
			{
				new ImageEditorTopQuicktask()
			};
		}

        /// <summary>
		/// Extract expected RadImageEditor top.
		/// </summary>
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
            // Key must match the one read back in Verify.
            dataStore.Add("ImageEditorTop", ControlElement.As<RadImageEditor>().Top);
		}

        /// <summary>
        /// Verify expected and actual RadImageEditor top.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // BindData lets a data-bound value replace the stored top at run time.
            int expected = this.BindData<int>("ImageEditorTop");
            int actual = dataStore.GetValue<int>("ImageEditorTop");
            // Actual first, expected second, as the base comparer takes them.
            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Generates the coe for this descriptor.
        /// </summary>
        public override void ToCode()
        {
            // Maps the control's Top property to ImageEditorTop in the generated code.
            ToCode(typeof(RadImageEditor), "Top", "ImageEditorTop");
        }
    }
}
