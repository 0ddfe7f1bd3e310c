namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// Use this action to close an IToolWindow.
    /// </summary>
    [Serializable]
    [DataContract(Name="RadDockingToolWindowCloseClickAction")]
    public class ToolWindowCloseClickAction : RadControlActionDescriptor
    {
        /// <summary>
        /// Holds the title captured at record time; it only feeds the description and
        /// serialization, not the lookup of the window.
        /// </summary>
        private string title;

        #region Constructor(s)

        /// <summary>
        ///  Prepare action with default parameters.
        /// </summary>
        public ToolWindowCloseClickAction() 
        {
            DynamicReadOnlyProperties["HeaderText"] = true;
        }

        /// <summary>
        /// Warm up the action with specific FrameworkElement and title.
        /// </summary>
        /// <param name="target">The element to select.</param>
        /// <param name="title">The tool window title value.</param>
        public ToolWindowCloseClickAction(FrameworkElement target, string title) 
            : base("toolwindow", typeof(IToolWindow), target)
        {            
            // Stored without checks; a null title leaves the description as "'' close action.".
            this.title = title;

            // Marks Title read-only in the property grid so the recorded title cannot drift from
            // the recorded target.
            DynamicReadOnlyProperties["Title"] = true;  
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the tool window title value.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Description("The tool window title value.")]
        [System.ComponentModel.Category("Execution")]
        [DataMember(Name="Title")]
        public string Title
        {
            get
            {
                return this.title;
            }

            set
            {
                this.title = value;
            }
        }

        #endregion

        #region Properties - Overrides

        /// <summary>
        /// Gets control specific action description.
        /// </summary>
        /// <value>The control specific action description.</value>
        protected override string Description
        {
            get
            {
                // For a window titled "Output" this gives "'Output' close action.".
                return String.Format("'{0}' close action.", Title);
            }
        }

        #endregion

        #region Methods - Overrides

        /// <summary>
        /// Execute the action against the application at runtime.
        /// </summary>
        /// <param name="appHost">Reference to the runtime application (AUT).</param>
        public override void Execute(IApplication appHost)
        {
            // Resolves the element to IToolWindow and closes it; the window must still be present
            // when the step runs.
            ControlElement.CastAs<IToolWindow>().Close();
        }

        /// <summary>
        /// Convert this action in CSharp code.
        /// </summary>
        public override void ToCode()
        {
            // The generated code invokes "Close", matching Execute, so coded tests repeat the
            // recorded step.
            ToCodeTargetInvokeMethod("Close");
        }

        #endregion
    }
}
