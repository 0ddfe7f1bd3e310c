/*
 * Records and replays a click on a pin-toggle or close button in a docking pane header. The action
 * is bound to the "paneheader" tag and the IPaneHeader type. ActionType picks both the header
 * method Execute calls and the method name ToCode emits, while the header text only labels the
 * step. Both constructors mark PaneHeaderText as read-only through DynamicReadOnlyProperties, so
 * the flag is set however the object is created.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    [Serializable]
    [DataContract(Name = "RadDockingPaneHeaderClickButtonAction")]
    public class PaneHeaderClickButtonAction : RadControlActionDescriptor
    { 
        #region Fields

        /// <summary>
        /// Selects which header button is pressed; changing it through the property raises a change
        /// notification.
        /// </summary>
        private PaneHeaderClickButtonActionType actionType;
        /// <summary>
        /// Header caption captured when recording; only Description reads it.
        /// </summary>
        private string text;

        #endregion

        #region Constructors

        public PaneHeaderClickButtonAction()
            : base()
        {
            // Set here as well as in the other constructor, so a descriptor built without a target
            // gets the same read-only flag as a recorded one.
            DynamicReadOnlyProperties["PaneHeaderText"] = true;
        }

        public PaneHeaderClickButtonAction(FrameworkElement target, PaneHeaderClickButtonActionType actionType, string paneHeaderText)
            : base("paneheader", typeof(IPaneHeader), target)
        {
            this.actionType = actionType;
            this.text = paneHeaderText;
            DynamicReadOnlyProperties["PaneHeaderText"] = true;
        } 

        #endregion

        #region Public Properties

        [Description("The pane header click button action type.")]
        [Category("Execution")]
        [DataDriven]
        [DataMember(Name = "ActionType")]
        public PaneHeaderClickButtonActionType ActionType
        {
            get { return actionType; }
            set
            {
                actionType = value;
                OnPropertyChanged("ActionType");
            }
        }

        [Category("Execution")]
        [DataMember(Name = "PaneHeaderText")]
        [Description("The pane header text.")]
        [ReadOnly(true)]
        public string PaneHeaderText
        {
            get
            {
                return text;
            }

            set
            {
                text = value;
            }
        }
        #endregion

        #region Protected Properties

        protected override string Description
        {
            get
            {
                // Example: text "Output" with Close gives "'Output' 'Close' action.".
                return string.Format("'{0}' '{1}' action.", PaneHeaderText, ActionType.ToString());
            }
        }

        #endregion

        #region Methods

        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            IPaneHeader paneHeaderControl = ControlElement.CastAs<IPaneHeader>();
            // Only TogglePin and Close have cases; any other value matches none and no header
            // method is called.
            switch (ActionType)
            {
                case PaneHeaderClickButtonActionType.TogglePin:
                    paneHeaderControl.TogglePin();
                    break;
                case PaneHeaderClickButtonActionType.Close:
                    paneHeaderControl.Close();
                    break;
            }
        }

        public override void ToCode()
        {
            // Starts null and is set by the same two cases as Execute, so the emitted call names
            // the method that replay invokes.
            string methodName = null;
            switch (ActionType)
            {
                case PaneHeaderClickButtonActionType.TogglePin:
                    methodName = "TogglePin";
                    break;
                case PaneHeaderClickButtonActionType.Close:
                    methodName = "Close";
                    break;
            }
            ToCodeTargetInvokeMethod(methodName);
        }

        #endregion
    }
}
