using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;

using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.NumericUpDown
{
    /// <summary>
    /// Represents an integer property verification.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadNumericMillisPropertyVerification")]
    public class NumericMillisPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public NumericMillisPropertyVerification()
            : base("radnumericupdown", typeof(IRadNumericUpDown))
        {
        }

        /// <summary>
        /// Constructor for verification.
        /// </summary>
        /// <param name="element">The numeric up down element.</param>
        /// <param name="value">The value to verify with.</param>
        /// <param name="propertyName">The RadNumericUpDown property that holds the value.</param>
        /// <param name="propertyDescription">The property description to use in the sentence.</param>
        public NumericMillisPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radnumericupdown", element, value, typeof(IRadNumericUpDown), propertyName, propertyDescription)
        {
        }
        #endregion

        #region Protected Properties
        /// <summary>
        /// Gets the description passed in to the verification sentence.
        /// </summary>
        protected override string Description
        {
            // The getter builds the sentence from the property, the comparison and the value.
            get
            {
                if (base.StepType == AutomationDescriptorType.Wait)
                {
                    // A wait step shows only the property description, for example "delay".
                    return PropertyDescription; 
                }
                else
                {
                   
                    // For example "delay 'Equal' '500' millis."; this assumes Value is set, since
                    // a null Value throws.
                    return string.Format("{0} '{1}' '{2}' millis.", PropertyDescription,
                                    this.Comparison, Value.ToString());
                    
                }
            }
        }
        #endregion

        #region IQuickTasks Members

        /// <summary>
        /// Gets the quick tasks of this instance.
        /// </summary>
        /// <returns>Quick tasks array.</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // Both tasks produce this descriptor, one for Delay and one for RepeatInterval.
            return new IQuickTask[] { new DelayQuickTask(), new RepeatIntervalQuickTask() };
        }
        #endregion

        #region Must Override
        /// <summary>
        /// Initialize DescriptionPropertyReference.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // The sentence words map to the two properties the switch below accepts.
            this.DescriptionPropertyReference["delay"] = "Delay";
            this.DescriptionPropertyReference["repeat interval"] = "RepeatInterval";
                    
        }

        /// <summary>
        /// Initialize DefaultSentenceLoadParameters.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // A new sentence defaults to "delay", so Delay is checked unless another word is
            // chosen.
            this.DefaultSentenceLoadParameters["PropertyDescription"] = "delay";
        }

        /// <summary>
        /// Gets the value of the specified element by an Integer property.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <returns>The current numeric content value.</returns>
        protected override object GetValueByProperty(string name)
        {
            IRadNumericUpDown radNumericUpDown = ControlElement.CastAs<IRadNumericUpDown>();
            // The switch uses the descriptor's PropertyName, while the exception reports the
            // argument name.
            switch (PropertyName)
            {
                case "Delay":
                    return radNumericUpDown.Delay;
                case "RepeatInterval":
                    return radNumericUpDown.RepeatInterval;
                default:
                     throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                        + name + "].");

            }
        }
        #endregion
    }

}
