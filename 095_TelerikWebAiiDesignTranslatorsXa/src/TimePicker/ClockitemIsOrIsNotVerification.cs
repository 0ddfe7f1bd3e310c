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
    /// Verifies if a clockItem is selected or not.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadClockItemIsOrIsNotVerification")]
    public class ClockItemIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public ClockItemIsOrIsNotVerification()
            : base("radclockitem", typeof(IRadClockItem))
        {
        }

        /// <summary>
        /// Constructor for verification.
        /// </summary>
        /// <param name="element">The clockitem element.</param>
        /// <param name="value">The value to verify with.</param>
        /// <param name="propertyName">The RadClockItem property that holds the value.</param>
        /// <param name="descriptionStart">The the description for the statement.</param>
        /// <param name="propertyDescription">The the description for the statement.</param>
        public ClockItemIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string descriptionStart, string propertyDescription)
            : base("radclockitem",element, value, typeof(IRadClockItem), propertyName,
                  descriptionStart, propertyDescription)
        {
        } 
        #endregion

        #region Overrides from base
        /// <summary>
        /// Gets the value of the specified property.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            IRadClockItem clockItem = ControlElement.CastAs<IRadClockItem>();

            // The switch uses PropertyName, not the argument.
            switch (PropertyName)
            {
                case "IsSelected":
                    // IsSelected is the only readable property.
                    return clockItem.IsSelected;
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                        + name + "].");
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
            // This task builds the verification with the name "IsSelected".
            return new IQuickTask[] { new ClockItemIsSelectedQuickTask() };
        }
        #endregion
    }
}
