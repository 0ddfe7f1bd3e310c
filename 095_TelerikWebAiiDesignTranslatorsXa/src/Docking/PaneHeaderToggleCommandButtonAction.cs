/*
 * Records and replays a click on the command toggle button in a docking pane header. The action
 * binds to the "paneheader" tag and the IPaneHeader type, stores the header text and an open/close
 * kind, and marks both as read-only through DynamicReadOnlyProperties in each constructor. Execute
 * and ToCode both invoke ToggleCommandButton and never read ActionType, which only labels the
 * step.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    [Serializable]
    [DataContract(Name = "RadDockingPaneHeaderToggleCommandButtonAction")]
    public class PaneHeaderToggleCommandButtonAction : RadControlActionDescriptor
    { 
        #region Fields

        /// <summary>
        /// Records the open/close kind; it changes the description, not the replayed call.
        /// </summary>
        private OpenCloseActionType actionType;
        private string text;

        #endregion

        #region Constructors

        public PaneHeaderToggleCommandButtonAction()
            : base()
        {
            DynamicReadOnlyProperties["PaneHeaderText"] = true;
            // Both names are flagged in each constructor, so the flags are set whichever
            // constructor runs.
            DynamicReadOnlyProperties["ActionType"] = true;
        }

        public PaneHeaderToggleCommandButtonAction(FrameworkElement target, string paneHeaderText, OpenCloseActionType actionType)
            : base("paneheader", typeof(IPaneHeader), target)
        {
            text = paneHeaderText;
            this.actionType = actionType;
            DynamicReadOnlyProperties["PaneHeaderText"] = true;
            DynamicReadOnlyProperties["ActionType"] = true;
        }

        #endregion

        #region Public Properties

        [ReadOnly(true)]
        [Category("Execution")]
        [DataMember(Name = "PaneHeaderText")]
        [Description("The pane header text.")]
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

        [Description("The open/close action type.")]
        [Category("Execution")]
        [DataDriven]
        [DataMember(Name = "ActionType")]
        public OpenCloseActionType ActionType
        {
            get { return actionType; }
            set
            {
                actionType = value;
                OnPropertyChanged("ActionType");
            }
        }

        #endregion

        #region Protected Properties

        protected override string Description
        {
            get
            {
                // The header text fills the first quotes and the enum name of ActionType fills the
                // second.
                return string.Format("'{0}' commands button '{1}' action.", PaneHeaderText, ActionType.ToString());
            }
        }

        #endregion

        #region Methods

        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            IPaneHeader paneHeaderControl = ControlElement.CastAs<IPaneHeader>();
            // Same call for every ActionType value, matching the single method name that ToCode
            // emits.
            paneHeaderControl.ToggleCommandButton();
        }

        public override void ToCode()
        {
            ToCodeTargetInvokeMethod("ToggleCommandButton");
        }
        #endregion
    } 
}
