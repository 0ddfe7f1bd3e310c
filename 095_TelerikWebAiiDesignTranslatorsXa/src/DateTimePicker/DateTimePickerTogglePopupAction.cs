/*
 * Records and replays opening or closing a date-time picker's popup. The translator creates it
 * with the target element and the direction chosen from the popup state at capture time.
 * ActionType is serialized and data-driven and appears in the step description. Execute and the
 * generated code both call TogglePopup, and neither one reads ActionType.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.DateTimePicker
{
    [Serializable]
    [DataContract(Name = "RadDatePickerTogglePopupAction")]
    public class DateTimePickerTogglePopupAction : RadControlActionDescriptor
    {
        /// <summary>
        /// Direction recorded for the step: Open or Close.
        /// </summary>
        private OpenCloseActionType actionType;

        public DateTimePickerTogglePopupAction()
        {
        }

        public DateTimePickerTogglePopupAction(FrameworkElement target, OpenCloseActionType actionType)
            : base("raddatetimepicker", typeof(IRadDateTimePicker), target)
        {
            this.actionType = actionType;
        }

        #region Properties

        [Category("Execution")]
        [Description("The action type value.")]
        [DataDriven]
        [DataMember(Name = "ActionType")]
        public OpenCloseActionType ActionType
        {
            get { return actionType; }

            set
            {
                actionType = value;
                // Notifies listeners of the change so they can see the edited direction.
                OnPropertyChanged("ActionType");
            }
        }

        protected override string Description
        {
            get
            {
                // Example: ActionType Open gives "popup 'Open' action.".
                return string.Format("popup '{0}' action.", ActionType.ToString());
            }
        }

        #endregion Properties

        #region Overrides

        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            IRadDateTimePicker radDateTimePicker = ControlElement.CastAs<IRadDateTimePicker>();
            // TogglePopup flips whatever state the popup is in at replay time, so the outcome
            // depends on that state and not on ActionType.
            radDateTimePicker.TogglePopup();
        }

        public override void ToCode()
        {
            // Emits code that calls TogglePopup on the target, matching what Execute does.
            ToCodeTargetInvokeMethod("TogglePopup");
        }

        #endregion Overrides
    }
}
