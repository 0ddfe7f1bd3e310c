using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Xaml.Calendar
{
    #region CalendarButton

    /// <summary>
    /// You may use this descriptor for verifying string properties of an RadCalendarButton element.
    /// </summary>
    [Sentence("Button Text", "{PropertyDescription}{Comparison}{Value}")]
    [DataContract(Name = "CalendarButtonStringPropertyVerification")]
    [global::System.Serializable]
    public class ButtonStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors
        
        /// <summary>
        /// Default constructor. Please avoid using this. For internal use only!
        /// </summary>
        public ButtonStringPropertyVerification()
            : base("calendarbutton", typeof(ICalendarButton))
        {
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="element">The RadCalendarButton element being considered.</param>
        /// <param name="value">The string value of the element property.</param>
        /// <param name="propertyName">The name of the property being evaluated.</param>
        /// <param name="propertyDescription">The description of the property being evaluated.</param>
        public ButtonStringPropertyVerification(FrameworkElement element,
            object value, string propertyName, string propertyDescription)
            : base("calendarbutton", element, value,typeof(ICalendarButton),
            propertyName, propertyDescription)
        {
        }
        
        #endregion

        #region IQuickTasks Members

        /// <summary>
        /// Gets the tasks this control supports
        /// </summary>
        /// <returns>Array of quick tasks this control supports</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // The calendar button offers only a text check.
            return new IQuickTask[] { new ButtonTextQuickTask() };
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Overrides base (Internal Use Only!)
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // Maps the sentence word "text" to the switch key "Text". The two must stay in step.
            this.DescriptionPropertyReference["text"] = "Text";
        } // InitializeDescriptionPropertyReference


        /// <summary>
        /// Overrides base (Internal Use Only!)
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default sentence compares the button text.
            this.DefaultSentenceLoadParameters["PropertyDescription"] = "text";
        } // InitializeDefaultSentenceLoadParameters

        /// <summary>
        /// Overrides base (Internal Use Only!)
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // The button text is read live on every verification run.
            ICalendarButton button = ControlElement.CastAs<ICalendarButton>();

            switch (name)
            {
                case "Text":
                    return button.Text;
            }

            // Any property other than "Text" throws, so new mappings need a matching case here.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        } // GetValueByProperty

        #endregion
    }
    
    #endregion
}
