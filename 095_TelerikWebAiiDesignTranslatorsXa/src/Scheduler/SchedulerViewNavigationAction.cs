namespace Telerik.WebAii.Design.Translators.Xaml.Scheduler
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using RadScheduler = Telerik.WebAii.Controls.Xaml.Scheduler.RadScheduler;

    /// <summary>
    /// Navigate through scheduler timeline.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadSchedulerViewNavigationAction")]
    public class SchedulerViewNavigationAction : RadControlActionDescriptor
    {
        #region Fields

        /// <summary>
        /// Serialized through the ButtonName data member, so a recorded step keeps the button it
        /// was captured from.
        /// </summary>
        private string buttonName;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SchedulerViewNavigationAction() : base()
        {
        }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="target">The taget element.</param>
        /// <param name="buttonName">The name of the button to navigate through.</param>
        public SchedulerViewNavigationAction(FrameworkElement target, string buttonName)
            : base("radscheduler", typeof(RadScheduler), target)
        {
            this.buttonName = buttonName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The name of the button to navigate through.
        /// </summary>
        [Description("The name of the button to navigate through.")]
        [ReadOnly(true)]
        [Category("Execution")]
        [DataMember(Name = "ButtonName")]
        public string ButtonName
        {
            get 
            { 
                return buttonName; 
            }
            set 
            { 
                buttonName = value; 
            }
        }

        /// <summary>
        /// Gets the action description.
        /// </summary>
        protected override string Description
        {
            get 
            { 
                // For example, a ButtonName of "Back" gives "'Back' navigate action.".
                return string.Format("'{0}' navigate action.", ButtonName); 
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Execute the navigation action.
        /// </summary>
        /// <param name="appHost">The IApplicationHost object.</param>
        public override void Execute(IApplication appHost)
        {
            // Execute and ToCode must recognise the same button names, "Forward" and "Back", that
            // SchedulerTranslator records; any other name makes Execute do nothing.
            RadScheduler scheduler = this.ControlElement.CastAs<RadScheduler>();

            // The match is exact and case-sensitive, so a name recorded with different casing
            // falls to the default branch and no navigation happens.
            switch (ButtonName)
            {
                case "Forward":
                    scheduler.NavigateForward();
                    break;
                case "Back":
                    scheduler.NavigateBack();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Create the code based on this action descriptor.
        /// </summary>
        public override void ToCode()
        {
            // For any name other than "Forward" or "Back", methodName stays null and that null is
            // what gets passed on to ToCodeTargetInvokeMethod.
            string methodName = null;

            switch (ButtonName)
            {
                case "Forward":
                    methodName = "NavigateForward";
                    break;
                case "Back":
                    methodName = "NavigateBack";
                    break;
                default:
                    break;
            }

            this.ToCodeTargetInvokeMethod(methodName);
        }

        #endregion
    }
}
