namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// Use this action to select IToolWindow control.
    /// </summary>
    [Serializable]
    [DataContract(Name="RadDockingSelectToolWindow")]
    public class SelectToolWindowAction : RadControlActionDescriptor
    {
        /// <summary>
        /// Holds the title captured when the action is recorded; it is only echoed in the
        /// description and serialized, never used to find the window at run time.
        /// </summary>
        private string title;

        #region Constructor(s)

        /// <summary>
        ///  Prepare action with default parameters.
        /// </summary>
        public SelectToolWindowAction() 
        {
            DynamicReadOnlyProperties["HeaderText"] = true;
        }

        /// <summary>
        /// Warm up the action with specific FrameworkElement and title.
        /// </summary>
        /// <param name="target">The element to select.</param>
        /// <param name="title">The tool window title value.</param>
        public SelectToolWindowAction(FrameworkElement target, string title) 
            : base("toolwindow", typeof(IToolWindow), target)
        {
            // The title is stored as given; a null title still builds, and the description then
            // shows empty quotes.
            this.title = title;

            // Marks Title read-only in the property grid, so the recorded title stays tied to the
            // recorded target.
            DynamicReadOnlyProperties["Title"] = true;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the tool window title value.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Description("The tool window title value.")]
        [DataMember(Name="Title")]
        [System.ComponentModel.Category("Execution")]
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
                // Reads the property rather than the field, so a value restored through the data
                // contract shows the same way, e.g. " Select 'Output' ToolWindow.".
                return String.Format(" Select '{0}' ToolWindow.", Title);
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
            // Resolves the element to IToolWindow at run time, so the target must still match that
            // control type when the step runs.
            ControlElement.CastAs<IToolWindow>().SelectToolWindow();
        }        

        /// <summary>
        /// Convert this action in CSharp code.
        /// </summary>
        public override void ToCode()
        {
            // The generated code calls SelectToolWindow on the target, the same call Execute
            // makes, so a recorded run and a coded run behave alike.
            ToCodeTargetInvokeMethod("SelectToolWindow");
        }

        #endregion
    }
}
