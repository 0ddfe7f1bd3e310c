/*
 * Builds a verification step that compares one text value of a RadUpload, such as its progress
 * caption or totals, with an expected string. Five phrases map to keys. GetValueByProperty
 * resolves each key by reading the member of the same name from the cast control. GetQuickTasks
 * offers one task for each phrase.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Upload 
{
    /// <summary>
    /// The DataContract name fixes the serialized name. The Sentence template orders the
    /// description, the comparison and the value.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadUploadStringPropertyVerification")]
    [Sentence("Upload Text", "{PropertyDescription}{Comparison}{Value}")]
    public class UploadStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        public UploadStringPropertyVerification()
            : base("radupload", typeof(RadUpload))
        {
        }

        /// <summary>
        /// propertyName must be one of the five keys handled in GetValueByProperty.
        /// </summary>
        public UploadStringPropertyVerification(FrameworkElement element, Object value, string propertyName, string propertyDescription)
            : base("radupload", element, value, typeof(RadUpload), propertyName, propertyDescription)
        {
        }

        #endregion

        public IQuickTask[] GetQuickTasks()
        {
            // Five tasks, listed in the same order as the mapping below.
            return new IQuickTask[] { new ProgressCaptionTextQuickTask(), new TotalTextQuickTask(), new TotalPercentTextQuickTask(), new TotalSizeTextQuickTask(), new ErrorTooltipTextQuickTask()};
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // Each key needs a case in GetValueByProperty, or the read throws
            // InvalidOperationException.
            DescriptionPropertyReference["progress caption text"] = "ProgressCaptionText";
            DescriptionPropertyReference["total text"] = "TotalText";
            DescriptionPropertyReference["total percent text"] = "TotalPercentText";
            DescriptionPropertyReference["total size text"] = "TotalSizeText";
            DescriptionPropertyReference["error tooltip text"] = "ErrorTooltipText"; 
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default phrase must be a mapped phrase, so a new step starts on the progress
            // caption.
            DefaultSentenceLoadParameters["PropertyDescription"] = "progress caption text";
        }

        protected override Object GetValueByProperty(string name)
        {
            // The control is cast again on every read.
            RadUpload upload = ControlElement.CastAs<RadUpload>();

            switch (name)
            {
                case "ProgressCaptionText":
                    return upload.ProgressCaptionText;

                case "TotalText":
                    return upload.TotalText;

                case "TotalPercentText":
                    return upload.TotalPercentText;

                case "TotalSizeText":
                    return upload.TotalSizeText;

                case "ErrorTooltipText":
                    // The tooltip text is read from the control and returned like the other
                    // strings.
                    return upload.ErrorTooltipText;

                default:
                    // Any key without a case throws, and the message names it.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
