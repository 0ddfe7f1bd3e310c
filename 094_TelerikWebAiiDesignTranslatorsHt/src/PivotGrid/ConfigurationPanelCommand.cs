/*
 * Records one of three RadPivotGrid configuration panel commands as a serializable test step and
 * replays it. The CommandName enum drives three parallel switches: Description builds the readable
 * step text, Execute calls the matching PivotGridConfigurationPanel method in the browser, and
 * ToCode emits a call to the same method by name. A new enum value has to be added to all three
 * switches to be described, replayed and exported.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    [DataContract(Name = "ConfigurationPanelCommand")]
    [Serializable]
    public class ConfigurationPanelCommand : Telerik.WebAii.Design.Translators.Html.Common.RadControlAction
    {
        #region Fields
        /// <summary>
        /// Serialized through the CommandName property, which carries the DataMember attribute.
        /// </summary>
        private PivotGridConfigurationPanelCommands _command;
        #endregion

        public ConfigurationPanelCommand(Element configPanel, PivotGridConfigurationPanelCommands command)
            : base("RadPivotGridConfigurationPanel", configPanel)
        {
            _command = command;
            // Registers PivotGridConfigurationPanel as the wrapper type for ControlName, which is
            // the same type that Execute and ToCode use.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridConfigurationPanel));
        }

        /// <summary>
        /// Leaves _command at its default enum value and the target element unset.
        /// </summary>
        public ConfigurationPanelCommand()
        {
        }

        /// <summary>
        /// Marked ReadOnly so a property grid does not let the recorded command be edited.
        /// </summary>
        [DataMember, Category("Behavior"), ReadOnly(true)]
        [Description("The name of the command to be triggered. The value is used only for description.")]
        public PivotGridConfigurationPanelCommands CommandName
        {
            get
            {
                return _command;
            }
            set
            {
                _command = value;
                // The string passed here must match the property name for change notification to
                // reach listeners.
                OnPropertyChanged("CommandName");
            }
        }

        protected override string Description
        {
            get
            {
                // A command value that no case matches leaves this empty, which produces
                // "Configuration panel: ''.".
                string notSupportedCommand = string.Empty;

                switch (this.CommandName)
                {
                    case PivotGridConfigurationPanelCommands.DeferLayoutCheck:
                        notSupportedCommand = "Defer Layout Update state changed";
                        break;
                    case PivotGridConfigurationPanelCommands.ShowChangeLayoutContextMenu:
                        notSupportedCommand = "Change Layout context menu shown";
                        break;
                    case PivotGridConfigurationPanelCommands.UpdateButtonClick:
                        notSupportedCommand = "Update Button clicked";
                        break;
                }

                return string.Format("Configuration panel: '{0}'.", notSupportedCommand);
            }
        }

        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
            PivotGridConfigurationPanel element = this.ControlElement.As<PivotGridConfigurationPanel>();
            // Waits for pending AJAX activity, with a timeout of 10000, before the panel is
            // operated, so the command does not act on a panel that is still updating.
            element.OwnerBrowser.WaitForAjax(10000);
            // A command value that no case matches results in no call to the panel.
            switch (this.CommandName)
            {
                case PivotGridConfigurationPanelCommands.DeferLayoutCheck:
                    element.Defer();
                    break;
                case PivotGridConfigurationPanelCommands.ShowChangeLayoutContextMenu:
                    element.ChangeLayout();
                    break;
                case PivotGridConfigurationPanelCommands.UpdateButtonClick:
                    element.Update();
                    break;
            }
        }

        public override void ToCode()
        {
            base.ToCode();

            // Each name here must match the method that Execute calls for the same command, so
            // generated code does what the replay does.
            string methodName = string.Empty;

            switch (this.CommandName)
            {
                case PivotGridConfigurationPanelCommands.DeferLayoutCheck:
                    methodName = "Defer";
                    break;
                case PivotGridConfigurationPanelCommands.ShowChangeLayoutContextMenu:
                    methodName = "ChangeLayout";
                    break;
                case PivotGridConfigurationPanelCommands.UpdateButtonClick:
                    methodName = "Update";
                    break;
            }
            // An unmatched command leaves methodName empty when it is passed here.
            this.InvokeMethod(this.ControlName, typeof(PivotGridConfigurationPanel), true, methodName);
        }
    }
}
