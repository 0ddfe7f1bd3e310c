/*
 * Defines five RadPicker test-step descriptors: focused date, RangeMinDate/RangeMaxDate, popup
 * direction, popup visibility and selected date. Each one reads a live property in ExtractData and
 * stores it in a DescriptorValueStore under a fixed key. Verify reads that same key back and
 * compares it with an expected value, so the two key strings must stay identical. The expected
 * value comes from BindData, from the descriptor's own property, or from IsOrIsNot. Description
 * changes its text for extraction steps, and ToCode emits a property comparison. Three classes
 * also implement IExtendedParamEditorInfo, whose sentence hooks prefill parameters from the live
 * control when context.HasLiveDescriptor is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    /// <summary>
    /// Checks RadPicker.FocusedDate against a stored date. PickerType, TimeFormat and
    /// CurrentCulture only shape the Description text and do not change what Verify compares.
    /// </summary>
    [Serializable]
    [DataContract(Name = "PickerFocusedDateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class PickerFocusedDateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected focused date. It is also the property that Verify and ToCode bind by the name
        /// "FocusedDate".
        /// </summary>
        DateTime focusedDate;
        private RadPickerControlType type;
        private string timeFormat;
        private string currentCulture;
        /// <summary>
        /// Leaves PickerType, TimeFormat and CurrentCulture at their defaults. Registering
        /// RadPicker under ControlName ties the step to that control type.
        /// </summary>
        public PickerFocusedDateVerificationDescriptor(Element radPicker, DateTime focusedDate)
            : base("RadPicker", radPicker)
        {
            this.focusedDate = focusedDate;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadPicker));
        }

        /// <summary>
        /// Also captures the picker type, format string and culture name that Description needs for
        /// the month/year wording.
        /// </summary>
        public PickerFocusedDateVerificationDescriptor(Element radPicker, DateTime focusedDate, RadPickerControlType type,string timeFormat, string currentCulture)
            : base("RadPicker", radPicker)
        {
            this.type = type;
            this.focusedDate = focusedDate;
            this.timeFormat = timeFormat;
            this.currentCulture = currentCulture;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadPicker));
        }

        

        /// <summary>
        /// Used when the descriptor is built without a live element, for example on
        /// deserialization. It adds no target control type.
        /// </summary>
        public PickerFocusedDateVerificationDescriptor() : base() { }

       

        /// <summary>
        /// The Picker focused date.
        /// </summary>
        [Category("Behavior")]
        [Description("The Picker focused date.")]
        [DataDriven()]
        [SentenceParam("", IsExtractedValue = true)]
        [DataMember(Name = "FocusedDate")]
        public DateTime FocusedDate
        {
            get
            {
                return this.focusedDate;
            }
            set
            {
                this.focusedDate = value;

                // Raises the change notification so the designer and sentence editor refresh. The
                // same pattern is used by every setter in this document.
                this.OnPropertyChanged("FocusedDate");
            }
        }

        /// <summary>
        /// Hidden from the property grid but serialized. Description uses it to choose between
        /// month/year and plain date wording.
        /// </summary>
        [Category("Behavior")]
        [Browsable(false)]
        [DataMember(Name = "PickerType")]
        public RadPickerControlType PickerType
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;

                this.OnPropertyChanged("PickerType");
            }
        }

        /// <summary>
        /// Format string passed to DateTime.ToString in the month/year branch of Description.
        /// </summary>
        [Category("Behavior")]
        [Browsable(false)]
        [DataMember(Name = "TimeFormat")]
        public string TimeFormat
        {
            get
            {
                return this.timeFormat;
            }
            set
            {
                this.timeFormat = value;

                this.OnPropertyChanged("TimeFormat");
            }
        }

        /// <summary>
        /// Culture name resolved with CultureInfo.GetCultureInfo in the month/year branch of
        /// Description.
        /// </summary>
        [Category("Behavior")]
        [Browsable(false)]
        [DataMember(Name = "CurrentCulture")]
        public string CurrentCulture
        {
            get
            {
                return this.currentCulture;
            }
            set
            {
                this.currentCulture = value;

                this.OnPropertyChanged("CurrentCulture");
            }
        }
        public override bool SupportsExtraction
        {
            get { return true; }
        }

        protected override string Description
        {
            get
            {
                // An extraction step only names the value it reads. A verification step also shows
                // the comparison word and the expected value.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    if (this.PickerType == RadPickerControlType.MonthYearPicker)
                    {
                        return "focused month/year";
                    }

                    return "focused date";
                }
                else
                {
                    if (this.PickerType == RadPickerControlType.MonthYearPicker)
                    {
                        // Month/year pickers format the date with TimeFormat and the named
                        // culture. CurrentCulture must hold a valid culture name here, because
                        // GetCultureInfo throws for a null or unknown name.
                        return string.Format("focused month/year {0} '{1}'",  this.IsOrIsNot==SimpleBooleanLogic.Is? "is" : "is not", this.FocusedDate.ToString(TimeFormat, System.Globalization.CultureInfo.GetCultureInfo(CurrentCulture)));
                    }

                    // Other picker types use ToShortDateString, so the text follows the thread
                    // culture's short date pattern and ignores TimeFormat.
                    return string.Format("focused date {0} '{1}'",this.IsOrIsNot== SimpleBooleanLogic.Is ? "is" : "is not", this.FocusedDate.ToShortDateString());
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                
                return "RadPicker focused date verification failed";
                
            }
        }

        /// <summary>
        /// Offers a single quick task for building this step from the designer.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PickerFocusedDateQuickTask() };
        }

        /// <summary>
        /// Reads the live focused date. The key "FocusedDate" must match the one Verify reads.
        /// </summary>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            DateTime newDate =
                this.ControlElement.As<RadPicker>().FocusedDate;

            dataStore.Add("FocusedDate", newDate);
        }

        /// <summary>
        /// The actual value is what ExtractData stored. The expected value is bound through the
        /// FocusedDate property, and both are compared as whole DateTime values, time of day
        /// included.
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            DateTime actualValue = dataStore.GetValue<DateTime>("FocusedDate");

            DateTime expectedValue = this.BindData<DateTime>("FocusedDate");

            return GenerateVerificationResult(actualValue, expectedValue);
        }

        /// <summary>
        /// Emits code that reads RadPicker.FocusedDate as a DateTime and compares it with the
        /// bound-data expression.
        /// </summary>
        public override void ToCode()
        {
            ToCode(
                typeof(RadPicker),
                "FocusedDate",
                typeof(DateTime),
                this.BindDataCode("FocusedDate")
            );
        }

    }

    /// <summary>
    /// The sentence placeholders DateType, IsOrIsNot and MinMaxDate match property names used by
    /// the SentenceParam attributes and the editor hooks below.
    /// </summary>
    [Serializable]
    [DataContract(Name = "PickerMinMaxDateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    [Sentence("Min or MaxDate verification", "{DateType} Date {IsOrIsNot} {MinMaxDate}")]
    public class PickerMinMaxDateVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Selects whether the step checks MinDate or MaxDate. It also builds the property name in
        /// Description, FailureMessage and ToCode.
        /// </summary>
        private RangeDateType type;

        DateTime minOrMaxDate;
        /// <summary>
        /// The bool becomes IsOrIsNot: true gives Is and false gives IsNot.
        /// </summary>
        public PickerMinMaxDateVerificationDescriptor(Element radPicker, RangeDateType type, bool value, DateTime minMaxDate)
            : base("RadPicker", radPicker)
        {
            this.type = type;
            this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.minOrMaxDate = minMaxDate;

            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadPicker));
        }

        /// <summary>
        /// Unlike the parameterless focused-date constructor, this one passes the control name and
        /// registers the RadPicker target.
        /// </summary>
        public PickerMinMaxDateVerificationDescriptor()
            : base("RadPicker")
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadPicker));
        }

        

        [Category("Behavior")]
        [Description("The date type.")]
        [DataMember()]
        [SentenceParam("Min/Max?", IsExtractedValue = true)]
        public RangeDateType DateType
        {
            // Exposed as a sentence parameter; OnParameterChanged reacts when it changes.
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;

                this.OnPropertyChanged("DateType");
            }
        }

        /// <summary>
        /// The Min or Max date.
        /// </summary>
        [Category("Behavior")]
        [Description("The Min or Max date.")]
        [DataDriven()]
        [SentenceParam("date?", IsExtractedValue = true)]
        [DataMember(Name = "MinMaxDate")]
        public DateTime MinMaxDate
        {
            get
            {
                return this.minOrMaxDate;
            }
            set
            {
                this.minOrMaxDate = value;

                this.OnPropertyChanged("MinMaxDate");
            }
        }

        public override bool SupportsExtraction
        {
            get { return true; }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    // For example, DateType Max gives "RangeMaxDate property".
                    return string.Format("Range{0}Date property", this.DateType.ToString());
                }
                else
                {
                    // A verification step adds the comparison word and the expected date in the
                    // thread culture's short date form.
                    return string.Format(" Range{0}Date property {1} set to '{2}'.", this.DateType.ToString(), this.IsOrIsNot == SimpleBooleanLogic.Is? "is" : "is not", this.MinMaxDate.ToShortDateString());
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // For example, DateType Min gives "RadPicker: RangeMinDate verification failed".
                return "RadPicker: Range" + this.DateType.ToString() + "Date verification failed";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // No quick tasks are offered for this step.
            return new IQuickTask[] {  };
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadPicker calendarIns =
                this.ControlElement.As<RadPicker>();

            // Either date is stored under the key "DateType", not "MinMaxDate", and Verify reads
            // that same key. A RangeDateType value other than Min or Max adds nothing.
            switch (DateType)
            {
                case RangeDateType.Max:
                    dataStore.Add("DateType", calendarIns.MaxDate);
                    break;
                 case RangeDateType.Min:
                    dataStore.Add("DateType", calendarIns.MinDate);
                    break;
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value is bound through MinMaxDate, while the actual value is read from
            // the "DateType" key written by ExtractData.
            DateTime expectedValue = this.BindData<DateTime>("MinMaxDate");

            DateTime actualValue = dataStore.GetValue<DateTime>("DateType");

            return GenerateVerificationResult(actualValue, expectedValue);
        }

        public override void ToCode()
        {
            // The property name is built from the enum name: Min gives "MinDate" and Max gives
            // "MaxDate", the RadPicker properties read in ExtractData.
            ToCode(
                typeof(RadPicker),
                DateType.ToString() + "Date",
                typeof(DateTime),
                this.BindDataCode("MinMaxDate")
            );
        }

        /// <summary>
        /// Gives the MinMaxDate editor a choice list holding the live MaxDate first, then MinDate.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            RadPicker calendarIns =
                this.ControlElement.As<RadPicker>();

            List<DateTime> MinMaxDate = new List<DateTime>(); 
            MinMaxDate.Add(calendarIns.MaxDate);
            MinMaxDate.Add(calendarIns.MinDate);
            valueStore.Add("MinMaxDate", MinMaxDate);
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Both updates need the live control, so nothing happens when the sentence has no live
            // descriptor.
            if (context.HasLiveDescriptor)
            {
                RadPicker calendarIns =
                this.ControlElement.As<RadPicker>();
                // Switching DateType reloads the date field from the matching live property, so
                // the sentence starts from the control's current value.
                if (param.Property.Name == "DateType")
                {
                    switch ((RangeDateType)param.Value)
                    {
                        case RangeDateType.Min:
                            context.Params["MinMaxDate"].Value = calendarIns.MinDate;
                            break;
                        case RangeDateType.Max:
                            context.Params["MinMaxDate"].Value = calendarIns.MaxDate;
                            break;
                    }
                }

                // When the user edits the date, the value is added to the editor's choice list
                // under "MinMaxDate" unless it is already there.
                if (param.Property.Name == "MinMaxDate" && context.ExtendedEditParamInfo["MinMaxDate"] != null)
                {
                    List<DateTime> dateCollection = context.ExtendedEditParamInfo["MinMaxDate"] as List<DateTime>;
                    // The membership test uses the value re-parsed from its string form, but Add
                    // stores the parameter value cast directly to DateTime.
                    if (!dateCollection.Contains(DateTime.Parse(context.Params["MinMaxDate"].Value.ToString())))
                    {
                        dateCollection.Add((DateTime)context.Params["MinMaxDate"].Value);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the saved IsOrIsNot and DateType into the sentence without checking for a live
        /// control, unlike the other hooks in this document.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            context.Params["IsOrIsNot"].Value = this.IsOrIsNot;
            context.Params["DateType"].Value = this.DateType;
        }
    }


    /// <summary>
    /// The DataContract has no explicit Namespace, so it uses the default one derived from the CLR
    /// namespace rather than the RadCalendar namespace used by the other contracts here.
    /// </summary>
    [Serializable]
    [DataContract(Name = "PopupDirectionVerificationDescriptor")]
    [Sentence("Picker popup direction", "Verify Picker popup direction {IsOrIsNot} {PopupDirection}.")]
    public class PickerPopupDirectionVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        private PopupDirection popupDirection;
        /// <summary>
        /// This is the only constructor. It registers RadPicker as the target type without taking
        /// an element.
        /// </summary>
        public PickerPopupDirectionVerificationDescriptor()
            : base("RadPicker")
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadPicker));
        }

        

        /// <summary>
        /// Not DataDriven, so Verify and ToCode use this property value directly instead of binding
        /// data.
        /// </summary>
        [Category("Behavior")]
        [Description("The popup direction.")]
        [DataMember(Name = "PopupDirection")]
        [SentenceParam("BottomRight?", IsExtractedValue = true)]
        public PopupDirection PopupDirection
        {
            get
            {
                return this.popupDirection;
            }
            set
            {
                this.popupDirection = value;

                this.OnPropertyChanged("PopupDirection");
            }
        }

        
        protected override string Description
        {
            get
            {
                // Extraction only names the value. Verification gives the enum name of the
                // expected direction.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "popup direction";
                }
                else
                {
                    return string.Format("Popup direction {0} {1}.", this.IsOrIsNot== SimpleBooleanLogic.Is? "is" : "is not", this.PopupDirection.ToString());
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadPicker: 'popup direction' verification failed";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { };
        }

        /// <summary>
        /// Reads the live popup direction. The key "PopupDirection" must match Verify.
        /// </summary>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            PopupDirection popDirection =
                this.ControlElement.As<RadPicker>().PopupDirection;

            dataStore.Add("PopupDirection", popDirection);
        }

        /// <summary>
        /// Both directions are compared by their enum names as strings, not as enum values.
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            String actualValue = dataStore.GetValue<PopupDirection>("PopupDirection").ToString();

            String expectedValue = this.PopupDirection.ToString();

            return GenerateVerificationResult(actualValue, expectedValue);
        }

        public override void ToCode()
        {
            // Passes the enum value itself as the expected value, not a bound-data expression.
            ToCode(
                typeof(RadPicker),
                "PopupDirection",
                typeof(PopupDirection),
                this.PopupDirection
            );
        }

        /// <summary>
        /// No extended editor list is supplied for this descriptor.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Parameter edits need no reaction here.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        /// <summary>
        /// With a live control, prefills the current direction and Is, so the sentence as first
        /// shown matches the control's present state.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                context.Params["PopupDirection"].Value = this.ControlElement.As<RadPicker>().PopupDirection;
                context.Params["IsOrIsNot"].Value = SimpleBooleanLogic.Is;
            }
        }
    }


    [Serializable]
    [DataContract(Name = "PickerPopupVisibleVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    [Sentence("Picker popup visible", "{PopupType} popup {IsOrIsNot} visible")]
    public class PickerPopupVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Chooses which popup is checked: Calendar, TimeView or FastNavigation.
        /// </summary>
        private PopupType popupType;

        public PickerPopupVisibleVerificationDescriptor(Element radPicker, bool value, PopupType popupType)
            : base("RadPicker", radPicker)
        {
           

            // true becomes Is and false becomes IsNot. Verify later turns this back into the
            // expected bool.
            this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // The field must be set before the next line reads PopupType. Otherwise the target
            // type would be chosen from the enum default.
            this.popupType = popupType;
            // FastNavigation is a month/year picker popup, so it targets RadMonthYearPicker. Every
            // other popup type targets RadPicker.
            Type targetType = this.PopupType == PopupType.FastNavigation ? typeof(RadMonthYearPicker) : typeof(RadPicker);

            this.TargetsCustomControlTypes.Add(ControlName, targetType);
        }

        public PickerPopupVisibleVerificationDescriptor()
            : base("RadPicker")
        {

            

            // PopupType has not been assigned yet, so this sees the enum default. The PopupType
            // setter never updates TargetsCustomControlTypes.
            Type targetType = this.PopupType == PopupType.FastNavigation ? typeof(RadMonthYearPicker) : typeof(RadPicker);

            this.TargetsCustomControlTypes.Add(ControlName, targetType);
        }

        

        [Category("Behavior")]
        [Description("The popup type.")]
        [DataMember(Name = "PopupType")]
        [DataDriven()]
        [SentenceParam("Calendar/TimeView?", IsExtractedValue=true)]
        public PopupType PopupType
        {
            get
            {
                return this.popupType;
            }
            set
            {
                this.popupType = value;

                this.OnPropertyChanged("PopupType");
            }
        }
      

        protected override string Description
        {
            get
            {
                // For example, PopupType Calendar with IsNot gives "Calendar popup is not
                // visible".
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("{0} popup visibility", this.PopupType.ToString());
                }
                else
                {
                    return string.Format("{0} popup {1} visible", this.PopupType.ToString(), this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // FastNavigation failures name RadMonthYearPicker. Other popup types name
                // RadPicker and the popup type.
                if (this.PopupType == PopupType.FastNavigation)
                {
                    return string.Format("{0} : FastNavigation popup visibility verification failed", "RadMonthYearPicker");
                }
                else
                {
                    return string.Format("{0} : {1} popup visibility verification failed", "RadPicker", this.PopupType.ToString());
                }
            }
        }

        /// <summary>
        /// Offers a single quick task for building this step from the designer.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PickerPopupVisibleQuickTask() };
        }

        /// <summary>
        /// A visibility bool is stored under the key "PopupType". Any type other than Calendar or
        /// TimeView falls through to the month/year fast navigation check.
        /// </summary>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            if (this.PopupType == PopupType.Calendar)
            {
                dataStore.Add("PopupType", this.ControlElement.As<RadPicker>().IsCalendarPopupVisible);
            }
            else if (this.PopupType == PopupType.TimeView)
            {
                dataStore.Add("PopupType", this.ControlElement.As<RadPicker>().IsTimePopupVisible);
            }
            else
            {
                dataStore.Add("PopupType", this.ControlElement.As<RadMonthYearPicker>().IsFastNavigationPopupOpen);
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actualValue = dataStore.GetValue<bool>("PopupType");

            // There is no bound expected value. Is means the popup must be visible (true) and
            // IsNot means hidden (false).
            bool expectedValue = this.IsOrIsNot == SimpleBooleanLogic.Is;

            return GenerateVerificationResult(actualValue, expectedValue);
        }

        /// <summary>
        /// The property name is built from the enum name. Calendar gives RadPicker
        /// "IsCalendarPopupVisible", and FastNavigation gives RadMonthYearPicker
        /// "IsFastNavigationPopupOpen".
        /// </summary>
        public override void ToCode()
        {
            string an = this.PopupType.ToString();

            if (this.PopupType == PopupType.FastNavigation)
            {
                ToCode(
                    typeof(RadMonthYearPicker),
                    "Is" + an + "PopupOpen"
                );
            }
            else
            {
                ToCode(
                    typeof(RadPicker),
                    "Is" + an + "PopupVisible"
                );
            }
        }

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// When the popup type changes on a live control, IsOrIsNot is set to that popup's current
        /// visibility, so the default sentence passes against the present state.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor && param.Property.Name == "PopupType")
            {
                RadPicker calendarPicker = this.ControlElement.As<RadPicker>();
                switch ((PopupType)param.Value)
                {
                    case PopupType.Calendar:
                        context.Params["IsOrIsNot"].Value = calendarPicker.IsCalendarPopupVisible ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;
                    case PopupType.TimeView:
                        context.Params["IsOrIsNot"].Value = calendarPicker.IsTimePopupVisible ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;
                    case PopupType.FastNavigation:
                        context.Params["IsOrIsNot"].Value = this.ControlElement.As<RadMonthYearPicker>().IsFastNavigationPopupOpen ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;
                }
            }
        }

        /// <summary>
        /// With a live control, the popup type is chosen from the picker type. MonthYearPicker
        /// gives FastNavigation, TimePicker gives TimeView, and any other type gives Calendar.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                var textBoxIns = ControlElement.As<RadPicker>();
                if (textBoxIns.PickerType == RadPickerControlType.MonthYearPicker)
                {
                    this.PopupType = PopupType.FastNavigation;
                }
                else if (textBoxIns.PickerType == RadPickerControlType.TimePicker)
                {
                    this.PopupType = PopupType.TimeView;
                }
                else
                {
                    this.PopupType = PopupType.Calendar;
                }
                // The property is assigned before the sentence parameter, so the setter's change
                // notification fires first.
                context.Params["PopupType"].Value = this.PopupType;
            }
        }
    }


    /// <summary>
    /// Checks RadPicker.SelectedDate. How closely it compares depends on the recorded picker type
    /// and time format.
    /// </summary>
    [Serializable]
    [DataContract(Name = "PickerSelectedDateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class PickerSelectedDateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        DateTime selectedDate;
        private string currentCulture;
        private string currentTimeFormat;
        private RadPickerControlType pickerType;
        /// <summary>
        /// With an element, takes a snapshot of the picker type, culture and input time format when
        /// the step is created. Later Description and Verify calls use this snapshot rather than
        /// re-reading the control.
        /// </summary>
        public PickerSelectedDateVerificationDescriptor(Element radPicker, DateTime selectedDate)
            : base("RadPicker", radPicker)
        {
            if (radPicker != null)
            {
                var picker = radPicker.As<RadPicker>();
                this.pickerType = picker.PickerType;

                // When the picker reports no culture, the thread culture's name is stored instead,
                // so CurrentCulture holds a name GetCultureInfo can resolve.
                this.currentCulture = (picker.Culture != null) ? picker.Culture : System.Globalization.CultureInfo.CurrentCulture.ToString();

                // A DatePicker leaves CurrentTimeFormat unset. For that type Description uses the
                // short date pattern of CurrentCulture and Verify uses ToShortDateString, so they
                // never read the format.
                if (picker.PickerType != RadPickerControlType.DatePicker)
                {
                    this.currentTimeFormat = picker.InputTimeFormat;
                }
            }

            // Target registration happens even when radPicker is null. In that case only the
            // picker snapshot is skipped.
            this.selectedDate = selectedDate;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadPicker));
        }



        /// <summary>
        /// Used when no element is available, for example on deserialization. The picker type,
        /// culture and format come only from serialized data.
        /// </summary>
        public PickerSelectedDateVerificationDescriptor() : base() { }

        

        /// <summary>
        /// The Picker selected date.
        /// </summary>
        [Category("Behavior")]
        [Description("The Picker selected date.")]
        [DataMember(Name = "SelectedDate")]
        [DataDriven()]
        [SentenceParam("", IsExtractedValue = true)]
        public DateTime SelectedDate
        {
            get
            {
                return this.selectedDate;
            }
            set
            {
                this.selectedDate = value;

                this.OnPropertyChanged("SelectedDate");
            }
        }

        /// <summary>
        /// Read-only in the property grid but still serialized. It selects both the Description
        /// wording and the Verify comparison mode.
        /// </summary>
        [Category("Behavior")]
        [DataMember()]
        [Description("The type of the picker control.")]
        [ReadOnly(true)]
        public RadPickerControlType PickerType
        {
            get
            {
                return this.pickerType;
            }
            set
            {
                this.pickerType = value;

                this.OnPropertyChanged("PickerType");
            }
        }

        /// <summary>
        /// Culture name stored at creation. Description resolves it with GetCultureInfo for every
        /// picker type except DatePicker, which falls back to the thread culture when it is null.
        /// </summary>
        [Category("Behavior")]
        [Description("The current culture which the control is using.")]
        [ReadOnly(true)]
        [DataMember]
        public string CurrentCulture
        {
            get
            {
                return this.currentCulture;
            }
            set
            {
                this.currentCulture = value;

                this.OnPropertyChanged("CurrentCulture");
            }
        }

        /// <summary>
        /// For non-date pickers, this format sets the text in Description and the precision of the
        /// comparison in Verify.
        /// </summary>
        [Category("Behavior")]
        [Description("The TimeFormat which the Input is using.")]
        [ReadOnly(true)]
        [DataMember]
        public string CurrentTimeFormat
        {
            get
            {
                return this.currentTimeFormat;
            }
            set
            {
                this.currentTimeFormat = value;

                this.OnPropertyChanged("CurrentTimeFormat");
            }
        }
        public override bool SupportsExtraction
        {
            get { return true; }
        }

        protected override string Description
        {
            get
            {
                string retVal = "date/time";
                string dateOnly = string.Empty;
                // Builds the noun and the formatted value together. A picker type not listed keeps
                // "date/time" and an empty value.
                switch (this.PickerType)
                {
                    case RadPickerControlType.MonthYearPicker:
                        retVal = "month/year";
                        // A month/year picker formats with its own input format and culture, so
                        // the text shows only the parts that format contains.
                        dateOnly = this.SelectedDate.ToString(this.CurrentTimeFormat, System.Globalization.CultureInfo.GetCultureInfo(this.CurrentCulture));
                        break;
                    case RadPickerControlType.TimePicker:
                        retVal = "time";
                        dateOnly = this.SelectedDate.ToString(this.CurrentTimeFormat, System.Globalization.CultureInfo.GetCultureInfo(this.CurrentCulture));
                        break;
                    case RadPickerControlType.DatePicker:
                        retVal = "date";
                        // A date picker uses the short date pattern of the picker's culture, or of
                        // the thread culture when no culture was recorded.
                        dateOnly = this.SelectedDate.ToString("d", this.CurrentCulture != null ? System.Globalization.CultureInfo.GetCultureInfo(this.CurrentCulture) : System.Globalization.CultureInfo.CurrentCulture);
                        break;
                    case RadPickerControlType.DateTimePicker:
                        retVal = "date/time";
                        dateOnly = this.SelectedDate.ToString(this.CurrentTimeFormat, System.Globalization.CultureInfo.GetCultureInfo(this.CurrentCulture));
                        break;
                }

                // The picker type's enum name starts the text. For example, DatePicker with Is
                // gives "DatePicker selected date is '<short date>'".
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format(this.PickerType + " selected {0}", retVal);
                }
                else
                {
                    return string.Format(this.PickerType + " selected {0} {1} '{2}'", retVal,this.IsOrIsNot==SimpleBooleanLogic.Is? "is" : "is not", dateOnly);
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // Any picker type not listed gets an empty failure message.
                switch(this.PickerType)
                {
                    case RadPickerControlType.DatePicker:
                        return "RadDatePicker selected date/time verification failed";
                     case RadPickerControlType.MonthYearPicker:
                        return "RadMonthYearPicker selected date/time verification failed";
                     case RadPickerControlType.DateTimePicker:
                        return "RadDateTimePicker selected date/time verification failed";
                     case RadPickerControlType.TimePicker:
                        return "RadTimePicker selected date/time verification failed";
                     default:
                        return string.Empty;
                }
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // Offers a single quick task for building this step from the designer.
            return new IQuickTask[] { new PickerSelectedDateQuickTask() };
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the live selected date. The key "SelectedDate" must match Verify.
            DateTime newDate =
                this.ControlElement.As<RadPicker>().SelectedDate;

            dataStore.Add("SelectedDate", newDate);
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            DateTime actualValue = dataStore.GetValue<DateTime>("SelectedDate");

            DateTime expectedValue = this.BindData<DateTime>("SelectedDate");


            // The comparison granularity depends on the picker type. A DatePicker compares short
            // date strings in the thread culture, so the time of day is ignored.
            switch (this.PickerType)
            { 
                case RadPickerControlType.DatePicker:
                    return GenerateVerificationResult(actualValue.ToShortDateString(), expectedValue.ToShortDateString());
                 case RadPickerControlType.DateTimePicker:
                    // A DateTimePicker compares full DateTime values, time of day included.
                    return GenerateVerificationResult(actualValue, expectedValue);
                 case RadPickerControlType.TimePicker:
                 case RadPickerControlType.MonthYearPicker:
                    // Time and month/year pickers compare strings made with CurrentTimeFormat and
                    // the thread culture. Only the fields in that format count: with "HH:mm", two
                    // values differing only in date or seconds match.
                    return GenerateVerificationResult(actualValue.ToString(this.CurrentTimeFormat), expectedValue.ToString(this.CurrentTimeFormat));
                 default:
                    return GenerateVerificationResult(actualValue, expectedValue);
            }
        }

        public override void ToCode()
        {
            // Emits code that reads RadPicker.SelectedDate as a DateTime and compares it with the
            // bound expression. The per-type string comparison in Verify is not carried into the
            // generated code.
            ToCode(
                typeof(RadPicker),
                "SelectedDate",
                typeof(DateTime),
                this.BindDataCode("SelectedDate")
            );
        }
    }
}
