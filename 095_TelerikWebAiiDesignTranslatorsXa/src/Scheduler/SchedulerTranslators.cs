/*
 * Recording and verification support for scheduler controls. The week presenter translator turns a
 * left click on a day-header text block into an open-day action. The serializable verification
 * descriptors each read one property of a scheduler part: appointments control, appointment item,
 * presenter, scheduler or time slot. Each descriptor maps a user-facing description to a property
 * path through DescriptionPropertyReference, picks a default description, and resolves the path to
 * a live value in GetValueByProperty, which throws InvalidOperationException for any path it does
 * not list. GetQuickTasks names the quick tasks whose GetTask builds these descriptors. The two
 * enum-valued descriptors override Verify to compare with object.Equals.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Xaml;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using AppointmentItem = Telerik.WebAii.Controls.Xaml.Scheduler.AppointmentItem;
using AppointmentsControl = Telerik.WebAii.Controls.Xaml.Scheduler.AppointmentsControl;
using RadScheduler = Telerik.WebAii.Controls.Xaml.Scheduler.RadScheduler;
using SchedulerPresenter = Telerik.WebAii.Controls.Xaml.Scheduler.SchedulerPresenter;
using SchedulerViewType = Telerik.WebAii.Controls.Xaml.Scheduler.SchedulerViewType;
using SchedulerWeekPresenter = Telerik.WebAii.Controls.Xaml.Scheduler.SchedulerWeekPresenter;
using TimeSlotItem = Telerik.WebAii.Controls.Xaml.Scheduler.TimeSlotItem;

namespace Telerik.WebAii.Design.Translators.Xaml.Scheduler
{
    // The translator class responsible for the translation
    // of the SchedulerWeekPresenter control.
    public class SchedulerWeekPresenterTranslator : SchedulerPresenterTranslator
    {
        /// <summary>
        /// Cached locator array, built on the first read of Locators and returned unchanged
        /// afterwards.
        /// </summary>
        IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // Pairs the schedulerpresenter tag base with AutomationId "Week", so only the
                    // week presenter matches this translator.
                    XamlFindExpression xfe = 
                        new XamlFindExpression(
                            "XamlTagBase=schedulerpresenter",
                            "AutomationId=Week");
                    this.findExpressions = new XamlFindExpression[] {xfe};
                }

                return this.findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(SchedulerWeekPresenter); }
        }

        /// <summary>
        /// Produces an open-day action only for a left click on a text block inside the presenter's
        /// day header grid. Every other command, including right clicks and clicks elsewhere in the
        /// presenter, leaves recordedDescriptor null and returns false.
        /// </summary>
        public override bool TranslateCommand(
            FrameworkElement translatorLocatorElement, 
            XamlCapturedCommand command, 
            out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == System.Windows.Forms.MouseButtons.Left)
            {
                FrameworkElement xamlElement = command.Element as FrameworkElement;
                SchedulerWeekPresenter control = translatorLocatorElement.CastAs<SchedulerWeekPresenter>();
                RadUniformGrid headerGrid = control.DayHeaderGrid;

                // Restricts recording to elements found under the DayHeaderGrid. Clicks in the
                // appointment area fall through to the null/false result.
                if (XamlTranslatorHelper.IsParentByXamlTag(xamlElement, headerGrid))
                {
                    // Only a click landing on the header's text block is recorded; other parts of
                    // the header, such as the button chrome, return false.
                    if ("textblock".Equals(xamlElement.XamlTag))
                    {
                        // Walks up from the text block to its Button and then to the hosting
                        // ContentPresenter. That presenter's AbsoluteSiblingTagIndex becomes the
                        // day column index passed to the action.
                        FrameworkElement buttonElement = xamlElement.Parent<Button>();
                        FrameworkElement presenter = (FrameworkElement) buttonElement.Parent<ContentPresenter>();
                        int dayColumnIndex = presenter.AbsoluteSiblingTagIndex;
                        // The text of the nearest enclosing Grid is recorded alongside the column
                        // index as the action's text argument.
                        string appointmentText = xamlElement.Parent<Grid>().Text;

                        recordedDescriptor = new SchedulerWeekPresenterOpenDayAction(translatorLocatorElement, dayColumnIndex, appointmentText); 
                        
                        return true;
                    }
                }
            }

            // The out parameter must be assigned on every path, so the non-matching case sets it
            // to null before returning false.
            recordedDescriptor = null;
            return false;
        }
    }

    /// <summary>
    /// Verifies integer counts on an AppointmentsControl. The DataContract name is the identity
    /// used in serialized data, so changing it affects loading of previously saved descriptors.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadSchedulerAppointmentsControlPropertyVerification")]
    [Sentence("AppointmentsControl Count", "{PropertyDescription}{Comparison}{Value}")]
    public class AppointmentsControlIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Passes only the fixed tag and control type to the base; element, value and property are
        /// not supplied here.
        /// </summary>
        public AppointmentsControlIntegerPropertyVerification() : base("appointmentscontrol", typeof(AppointmentsControl))
        {
        }

        /// <summary>
        /// Forwards the captured element, expected value, property path and description together
        /// with the fixed "appointmentscontrol" tag and control type.
        /// </summary>
        public AppointmentsControlIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("appointmentscontrol", element, value, typeof(AppointmentsControl), propertyName, propertyDescription)
        {
        }

        /// <summary>
        /// Each call returns a new array holding two fresh quick-task instances: appointment count
        /// and time slot count.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
                       {
                           new AppointmentItemCountQuickTask(),
                           new TimeslotItemCountQuickTask()
                       };
        }

        /// <summary>
        /// Maps each user-facing description to a property path. Every path listed here needs a
        /// matching case in GetValueByProperty, otherwise verification reaches the throw at the end
        /// of that method.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            this.DescriptionPropertyReference["appointment count"] = "Appointments.Count";
            this.DescriptionPropertyReference["time slot count"] = "TimeSlots.Count";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // "appointment count" is the description selected by default, which resolves to the
            // "Appointments.Count" path above.
            DefaultSentenceLoadParameters["PropertyDescription"] = "appointment count";
        }

        /// <summary>
        /// Reads the live count for the requested path from the control cast as
        /// AppointmentsControl. For example, "TimeSlots.Count" returns the number of entries in its
        /// TimeSlots collection.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            AppointmentsControl scheduler = this.ControlElement.CastAs<AppointmentsControl>();

            switch (name)
            {
                case "Appointments.Count":
                    return scheduler.Appointments.Count;
                case "TimeSlots.Count":
                    return scheduler.TimeSlots.Count;
            }

            // Any path not matched by the switch, such as a misspelled name, ends here with the
            // path shown in brackets.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
    }

    /// <summary>
    /// Integer verification for a single appointment item; only its TimeSlotLength is exposed.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadSchedulerAppointmentItemIntegerPropertyVerification")]
    [Sentence("Appointment Number", "{PropertyDescription}{Comparison}{Value}")]
    public class AppointmentItemIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        public AppointmentItemIntegerPropertyVerification() : base("appointmentitem", typeof(AppointmentItem))
        {
        }

        public AppointmentItemIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("appointmentitem", element, value, typeof(AppointmentItem), propertyName, propertyDescription)
        {
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
                       {
                           new AppointmentItemTimeSlotLengthQuickTask()
                       };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // A single description is registered, mapping "time slot length" to the TimeSlotLength
            // path read below.
            this.DescriptionPropertyReference["time slot length"] = "TimeSlotLength";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "time slot length";
        }

        /// <summary>
        /// Returns the number of time slots the appointment spans. The month-view end-slot quick
        /// task treats a value of 1 as having no separate end slot.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            AppointmentItem appointment = this.ControlElement.CastAs<AppointmentItem>();

            switch (name)
            {
                case "TimeSlotLength":
                    return appointment.TimeSlotLength;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
    }

    /// <summary>
    /// Boolean is/is-not verification for an appointment item; the descriptionStart and
    /// propertyDescription strings are forwarded to the base for the sentence.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadSchedulerAppointmentItemIsOrIsNotVerification")]
    public class AppointmentItemIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public AppointmentItemIsOrIsNotVerification()
            : base("appointmentitem", typeof(AppointmentItem))
        {
        }

        public AppointmentItemIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string descriptionStart, string propertyDescription)
            : base("appointmentitem", element, value, typeof(AppointmentItem), propertyName, descriptionStart, propertyDescription)
        {
        }

        /// <summary>
        /// IsSelected is the only path handled, and it returns the item's current selection state
        /// as a bool.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            AppointmentItem appointmentsItem = this.ControlElement.CastAs<AppointmentItem>();

            switch (name)
            {
                case "IsSelected":
                    return appointmentsItem.IsSelected;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        /// <summary>
        /// Pairs with AppointmentIsSelectedQuickTask, whose GetTask constructs this descriptor with
        /// the "IsSelected" path.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
                	{
                		new AppointmentIsSelectedQuickTask()
                	};
        }
    }

    /// <summary>
    /// String verification for an appointment item's subject and for the MonthDay text of its
    /// owner, start and end time slots.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadSchedulerAppointmentItemStringPropertyVerification")]
    [Sentence("Appointment Text", "{PropertyDescription}{Comparison}{Value}")]
    public class AppointmentItemStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public AppointmentItemStringPropertyVerification() : base("appointmentitem", typeof(AppointmentItem))
        {
        }

        public AppointmentItemStringPropertyVerification(
            FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("appointmentitem", element, value, typeof(AppointmentItem), propertyName, propertyDescription)
        {
        }

        /// <summary>
        /// Each returned task builds this descriptor with one of the four paths; the end-time-slot
        /// task passes "EndTimeSlot.MonthDay".
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
                       {
                           new AppointmentItemSubjectQuickTask(),
                           new AppointmentItemTimeSlotOwnerQuickTask(),
                           new AppointmentItemStartTimeSlotQuickTask(),
                           new AppointmentItemEndTimeSlotQuickTask(),
                       };
        }

        /// <summary>
        /// The dotted paths are matched as whole strings by the switch below, not walked member by
        /// member. A new path therefore needs its own case there.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            this.DescriptionPropertyReference["subject"] = "Subject";
            this.DescriptionPropertyReference["start time slot"] = "StartTimeSlot.MonthDay";
            this.DescriptionPropertyReference["end time slot"] = "EndTimeSlot.MonthDay";
            this.DescriptionPropertyReference["time slot owner"] = "TimeSlotOwner.MonthDay";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "subject";
        }

        /// <summary>
        /// The three time-slot paths read a slot that may be null and check it before
        /// dereferencing. Subject is returned directly.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            AppointmentItem appointment = this.ControlElement.CastAs<AppointmentItem>();

            switch (name)
            {
                case "Subject":
                    return appointment.Subject;
                case "TimeSlotOwner.MonthDay":
                    // A null owner slot is reported through ValidateTimeSlot, which points the
                    // user to the start/end time slot properties instead.
                    TimeSlotItem timeSlotOwner = appointment.TimeSlotOwner;
                    ValidateTimeSlot(timeSlotOwner, "TimeSlotOwner", "start/end time slot");
                    return timeSlotOwner.MonthDay;
                case "StartTimeSlot.MonthDay":
                    // For the start and end slots, the suggested alternative is the time slot
                    // owner.
                    TimeSlotItem startSlot = appointment.StartTimeSlot;
                    ValidateTimeSlot(startSlot, "StartTimeSlot", "time slot owner");
                    return startSlot.MonthDay;
                case "EndTimeSlot.MonthDay":
                    TimeSlotItem endSlot = appointment.EndTimeSlot;
                    ValidateTimeSlot(endSlot, "EndTimeSlot", "time slot owner");
                    return endSlot.MonthDay;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        /// <summary>
        /// Throws InvalidOperationException only when the slot is null. For example, a null
        /// StartTimeSlot produces "The verification of the StartTimeSlot value is not valid for the
        /// current TimeSlot! You can check the time slot owner instead."
        /// </summary>
        static void ValidateTimeSlot(TimeSlotItem timeSlot, string propertyName, string alternative)
        {
            if (timeSlot == null)
            {
                throw new InvalidOperationException(
                    string.Format(
                        "The verification of the {0} value is not valid for the current TimeSlot! You can check the {1} instead.",
                        propertyName, alternative));
            }
        }
    }

    /// <summary>
    /// Visibility verification for an appointment item's recurrent mask. It overrides neither the
    /// description map nor the sentence defaults.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadSchedulerAppointmentItemVisibilityPropertyVerification")]
    public class AppointmentItemVisibilityPropertyVerification : RadControlVisibilityPropertyVerificationDescriptor, IQuickTasks
    {
        public AppointmentItemVisibilityPropertyVerification() : base("appointmentitem", typeof(AppointmentItem))
        {
        }

        public AppointmentItemVisibilityPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("appointmentitem", element, value, typeof(AppointmentItem), propertyName, propertyDescription)
        {
        }

        /// <summary>
        /// "RecurrentMaskVisibility" is the only path handled; any other name throws.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            AppointmentItem appointment = this.ControlElement.CastAs<AppointmentItem>();

            switch (name)
            {
                case "RecurrentMaskVisibility":
                    return appointment.RecurrentMaskVisibility;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
                	{
                		new AppointmentItemRecurrentMaskVisibilityQuickTask()
                	};
        }
    }

    /// <summary>
    /// Verifies which view type a SchedulerPresenter shows, with the expected value held as a
    /// SchedulerViewType enum.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadSchedulerPresenterTypePropertyVerification")]
    public class SchedulerPresenterTypePropertyVerification : RadControlPropertyVerificationDescriptor, IQuickTasks
    {
        public SchedulerPresenterTypePropertyVerification() : base("schedulerpresenter", typeof(SchedulerPresenter))
        {
        }

        /// <summary>
        /// Besides the usual arguments, supplies ObjectEqualityComparer.Instance and its Equal
        /// option to the base, so the comparison is set to equality.
        /// </summary>
        public SchedulerPresenterTypePropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("schedulerpresenter", element, value, typeof(SchedulerPresenter), propertyName, propertyDescription, ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors.ObjectEqualityComparer.Instance, ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors.ObjectEqualityComparer.Equal)
        {
        }

        /// <summary>
        /// Typed, data-driven wrapper over the base ExpectedValue. It is serialized under the
        /// member name "Value", which Verify also binds by.
        /// </summary>
        [DataMember(Name = "Value")]
        [DataDriven]
        [Category("Verification")]
        [Description("Represents the expected SchedulerViewType value.")]
        public SchedulerViewType Value
        {
            // The unboxing cast throws when ExpectedValue holds a different type, and throws
            // NullReferenceException when it is null.
            get { return (SchedulerViewType)ExpectedValue; }
            set
            {
                // Stores the value in the base, then raises change notification under the same
                // "Value" name.
                ExpectedValue = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Reads PresenterType from the element cast as SchedulerPresenter; the month-view check in
        /// the end-time-slot quick task reads the same property.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            SchedulerPresenter scheduler = this.ControlElement.CastAs<SchedulerPresenter>();

            switch (name)
            {
                case "PresenterType":
                    return scheduler.PresenterType;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        /// <summary>
        /// The expected value comes from BindData for "Value", and the actual value from the store
        /// under this descriptor's PropertyName. Both are compared with object.Equals. The result
        /// message is FailureMessage followed by a line break and "Expected: '…', Actual: '…'."
        /// with both values, e.g. Expected: 'Month'.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            SchedulerViewType expected = BindData<SchedulerViewType>("Value");
            SchedulerViewType actual = dataStore.GetValue<SchedulerViewType>(this.PropertyName);
            string detailedFailureMessage = string.Format(FailureMessage + "\r\nExpected: '{0}', Actual: '{1}'.", expected, actual);
            return new VerificationResult(object.Equals(actual, expected), detailedFailureMessage);
        }

        /// <summary>
        /// A single presenter-type quick task is offered.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
                       {
                           new PresenterTypeQuickTask(), 
                       };
        }
    }

    /// <summary>
    /// String verification on the RadScheduler itself; only the date header text is exposed.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadSchedulerStringPropertyVerification")]
    [Sentence("Scheduler Text", "{PropertyDescription}{Comparison}{Value}")]
    public class SchedulerStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public SchedulerStringPropertyVerification() : base("radscheduler", typeof(RadScheduler))
        {
        }

        public SchedulerStringPropertyVerification(
            FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radscheduler", element, value, typeof(RadScheduler), propertyName, propertyDescription)
        {
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
                       {
                           new SchedulerDateHeaderTextQuickTask(),
                       };
        }

        /// <summary>
        /// One description, "date header text", mapped to the DateHeaderText path.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            this.DescriptionPropertyReference["date header text"] = "DateHeaderText";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "date header text";
        }

        /// <summary>
        /// Returns the scheduler's DateHeaderText for that path and throws for any other.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            RadScheduler scheduler = this.ControlElement.CastAs<RadScheduler>();

            switch (name)
            {
                case "DateHeaderText":
                    return scheduler.DateHeaderText;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
    }

    /// <summary>
    /// Verifies the RadScheduler's CurrentView against an expected SchedulerViewType. It mirrors
    /// the presenter-type descriptor but targets the whole scheduler.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadSchedulerViewTypePropertyVerification")]
    public class SchedulerViewTypePropertyVerification : RadControlPropertyVerificationDescriptor, IQuickTasks
    {
        public SchedulerViewTypePropertyVerification() : base("radscheduler", typeof(RadScheduler))
        {
        }

        public SchedulerViewTypePropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radscheduler", element, value, typeof(RadScheduler), propertyName, propertyDescription, ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors.ObjectEqualityComparer.Instance, ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors.ObjectEqualityComparer.Equal)
        {
        }

        [DataMember(Name = "Value")]
        [DataDriven]
        [Category("Verification")]
        [Description("Represents the expected SchedulerViewType value.")]
        public SchedulerViewType Value
        {
            get { return (SchedulerViewType)ExpectedValue; }
            set
            {
                ExpectedValue = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// CurrentView is the only supported path; the returned value is later read back from the
        /// store as a SchedulerViewType in Verify.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            RadScheduler scheduler = this.ControlElement.CastAs<RadScheduler>();

            switch (name)
            {
                case "CurrentView":
                    return scheduler.CurrentView;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        /// <summary>
        /// Same comparison as the presenter descriptor: BindData supplies the expected value, the
        /// value store supplies the actual one, object.Equals decides the result, and both values
        /// are appended to the failure message.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            SchedulerViewType expected = BindData<SchedulerViewType>("Value");
            SchedulerViewType actual = dataStore.GetValue<SchedulerViewType>(this.PropertyName);
            string detailedFailureMessage = string.Format(FailureMessage + "\r\nExpected: '{0}', Actual: '{1}'.", expected, actual);
            return new VerificationResult(object.Equals(actual, expected), detailedFailureMessage);
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
                	{
                		new SchedulerCurrentViewQuickTask()
                	};
        }
    }

    /// <summary>
    /// Boolean is/is-not verification for a time slot's selection state.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadSchedulerTimeslotIsOrIsNotVerification")]
    public class TimeslotItemIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        public TimeslotItemIsOrIsNotVerification()
            : base("timeslotitem", typeof(TimeSlotItem))
        {
        }

        public TimeslotItemIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string descriptionStart, string propertyDescription)
            : base("timeslotitem", element, value, typeof(TimeSlotItem), propertyName, descriptionStart, propertyDescription)
        {
        }

        /// <summary>
        /// Returns the slot's IsSelected for the "IsSelected" path; every other name throws.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            TimeSlotItem timeslotsItem = this.ControlElement.CastAs<TimeSlotItem>();

            switch (name)
            {
                case "IsSelected":
                    return timeslotsItem.IsSelected;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
                	{
                		new TimeslotIsSelectedQuickTask()
                	};
        }
    }

    /// <summary>
    /// String verification for a time slot's day and month names. These are only valid for
    /// month-view slots.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadSchedulerTimeslotItemStringPropertyVerification")]
    [Sentence("TimeSlot Text", "{PropertyDescription}{Comparison}{Value}")]
    public class TimeslotItemStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public TimeslotItemStringPropertyVerification() : base("timeslotitem", typeof(TimeSlotItem))
        {
        }

        public TimeslotItemStringPropertyVerification(
            FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("timeslotitem", element, value, typeof(TimeSlotItem), propertyName, propertyDescription)
        {
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
                       {
                           new TimeslotItemDayNameQuickTask(),
                           new TimeslotItemMonthNameQuickTask(),
                       };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // Two descriptions are registered; "day name" is also the default below.
            this.DescriptionPropertyReference["day name"] = "DayName";
            this.DescriptionPropertyReference["month name"] = "MonthName";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "day name";
        }

        /// <summary>
        /// Rejects slots outside month view before inspecting the path. A non-month slot therefore
        /// fails with the month-view message even for an unknown path.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            TimeSlotItem timeSlotItem = this.ControlElement.CastAs<TimeSlotItem>();
            if (!timeSlotItem.IsInMonthView)
            {
                throw new InvalidOperationException("The TimeSlot Text verifications are applicable for MonthView slots only!");
            }

            switch (name)
            {
                // DayName and MonthName are returned as read from the slot; no formatting is
                // applied.
                case "DayName":
                    return timeSlotItem.DayName;
                case "MonthName":
                    return timeSlotItem.MonthName;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
    }

    /// <summary>
    /// Visibility verification for a time slot's "show more" button.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadSchedulerTimeslotItemVisibilityPropertyVerification")]
    public class TimeslotItemVisibilityPropertyVerification : RadControlVisibilityPropertyVerificationDescriptor, IQuickTasks
    {
        public TimeslotItemVisibilityPropertyVerification() : base("timeslotitem", typeof(TimeSlotItem))
        {
        }

        public TimeslotItemVisibilityPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("timeslotitem", element, value, typeof(TimeSlotItem), propertyName, propertyDescription)
        {
        }

        /// <summary>
        /// "ShowMoreButtonVisibility" is the only handled path; its value comes straight from the
        /// slot cast as TimeSlotItem.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            TimeSlotItem timeSlotItem = this.ControlElement.CastAs<TimeSlotItem>();

            switch (name)
            {
                case "ShowMoreButtonVisibility":
                    return timeSlotItem.ShowMoreButtonVisibility;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
                	{
                		new ShowMoreButtonVisibilityQuickTask()
                	};
        }
    }
}
