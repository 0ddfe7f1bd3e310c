/*
 * Builds a verification step that compares the number of items in a RadUpload with an expected
 * integer. The phrase "item count" maps to the key "Items.Count". GetValueByProperty resolves that
 * key by counting the control's Items. One quick task is offered, and its description and key
 * match this mapping.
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
    /// The DataContract name fixes the serialized name. The Sentence template builds the step text
    /// from the description, the comparison and the value.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadUploadIntegerPropertyVerification")]
    [Sentence("Upload Count", "{PropertyDescription}{Comparison}{Value}")]
    public class UploadIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        public UploadIntegerPropertyVerification()
            : base("radupload", typeof(RadUpload))
        {
        }

        /// <summary>
        /// ItemCountQuickTask.GetTask calls this with "Items.Count" and the captured count.
        /// </summary>
        public UploadIntegerPropertyVerification(FrameworkElement element, Object value, string propertyName, string propertyDescription)
            : base("radupload", element, value, typeof(RadUpload), propertyName, propertyDescription)
        {
        }

        #endregion

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ItemCountQuickTask() };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // The key must equal the case label below exactly, or the read throws.
            DescriptionPropertyReference["item count"] = "Items.Count";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "item count";
        }

        protected override Object GetValueByProperty(string name)
        {
            RadUpload upload = ControlElement.CastAs<RadUpload>();

            switch (name)
            {
                case "Items.Count":
                    // The count is boxed and returned for the base descriptor to compare.
                    return upload.Items.Count;

                default:
                    // Any other key throws, and the message names it.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
