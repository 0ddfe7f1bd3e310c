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
    /// Verifies that the calendar's month/year fast navigation is or is not enabled (offered by CalendarTranslator).
    /// </summary>
    [Serializable]
    [DataContract(Name = "FastNavigationEnabledVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class FastNavigationEnabledVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public FastNavigationEnabledVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendar));
        }

        public FastNavigationEnabledVerificationDescriptor(Element element, bool value)
            : base("RadCalendar", element)
        {
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendar));
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "the month/year fast navigation state";
                }
                return String.Format("the month/year fast navigation {0}.", IsOrIsNot == SimpleBooleanLogic.Is ? "is true" : "is not true");
            }
        }

        protected override string FailureMessage
        {
            get { return "RadCalendar: the month/year fast navigation verification failed!"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new FastNavigationEnabledQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("EnableMonthYearFastNavigation", ControlElement.As<RadCalendar>().EnableMonthYearFastNavigation);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<bool>("EnableMonthYearFastNavigation"), IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadCalendar), "EnableMonthYearFastNavigation");
        }
    }

    /// <summary>
    /// Verifies that the calendar's fast navigation popup is or is not visible (offered by CalendarTranslator).
    /// </summary>
    [Serializable]
    [DataContract(Name = "FastNavigationVisibleVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class FastNavigationVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public FastNavigationVisibleVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendar));
        }

        public FastNavigationVisibleVerificationDescriptor(Element element, bool value)
            : base("RadCalendar", element)
        {
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendar));
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "the fast navigation popup visible state";
                }
                return String.Format("the fast navigation popup visible {0}.", IsOrIsNot == SimpleBooleanLogic.Is ? "is true" : "is not true");
            }
        }

        protected override string FailureMessage
        {
            get { return "RadCalendar: the fast navigation popup visible verification failed!"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new FastNavigationVisibleQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("PopupVisible", ControlElement.As<RadCalendar>().PopupVisible);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<bool>("PopupVisible"), IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadCalendar), "PopupVisible");
        }
    }

    /// <summary>
    /// Verifies that the calendar does or does not show several months (offered by CalendarTranslator).
    /// </summary>
    [Serializable]
    [DataContract(Name = "IsMultiMonthVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class IsMultiMonthVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public IsMultiMonthVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendar));
        }

        public IsMultiMonthVerificationDescriptor(Element element, bool value)
            : base("RadCalendar", element)
        {
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendar));
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "multi month state";
                }
                return String.Format("multi month {0}.", IsOrIsNot == SimpleBooleanLogic.Is ? "is true" : "is not true");
            }
        }

        protected override string FailureMessage
        {
            get { return "RadCalendar: multi month verification failed!"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new IsMultiMonthQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("IsMultiMonth", ControlElement.As<RadCalendar>().IsMultiMonth);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<bool>("IsMultiMonth"), IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadCalendar), "IsMultiMonth");
        }
    }

    /// <summary>
    /// Verifies that the calendar does or does not allow selecting several dates (offered by CalendarTranslator).
    /// </summary>
    [Serializable]
    [DataContract(Name = "MultipleSelectionEnabledVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class MultipleSelectionEnabledVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public MultipleSelectionEnabledVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendar));
        }

        public MultipleSelectionEnabledVerificationDescriptor(Element element, bool value)
            : base("RadCalendar", element)
        {
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendar));
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "multiple selection enabled state";
                }
                return String.Format("multiple selection enabled {0}.", IsOrIsNot == SimpleBooleanLogic.Is ? "is true" : "is not true");
            }
        }

        protected override string FailureMessage
        {
            get { return "RadCalendar: multiple selection enabled verification failed!"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new MultipleSelectionEnabledQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("EnableMultiSelect", ControlElement.As<RadCalendar>().EnableMultiSelect);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<bool>("EnableMultiSelect"), IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadCalendar), "EnableMultiSelect");
        }
    }

    /// <summary>
    /// Verifies that the picker is or is not empty (offered by PickerTranslator).
    /// </summary>
    [Serializable]
    [DataContract(Name = "PickerEmptyVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class PickerEmptyVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public PickerEmptyVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadPicker));
        }

        public PickerEmptyVerificationDescriptor(Element element, bool value)
            : base("RadPicker", element)
        {
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadPicker));
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "empty state";
                }
                return String.Format("empty {0}.", IsOrIsNot == SimpleBooleanLogic.Is ? "is true" : "is not true");
            }
        }

        protected override string FailureMessage
        {
            get { return "RadPicker: empty verification failed!"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PickerEmptyQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("IsEmpty", ControlElement.As<RadPicker>().IsEmpty);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<bool>("IsEmpty"), IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadPicker), "IsEmpty");
        }
    }

    /// <summary>
    /// Verifies that the picker is or is not enabled (offered by PickerTranslator).
    /// </summary>
    [Serializable]
    [DataContract(Name = "PickerEnabledVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class PickerEnabledVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public PickerEnabledVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadPicker));
        }

        public PickerEnabledVerificationDescriptor(Element element, bool value)
            : base("RadPicker", element)
        {
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadPicker));
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "enabled state";
                }
                return String.Format("enabled {0}.", IsOrIsNot == SimpleBooleanLogic.Is ? "is true" : "is not true");
            }
        }

        protected override string FailureMessage
        {
            get { return "RadPicker: enabled verification failed!"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[0];
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("Enabled", ControlElement.As<RadPicker>().Enabled);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<bool>("Enabled"), IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadPicker), "Enabled");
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
