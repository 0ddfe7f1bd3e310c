/*
 * Builds a verification step that compares a text value of a RadUploadItem, either its file name
 * or its file size, with an expected string. Phrases map to the keys "FileName" and "FileSize".
 * GetValueByProperty reads the matching member from the cast item. Two quick tasks are offered,
 * and they build this descriptor with those keys.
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
    [DataContract(Name = "RadUploadItemStringPropertyVerification")]
    [Sentence("UploadItem Text", "{PropertyDescription}{Comparison}{Value}")]
    public class UploadItemStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        public UploadItemStringPropertyVerification()
            : base("raduploaditem", typeof(RadUploadItem))
        {
        }

        /// <summary>
        /// descriptionProperty is the phrase shown in the sentence. ItemFileSizeQuickTask passes
        /// one that includes the file name.
        /// </summary>
        public UploadItemStringPropertyVerification(FrameworkElement element, Object value, string propertyName, string descriptionProperty)
            : base("raduploaditem", element, value, typeof(RadUploadItem), propertyName, descriptionProperty)
        {
        }

        #endregion

        public IQuickTask[] GetQuickTasks()
        {
            // The order matches the mapping below: file name first, then file size.
            return new IQuickTask[] { new ItemFileNameQuickTask(), new ItemFileSizeQuickTask() };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            DescriptionPropertyReference["file name"] = "FileName";
            // The file size is mapped as text here, so it is compared as a string.
            DescriptionPropertyReference["file size"] = "FileSize";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default phrase is a mapped key, so a new step starts as a file name check.
            DefaultSentenceLoadParameters["PropertyDescription"] = "file name";
        }

        protected override Object GetValueByProperty(string name)
        {
            RadUploadItem uploadItem = ControlElement.CastAs<RadUploadItem>();

            switch (name)
            {
                case "FileName":
                    return uploadItem.FileName;

                case "FileSize":
                    // The size is returned as the item's string, not converted to a number.
                    return uploadItem.FileSize;

                default:
                    // An unmapped key throws, and the message names the key.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
