/*
 * Verifies a count on a RadClock: the number of item elements the clock exposes. The base
 * constructor binds the descriptor to the radclock XAML tag and IRadClock. The descriptor derives
 * from the integer verification base. The single description "item count" maps to the property
 * name "Items.Count" and is also the default. GetValueByProperty turns that name into the live
 * count.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.TimePicker
{
    using System;
    using System.Runtime.Serialization;
    using System.Drawing.Design;

    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;
    using Telerik.WebAii.Controls.Xaml;

    /// <summary>
    /// ClockIntegerPropertyVerification descriptor.
    /// </summary>
    [DataContract(Name = "RadClockIntegerPropertyVerification")]
    [Sentence(
         "Clock Count",
         "{PropertyDescription}{Comparison}{Value}")]
    [Serializable]
    public class ClockIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Initializes a new instance of the ClockIntegerPropertyVerification class.
        /// </summary>
        public ClockIntegerPropertyVerification()
            : base(
            xamlTag.radclock.ToString(),
            typeof(IRadClock))
        {

        }

        /// <summary>
        /// Initializes a new instance of the ClockIntegerPropertyVerification class.
        /// </summary>
        /// <param name="element"> The element. </param>
        /// <param name="propertyName"> Name of the property. </param>
        /// <param name="value">Value of property.</param>
        public ClockIntegerPropertyVerification(
            FrameworkElement element,
            object value,
            string propertyName,
            string propertyDescription)
            : base(
            xamlTag.radclock.ToString(),
            element,
            value,
            typeof(IRadClock),
            propertyName,
            propertyDescription)
        {

        }
        /// <summary>
        /// Add quickTasks to the descriptor.
        /// </summary>
        /// <returns>The task to be added.</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // Returns a single ClockItemCountQuickTask in a new array on each call.
            return new IQuickTask[]
                {
                    new ClockItemCountQuickTask()
                };
        }

        #region Convert

        protected override void InitializeDescriptionPropertyReference()
        {
            // "Items.Count" looks like a property path but is only a label. GetValueByProperty
            // matches the whole string in one case instead of resolving Items and then Count.
            base.DescriptionPropertyReference["item count"]
             = "Items.Count";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default matches the only key registered above, so every new step of this type
            // counts items.
            base.DefaultSentenceLoadParameters["PropertyDescription"]
               = "item count";
        }

        protected override object GetValueByProperty(string name)
        {
            // Casts the recorded element to IRadClock before its item elements are counted.
            IRadClock element = this.ControlElement.CastAs<IRadClock>();

            switch (PropertyName)
            {
                case "Items.Count":
                    // The count comes from ItemElements on the live control. For example, 24 item
                    // elements give 24 for the integer comparison.
                    return element.ItemElements.Count;
                default:
                    // Any name other than "Items.Count" throws an InvalidOperationException that
                    // names the rejected property.
                    throw new InvalidOperationException(
                        "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion
    }
}
