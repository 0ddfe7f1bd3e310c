/*
 * Defines three recorded step types for a Kendo input that toggle its combo, calendar and time
 * picker popups. Each stores the popup's open state as a string when it is recorded and uses it in
 * Description. On Execute or ToCode each calls the matching toggle method on the control wrapper,
 * so replay flips the popup whatever state was stored. The stored string goes through DataContract
 * serialization and affects only the step's label.
 */
using System;
using System.CodeDom;

using System.Drawing.Design;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;


namespace Telerik.TestStudio.Translators.KendoUI.Input
{
    /// <summary>
    /// Toggles the combo popup; it registers KendoInput as the control type, while Execute and
    /// ToCode work through KendoExtendedInput.
    /// </summary>
    [Serializable]
    [DataContract(Name = "InputComboToggle")]
    public class InputComboToggle : KendoUIAction
    {
        /// <summary>
        /// Open state read at record time and kept as text; Description compares its lowercase form
        /// to "false".
        /// </summary>
        string comboOpened;

        public InputComboToggle(Element input, string comboOpened) :
            base("KendoInput", input)
        {
            this.comboOpened = comboOpened;
            // Both constructors add this control-type entry, so a step carries it whichever way it
            // was built.
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoInput));
        }

        public InputComboToggle()
            : base()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoInput));
        }
        
        [Category("Behavior")]
        [Description("Shows whether the menu is opened")]
        [DataMember]
        [PrimaryProperty]
        public string ComboOpened
        {
            get
            {
                return this.comboOpened;
            }
            set
            {
                this.comboOpened = value;
                OnPropertyChanged("ComboOpened");
            }
        }

        /// <summary>
        /// The label names the action about to happen: a state of "false" gives "Combo open" and
        /// any other value gives "Combo close". A null state would throw NullReferenceException
        /// from ToLower.
        /// </summary>
        protected override string Description
        {
            get
            {
                if(this.ComboOpened.ToLower() == "false")
                {
                    return string.Format(": Combo open ");
                }
                return string.Format(": Combo close ");
            }
        }

        /// <summary>
        /// Replay does not read ComboOpened and always toggles, so the result depends on the
        /// popup's state at run time.
        /// </summary>
        public override void Execute(Browser browser)
        {
            KendoExtendedInput control = ControlElement.As<KendoExtendedInput>();
            control.ToggleCombo();
        }

        /// <summary>
        /// Emits a ToggleCombo call on the control as KendoExtendedInput, the same call Execute
        /// makes.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(this.ControlName, typeof(KendoExtendedInput), true, "ToggleCombo");
        }     
    }
    

    /// <summary>
    /// Follows the same pattern as the combo step for the calendar popup, but uses KendoInput
    /// throughout.
    /// </summary>
    [Serializable]
    [DataContract(Name = "InputCalendarToggle")]
    public class InputCalendarToggle : KendoUIAction
    {
        string calendarOpened;

        public InputCalendarToggle(Element input, string calendarOpened) :
            base("KendoInput", input)
        {
            this.calendarOpened = calendarOpened;
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoInput));
        }

        public InputCalendarToggle()
            : base()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoInput));
        }
        
        [Category("Behavior")]
        [Description("Shows whether the calendar is opened")]
        [DataMember]
        [PrimaryProperty]
        public string CalendarOpened
        {
            get
            {
                return this.calendarOpened;
            }
            set
            {
                this.calendarOpened = value;
                OnPropertyChanged("CalendarOpened");
            }
        }

        /// <summary>
        /// For example, a recorded "False" lowercases to "false" and gives "Calendar open"; "true"
        /// gives "Calendar close".
        /// </summary>
        protected override string Description
        {
            get
            {
                if(this.CalendarOpened.ToLower() == "false")
                {
                    return string.Format(": Calendar open ");
                }
                return string.Format(": Calendar close ");
            }
        }

        /// <summary>
        /// Toggles whatever CalendarOpened holds.
        /// </summary>
        public override void Execute(Browser browser)
        {
            KendoInput control = ControlElement.As<KendoInput>();
            control.ToggleCalendar();
        }

        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(this.ControlName, typeof(KendoInput), true, "ToggleCalendar");
        }
    }


    /// <summary>
    /// Follows the same pattern for the time picker popup.
    /// </summary>
    [Serializable]
    [DataContract(Name = "InputTimePickerToggle")]
    public class InputTimePickerToggle : KendoUIAction
    {
        string timePickerOpened;

        public InputTimePickerToggle(Element input, string timePickerOpened) :
            base("KendoInput", input)
        {
            this.timePickerOpened = timePickerOpened;
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoInput));
        }

        public InputTimePickerToggle()
            : base()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoInput));
        }
        
        [Category("Behavior")]
        [Description("Shows whether the timePicker is opened")]
        [DataMember]
        [PrimaryProperty]
        public string TimePickerOpened
        {
            get
            {
                return this.timePickerOpened;
            }
            set
            {
                this.timePickerOpened = value;
                OnPropertyChanged("TimePickerOpened");
            }
        }

        /// <summary>
        /// A recorded "false" gives "TimePicker open" and anything else gives "TimePicker close"; a
        /// null state throws from ToLower.
        /// </summary>
        protected override string Description
        {
            get
            {
                if(this.TimePickerOpened.ToLower() == "false")
                {
                    return string.Format(": TimePicker open ");
                }
                return string.Format(": TimePicker close ");
            }
        }

        public override void Execute(Browser browser)
        {
            KendoInput control = ControlElement.As<KendoInput>();
            control.ToggleTimePicker();
        }

        /// <summary>
        /// Emits the same ToggleTimePicker call that Execute makes, so replay and generated code
        /// act alike.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(this.ControlName, typeof(KendoInput), true, "ToggleTimePicker");
        }    
    }
}
