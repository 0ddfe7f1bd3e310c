using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.DatePicker
{
    #region Class RadDatePickerSetTextAction

    ///<summary>
    /// Serializable action descriptor class which being used for set text actions.
    ///</summary>   
    [Serializable]
    [DataContract(Name = "RadDatePickerSetTextAction")]
    public class DatePickerSetTextAction : RadControlSetTextActionDescriptor
    {
        /// <summary>
        /// Overloaded constructor.
        /// </summary>
        /// <param name="target">The targeted translator element at design-time.</param>
        /// <param name="typedText">The typed text.</param>
        /// <param name="textContent">The resulting text.</param>
        public DatePickerSetTextAction(FrameworkElement target, string typedText, string textContent)
            : base("raddatepicker", typeof(IRadDatePicker), target, typedText,textContent)
        {
        }
    }
    #endregion

    #region Class RadDatePickerTogglePopupAction

    ///<summary>
    /// Serializable action descriptor class which being used for popup actions.
    ///</summary>   
    [Serializable]
    [DataContract(Name = "RadDatePickerTogglePopupAction")]
    public class DatePickerTogglePopupAction : RadControlActionDescriptor
    {
        /// <summary>
        /// Holds the recorded open or close direction; Execute does not consult it.
        /// </summary>
        private OpenCloseActionType actionType;

        ///<summary>
        /// Default constructor.
        ///</summary>
        public DatePickerTogglePopupAction()
        {

        }

        /// <summary>
        /// Overloaded constructor.
        /// </summary>
        /// <param name="target">The targeted translator element at design-time.</param>
        /// <param name="actionType">The toggle action type.</param>
        public DatePickerTogglePopupAction(FrameworkElement target, OpenCloseActionType actionType)
            : base("raddatepicker", typeof(IRadDatePicker), target)
        {
            // Only the constructor and the setter change this value; "raddatepicker" ties the step
            // to date picker controls.
            this.actionType = actionType;
        }

        ///<summary>
        /// The action type value.
        ///</summary>
        [DataDriven]
        [DataMember(Name = "ActionType")]
        [System.ComponentModel.Description("The action type value.")]
        [System.ComponentModel.Category("Execution")]
        public OpenCloseActionType ActionType
        {
            get
            {
                return this.actionType;
            }
            set
            {
                this.actionType = value;
                // Raises change notification so editors and data-driven runs see the new value.
                base.OnPropertyChanged("ActionType");
            }
        }

        ///<summary>
        /// The description for this action.
        ///</summary>
        protected override string Description
        {
            get
            {
                // Gives step text such as "calendar popup 'Open' action."
                return string.Format("calendar popup '{0}' action.", this.ActionType.ToString());
            }
        }

        /// <summary>
        /// The execute method.
        /// </summary>
        ///<param name="appHost">Application host.</param>
        public override void Execute(IApplication appHost)
        {
            IRadDatePicker radDatePicker = this.ControlElement.CastAs<IRadDatePicker>();
            // Replay toggles from the current state, so it reproduces the recording only if the
            // popup starts in the recorded state.
            radDatePicker.TogglePopup();
        }

        ///<summary>
        /// Returns the generated code as a string.
        ///</summary>
        public override void ToCode()
        {
            // Generated code also calls TogglePopup, so coded and recorded runs agree.
            base.ToCodeTargetInvokeMethod("TogglePopup");
        }
    }
    #endregion
}
