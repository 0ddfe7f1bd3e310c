using System;
using System.Globalization;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    /// <summary>
    /// Step that checks, waits for or extracts any property of a XAML element, named by the user;
    /// the value is read and compared as text (StringComparer).
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/2.0.0")]
    [Sentence("Property", "property {PropertyName} {Comparison} {PropertyText}", false)]
    public class GeneralPropertyVerificationDescriptor : PropertyVerificationDescriptor
    {
        public GeneralPropertyVerificationDescriptor()
        {
            Initialize();
        }

        public GeneralPropertyVerificationDescriptor(IFrameworkElement element, string propertyName, string comparison, string value)
            : base(element, new AutomationProperty(propertyName, typeof(string)), StringComparer.Instance, comparison, value)
        {
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext sc)
        {
            Initialize();
        }

        private void Initialize()
        {
            if (Comparer == null)
            {
                Comparer = StringComparer.Instance;
            }
            if (Comparison == null)
            {
                Comparison = StringComparer.Equal;
            }
        }

        [SentenceParam("property?", AutomationDescriptorType.Verification | AutomationDescriptorType.Wait | AutomationDescriptorType.Extraction)]
        public string PropertyName
        {
            get { return Property == null ? null : Property.Name; }
            set
            {
                Property = new AutomationProperty(value, typeof(string));
                OnPropertyChanged("PropertyName");
            }
        }

        [SentenceParam("value?", AutomationDescriptorType.Extraction, IsExtractedValue = true)]
        public string PropertyText
        {
            get { return (string)GetMangledValue(); }
            set
            {
                SetMangledValue(value);
                OnPropertyChanged("PropertyText");
            }
        }

        /// <summary>
        /// A value is kept as its invariant text.
        /// </summary>
        protected override object MangleValue(object val)
        {
            return val == null ? null : Convert.ToString(val, CultureInfo.InvariantCulture);
        }
    }
}
