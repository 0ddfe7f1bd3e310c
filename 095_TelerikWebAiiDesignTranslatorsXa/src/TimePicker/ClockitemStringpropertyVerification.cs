using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;

using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.TimePicker
{
    /// <summary>
    /// Represents a string property verification.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadClockItemStringPropertyVerification")]
    [Sentence("ClockItem Text", "{PropertyDescription}{Comparison}{Value}")]
    public class ClockItemStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public ClockItemStringPropertyVerification()
            : base("radclockitem",typeof(IRadClockItem))
        {
        }

        /// <summary>
        /// Constructor for verification.
        /// </summary>
        /// <param name="element">The clockitem element.</param>
        /// <param name="value">The value to verify with.</param>
        /// <param name="propertyName">The RadClockItem property that holds the value.</param>
        /// <param name="propertyDescription">The property description to use in the sentence.</param>
        public ClockItemStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radclockitem",element, value, typeof (IRadClockItem), propertyName, propertyDescription)
        {
        }
        #endregion


        #region IQuickTasks Members

        /// <summary>
        /// Gets the quick tasks of this instance.
        /// </summary>
        /// <returns>Quick tasks array.</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // This is the only quick task that creates this verification.
            return new IQuickTask[] { new ClockItemTextQuickTask() };
        }
        #endregion

        #region Must Override
        /// <summary>
        /// Initialize DescriptionPropertyReference.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // "text" maps to Text, the only case in the switch below.
            this.DescriptionPropertyReference["text"] = "Text";
        }

        /// <summary>
        /// Initialize DefaultSentenceLoadParameters.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // A new sentence defaults to "text".
            DefaultSentenceLoadParameters["PropertyDescription"] = "text";
        }

        /// <summary>
        /// Gets the value of the specified element by a string property.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <returns>The current text value.</returns>
        protected override object GetValueByProperty(string name)
        {
            IRadClockItem clockItem = ControlElement.CastAs<IRadClockItem>();

            // The switch uses PropertyName; the argument only appears in the error message.
            switch (PropertyName)
            {
                case "Text":
                    // Reads the item's displayed text on each run.
                    return ((IFrameworkElement)clockItem).Text;
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                        + name + "].");
            }
        }
        #endregion
    }
}
