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
    /// Implements verification descriptor for evaluating the RadImageEditor's opacity.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ImageEditorOpacityDescriptor")]
    public class ImageEditorOpacityDescriptor : NumberComparerVerificationDescriptor
    {
        private int opacityValue;
        /// <summary>
        /// Creates an instance of a ImageEditorOpacityDescriptor descriptor.
        /// </summary>
        public ImageEditorOpacityDescriptor(Element imageEditor, int opacity) : base(imageEditor)
        {
            // Stores the expected opacity given when the step is created from the live control.
            this.opacityValue = opacity;
            // Registers the control type under the base class's ControlName key, tying this step
            // to RadImageEditor elements.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadImageEditor));
        }

        /// <summary>
        /// Creates an instance of a ImageEditorOpacityDescriptor descriptor.
        /// </summary>
        public ImageEditorOpacityDescriptor()
        {
        }

        /// <summary>
        /// Gets or sets the expected RadImageEditor opacity.
        /// </summary>
        [Category("Behavior")]
        [SentenceParam("", IsExtractedValue = true)]
        [DataMember(Name = "ImageEditorOpacity")]
        [Description("The ImageEditor opacity.")]
        public int ImageEditorOpacity
        {
            get
            {
                return opacityValue;
            }
            set
            {
                opacityValue = value;
                // The name passed here must equal the property name and the DataMember name for
                // designer refresh and persistence to line up.
                OnPropertyChanged("ImageEditorOpacity");
            }
        }

        /// <summary>
        /// RadImageEditor opacity
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extraction steps get a fixed label; all other step types include the operator and the
                // expected opacity.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadImageEditor opacity .";
                }
                else
                {
                    return string.Format("RadImageEditor image opacity  '{0}' '{1}'.", CompareType, ImageEditorOpacity);
                }
            }
        }

        /// <summary>
        /// FailureMessage of RadImageEditor opacity.
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format("{0}: imageEditor opacity by operator '{1}' verification failed!", "RadImageEditor" ,CompareType); }
        }

         /// <summary>
		/// RadImageEditor opacity verification descriptor quick tasks.
		/// </summary>
		/// <returns></returns>
		public override IQuickTask[] GetQuickTasks()
		{	
			return new IQuickTask[]
			{
				new ImageEditorOpacityQuicktask()
			};
		}

        /// <summary>
		/// Extract expected RadImageEditor opacity.
		/// </summary>
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
            // The store key must match the key read in Verify.
            dataStore.Add("ImageEditorOpacity", ControlElement.As<RadImageEditor>().Opacity);
		}

        /// <summary>
        /// Verify expected and actual RadImageEditor opacity.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value comes through BindData, so a data-bound value can replace the
            // stored opacity.
            int expected = this.BindData<int>("ImageEditorOpacity");
            int actual = dataStore.GetValue<int>("ImageEditorOpacity");
            // Actual first, expected second, as the base comparer takes them.
            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Generates the coe for this descriptor.
        /// </summary>
        public override void ToCode()
        {
            // Maps the control's Opacity property to this descriptor's ImageEditorOpacity in the
            // generated code.
            ToCode(typeof(RadImageEditor), "Opacity", "ImageEditorOpacity");
        }
    }
}
