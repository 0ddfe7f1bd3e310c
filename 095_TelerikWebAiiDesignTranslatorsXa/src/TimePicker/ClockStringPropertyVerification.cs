/*
 * Verifies the Title string of a RadClock. The base constructor binds the descriptor to the
 * radclock XAML tag and IRadClock. The single description "title" maps to the property name
 * "Title" and is the default. GetValueByProperty reads the title from the live control. Counting
 * the clock's items is handled separately by ClockIntegerPropertyVerification.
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
    /// ClockStringPropertyVerification descriptor.
    /// </summary>
    [DataContract(Name = "RadClockStringPropertyVerification")]
    [Sentence(
         "Clock Text",
         "{PropertyDescription}{Comparison}{Value}")]
    [Serializable]
    public class ClockStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Initializes a new instance of the ClockStringPropertyVerification class.
        /// </summary>
        public ClockStringPropertyVerification()
            : base(
            xamlTag.radclock.ToString(),
            typeof(IRadClock))
        {

        }

        /// <summary>
        /// Initializes a new instance of the ClockStringPropertyVerification class.
        /// </summary>
        /// <param name="element"> The element. </param>
        /// <param name="propertyName"> Name of the property. </param>
        /// <param name="value">Value of property.</param>
        public ClockStringPropertyVerification(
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
            // Returns one ClockTitleQuickTask in a new array on each call.
            return new IQuickTask[]
                {
                    new ClockTitleQuickTask()
                };
        }

        #region Convert

        /// <summary>
        /// Only one description is registered, so "title" is the only PropertyDescription this
        /// descriptor accepts.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            base.DescriptionPropertyReference["title"]
             = "Title";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default equals the only registered key, so a new step checks Title.
            base.DefaultSentenceLoadParameters["PropertyDescription"]
               = "title";
        }

        protected override object GetValueByProperty(string name)
        {
            // Casts the recorded element to IRadClock so that Title can be read.
            IRadClock element = this.ControlElement.CastAs<IRadClock>();

            switch (PropertyName)
            {
                case "Title":
                    // Title is returned unchanged from the control.
                    return element.Title;
                default:
                    // Any property name other than "Title" stops the verification with this
                    // exception.
                    throw new InvalidOperationException(
                        "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion
    }
}
