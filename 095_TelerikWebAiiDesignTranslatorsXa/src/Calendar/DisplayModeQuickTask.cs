/*
 * Snapshots a calendar's current DisplayMode and builds a CalendarDisplayModePropertyVerification
 * that expects it. Initialize stores the element and value through the base, and GetTask reuses
 * them.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Calendar
{
    #region DisplayModeQuickTask

    public class DisplayModeQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        /// <summary>
        /// Gets the property description.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                #region Looks same as parsed element
                return "display mode";
                #endregion
            }
        }

        #endregion Properties

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // Value here is the CalendarDisplayMode boxed by Initialize, and the verification's
            // Value property unboxes it back to the enum.
            return new CalendarDisplayModePropertyVerification(this.ControlElement, this.Value, "DisplayMode", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var element = (FrameworkElement)currentElement;
            // The mode is read once, so the check expects the mode shown when the quick task was
            // initialized.
            CalendarDisplayMode value = element.CastAs<IRadCalendar>().DisplayMode;

            this.Initialize("radcalendar", element, value);
            return true;
        }

        #endregion Methods
    }
    #endregion
}
