using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    /// <summary>
    /// The Is/Is Not verification of one boolean property of the calendar or the picker: the shared part of the
    /// state descriptors below, which name the control type, the state and the property that holds it.
    /// </summary>
    [Serializable]
    [DataContract(Name = "CalendarStateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public abstract class CalendarStateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        protected CalendarStateVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, ControlType);
        }

        protected CalendarStateVerificationDescriptor(string target, Element element, bool value)
            : base(target, element)
        {
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, ControlType);
        }

        /// <summary>
        /// The type of the control; its name begins the failure message.
        /// </summary>
        protected abstract Type ControlType { get; }

        /// <summary>
        /// The state as the step's description names it.
        /// </summary>
        protected abstract string StateName { get; }

        /// <summary>
        /// The control's property that holds the state: the key of the extracted value and the property of the
        /// generated code.
        /// </summary>
        protected abstract string StateProperty { get; }

        /// <summary>
        /// The state, read from the page.
        /// </summary>
        protected abstract bool State { get; }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return StateName + " state";
                }
                return String.Format("{0} {1}.", StateName, IsOrIsNot == SimpleBooleanLogic.Is ? "is true" : "is not true");
            }
        }

        protected override string FailureMessage
        {
            get { return String.Format("{0}: {1} verification failed!", ControlType.Name, StateName); }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add(StateProperty, State);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<bool>(StateProperty), IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override void ToCode()
        {
            ToCode(ControlType, StateProperty);
        }
    }

    /// <summary>
    /// Verifies that the calendar's month/year fast navigation is or is not enabled (offered by CalendarTranslator).
    /// </summary>
    [Serializable]
    [DataContract(Name = "FastNavigationEnabledVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class FastNavigationEnabledVerificationDescriptor : CalendarStateVerificationDescriptor
    {
        public FastNavigationEnabledVerificationDescriptor() { }

        public FastNavigationEnabledVerificationDescriptor(Element element, bool value)
            : base("RadCalendar", element, value)
        {
        }

        protected override Type ControlType { get { return typeof(RadCalendar); } }

        protected override string StateName { get { return "the month/year fast navigation"; } }

        protected override string StateProperty { get { return "EnableMonthYearFastNavigation"; } }

        protected override bool State { get { return ControlElement.As<RadCalendar>().EnableMonthYearFastNavigation; } }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new FastNavigationEnabledQuickTask() };
        }
    }

    /// <summary>
    /// Verifies that the calendar's fast navigation popup is or is not visible (offered by CalendarTranslator).
    /// </summary>
    [Serializable]
    [DataContract(Name = "FastNavigationVisibleVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class FastNavigationVisibleVerificationDescriptor : CalendarStateVerificationDescriptor
    {
        public FastNavigationVisibleVerificationDescriptor() { }

        public FastNavigationVisibleVerificationDescriptor(Element element, bool value)
            : base("RadCalendar", element, value)
        {
        }

        protected override Type ControlType { get { return typeof(RadCalendar); } }

        protected override string StateName { get { return "the fast navigation popup visible"; } }

        protected override string StateProperty { get { return "PopupVisible"; } }

        protected override bool State { get { return ControlElement.As<RadCalendar>().PopupVisible; } }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new FastNavigationVisibleQuickTask() };
        }
    }

    /// <summary>
    /// Verifies that the calendar does or does not show several months (offered by CalendarTranslator).
    /// </summary>
    [Serializable]
    [DataContract(Name = "IsMultiMonthVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class IsMultiMonthVerificationDescriptor : CalendarStateVerificationDescriptor
    {
        public IsMultiMonthVerificationDescriptor() { }

        public IsMultiMonthVerificationDescriptor(Element element, bool value)
            : base("RadCalendar", element, value)
        {
        }

        protected override Type ControlType { get { return typeof(RadCalendar); } }

        protected override string StateName { get { return "multi month"; } }

        protected override string StateProperty { get { return "IsMultiMonth"; } }

        protected override bool State { get { return ControlElement.As<RadCalendar>().IsMultiMonth; } }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new IsMultiMonthQuickTask() };
        }
    }

    /// <summary>
    /// Verifies that the calendar does or does not allow selecting several dates (offered by CalendarTranslator).
    /// </summary>
    [Serializable]
    [DataContract(Name = "MultipleSelectionEnabledVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class MultipleSelectionEnabledVerificationDescriptor : CalendarStateVerificationDescriptor
    {
        public MultipleSelectionEnabledVerificationDescriptor() { }

        public MultipleSelectionEnabledVerificationDescriptor(Element element, bool value)
            : base("RadCalendar", element, value)
        {
        }

        protected override Type ControlType { get { return typeof(RadCalendar); } }

        protected override string StateName { get { return "multiple selection enabled"; } }

        protected override string StateProperty { get { return "EnableMultiSelect"; } }

        protected override bool State { get { return ControlElement.As<RadCalendar>().EnableMultiSelect; } }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new MultipleSelectionEnabledQuickTask() };
        }
    }

    /// <summary>
    /// Verifies that the picker is or is not empty (offered by PickerTranslator).
    /// </summary>
    [Serializable]
    [DataContract(Name = "PickerEmptyVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class PickerEmptyVerificationDescriptor : CalendarStateVerificationDescriptor
    {
        public PickerEmptyVerificationDescriptor() { }

        public PickerEmptyVerificationDescriptor(Element element, bool value)
            : base("RadPicker", element, value)
        {
        }

        protected override Type ControlType { get { return typeof(RadPicker); } }

        protected override string StateName { get { return "empty"; } }

        protected override string StateProperty { get { return "IsEmpty"; } }

        protected override bool State { get { return ControlElement.As<RadPicker>().IsEmpty; } }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PickerEmptyQuickTask() };
        }
    }

    /// <summary>
    /// Verifies that the picker is or is not enabled (offered by PickerTranslator).
    /// </summary>
    [Serializable]
    [DataContract(Name = "PickerEnabledVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class PickerEnabledVerificationDescriptor : CalendarStateVerificationDescriptor
    {
        public PickerEnabledVerificationDescriptor() { }

        public PickerEnabledVerificationDescriptor(Element element, bool value)
            : base("RadPicker", element, value)
        {
        }

        protected override Type ControlType { get { return typeof(RadPicker); } }

        protected override string StateName { get { return "enabled"; } }

        protected override string StateProperty { get { return "Enabled"; } }

        protected override bool State { get { return ControlElement.As<RadPicker>().Enabled; } }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[0];
        }
    }

    /// <summary>
    /// Compares the calendar's focused date with an expected date (offered by CalendarTranslator).
    /// </summary>
    [Serializable]
    [DataContract(Name = "FocusedDateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class FocusedDateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private DateTime focusedDate;

        public FocusedDateVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendar));
        }

        public FocusedDateVerificationDescriptor(Element calendar, DateTime focusedDate)
            : base("RadCalendar", calendar)
        {
            this.focusedDate = focusedDate;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendar));
        }

        [Category("Behavior")]
        [DataMember(Name = "FocusedDate")]
        [Description("The focused date of the calendar.")]
        [DataDriven]
        public DateTime FocusedDate
        {
            get { return focusedDate; }
            set
            {
                focusedDate = value;
                OnPropertyChanged("FocusedDate");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "focused date";
                }
                return String.Format("focused date {0} '{1}'.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", FocusedDate.ToShortDateString());
            }
        }

        protected override string FailureMessage
        {
            get { return "RadCalendar: focused date verification failed!"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new FocusedDateQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("FocusedDate", ControlElement.As<RadCalendar>().FocusedDate);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<DateTime>("FocusedDate"), this.BindData<DateTime>("FocusedDate"));
        }

        public override void ToCode()
        {
            ToCode(typeof(RadCalendar), "FocusedDate", typeof(DateTime), this.BindDataCode("FocusedDate"));
        }
    }

    /// <summary>
    /// Compares the number of months a multi-month calendar shows with an expected number (offered by
    /// CalendarTranslator).
    /// </summary>
    [Serializable]
    [DataContract(Name = "MultiMonthCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class MultiMonthCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        private int count;

        public MultiMonthCountVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendar));
        }

        public MultiMonthCountVerificationDescriptor(Element calendar, int count)
            : base("RadCalendar", calendar)
        {
            this.count = count;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendar));
        }

        [Category("Behavior")]
        [DataMember(Name = "MultiMonthCount")]
        [Description("The number of months the calendar shows.")]
        [DataDriven]
        public int MultiMonthCount
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged("MultiMonthCount");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "multi month count";
                }
                return String.Format("multi month count '{0}' '{1}'.", CompareType, MultiMonthCount);
            }
        }

        protected override string FailureMessage
        {
            get { return String.Format("RadCalendar: multi month count '{0}' verification failed", CompareType); }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[0];
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("MultiMonthCount", ControlElement.As<RadCalendar>().MultiMonthCount);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<int>("MultiMonthCount"), this.BindData<int>("MultiMonthCount"));
        }

        public override void ToCode()
        {
            ToCode(typeof(RadCalendar), "MultiMonthCount");
        }
    }

    /// <summary>
    /// Compares the month or the year selected in the calendar's fast navigation popup with an
    /// expected value (offered by NavigationPopupTranslator).
    /// </summary>
    [Serializable]
    [DataContract(Name = "FastNavigationSelectedMonthYearVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class FastNavigationSelectedMonthYearVerificationDescriptor : StringComparerVerificationDescriptor
    {
        private MonthOrYear monthOrYear;
        private string value;

        public FastNavigationSelectedMonthYearVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(CalendarFastNavigationPopup));
        }

        public FastNavigationSelectedMonthYearVerificationDescriptor(Element popup, MonthOrYear monthOrYear, string value)
            : base("CalendarFastNavigation", popup)
        {
            this.monthOrYear = monthOrYear;
            this.value = value;
            TargetsCustomControlTypes.Add(ControlName, typeof(CalendarFastNavigationPopup));
        }

        [Category("Behavior")]
        [DataMember(Name = "MonthOrYear")]
        [Description("Whether the selected month or the selected year is compared.")]
        public MonthOrYear MonthOrYear
        {
            get { return monthOrYear; }
            set
            {
                monthOrYear = value;
                OnPropertyChanged("MonthOrYear");
            }
        }

        [Category("Behavior")]
        [DataMember(Name = "SelectedValue")]
        [Description("The expected selected month or year.")]
        [DataDriven]
        public string SelectedValue
        {
            get { return value; }
            set
            {
                this.value = value;
                OnPropertyChanged("SelectedValue");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return String.Format("selected {0}", MonthOrYear);
                }
                return String.Format("selected {0} '{1}' '{2}'.", MonthOrYear, CompareType, SelectedValue);
            }
        }

        protected override string FailureMessage
        {
            get { return String.Format("RadCalendar fast navigation: selected {0} '{1}' verification failed", MonthOrYear, CompareType); }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new FastNavigationSelectedMonthQuickTask(), new FastNavigationSelectedYearQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            CalendarFastNavigationPopup popup = ControlElement.As<CalendarFastNavigationPopup>();
            dataStore.Add("SelectedValue", MonthOrYear == MonthOrYear.Month ? popup.SelectedMonth : popup.SelectedYear.ToString());
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<string>("SelectedValue"), this.BindData<string>("SelectedValue"));
        }

        public override void ToCode()
        {
            // The generated check reads the popup's SelectedMonth or SelectedYear.
            ToCode(typeof(CalendarFastNavigationPopup), MonthOrYear == MonthOrYear.Month ? "SelectedMonth" : "SelectedYear", "SelectedValue");
        }
    }
}
