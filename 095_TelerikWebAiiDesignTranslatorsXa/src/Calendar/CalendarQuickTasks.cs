using System;

using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;

using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.Windows;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;
using ICalendarButton = Telerik.WebAii.Controls.Xaml.ICalendarButton;

namespace Telerik.WebAii.Design.Translators.Xaml.Calendar
{
    /// <summary>
    /// Button hast today background Quick Task to perform RadCalendarButton.HasTodayBackground property verification
    /// </summary>
    public class ButtonHasTodayBackgroundQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Button text captured at initialization and passed to the verification for its
        /// description.
        /// </summary>
        private string buttonText;

        /// <summary>
        /// Gets the description of this quicktask use useful in the Design View's Live Descriptors of maintaining
        /// QuickTasks.
        /// </summary>
        protected override string Description
        {
            get
            {
                // The wording follows the captured state, for example "'15' has today background."
                // when the button currently has it.
                string hasText = this.IsPositiveValue ? "has" : "has no";
                return string.Format("'{0}' {1} today background.",
                    this.buttonText, hasText);
            }
        }
        /// <summary>
        /// The property name must be exactly "HasTodayBackground", the only name the verification
        /// accepts.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new ButtonHasTodayBackgroundVerification(this.ControlElement, Value,
                "HasTodayBackground",buttonText );
        }

        /// <summary>
        /// The element must be a calendar button inside a calendar view, or the casts below throw.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            IFrameworkElement element = (IFrameworkElement)currentElement;

            CalendarDisplayMode displayMode = element.Parent<ICalendarView>().DisplayMode;
            // The task is offered only in Month display mode; in any other mode it is hidden.
            if(displayMode != CalendarDisplayMode.Month)
                return false;
            ICalendarButton calendarButton = element.CastAs<ICalendarButton>();

            bool CalendarButtonHasChildToday = calendarButton.HasTodayBackground;
            this.buttonText = ((IFrameworkElement)calendarButton).Text;

            // The current state becomes the expected value, so the check passes on the page where
            // it was created.
            Initialize("calendarbutton", (FrameworkElement)currentElement, CalendarButtonHasChildToday);

            return true;
        }
    } 


    /// <summary>
    /// IsSelected Quick Task to perform CalendarButton.IsSelected property verification
    /// </summary>
    public class ButtonIsSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Text captured at initialization and quoted in the sentence.
        /// </summary>
        private string buttonText;
        /// <summary>
        /// Gets the Description start.
        /// </summary>
        protected override string DescriptionStart
        {
            get
            {
                // text
                return string.Format("'{0}'", this.buttonText);
            }
        }

        /// <summary>
        /// Gets the Property Description.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "selected";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The property name must be "IsSelected" to match the verification's switch.
            return new ButtonIsOrIsNotVerification(this.ControlElement, Value,
                "IsSelected", this.DescriptionStart, this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            CalendarDisplayMode displayMode = ((IFrameworkElement)element).Parent<ICalendarView>().DisplayMode;
            // As for the today background task, the task is offered only in Month mode.
            if (displayMode != CalendarDisplayMode.Month)
                return false;
            ICalendarButton calendarButton = ((IFrameworkElement)element).CastAs<ICalendarButton>();

            bool CalendarButtonIsSelected = calendarButton.IsSelected;
            this.buttonText = ((IFrameworkElement)calendarButton).Text;

            // The current selection becomes the expected value.
            Initialize("calendarbutton", (FrameworkElement)currentElement, CalendarButtonIsSelected);

            return true;
        }
    }

    /// <summary>
    /// ButtonText Quick Task to perform CalendarButton.Text property verification
    /// </summary>
    public class ButtonTextQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the description of this quicktask use useful in the Design View's Live Descriptors of maintaining
        /// QuickTasks.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "text";
            }
        }
        public override AutomationDescriptor GetTask()
        {
            return new ButtonStringPropertyVerification(this.ControlElement, Value,
                "Text", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // Reads the button's current text as the expected value.
            string CalendarButtonText = ((IFrameworkElement)((IFrameworkElement)element).CastAs<ICalendarButton>()).Text;
            
            Initialize("calendarbutton", (FrameworkElement)currentElement, CalendarButtonText );

            return true;
        }
    }


    /// <summary>
    /// SelectedDateCount Quick Task to perform RadCalendar.SelectedDates Count property verification
    /// </summary>
    public class CalendarSelectedDateCountQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the description of this quicktask use useful in the Design View's Live Descriptors of maintaining
        /// QuickTasks.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "selected date count";
            }
        }
        public override AutomationDescriptor GetTask()
        {
            // "SelectedDates.Count" is passed as the property name; the verification that reads it
            // must accept this dotted name.
            return new CalendarIntegerPropertyVerification(this.ControlElement, Value,
                "SelectedDates.Count", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // Count of selected dates at creation; zero when nothing is selected, and the task is
            // still offered.
            int SelectedDateCount = ((IFrameworkElement)element).CastAs<IRadCalendar>().SelectedDates.Count;
            
            Initialize("radcalendar", (FrameworkElement)currentElement, SelectedDateCount );

            return true;
        }
    }


    /// <summary>
    /// ViewCount Quick Task to perform RadCalendar.CalendarViewElements Count property verification
    /// </summary>
    public class CalendarViewCountQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the description of this quicktask use useful in the Design View's Live Descriptors of maintaining
        /// QuickTasks.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "view count";
            }
        }
        public override AutomationDescriptor GetTask()
        {
            // Uses the dotted name "CalendarViewElements.Count", which the verification must
            // recognise.
            return new CalendarIntegerPropertyVerification(this.ControlElement, Value,
                "CalendarViewElements.Count", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            int ViewCount = ((IFrameworkElement)element).CastAs<IRadCalendar>().CalendarViewElements.Count;
            
            Initialize("radcalendar", (FrameworkElement)currentElement, ViewCount );

            return true;
        }
    }



    /// <summary>
    /// CalendarTitle Quick Task to perform RadCalendar.Title property verification
    /// </summary>
    public class CalendarTitleQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the description of this quicktask use useful in the Design View's Live Descriptors of maintaining
        /// QuickTasks.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "title";
            }
        }
        public override AutomationDescriptor GetTask()
        {
            return new CalendarStringPropertyVerification(this.ControlElement, Value,
                "Title", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            string CalendarTitle = ((IFrameworkElement)element).CastAs<IRadCalendar>().Title;
            
            Initialize("radcalendar", (FrameworkElement)currentElement, CalendarTitle );

            return true;
        }
        
    } 


    /// <summary>
    /// Index Quick Task to perform CalendarView.Index property verification
    /// </summary>
    public class ViewIndexQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the description of this quicktask use useful in the Design View's Live Descriptors of maintaining
        /// QuickTasks.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "index";
            }
        }
        public override AutomationDescriptor GetTask()
        {
            return new ViewIntegerPropertyVerification(this.ControlElement, Value,
                "Index", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // The view count is read from the parent calendar before the index is checked.
            int count = ((IFrameworkElement)element).Parent<IRadCalendar>().CalendarViewElements.Count;

            // With a single view the index is always the same, so the task is not offered.
            if (count == 1)
                return false;
            // The index becomes the expected value, for example 2 for the third of several views.
            int ViewIndex = element.CastAs<CalendarView>().Index;
            
            Initialize("calendarview", (FrameworkElement)currentElement, ViewIndex );

            return true;
        }
    } 



    /// <summary>
    /// DisplayMode Quick Task to perform CalendarView.DisplayMode property verification
    /// </summary>
    public class ViewDisplayModeQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the description of this quicktask use useful in the Design View's Live Descriptors of maintaining
        /// QuickTasks.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "display mode";
            }
        }
        public override AutomationDescriptor GetTask()
        {
            return new ViewDisplayModePropertyVerification(this.ControlElement, Value,
                "DisplayMode", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // The display mode itself becomes the expected value, with no Month-only filter here.
            CalendarDisplayMode ViewDisplayMode = ((IFrameworkElement)element).CastAs<ICalendarView>().DisplayMode;

            Initialize("calendarview", (FrameworkElement)currentElement, ViewDisplayMode );

            return true;
        }
    }



    /// <summary>
    /// CalendarViewTitle Quick Task to perform CalendarView.Title property verification
    /// </summary>
    public class ViewTitleQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Gets the description of this quicktask use useful in the Design View's Live Descriptors of maintaining
        /// QuickTasks.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "title";
            }
        }
        public override AutomationDescriptor GetTask()
        {
            return new ViewStringPropertyVerification(this.ControlElement, Value,
                "Title", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            string ViewTitle = ((IFrameworkElement)element).CastAs<ICalendarView>().Title;
            
            Initialize("calendarview", (FrameworkElement)currentElement, ViewTitle );

            return true;
        }
    }
}
