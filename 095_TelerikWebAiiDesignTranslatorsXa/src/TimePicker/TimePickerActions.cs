using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TimePicker
{
    #region Class RadTimePickerSetTextAction

    ///<summary>
    /// Serializable action descriptor class which being used for set text actions.
    ///</summary>   
    [Serializable]
    [DataContract(Name = "RadTimePickerSetTextAction")]
    public class TimePickerSetTextAction : RadControlSetTextActionDescriptor
    {
        /// <summary>
        /// Overloaded constructor.
        /// </summary>
        /// <param name="target">The targeted translator element at design-time.</param>
        /// <param name="typedText">The typed text.</param>
        /// <param name="textContent">The resulting text.</param>
        public TimePickerSetTextAction(FrameworkElement target, string typedText, string textContent)
            : base("radtimepicker", typeof(IRadTimePicker), target, typedText,textContent)
        {
        }
    }
    #endregion

    #region Class RadTimePickerTogglePopupAction

    ///<summary>
    /// Serializable action descriptor class which being used for popup actions.
    ///</summary>   
    [Serializable]
    [DataContract(Name = "RadTimePickerTogglePopupAction")]
    public class TimePickerTogglePopupAction : RadControlActionDescriptor
    {
        /// <summary>
        /// Holds the recorded open or close direction; Execute never reads it and toggles whatever
        /// the current state is.
        /// </summary>
        private OpenCloseActionType actionType;
    
        ///<summary>
        /// Default constructor.
        ///</summary>
        public TimePickerTogglePopupAction()
        {

        }

        /// <summary>
        /// Overloaded constructor.
        /// </summary>
        /// <param name="target">The targeted translator element at design-time.</param>
        /// <param name="actionType">The toggle action type.</param>
        public TimePickerTogglePopupAction(FrameworkElement target, OpenCloseActionType actionType)
            : base("radtimepicker", typeof(IRadTimePicker), target)
        {
            // Only the constructor and the setter change this value; "radtimepicker" ties the step
            // to time picker controls.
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
                // Gives step text such as "popup 'Close' action."
                return string.Format("popup '{0}' action.", this.ActionType.ToString());
            }
        }

        /// <summary>
        /// The execute method.
        /// </summary>
        ///<param name="appHost">Application host.</param>
        public override void Execute(IApplication appHost)
        {
            // Replay toggles from the popup's current state, so the result matches the recording
            // only if the starting state matches.
            var timePicker = this.ControlElement.CastAs<IRadTimePicker>();
            timePicker.TogglePopup();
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
