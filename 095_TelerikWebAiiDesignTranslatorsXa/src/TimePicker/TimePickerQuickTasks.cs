using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.DateTimePicker;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Xaml.TimePicker
{
    /// <summary>
    /// Quick task for Culture property.
    /// </summary>
    public class TimePickerCultureQuickTask : DateTimePickerCultureQuickTask
    {
    }

    /// <summary>
    /// Quick task for IsReadOnly property.
    /// </summary>
    public class TimePickerIsReadOnlyQuickTask : DateTimePickerIsReadOnlyQuickTask
    {
        
    }

    /// <summary>
    /// Quick task for IsPopupOpen propertyy.
    /// </summary>
    public class PopupOpenQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Properties

        /// <summary>
        /// The description start.
        /// </summary>
        protected override string DescriptionStart
        {
            get
            {
                // Together with PropertyDescription this builds the wording "clock popup ...
                // open".
                return "clock popup";
            }
        }

        /// <summary>
        /// The description.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "open";
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns an instance of the task.
        /// </summary>
        ///<returns>Returns an instance of the task. </returns>
        public override AutomationDescriptor GetTask()
        {
            // The property name must be "IsDropDownOpen", the only name PopupOpenVerification
            // handles.
            return new PopupOpenVerification(this.ControlElement, Value, "IsDropDownOpen");
        }

        /// <summary>
        /// Populate the value of the QuickTask.
        /// </summary>
        ///<param name="currentElement">The element which is being inspected.</param>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The direct cast throws if the inspected element is not a FrameworkElement.
            var xamlElement = (FrameworkElement)currentElement;
            // Captures the current dropdown state as the expected value.
            bool check = xamlElement.CastAs<Telerik.WebAii.Controls.Xaml.IRadTimePicker>().IsDropDownOpen;

            this.Initialize("radtimepicker", xamlElement, check);
            // Always reports that the task is available.
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Quick task for Text and WatermarkContent property.
    /// </summary>
    public class TimePickerTextQuickTask : DateTimePickerTextQuickTask
    {
        
    }
}
