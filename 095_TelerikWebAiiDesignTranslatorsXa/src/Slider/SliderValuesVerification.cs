/*
 * Verifies a numeric slider property (Value, SelectionStart, SelectionEnd, SmallChange or
 * LargeChange) against an expected number. The property name decides what GetValueByProperty reads
 * from the live slider, and a readable description maps back to that name through
 * DescriptionPropertyReference. The sentence template fills in the description, the comparison and
 * the value. GetQuickTasks offers one quick task for each of the five properties.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Slider
{
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "RadSliderValuesVerification")]
    [Sentence("Slider Values", "{PropertyDescription}{Comparison}{Value}")]
    public class SliderValuesVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        public SliderValuesVerification()
            : base("radslider", typeof(IRadSlider))
        { }

        public SliderValuesVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radslider", element, value, typeof(IRadSlider), propertyName, propertyDescription)
        { }

        #endregion

        #region IQuickTasks

        /// <see cref="IQuickTasks.GetQuickTasks"/>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{
                new SliderValueQuickTask(),
                new SelectionStartQuickTask(),
                new SelectionEndQuickTask(),
                new SmallChangeQuickTask(),
                new LargeChangeQuickTask()
            };
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Keys must match the PropertyDescription strings the quick tasks pass in; for example
        /// "selection start" maps to "SelectionStart", a name GetValueByProperty switches on.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            DescriptionPropertyReference["value"] = "Value";
            DescriptionPropertyReference["selection start"] = "SelectionStart";
            DescriptionPropertyReference["selection end"] = "SelectionEnd";
            DescriptionPropertyReference["small change"] = "SmallChange";
            DescriptionPropertyReference["large change"] = "LargeChange";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Makes the description placeholder in the sentence default to "value", which the map
            // above resolves to the Value property.
            DefaultSentenceLoadParameters["PropertyDescription"] = "value";
        }

        protected override object GetValueByProperty(string name)
        {
            IRadSlider radSliderControl = ControlElement.CastAs<IRadSlider>();

            // These case names must match the values stored in DescriptionPropertyReference; each
            // case returns the slider's current number.
            switch (name)
            {
                case "Value":
                    return radSliderControl.Value;
                case "SelectionStart":
                    return radSliderControl.SelectionStart;
                case "SelectionEnd":
                    return radSliderControl.SelectionEnd;
                case "SmallChange":
                    return radSliderControl.SmallChange;
                case "LargeChange":
                    return radSliderControl.LargeChange;
                default:
                    // Names outside the five handled cases throw rather than returning a value.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #endregion
    }
}
