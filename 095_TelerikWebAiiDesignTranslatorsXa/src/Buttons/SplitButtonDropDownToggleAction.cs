/*
 * Recorded step that opens or closes a split button's drop-down. SplitButtonTranslator creates it
 * with the popup state seen at capture time. ActionType only shapes the description, and both
 * replay and generated code toggle the drop-down from whatever state it is in.
 */
using System;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Xaml;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Telerik.WebAii.Design.Translators.Xaml.Buttons
{
    [Serializable]
    [DataContract(Name = "RadSplitButtonDropDownToggleAction")]
    public class SplitButtonDropDownToggleAction : RadControlActionDescriptor
    {
        #region Members
        /// <summary>
        /// Set by the recording constructor or the ActionType setter; only Description reads it
        /// here.
        /// </summary>
        private OpenCloseActionType actionType;
        #endregion
        #region Properties
        [Description("The open/close action type.")]
        [DataMember(Name = "ActionType")]
        [DataDriven]
        [Category("Execution")]
        public OpenCloseActionType ActionType
        {
            get { return actionType; }
            set
            {
                actionType = value;
                OnPropertyChanged("ActionType");
            }
        }

        protected override string Description
        {
            get 
            {
                // Open gives "drop down 'open' action."; any other ActionType value reads as
                // close.
                string direction = ActionType == OpenCloseActionType.Open ? "open" : "close";
                return string.Format("drop down '{0}' action.", direction);
            }
        }
        #endregion

        #region Constructor
        public SplitButtonDropDownToggleAction() { }
        public SplitButtonDropDownToggleAction(FrameworkElement target, OpenCloseActionType actionType)
            : base("radsplitbutton", typeof(IRadSplitButton), target)
        {
            this.actionType = actionType;
        }
        #endregion

        #region Methods
        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            // ControlElement is the target stored under the "radsplitbutton" key, and Execute does
            // not read ActionType.
            ControlElement.CastAs<IRadSplitButton>().ToggleDropDown();
        }

        public override void ToCode()
        {
            // Emits a comment with the description, then a call of ToggleDropDown() with no
            // arguments on the target reference.
            ToCodeTargetInvokeMethod("ToggleDropDown");
        }
        #endregion
    }
}
