/*
 * Verifies the numeric range values of a RadProgressBar and supplies quick tasks for them. Five
 * descriptions map to the property names Value, Minimum, Maximum, SmallChange and LargeChange.
 * GetValueByProperty reads the named property through the control's IRangeBase view, while the
 * double comparison itself is left to the base descriptor. GetQuickTasks returns five quick tasks.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.ProgressBar
{
    #region Usings

    using System;
    using System.Runtime.Serialization;

    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    #endregion

    [Serializable]
    [DataContract(Name = "RadProgressBarPropertyVerification")]
    [Sentence("ProgressBar Values", "{PropertyDescription}{Comparison}{Value}")]
    public class ProgressBarDoublePropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors and Destructors

        public ProgressBarDoublePropertyVerification() : base("radprogressBar", typeof(IRadProgressBar)) { }
        public ProgressBarDoublePropertyVerification(
            FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base(
                "radprogressBar", element, value, typeof(IRadProgressBar), 
                propertyName, propertyDescription)
        {
        }
        #endregion
        #region Methods
        /// <summary>
        /// Creates new quick-task objects in a new array on every call.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new ValueQuickTask(), new MinimumValueQuickTask(), new MaximumValueQuickTask(), new SmallChangeQuickTask(), 
                new LargeChangeQuickTask()
            };
        }

        /// <summary>
        /// Keys are the words shown in the sentence. For example, choosing "small change" resolves
        /// to SmallChange, which GetValueByProperty then reads.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            this.DescriptionPropertyReference["value"] = "Value";
            this.DescriptionPropertyReference["minimum"] = "Minimum";
            this.DescriptionPropertyReference["maximum"] = "Maximum";
            this.DescriptionPropertyReference["small change"] = "SmallChange";
            this.DescriptionPropertyReference["large change"] = "LargeChange";
        }
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // A newly loaded sentence starts on the "value" description, which is the Value
            // property.
            this.DefaultSentenceLoadParameters["PropertyDescription"] = "value";
        }

        protected override object GetValueByProperty(string name)
        {
            var control = this.ControlElement.CastAs<IRadProgressBar>();
            switch (name)
            {
                case "Value":
                    // Each range property is read through IRangeBase, which exposes all five
                    // properties.
                    return ((IRangeBase)control).Value;
                case "Minimum":
                    return ((IRangeBase)control).Minimum;
                case "Maximum":
                    return ((IRangeBase)control).Maximum;
                case "SmallChange":
                    return ((IRangeBase)control).SmallChange;
                case "LargeChange":
                    return ((IRangeBase)control).LargeChange;
            }
            // Any name outside the five handled above throws InvalidOperationException, with the
            // name in the message.
            throw new InvalidOperationException(string.Format("Unhandled property verification scenario! Property: [{0}].", name));
        }
        #endregion

        #region Nested Types
        #endregion
    }
}
