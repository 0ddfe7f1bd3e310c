using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Properties;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Xaml.TimePicker
{
    #region RadTimePicker Translator Group

    /// <summary>
    /// Groups the time picker with its clock and clock item translators under one icon.
    /// </summary>
    public class TimePickerTranslatorGroup : RadControlTranslatorGroup
    {
        #region Properties

        ///<summary>
        /// The class identifier.
        ///</summary>
        public override string ControlName
        {
            get
            {
                return "RadTimePicker";
            }
        }

        /// <summary>
        /// Icon for identify controls that can participate as children of this group
        /// </summary>
        public override Image IdentifyIcon
        {
            get
            {
                return Resources.TimePicker;
            }
        }

        #endregion

        #region Public virtual methods

        /// <summary>
        /// Populate the translator collection.
        /// </summary>
        /// <remarks>
        /// If a child class overrides this method, they should not call the base version of this method.
        /// </remarks>
        public override void LoadLocators()
        {
            // The time picker translator is added before the clock translators.
            this.Translators.Add(new TimePickerTranslator());
            this.Translators.Add(new ClockTranslator());
            this.Translators.Add(new ClockItemTranslator());
        }
        #endregion
    }
    #endregion

    #region RadTimePicker Translator

    public class TimePickerTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Fields

        private IFindExpression[] findExpressions;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets an array of IFindExpression objects that are used when locating an element, if null or empty then this locator will not be included.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // Builds the locator once per instance, then reuses the cached array.
                if (this.findExpressions == null)
                    this.findExpressions = new[] { new XamlFindExpression(new[] { "XamlTagBase=radtimepicker" }) };

                return this.findExpressions;
            }
        }

        ///<summary>
        /// The type of the control(s) that this locator targets.
        ///</summary>
        public override Type ControlType
        {
            get
            {
                return typeof(IRadTimePicker);
            }
        }

        ///<summary>
        /// The class identifier.
        ///</summary>
        public override string Name
        {
            get
            {
                return "RadTimePicker";
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the available property types array.
        /// </summary>
        public Type[] GetVerifications()
        {
            // Offers the popup check, the string property checks and the boolean state checks.
            return new[] { typeof(PopupOpenVerification), typeof(TimePickerStringPropertyVerification), typeof(TimePickerIsOrIsNotVerification) };        
        }

        ///<summary>
        /// Translate a captured command into a recorded descriptor.
        ///</summary>
        ///<param name="translatorLocatorElement">The target element for this translator. The element that is returned by the
        ///'FindTranslator' operation.</param>
        ///<param name="command">The captured command.</param>
        ///<param name="recordedDescriptor">The recorded automation descriptor.</param>
        ///<returns>Returns true if the command creates a descriptor, false otherwise.</returns>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement,  XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            // The direct cast throws if the captured element is not a FrameworkElement.
            var translateFocused = (FrameworkElement)command.Element;

            // A left click on a focused element can record a toggle, and a text change can record
            // set text; any other command returns false.
            if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == MouseButtons.Left)
            {
                    // check if the command was applied on the toggle buttons showing the popup view
                    var capDropdownButton = translateFocused.Parent<RadDropDownButton>();

                    // The button must carry the template part name and sit inside this picker, so
                    // dropdown buttons elsewhere are not recorded.
                    if (capDropdownButton != null && capDropdownButton.Name.Equals("PART_DropDownButton") &&
                        XamlTranslatorHelper.IsParentByXamlTag(capDropdownButton, translatorLocatorElement))
                    {
                        var targetPicker = translatorLocatorElement.CastAs<IRadTimePicker>();
                        // The state is read before the click applies, so an open popup records
                        // Close.
                        var actionType = targetPicker.IsDropDownOpen ? OpenCloseActionType.Close : OpenCloseActionType.Open;
                        recordedDescriptor = new TimePickerTogglePopupAction(translatorLocatorElement, actionType);
                        return true;
                    }
            }
            else if (command.Type == XamlCapturedCommand.CommandKind.SetText && translateFocused.XamlTag.Equals("radwatermarktextbox"))
            {
                var capTimePicker = translatorLocatorElement.CastAs<IRadTimePicker>();

                // A read-only picker records nothing, so typing that cannot change the value does
                // not become a step.
                if (!capTimePicker.IsReadOnly)
                {
                    // The action targets the inner text box, not the picker, and keeps both the
                    // typed text and the resulting text.
                    recordedDescriptor = new TimePickerSetTextAction(capTimePicker.TextBoxElement, command.TypedText, command.TextContent);
                    return true;
                }
            }
            // Leaves recordedDescriptor null so other translators can try the command.
            return false;
        }
        #endregion
    }
    #endregion

    #region Verifications related code

    ///<summary>
    /// Checks the boolean state properties of the control.
    ///</summary>
    [Serializable]
    [DataContract(Name = "RadTimePickerIsOrIsNotVerification")]
    public class TimePickerIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        ///<summary>
        /// Default constructor.
        ///</summary>
        public TimePickerIsOrIsNotVerification()
            : base("radtimepicker", typeof(IRadTimePicker))
        {
        }

        /// <summary>
        /// Overloaded constructor.
        /// </summary>
        public TimePickerIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radtimepicker", element, value, typeof(IRadTimePicker), propertyName, propertyDescription)
        {
        }

        /// <summary>
        /// Returns the value for a given property.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // Supports only IsReadOnly and IsTooltipEnabled; any other name reaches the throw.
            var control = ControlElement.CastAs<IRadTimePicker>();
            switch (name)
            {
                case "IsReadOnly":
                    {
                        return control.IsReadOnly;
                    }
                   
                case "IsTooltipEnabled":
                    {
                        return control.IsTooltipEnabled;
                    }
            }
            // Names the unhandled property so a misconfigured verification can be traced.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }


        /// <summary>
        /// Get the quick tasks supported by this descriptor.
        /// </summary>
        ///<returns>Array of quick task descriptors.</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // The tooltip quick task comes from the DatePicker namespace; both tasks must report
            // property names that GetValueByProperty handles.
            return new IQuickTask[]
                {
                    new TimePickerIsReadOnlyQuickTask(),
                    new DatePicker.TimePickerIsTooltipEnabledQuickTask()
                };
        }
    }

    ///<summary>
    /// Checks the popup state of the control.
    ///</summary>
    [Serializable]
    [DataContract(Name = "RadTimePickerPopupOpenVerification")]
    public class PopupOpenVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PopupOpenVerification()
            : base("radtimepicker", typeof(IRadTimePicker))
        {
        }

        /// <summary>
        /// Overloaded constructor.
        /// </summary>
        public PopupOpenVerification(FrameworkElement element, object value, string propertyName)
            : base("radtimepicker", element, value, typeof(IRadTimePicker), propertyName, "clock popup", "open")
        {
        }

        /// <summary>
        /// Returns the value for a given property.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // Supports only IsDropDownOpen; any other name throws.
            var control = ControlElement.CastAs<IRadTimePicker>();
            switch (name)
            {
                case "IsDropDownOpen":
                    {
                        return control.IsDropDownOpen;
                    }
            }
            // Names the unhandled property in the exception message.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        /// <summary>
        /// Get the quick tasks supported by this descriptor.
        /// </summary>
        ///<returns>Array of quick task descriptors.</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // Offers one quick task, which checks the clock popup state.
            return new IQuickTask[] { new PopupOpenQuickTask() };
        }
    }
    #endregion
}
