namespace Telerik.WebAii.Design.Translators.Html.Dock
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>
    /// RadDockCommand action descriptor.
    /// </summary>
    [Serializable]
    [DataContract(Name = "DockCommandClickAction")]
    public class DockCommandAction : RadControlAction
    {
        #region Fields

        /// <summary>
        /// The data contract name "DockCommandClickAction" differs from the class name. Saved steps
        /// are matched by the contract name, so it must not change.
        /// </summary>
        private DockCommandActionType actionType;

        #endregion

        #region Ctor

        /// <summary>
        /// Creates an instance of DockCommandAction
        /// </summary>
        public DockCommandAction()
        {

        }

        /// <summary>
        /// Instanciates a new instance of DockCommandAction.
        /// </summary>
        /// <param name="dockCommand">An element representing the RadDockCommand.</param>
        /// <param name="actionType">The type of the action.</param>
        public DockCommandAction(Element dockCommand, DockCommandActionType actionType)
            : base(dockCommand)
        {
            // Registers the ControlName as a RadDockCommand, the type used by the generated Click
            // call.
            this.actionType = actionType;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadDockCommand));
        }

        #endregion

        #region Props

        /// <summary>
        /// Gets or sets the type of the action.
        /// </summary>
        [Category("Behavior")]
        [DataMember]
        [Description("The action type of the dock command.")]
        public DockCommandActionType ActionType
        {
            get { return this.actionType; }
            set
            {
                this.actionType = value;
                this.OnPropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// Gets a description of the action.
        /// </summary>
        protected override string Description
        {
            get { return string.Format("dock command action -> '{0}'", this.ActionType.ToString()); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Executes the action against the specified browser.
        /// </summary>
        /// <param name="browser">The browser to execute against.</param>
        public override void Execute(Browser browser)
        {
            RadDockCommand dockCommand = this.ControlElement.As<RadDockCommand>();

            // Only the Click action type does anything when executed. Other values are a no-op.
            if (this.ActionType == DockCommandActionType.Click)
                dockCommand.Click();
        }

        /// <summary>
        /// Converts the action to WebAii code.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            this.InvokeMethod(this.ControlName, typeof(RadDockCommand), true, "Click");
        }

        #endregion
    }
}
