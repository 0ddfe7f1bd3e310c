using System;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

using Telerik.WebAii.Controls.Xaml;
using ICalendarButton = Telerik.WebAii.Controls.Xaml.ICalendarButton;

namespace Telerik.WebAii.Design.Translators.Xaml.Calendar
{
    /// <summary>
    /// Verifies if a calendar button is selected or not.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadCalendarButtonIsOrIsNotVerification")]
    [Sentence("Button State", "button{ControlDescription}{IsOrIsNot}{PropertyDescription}")]
    public class ButtonIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        #region Constructors
        /// <summary>
        /// Constructor to a verification of Is/IsNot with a boolean.
        /// </summary>
        public ButtonIsOrIsNotVerification()
            : base("calendarbutton",typeof(ICalendarButton))
        { 
        }


        /// <summary>
        /// Constructor for verification.
        /// </summary>
        /// <param name="element">The calendar button element.</param>
        /// <param name="value">The value to verify with.</param>
        /// <param name="propertyName">The CalendarButton property that holds the value.</param>
        /// <param name="descriptionStart">The the description for the statement.</param>
        /// <param name="propertyDescription">The the description for the statement.</param>
        public ButtonIsOrIsNotVerification(FrameworkElement element, object value,
               string propertyName, string descriptionStart, string propertyDescription)
            : base("calendarbutton",element, value, typeof(ICalendarButton), propertyName,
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
            // The button is cast again on each read, so a replayed step checks the current state
            // rather than the recorded one.
            ICalendarButton CalendarButtonElement = ControlElement.CastAs<ICalendarButton>();

            switch (name)
            {
                case "IsSelected":
                    // IsSelected is the only readable property, and it matches the "selected"
                    // entry in the description map.
                    return CalendarButtonElement.IsSelected;
                default:
                    // An unknown name throws, so a mismatch between the sentence and the property
                    // shows up at run time.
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
            // This is the quick task that builds this verification with "IsSelected".
            return new IQuickTask[] { new ButtonIsSelectedQuickTask() };
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Responds to a Sentence load.
        /// </summary>
        /// <param name="context">The sentence context object.</param>
        public override void OnSentenceLoad(Sentence context)
        {
            // The base load runs first so the sentence parameters exist before ControlDescription
            // is checked and filled.
            base.OnSentenceLoad(context);
            // Runs only with a live element and when no description was saved, so a saved or
            // user-edited description is never overwritten.
            if (context.HasLiveDescriptor && !context.Params["ControlDescription"].IsSet)
            {
                // build the parameters to display in the sentence

                // text
                string descriptionStart = string.Format("'{0}'",((IFrameworkElement)((IFrameworkElement)ControlElement).CastAs<ICalendarButton>()).Text);
                // The button text is quoted, for example a day button "7" becomes "'7'".
                context.Params["ControlDescription"].Value = descriptionStart;
                // Also stored on the descriptor so the sentence and the saved step show the same
                // text.
                this.ControlDescription = descriptionStart;
            }
        } 
        #endregion
        #region Must Override
        /// <summary>
        /// Initialize DescriptionPropertyReference.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // Maps the word shown in the sentence to the property that GetValueByProperty reads;
            // the two must stay in step.
            DescriptionPropertyReference["selected"] = "IsSelected";
        }

        /// <summary>
        /// Initialize DefaultSentenceLoadParameters.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default sentence shows "selected", which resolves to IsSelected through the map
            // above.
            DefaultSentenceLoadParameters["PropertyDescription"] = "selected";
            DefaultSentenceLoadParameters["IsOrIsNot"] = "IsSelected";
        }
        #endregion
    }
}
