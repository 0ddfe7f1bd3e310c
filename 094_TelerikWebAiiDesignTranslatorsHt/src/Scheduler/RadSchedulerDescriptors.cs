/*
 * These are recordable action steps for RadScheduler. Each class is a RadControlAction that holds
 * the data a recorded user action needs, shows it through Description, replays it in Execute
 * against a browser, and emits matching code in ToCode through InvokeMethod. The recording
 * constructors store the values, and most of them register a control type under ControlName in
 * TargetsCustomControlTypes. The parameterless constructors exist for DataContract serialization,
 * which restores the [DataMember] properties. Three classes also implement IInterceptTranslation:
 * before a new step is kept, they look at the last step in the list and either drop a preceding
 * click step or fold repeated text entry into the existing step.
 */
using System;
using System.Collections.Generic;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;

using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.ComponentModel;
using ArtOfTest.WebAii.Design.UI;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    #region AdvancedFormAction

    /// <summary>
    /// actions for the elements in the advanced form
    /// </summary>
    [Serializable]
    [DataContract(Name = "AdvancedFormActions", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    public class AdvancedFormActions : RadControlAction
    {
        /// <summary>
        /// Selects which advanced form element the step stands for. Description switches on it, but
        /// Execute clicks the target element whatever the value is.
        /// </summary>
        [DataMember]
        [Category("Behavior"), Description("Gets or sets the advanced form first level action.")]
        [PrimaryProperty]
        public AdvancedFormActionType ActionType
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
                this.OnPropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// Only the recurrence and all-day cases use this flag, to choose between "Check" and
        /// "UnCheck" in Description. Execute does not read it.
        /// </summary>
        [DataMember]
        [Category("Behavior"), Description("Gets or sets the checked value to verify.")]
        [PrimaryProperty]
        public bool Checked
        {
            get
            {
                return isChecked;
            }
            set
            {
                isChecked = value;
                this.OnPropertyChanged("Checked");
            }
        }

        /// <summary>
        /// The recording constructor writes these backing fields directly, so no property change
        /// notification is raised while the step is being built.
        /// </summary>
        private AdvancedFormActionType type;
        private bool isChecked;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="targetElement"></param>
        /// <param name="actionType"></param>
        /// <param name="value"></param>
        public AdvancedFormActions(Element targetElement, AdvancedFormActionType actionType, bool value)
            : base("AdvancedForm", targetElement)
        {
            this.type = actionType;
            this.isChecked = value;

            // CommonHelper.GetControlType maps the recorded element to a control type. The type
            // registered under ControlName therefore depends on which form element was targeted
            // and is not fixed.
            this.TargetsCustomControlTypes.Add(ControlName, CommonHelper.GetControlType(targetElement));
        }

        /// <summary>
        /// Parameterless constructor for automatic serialization/de-serialization
        /// </summary>
        public AdvancedFormActions()
            : base()
        {
        }

        protected override string Description
        {
            get
            {
                // Example: RecurrenceCheck with Checked false gives "UnCheck-> Recurrence", and
                // AllDayCheck with Checked true gives "Check -> AllDay". A type without a case
                // shows "Unknown operation".
                switch (this.type)
                {
                    case AdvancedFormActionType.SaveClick:
                        return string.Format("Click -> Save");
                    case AdvancedFormActionType.CancelClick:
                        return string.Format("Click -> Cancel");
                    case AdvancedFormActionType.RecurrenceCheck:
                        return string.Format("{0}-> {1}", this.isChecked ? "Check" : "UnCheck", "Recurrence");
                    case AdvancedFormActionType.AllDayCheck:
                        return string.Format("{0} -> {1}", this.isChecked ? "Check" : "UnCheck", "AllDay");
                    default:
                        return "Unknown operation";
                }
            }
        }

        public override void Execute(Browser browser)
        {
            // One click serves every action type, because the type only changes the description
            // text.
            CommonHelper.GetControl(ControlElement).Click();
        }

        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(ControlName, typeof(RadScheduler), true, "Click");
        }
    }

    #endregion

    #region AppointmentActionsDescriptor

    /// <summary>
    /// This is a recorded Edit or Delete on a scheduler appointment. The subject text is kept for
    /// display, and the translation hook removes the plain click recorded just before the step.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AppointmentActionsDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    public class AppointmentActionsDescriptor : RadControlAction, ArtOfTest.Common.Design.Extensibility.IInterceptTranslation
    {
        private AppointmentActionType type;
        private string appointmentSubject;

        [DataMember]
        [Category("Behavior"), Description("Gets or sets the AppointmentActionType.")]
        [PrimaryProperty]
        public AppointmentActionType ActionType
        {
            get { return type; }
            set { type = value; OnPropertyChanged("ActionType"); }
        }

        /// <summary>
        /// Only Description reads this subject. Execute locates the appointment through
        /// ControlElement, so editing the text does not change which appointment is acted on.
        /// </summary>
        [DataMember]
        [Category("Behavior"), Description("Gets the AppointmentSubject: available for vizualization only")]
        [DataDriven]
        public string AppointmentSubject
        {
            get { return appointmentSubject; }
            set { appointmentSubject = value; OnPropertyChanged("AppointmentSubject"); }
        }

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="appointment">the appointment webcontrol</param>
        /// <param name="actiontype">the action type as AppointmentActionType</param>
        /// <param name="text">the appointment title(used for vizualization as AppointmentSubject</param>
        public AppointmentActionsDescriptor(Element appointment, AppointmentActionType actionType, string text)
            : base("Appointment", appointment)
        {
            this.type = actionType;
            this.appointmentSubject = text;
            // The element is registered as SchedulerAppointment, the same type Execute converts
            // ControlElement to with As.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(SchedulerAppointment));
        }

        /// <summary>
        /// Parameterless contructor for automatic serialization/de-serialization
        /// </summary>
        public AppointmentActionsDescriptor()
            : base()
        {
            //paramterless constructor
        }

        protected override string Description
        {
            get
            {
                // Example: subject "Team sync" with Delete gives "'Team sync' action -> 'Delete'".
                return string.Format("'{0}' action -> '{1}'", this.appointmentSubject, this.type.ToString());
            }
        }

        public override void Execute(Browser browser)
        {
            SchedulerAppointment appointment = ControlElement.As<SchedulerAppointment>();
            // Only Edit and Delete have cases. Any other action type replays as nothing.
            switch (type)
            {
                case AppointmentActionType.Edit:
                    appointment.Edit();
                    break;
                case AppointmentActionType.Delete:
                    appointment.Delete();
                    break;
            }
        }

        /// <summary>
        /// Double-clicking an appointment first records a plain click. That click is the last step in the
        /// step list. If its descriptor type name starts with "Click"
        /// (ignoring case), it is removed so that only the Edit/Delete step remains.
        /// </summary>
        public void InterceptTranslation(ArtOfTest.Common.Design.ProjectModel.AutomationStepList steps, AutomationDescriptor currentDescriptor, out bool stopTranslation)
        {
            // remove the previous Click step before Edit/Delete
            var currentStep = steps.Count > 0 ? steps[steps.Count - 1] : null;
            // Only this descriptor type triggers the removal. No step exists yet at the start of a
            // test, so an empty list leaves everything as it is.
            if (currentStep != null && currentDescriptor is AppointmentActionsDescriptor)
            {
                // AutoStep is the descriptor stored in the last step. Its runtime class name, not
                // its element, decides whether it counts as a click.
                AutomationDescriptor previousDescriptor = currentStep.AutoStep;
                if (previousDescriptor.GetType().Name.StartsWith("Click", StringComparison.OrdinalIgnoreCase))
                {
                    // At most one step is removed per translation, and it is always the last one.
                    steps.Remove(currentStep);
                }
            }
            // This is false on every path here, unlike the merge case in InlineFormSetText, so the
            // Edit or Delete step is still added.
            stopTranslation = false;
        }

        public override void ToCode()
        {
            base.ToCode();
            // This mirrors the switch in Execute: it emits a call for Edit or Delete and nothing
            // for any other type.
            switch (type)
            {
                case AppointmentActionType.Edit:
                    InvokeMethod(ControlName, typeof(SchedulerAppointment), true, "Edit");
                    break;
                case AppointmentActionType.Delete:
                    InvokeMethod(ControlName, typeof(SchedulerAppointment), true, "Delete");
                    break;
            }
        }
        
    }

    #endregion

    #region SchedulerChangeHoursAction

    /// <summary>
    /// Records a use of the scheduler's change-hours link. Text appears only in Description;
    /// Execute and ToCode call ChangeHours without passing it.
    /// </summary>
    [Serializable]
    [DataContract(Name = "SchedulerChangeHoursAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    public class SchedulerChangeHoursAction : RadControlAction
    {
        private string text;

        [DataMember]
        [Category("Behavior"), Description("Gets or sets the text of the ChangeHours link")]
        [DataDriven]
        public string Text
        {
            get { return text; }
            set { text = value; OnPropertyChanged("Text"); }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="scheduler"></param>
        /// <param name="textContent"></param>
        public SchedulerChangeHoursAction(Element scheduler, string textContent)
            : base(scheduler)
        {
            this.text = textContent;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadScheduler));
        }

        /// <summary>
        /// Parameterless constructor for automatic serialization/de-serialization
        /// </summary>
        public SchedulerChangeHoursAction()
            : base()
        {
        }

        protected override string Description
        {
            get
            {
                // Example: Text "Show 24 hours" gives "Change hours -> Show 24 hours".
                return string.Format("Change hours -> {0}", text);
            }
        }

        public override void Execute(Browser browser)
        {
            RadScheduler scheduler = ControlElement.As<RadScheduler>();
            scheduler.ChangeHours();
        }

        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(ControlName, typeof(RadScheduler), true, "ChangeHours");
        }
    }

    #endregion

    #region SchedulerDayNavigationAction

    [Serializable]
    [DataContract(Name = "SchedulerDayNavigationAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    public class SchedulerDayNavigationAction : RadControlAction
    {
        private DayNavigationType type;

        [DataMember]
        [Category("Behavior"), Description("Gets or sets the day navigation type")]
        [PrimaryProperty]
        public DayNavigationType NavigationType
        {
            get { return type; }
            set { type = value; OnPropertyChanged("NavigationType"); }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="scheduler"></param>
        /// <param name="navigationType"></param>
        public SchedulerDayNavigationAction(Element scheduler, DayNavigationType navigationType)
            : base(scheduler)
        {
            this.type = navigationType;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadScheduler));
        }

        /// <summary>
        /// Parameterless constructor for automatic serialization/de-serialization
        /// </summary>
        public SchedulerDayNavigationAction()
            : base()
        {
        }

        protected override string Description
        {
            get
            {
                // type.ToString() gives the enum member name, so NextDay shows as "Navigate ->
                // NextDay".
                return string.Format("Navigate -> {0}", type.ToString());
            }
        }

        public override void Execute(Browser browser)
        {
            RadScheduler scheduler = ControlElement.As<RadScheduler>();
            // Each navigation type maps to one scheduler call. A value outside these three does
            // nothing.
            switch (type)
            {
                case DayNavigationType.NextDay:
                    scheduler.GoNext();
                    break;
                case DayNavigationType.PreviousDay:
                    scheduler.GoPrevious();
                    break;
                case DayNavigationType.Today:
                    scheduler.GoToday();
                    break;
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            // The NavigationType property returns the same field Execute switches on, so replay
            // and generated code make the same call.
            switch (NavigationType)
            {
                case DayNavigationType.NextDay:
                    InvokeMethod(ControlName, typeof(RadScheduler), true, "GoNext");
                    break;
                case DayNavigationType.PreviousDay:
                    InvokeMethod(ControlName, typeof(RadScheduler), true, "GoPrevious");
                    break;
                case DayNavigationType.Today:
                    InvokeMethod(ControlName, typeof(RadScheduler), true, "GoToday");
                    break;
            }
        }
    }

    #endregion

    #region SchedulerInlineFormActionDescriptor

    /// <summary>
    /// Records a click on a link in the scheduler's inline form. The target element is the anchor
    /// itself and is registered as HtmlAnchor.
    /// </summary>
    [Serializable]
    [DataContract(Name = "SchedulerInlineFormActionDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    public class SchedulerInlineFormActionDescriptor : RadControlAction
    {
        private InlineFormActionType type;

        [DataMember]
        [Category("Behavior"), Description("Gets or sets the inline form action type")]
        [PrimaryProperty]
        public InlineFormActionType ActionType
        {
            get { return type; }
            set { type = value; OnPropertyChanged("ActionType"); }
        }

        /// <summary>
        /// default constructor
        /// </summary>
        /// <param name="inlineFormLink"></param>
        /// <param name="navigationType"></param>
        public SchedulerInlineFormActionDescriptor(Element inlineFormLink, InlineFormActionType navigationType)
            : base(inlineFormLink)
        {
            this.type = navigationType;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(HtmlAnchor));
        }

        public SchedulerInlineFormActionDescriptor()
            : base()
        {
        }

        protected override string Description
        {
            get
            {
                // Example: OptionsSelect shows "inline form: Select -> Options", and an unlisted
                // type shows "Unknown action".
                switch (type)
                {
                    case InlineFormActionType.SaveClick:
                        return string.Format("inline form: Click -> Save");
                    case InlineFormActionType.CancelClick:
                        return string.Format("inline form: Click -> Cancel");
                    case InlineFormActionType.OptionsSelect:
                        return string.Format("inline form: Select -> Options");
                    default:
                        return "Unknown action";
                }
            }
        }

        public override void Execute(Browser browser)
        {
            HtmlAnchor anchor = this.ControlElement.As<HtmlAnchor>();
            // Every action type replays as a single anchor click. ActionType only affects the
            // description.
            anchor.Click();
        }

        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(ControlName, typeof(HtmlAnchor), true, "Click");
        }
    }

    #endregion

    #region InlineFormSetText

    /// <summary>
    /// Records text typed into the inline edit form, which is applied through
    /// RadScheduler.InlineFormSetText. The translation hook folds consecutive text entries on the
    /// same element into one step.
    /// </summary>
    [Serializable]
    [DataContract(Name = "InlineFormSetText", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    public class InlineFormSetText : RadControlAction, ArtOfTest.Common.Design.Extensibility.IInterceptTranslation
    {
        private string appText;

        [DataMember]
        [Category("Behavior"), Description("Gets or sets the inline form text.")]
        [DataDriven]
        public string Text
        {
            get { return appText; }
            set { appText = value; OnPropertyChanged("Text"); }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="scheduler"></param>
        /// <param name="text"></param>
        public InlineFormSetText(Element scheduler, string text)
            : base("RadScheduler", scheduler)
        {
            this.appText = text;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadScheduler));
        }

        public InlineFormSetText()
            : base()
        {
        }

        protected override string Description
        {
            get
            {
                // Example: text "Lunch" gives "Inline edit form set text -> 'Lunch' ", with a
                // trailing space.
                return string.Format("Inline edit form set text -> '{0}' ", this.appText);
            }
        }

        public override void Execute(Browser browser)
        {
            RadScheduler rScheduler = ControlElement.As<RadScheduler>();
            rScheduler.InlineFormSetText(this.appText);
        }

        public void InterceptTranslation(ArtOfTest.Common.Design.ProjectModel.AutomationStepList steps, AutomationDescriptor currentDescriptor, out bool stopTranslation)
        {
            // Only the most recent step is looked at. A null here means the list is empty, so
            // there is nothing to merge with or remove.
            var currentStep = steps.Count > 0 ? steps[steps.Count - 1] : null;
            if (currentStep != null)
            {
                AutomationDescriptor previousDescriptor = currentStep.AutoStep;
                // remove the click before start edit(double click on the appointment)
                if (currentDescriptor is AppointmentActionsDescriptor)
                {
                    // This is the same check as in AppointmentActionsDescriptor: a previous step
                    // whose class name starts with "Click", ignoring case, is dropped.
                    if (previousDescriptor.GetType().Name.StartsWith("Click", StringComparison.OrdinalIgnoreCase))
                    {
                        steps.Remove(currentStep);
                    }
                    stopTranslation = false;
                }
                else if (AutomationDescriptor.AreSameIncludingElements(previousDescriptor, currentDescriptor))
                {
                    InlineFormSetText previousSetText = previousDescriptor as InlineFormSetText;
                    // Example: if a step with Text "Lu" is followed by an equal descriptor with
                    // Text "Lun", the list keeps one step, and its Text becomes "Lun".
                    previousSetText.Text = ((InlineFormSetText)currentDescriptor).Text;
                    // True tells the caller not to add the current descriptor as a new step. The
                    // early return keeps the final assignment below from resetting it to false.
                    stopTranslation = true;
                    return;
                }
            }
           // Every other path lets the new step be added, including a non-matching previous step
           // and the appointment branch.
           stopTranslation = false;
        }

        public override void ToCode()
        {
            base.ToCode();
            // The stored text is passed as the only argument of the generated InlineFormSetText
            // call, so the code reproduces the value as translated.
            InvokeMethod(ControlName, typeof(RadScheduler), true, "InlineFormSetText", new object[]{appText});
        }
    }

    #endregion

    #region SchedulerModalDialogAction

    /// <summary>
    /// Records a choice in the scheduler's modal dialog: one of two option radio buttons, or the OK
    /// or Cancel links.
    /// </summary>
    [Serializable]
    [DataContract(Name = "SchedulerModalDialogAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    public class SchedulerModalDialogAction : RadControlAction
    {
        private ModalDialogActionType type;

        [DataMember]
        [Category("Behavior"), Description("Gets or sets the modal dialog action type.")]
        [PrimaryProperty]
        public ModalDialogActionType ActionType
        {
            get { return type; }
            set { type = value; OnPropertyChanged("ActionType"); }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="targetElement"></param>
        /// <param name="actionType"></param>
        public SchedulerModalDialogAction(Element targetElement, ModalDialogActionType actionType)
            : base(targetElement)
        {
            this.type = actionType;

            // The registered control type follows the action: option checks target a radio button,
            // and OK and Cancel target an anchor. Any other type registers nothing.
            switch (actionType)
            {
                case ModalDialogActionType.Option1Check:
                case ModalDialogActionType.Option2Check:
                    TargetsCustomControlTypes.Add(ControlName, typeof(HtmlInputRadioButton));
                    break;
                case ModalDialogActionType.OkClick:
                case ModalDialogActionType.CancelClick:
                    TargetsCustomControlTypes.Add(ControlName, typeof(HtmlAnchor));
                    break;
            }
        }

        /// <summary>
        /// Parameterless constructor for automatic serialization/De-Serialization
        /// </summary>
        public SchedulerModalDialogAction()
            : base()
        {
            // Param-less constructor for automatic serialization/de-serialization
        }

        protected override string Description
        {
            get
            {
                // Example: Option2Check shows "modal dialog: Options -> 2", and an unlisted type
                // shows "unknown operation".
                switch (ActionType)
                {
                    case ModalDialogActionType.OkClick:
                        return string.Format("modal dialog: Click -> OK");
                    case ModalDialogActionType.CancelClick:
                        return string.Format("modal dialog: Click -> Cancel");
                    case ModalDialogActionType.Option1Check:
                        return string.Format("modal dialog: Options -> 1");
                    case ModalDialogActionType.Option2Check:
                        return string.Format("modal dialog: Options -> 2");
                    default:
                        return "unknown operation";
                }
            }
        }

        public override void Execute(Browser browser)
        {
            // Radio buttons and anchors are both replayed with one click through
            // CommonHelper.GetControl, so Execute does not branch on ActionType.
            CommonHelper.GetControl(ControlElement).Click();
        }

        public override void ToCode()
        {
            base.ToCode();
           InvokeMethod(ControlName, typeof(RadScheduler), true, "Click");
        }
    }

    #endregion

    #region SchedulerPickerAction

    /// <summary>
    /// Opens the scheduler's calendar through OpenCalendar. The step stores no data besides the
    /// target element, so Description is a fixed string.
    /// </summary>
    [Serializable]
    [DataContract(Name = "SchedulerPickerAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    public class SchedulerPickerAction : RadControlAction
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="scheduler"></param>
        public SchedulerPickerAction(Element scheduler)
            : base(scheduler)
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadScheduler));
        }

        /// <summary>
        /// Parameterless constructor
        /// </summary>
        public SchedulerPickerAction()
            : base()
        {
        }

        protected override string Description
        {
            get
            {
                return string.Format("open calendar.");
            }
        }

        public override void Execute(Browser browser)
        {
            RadScheduler scheduler = ControlElement.As<RadScheduler>();
            scheduler.OpenCalendar();
        }

        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(ControlName, typeof(RadScheduler), true, "OpenCalendar");
        }
    }

    #endregion

    #region RecurrencePanelActions

    /// <summary>
    /// actions for the elements in the recurrence panel
    /// </summary>
    [Serializable]
    [DataContract(Name = "RecurrencePanelActions", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    public class RecurrencePanelActions : RadControlAction
    {
        private RecurrencePanelActionType actionType;
        private bool checkedValue;
        private string textareaText;
        /// <summary>
        /// Neither this field nor the read-only Id property is a DataMember. The id is set only by
        /// the recording constructors and is used only to label the step in Description.
        /// </summary>
        private string id;

        [DataMember]
        [Category("Behavior"), Description("Gets or sets the recurrence panel action type.")]
        [PrimaryProperty]
        public RecurrencePanelActionType RecurrenceActionType
        {
            get
            {
                return actionType;
            }
            set
            {
                actionType = value;
                this.OnPropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// Used only for checkbox steps. Execute compares it with the box's current state, and
        /// Description picks Check or UnCheck from it.
        /// </summary>
        [DataMember]
        [Category("Behavior"), Description("Gets or sets the checked value to verify.")]
        [DataDriven]
        public bool Checked
        {
            get
            {
                return checkedValue;
            }
            set
            {
                checkedValue = value;
                this.OnPropertyChanged("Checked");
            }
        }

        /// <summary>
        /// Filled by the string constructor. Neither Description nor Execute in this class reads
        /// it.
        /// </summary>
        [DataMember]
        [Category("Behavior"), Description("Gets or sets the text of the textarea.")]
        [DataDriven]
        public string Text
        {
            get
            {
                return textareaText;
            }
            set
            {
                textareaText = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Browsable(false) hides the id from the designer's property grid, and there is no setter.
        /// </summary>
        [Browsable(false)]
        public string Id
        {
            get
            {
                return id;
            }            
        }

        /// <summary>
        /// parameterized constructor
        /// </summary>
        /// <param name="targetElement"></param>
        /// <param name="type"></param>
        /// <param name="value"></param>
        public RecurrencePanelActions(Element targetElement, RecurrencePanelActionType type, bool value, string id)
            : base(targetElement)
        {
            this.actionType = type;
            this.checkedValue = value;
            this.id = id;
        }

        /// <summary>
        /// overload constructor
        /// </summary>
        /// <param name="targetElement"></param>
        /// <param name="type"></param>
        /// <param name="text"></param>
        public RecurrencePanelActions(Element targetElement, RecurrencePanelActionType type, string text, string id)
            :base(targetElement)
        {
            this.actionType = type;
            this.textareaText = text;
            this.id = id;
        }

        /// <summary>
        /// This overload sets neither a checked value nor text, so Checked stays false. A checkbox
        /// step built this way replays as clearing the box.
        /// </summary>
        public RecurrencePanelActions(Element targetElement, RecurrencePanelActionType type, string id)
            :base(targetElement)
        {
            this.actionType = type;
            this.id = id;
        }

        /// <summary>
        /// Parameterless constructor for automatic serialization/de-serialization
        /// </summary>
        public RecurrencePanelActions()
            :base()
        {
        }

        protected override string Description
        {
            get
            {
                // Example: CheckBoxCheck with Checked false and id "chk1" gives "UnCheck ->'chk1'
                // ". Any type without a case falls to the default text.
                switch (RecurrenceActionType)
                {
                    case RecurrencePanelActionType.RadioButtonCheck:
                        return string.Format("Check ->'{0}' ", id);
                    case RecurrencePanelActionType.CheckBoxCheck:
                        return string.Format("{0} ->'{1}' ", checkedValue ? "Check" : "UnCheck", id);
                    default:
                        return "not inplemented operation";
                }
            }
        }

        public override void Execute(Browser browser)
        {
            // Replay branches on the element's input type, not on RecurrenceActionType, so
            // behavior depends on what the target element is. Other input types do nothing.
            switch (base.ControlElement.InputElementType)
            {
                case InputElementType.CheckBox:
                    // A click toggles the checkbox, so it is clicked only when its state at replay
                    // differs from the recorded Checked value.
                    HtmlInputCheckBox _rPACheckbox = this.ControlElement.As<HtmlInputCheckBox>();
                        if (_rPACheckbox.Checked != checkedValue)
                            _rPACheckbox.Click();
                        break;
                case InputElementType.Radio:
                    // The radio button is clicked unconditionally, because clicking an already
                    // selected radio button leaves it selected.
                    HtmlInputRadioButton _rPAradio = this.ControlElement.As<HtmlInputRadioButton>();
                    _rPAradio.Click();
                    break;
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(ControlName, typeof(RadScheduler), true, "Click");
        }
    }

    #endregion

    #region TimeSlotAction

    /// <summary>
    /// actions for the timeslot
    /// </summary>
    [Serializable]
    [DataContract(Name = "TimeSlotAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    public class TimeSlotAction : RadControlAction, ArtOfTest.Common.Design.Extensibility.IInterceptTranslation
    {
        private string startTime;
        private string resourceText;

        /// <summary>
        /// Holds the time slot label. A value containing "all day" switches Description to the
        /// all-day wording.
        /// </summary>
        [DataMember]
        [Category("Behavior"), Description("Gets or sets the time slot start time.")]
        [DataDriven]
        public string StartTime
        {
            get { return startTime; }
            set { startTime = value; this.OnPropertyChanged("StartTime"); }
        }

        [DataMember]
        [Category("Behavior"), Description("Gets or sets the time slot resource text.")]
        [DataDriven]
        public string ResourceText
        {
            get { return resourceText; }
            set { resourceText = value; this.OnPropertyChanged("ResourceText"); }
        }

        /// <summary>
        /// Parameterized constructor
        /// </summary>
        /// <param name="tableCell"></param>
        /// <param name="time"></param>
        /// <param name="text"></param>
        public TimeSlotAction(Element tableCell, string time, string text)
            : base(tableCell)
        {
            this.startTime = time;
            this.resourceText = text;
            // The table cell is registered as SchedulerTimeSlot, the type Execute converts it to.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(SchedulerTimeSlot));
        }

        /// <summary>
        /// Parameterless constructor for automatic serialization/de-serialization
        /// </summary>
        public TimeSlotAction()
            : base()
        {
        }

        protected override string Description
        {
            get
            {
                // Example: StartTime "all day Monday" with empty ResourceText has its first seven
                // characters, the length of "all day", removed. The result is "Add all day
                // appointment at  Monday", with two spaces.
                if (startTime.Contains("all day"))
                {
                    return string.Format("Add all day appointment at {0}{1}"
                        , startTime.Remove(0, "all day".Length)
                        , string.IsNullOrEmpty(resourceText) ? string.Empty : ",resource" + resourceText
                        );
                }
                else
                {
                    // Example: StartTime "10:00" with ResourceText "Room A" gives "Add appointment
                    // at -> 10:00 ,resourceRoom A". With empty ResourceText the text ends in a
                    // space.
                    return string.Format("Add appointment at -> {0} {1}"
                        , startTime.ToString()
                        , string.IsNullOrEmpty(resourceText) ? string.Empty : ",resource" + resourceText
                        );
                }
            }
        }

        public override void Execute(Browser browser)
        {
            SchedulerTimeSlot selectedSlot = ControlElement.As<SchedulerTimeSlot>();
            // The recorded time and resource text are not passed. The slot is found only through
            // ControlElement.
            selectedSlot.InsertAppointment();
        }

        /// <summary>
        /// used to replace the translation of the click that opens the appointment
        /// when the timeslot click was translated as a click for appointment creation/inline form opening
        /// </summary>
        public void InterceptTranslation(ArtOfTest.Common.Design.ProjectModel.AutomationStepList steps, AutomationDescriptor currentDescriptor, out bool stopTranslation)
        {
            var currentStep = steps.Count > 0 ? steps[steps.Count - 1] : null;
            // Only a TimeSlotAction being translated triggers the check, and only the last
            // recorded step is inspected.
            if (currentStep != null && currentDescriptor is TimeSlotAction)
            {
                AutomationDescriptor previousDescriptor = currentStep.AutoStep;
                if (previousDescriptor.GetType().Name.StartsWith("Click", StringComparison.OrdinalIgnoreCase))
                {
                    // With the click that opened the slot removed, the time-slot step stands for
                    // the action on its own.
                    steps.Remove(currentStep);
                }
            }
            // This is false on every path, so the new time-slot step is still added.
            stopTranslation = false;
        }

        public override void ToCode()
        {
            base.ToCode();
            // The generated code calls InsertAppointment on the registered SchedulerTimeSlot,
            // matching Execute.
            InvokeMethod(ControlName, typeof(SchedulerTimeSlot), true, "InsertAppointment");
        }
    }

    #endregion
}
