/*
 * String property checks for masked inputs and two of the quick tasks that create them. A quick
 * task reads the current Mask or Text from the masked input at Initialize and stores it as the
 * expected value under the radmaskedinputbase key. GetTask wraps that value in
 * MaskedInputStringPropertyVerification. The descriptor then maps the sentence word to a property
 * name and reads the live value through GetValueByProperty.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.MaskedInput
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Extensibility;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;

    using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;

    /// <summary>
    /// Sentence shape is property word, comparison, then value; the default word is "text".
    /// </summary>
    [Serializable]
    [SentenceAttribute("MaskedInput Text", "{PropertyDescription}{Comparison}{Value}")]
    [DataContract(Name = "RadMaskedInputStringPropertyVerification")]

    public class MaskedInputStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTasks
    {
        public MaskedInputStringPropertyVerification() : base("radmaskedinputbase", typeof(IRadMaskedInput)) { }

        public MaskedInputStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription) :
            base("radmaskedinputbase", element, value, typeof(IRadMaskedInput), propertyName, propertyDescription)
        { }

        #region IQuickTasks Members
        public ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            List<ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask> tasks = new List<ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask>();

            tasks.Add(new TextQuickTask());
            tasks.Add(new MaskQuickTask());
            // Quick tasks are offered in this order: text, mask, value.
            tasks.Add(new ValueQuickTask());

            return tasks.ToArray();
        }
        #endregion

        #region Initializations
        /// <summary>
        /// Sentence words map to property names, e.g. "mask" becomes "Mask"; GetValueByProperty has
        /// a case for each of the three names.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            DescriptionPropertyReference["text"] = "Text";
            DescriptionPropertyReference["mask"] = "Mask";
            DescriptionPropertyReference["value"] = "Value";
        }
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "text";
        }

        protected override object GetValueByProperty(string name)
        {
            // The cast happens before the switch, so every call reads the control's current state.
            IRadMaskedInput mask = ControlElement.CastAs<IRadMaskedInput>();

            switch (name)
            {
                case "Text":
                    return mask.Text;
                case "Mask":
                    return mask.Mask;
                case "Value":
                    // Value is returned boxed as object, unlike Text and Mask, which are returned
                    // as they are read.
                    return mask.Value;

            }

            // Reached only for names outside the three cases.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
        #endregion
    }

    /// <summary>
    /// MaskQuickTask
    /// </summary>
    public class MaskQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "mask"; } }

        public override AutomationDescriptor GetTask()
        {
            // The mask captured in Initialize becomes the expected value of a "Mask" check.
            return new MaskedInputStringPropertyVerification(ControlElement, Value, "Mask", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement control = (FrameworkElement)currentElement;
            // The mask read now becomes the expected value stored by the base Initialize; the
            // method always returns true.
            string value = ((FrameworkElement)currentElement).CastAs<IRadMaskedInput>().Mask;
            Initialize("radmaskedinputbase", control, value);
            return true;
        }
    }

    /// <summary>
    /// TextQuickTask
    /// </summary>
    public class TextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "text"; } }

        public override AutomationDescriptor GetTask()
        {
            // The captured text becomes the expected value of a "Text" check described by "text".
            return new MaskedInputStringPropertyVerification(ControlElement, Value, "Text", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement control = (FrameworkElement)currentElement;
            // The text read now becomes the expected value; the task always reports success by
            // returning true.
            string value = ((FrameworkElement)currentElement).CastAs<IRadMaskedInput>().Text;
            Initialize("radmaskedinputbase", control, value);
            return true;
        }
    }
}
