/*
 * Records and replays RadScheduleView interactions in a test designer. The two translators receive
 * captured left clicks. ScheduleViewTranslator turns clicks inside the navigation panel or the
 * view-button list box into a navigation or change-view action. AppointmentElementTranslator turns
 * clicks on an appointment into a select or delete action. Each action descriptor stores only the
 * data needed to replay it, runs it against the matching control interface in Execute, and emits
 * one method invocation in ToCode, while ScheduleViewTranslatorGroup registers both translators,
 * which also list the verification descriptors that apply to their elements.
 */
using System;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Xaml.ScheduleView
{
    /// <summary>
    /// Stored recordings are read back by the DataContract and DataMember names, so renaming those
    /// strings changes the persisted form, whereas renaming the C# identifiers does not.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadScheduleviewAppointmentElementClickAction")]
    public class AppointmentElementClickAction : RadControlActionDescriptor
    {
        #region Fields

        /// <summary>
        /// Chosen at record time from whether the click landed inside the delete button; Execute
        /// and ToCode both branch on it.
        /// </summary>
        private AppointmentElementActionType actionType;
        /// <summary>
        /// Subject captured when the click was recorded; it feeds only the description text and
        /// plays no part in finding the element at replay.
        /// </summary>
        private string subject;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves both fields at their defaults, so action type and subject come only from
        /// deserialized members.
        /// </summary>
        public AppointmentElementClickAction()
        {

        }

        /// <summary>
        /// The tag appointmentitem and IAppointmentElement given to the base match the appointment
        /// translator's locator tag and the CastAs call in Execute.
        /// </summary>
        public AppointmentElementClickAction(FrameworkElement target, AppointmentElementActionType actionType, string subject)
            : base("appointmentitem", typeof(IAppointmentElement), target)
        {
            this.actionType = actionType;
            this.subject = subject;
        }

        #endregion

        #region Properties
        
        [Description("The appointment item action type.")]
        [Category("Execution")]
        [DataDriven]
        [DataMember(Name = "ActionType")]
        public AppointmentElementActionType ActionType
        {
            get
            {
                return this.actionType;
            }
            set
            {
                // Only this setter raises OnPropertyChanged; the subject setter below assigns
                // silently.
                this.actionType = value;
                this.OnPropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// ReadOnly lets the property grid show the subject without editing it; its value comes
        /// from the constructor or from deserialization.
        /// </summary>
        [DataMember(Name = "AppointmentItemSubject")]
        [Description("The subject value of the appointment item.")]
        [Category("Execution")]
        [ReadOnly(true)]
        public string AppointmentItemSubject
        {
            get { return this.subject; }
            set { this.subject = value; }
        }

        #endregion

        #region Overrides

        protected override string Description
        {
            // For subject Lunch and action Select this yields: item 'Lunch' 'Select' action.
            get { return string.Format("item '{0}' '{1}' action.", this.AppointmentItemSubject, this.ActionType.ToString()); }
        }

        public override void Execute(IApplication appHost)
        {
            // The element is resolved through ControlElement on each run; the recorded subject is
            // not used to find it.
            IAppointmentElement item = ControlElement.CastAs<IAppointmentElement>();

            // An ActionType other than Select or Delete matches no case and the action does
            // nothing.
            switch (this.ActionType)
            {
                case AppointmentElementActionType.Select:
                    item.Select();
                    break;

                case AppointmentElementActionType.Delete:
                    item.Delete();
                    break;
            }
        }

        public override void ToCode()
        {
            // The enum member's name is passed as the method name, so Select and Delete map to
            // methods of those names and renaming an enum member changes the generated code.
            ToCodeTargetInvokeMethod(this.ActionType.ToString());
        }
        #endregion
    }

    [Serializable]
    [DataContract(Name = "RadScheduleViewChangeViewAction")]
    public class ScheduleviewChangeViewAction : RadControlActionDescriptor
    {
        #region Fields

        /// <summary>
        /// The sibling index of the view-button list item that was clicked, replayed through
        /// ChangeView.
        /// </summary>
        private int viewIndex;

        #endregion

        #region Constructors

        public ScheduleviewChangeViewAction()
        {

        }

        public ScheduleviewChangeViewAction(FrameworkElement target, int viewIndex)
            : base("radscheduleview", typeof(IRadScheduleView), target)
        {
            this.viewIndex = viewIndex;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Serialized under the name ViewType although it holds an index; changing that DataMember
        /// name would stop existing recordings from filling this property.
        /// </summary>
        [DataMember(Name = "ViewType")]
        [DataDriven]
        [Description("The ScheduleView view type to change to.")]
        [Category("Execution")]        
        public int ViewIndex
        {
            get
            {
                return this.viewIndex;
            }
            set
            {
                this.viewIndex = value;
                this.OnPropertyChanged("ViewIndex");
            }
        }

        #endregion

        #region Overrides

        protected override string Description
        {
            // For index 2 this yields: change view to index '2'.
            get { return string.Format("change view to index '{0}'.", this.ViewIndex.ToString()); }
        }

        public override void Execute(IApplication appHost)
        {
            IRadScheduleView schedule = ControlElement.CastAs<IRadScheduleView>();
            schedule.ChangeView(this.ViewIndex);
        }

        public override void ToCode()
        {
            // Passes the method name and the index as its argument, mirroring the ChangeView call
            // in Execute.
            ToCodeTargetInvokeMethod("ChangeView", this.ViewIndex);
        }
        #endregion
    }

    [Serializable]
    [DataContract(Name = "RadScheduleViewNavigationAction")]
    public class ScheduleViewNavigationAction : RadControlActionDescriptor
    {
        #region Fields

        /// <summary>
        /// Holds Forward or Back when created by ScheduleViewTranslator; Execute and ToCode compare
        /// against exactly these strings.
        /// </summary>
        private string buttonName;

        #endregion

        #region Constructors

        public ScheduleViewNavigationAction()
        {

        }

        public ScheduleViewNavigationAction(FrameworkElement target, string buttonName)
            : base("radscheduleview", typeof(IRadScheduleView), target)
        {
            this.buttonName = buttonName;
        }

        #endregion

        #region Properties

        [DataMember(Name = "ButtonName")]
        [Category("Execution")]
        [Description("The name of the button to navigate through.")]
        [ReadOnly(true)]
        public string ButtonName
        {
            get { return this.buttonName; }
            set { this.buttonName = value; }
        }

        #endregion

        #region Overrides

        protected override string Description
        {
            get { return string.Format("'{0}' navigate action.", this.ButtonName); }
        }

        public override void Execute(IApplication appHost)
        {
            IRadScheduleView schedule = ControlElement.CastAs<IRadScheduleView>();

            // A case-sensitive string switch; any value other than Forward or Back does nothing.
            switch (this.ButtonName)
            {
                case "Forward":
                    schedule.NavigateForward();
                    break;

                case "Back":
                    schedule.NavigateBack();
                    break;
            }
        }

        public override void ToCode()
        {
            string method = null;

            // Uses the same mapping as Execute but yields the method name instead of calling it,
            // so the two switches must list the same cases.
            switch (ButtonName)
            {
                case "Forward":
                    method = "NavigateForward";
                    break;
                case "Back":
                    method = "NavigateBack";
                    break;
            }

            ToCodeTargetInvokeMethod(method);
        }

        #endregion
    }

    /// <summary>
    /// Recognizes appointment items inside a schedule view and turns left clicks on them into
    /// select or delete actions.
    /// </summary>
    public class AppointmentElementTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Fields

        private IFindExpression[] findExpressions;

        #endregion

        #region Properties

        public override IFindExpression[] Locators
        {
            get
            {
                // In this case, the RadControlBaseTranslator is the only one interested
                // in this locators info. We don't want others locating our control. So
                // we don't decorate this property with the LocatorDecoratorAttribute,
                // so Nitro doesn't pick it up.
                if (this.findExpressions == null)
                {
                    // Through the hierarchy constraint added below, an appointmentitem is matched
                    // only under an appointmentspanel ancestor.
                    XamlFindExpression expression = new XamlFindExpression("XamlTagBase=appointmentitem");
                    string[] parentHints = new string[1];
                    parentHints[0] = "XamlTagBase=appointmentspanel";
                    HierarchyConstraint constraint = new HierarchyConstraint(
                        new XamlFindExpression(parentHints), "-1");

                    expression.AddHierarchyConstraint(constraint);
                    // Built on first read and cached in the field, so every later read returns the
                    // same array.
                    this.findExpressions = new XamlFindExpression[] {expression};
                }
                return this.findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(AppointmentElement);
            }
        }

        public override Type[] ParentLocators
        {
            get
            {
                // Names ScheduleViewTranslator as the parent locator of this translator.
                return new Type[] { typeof(ScheduleViewTranslator) };
            }
        }
        
        #endregion

        #region IVerificationsProvider Methods

        /// <summary>
        /// Each call returns a new array listing the string-property and is-or-is-not appointment
        /// verifications.
        /// </summary>
        public Type[] GetVerifications()
        {
            Type[] result = {
                typeof(AppointmentElementStringPropertyVerification),
                typeof(AppointmentElementIsOrIsNotVerification)
            };

            return result;
        }

        #endregion

        #region Methods

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Only left clicks are translated; anything else sets the out descriptor to null and
            // returns false.
            if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == MouseButtons.Left)
            {
                FrameworkElement clickedAppointmentItemElement = command.Element as FrameworkElement;

                // The RadButton that Parent returns for the clicked element decides the action: if
                // it is named DeleteButton the action is Delete, and in every other case,
                // including a null result, it is Select.
                RadButton button = clickedAppointmentItemElement.Parent<RadButton>();
                AppointmentElementActionType actionType = AppointmentElementActionType.Select;

                if (button != null && "DeleteButton".Equals(button.Name))
                {
                    actionType = AppointmentElementActionType.Delete;
                }

                // The subject is read from the translator's locator element, the appointment
                // itself, not from the inner element that was clicked.
                string subject = translatorLocatorElement.CastAs<IAppointmentElement>().Subject;

                recordedDescriptor = new AppointmentElementClickAction(translatorLocatorElement, actionType, subject);

                return true;
            }

            recordedDescriptor = null;
            return false;
        }

        #endregion
    }

    /// <summary>
    /// Registers the schedule-view translators under the RadScheduleView name and icon.
    /// </summary>
    public class ScheduleViewTranslatorGroup : RadControlTranslatorGroup
    {
        #region Overrides

        public override string ControlName
        {
            get { return "RadScheduleView"; }
        }

        public override System.Drawing.Image IdentifyIcon
        {
            get { return Telerik.WebAii.Design.Translators.Xaml.Properties.Resources.ScheduleView; }
        }

        /// <summary>
        /// Add to the group all of the translators that belong to it.
        /// </summary>
        public override void LoadLocators()
        {
            // RadScheduleView inner controls
            this.Translators.Add(new ScheduleViewTranslator());
            this.Translators.Add(new AppointmentElementTranslator());
        }

        #endregion
    }

    /// <summary>
    /// Recognizes the RadScheduleView control itself and records clicks on its navigation buttons
    /// and view buttons.
    /// </summary>
    public class ScheduleViewTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Fields

        private IFindExpression[] findExpressions;

        #endregion

        #region Properties

        public override IFindExpression[] Locators
        {
            get
            {
                // In this case, the RadControlBaseTranslator is the only one interested
                // in this locators info. We don't want others locating our control. So
                // we don't decorate this property with the LocatorDecoratorAttribute,
                // so Nitro doesn't pick it up.
                if (this.findExpressions == null)
                {
                    // Matches any element whose tag base is radscheduleview, with no hierarchy
                    // constraint, and caches the result like the appointment locator.
                    XamlFindExpression expression = new XamlFindExpression("XamlTagBase=radscheduleview");
                    this.findExpressions = new XamlFindExpression[] {expression};
                }
                return this.findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(RadScheduleView);
            }
        }
        
        #endregion

        #region IVerificationsProvider Methods

        public Type[] GetVerifications()
        {
            Type[] result = {
                typeof(ScheduleViewStringPropertyVerification),
                typeof(ScheduleViewIntegerPropertyVerification)
            };

            return result;
        }

        #endregion

        #region Methods

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Left clicks only; any other command falls through to the null descriptor and false
            // at the end.
            if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == MouseButtons.Left)
            {
                FrameworkElement clickedElement = command.Element as FrameworkElement;

                IRadScheduleView schedule = translatorLocatorElement.CastAs<IRadScheduleView>();

                // Both regions are taken from the located schedule view, so the click is
                // classified relative to that instance.
                FrameworkElement navigation = schedule.NavigationPanel;
                ArtOfTest.WebAii.Silverlight.UI.ListBox listBox = schedule.ViewButtonsListBox;

                // The navigation panel is tested before the list box; a click in neither region,
                // or one with no matching button or item, records nothing.
                if (XamlTranslatorHelper.IsParentByXamlTag(clickedElement, navigation))
                {
                    RadButton button = clickedElement.Parent<RadButton>();
                    // A button at sibling index 1 records Back and one at index 3 records Forward;
                    // a button at any other index records nothing and the method returns false.
                    if (button != null && button.AbsoluteSiblingTagIndex == 1)
                    {
                        recordedDescriptor = new ScheduleViewNavigationAction(translatorLocatorElement, 
                            "Back");
                        return true;
                    }
                    else if (button != null && button.AbsoluteSiblingTagIndex == 3)
                    {
                        recordedDescriptor = new ScheduleViewNavigationAction(translatorLocatorElement,
                            "Forward");
                        return true;
                    }
                }
                else if (XamlTranslatorHelper.IsParentByXamlTag(clickedElement, listBox))
                {
                    ArtOfTest.WebAii.Silverlight.UI.ListBoxItem listItem = clickedElement.Parent<ArtOfTest.WebAii.Silverlight.UI.ListBoxItem>();
                    if (listItem != null)
                    {
                        // The list item's sibling index becomes the view index, so the item at
                        // index 2 replays as ChangeView(2).
                        recordedDescriptor = new ScheduleviewChangeViewAction(translatorLocatorElement, listItem.AbsoluteSiblingTagIndex);
                        return true;
                    }
                }
            }

            recordedDescriptor = null;
            return false;
        }

        #endregion
    }

    /// <summary>
    /// Checks whether an appointment item is or is not in a given boolean state; the only supported
    /// property is IsSelected.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadScheduleViewAppointmentElementIsOrIsNotVerification")]
    public class AppointmentElementIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor,
        IQuickTasks
    {
        #region Constructors

        /// <summary>
        /// The parameterless form fixes only the tag and interface; element, value and property
        /// come from deserialized data.
        /// </summary>
        public AppointmentElementIsOrIsNotVerification() : base ("appointmentitem", typeof(IAppointmentElement)) { }

        public AppointmentElementIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, 
            string descriptionStart, string propertyDescription)
            : base("appointmentitem", element, value, typeof(IAppointmentElement), 
            propertyName, descriptionStart, propertyDescription)
        {
        }

        #endregion

        #region Overrides

        protected override object GetValueByProperty(string name)
        {
            IAppointmentElement item = ControlElement.CastAs<IAppointmentElement>();

            switch (name)
            {
                // IsSelected is the only handled name; any other name, null included, reaches the
                // exception below.
                case "IsSelected": return item.IsSelected;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Offers a single quick task, the appointment is-selected check.
            IQuickTask[] result = { 
                new AppointmentElementIsSelectedQuickTask()
            };

            return result;
        }

        #endregion
    }
}
