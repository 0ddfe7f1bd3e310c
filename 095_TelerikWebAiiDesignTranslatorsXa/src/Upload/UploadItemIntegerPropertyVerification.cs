/*
 * Builds a verification step that checks the ItemIndex of one RadUploadItem against an expected
 * integer. The phrase "item index" maps to the key "ItemIndex". GetValueByProperty reads that key
 * from the element cast to the item type. ItemIndexQuickTask builds this descriptor with a phrase
 * that includes the file name.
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
    /// The DataContract name fixes the serialized name. The Sentence template places the
    /// description, the comparison and the value.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadUploadItemIntegerPropertyVerification")]
    [Sentence("UploadItem Index", "{PropertyDescription}{Comparison}{Value}")]
    public class UploadItemIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        public UploadItemIntegerPropertyVerification()
            : base("raduploaditem", typeof(RadUploadItem))
        {
        }

        /// <summary>
        /// propertyName must be "ItemIndex". The description may differ from the mapped phrase, as
        /// ItemIndexQuickTask passes "'name' item index".
        /// </summary>
        public UploadItemIntegerPropertyVerification(FrameworkElement element, Object value, string propertyName, string propertyDescription)
            : base("raduploaditem", element, value, typeof(RadUploadItem), propertyName, propertyDescription)
        {
        }

        #endregion

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ItemIndexQuickTask() };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // This is the only mapping, and the default below uses the same phrase.
            DescriptionPropertyReference["item index"] = "ItemIndex";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "item index";
        }

        protected override Object GetValueByProperty(string name)
        {
            RadUploadItem uploadItem = ControlElement.CastAs<RadUploadItem>();

            switch (name)
            {
                case "ItemIndex":
                    // The index is returned boxed for comparison.
                    return uploadItem.ItemIndex;

                default:
                    // Keys other than "ItemIndex" throw, and the message names the key.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
