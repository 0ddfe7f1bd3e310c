using System;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using System.Windows.Forms;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.Common;
using System.ComponentModel;
using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Window
{
    /// <summary>
    /// Action descriptor repsonsible for generating the code necessary to execute a WindowButton commands.
    /// To have further control on the statements being executed modify Execute() method accordingly.
    /// </summary>
    [DataContract(Name = "RadWindowButtonClickAction")]
    [Serializable]
    public class WindowButtonClickAction : RadControlActionDescriptor
    {
        /// <summary>
        /// This holds which window button was clicked; it is persisted through the ActionType data
        /// member.
        /// </summary>
        private WindowButtonClickActionType actionType;

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowButtonClickAction"/> class.
        /// </summary>
        public WindowButtonClickAction()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowButtonClickAction"/> class.
        /// </summary>
        /// <param name="target">The target element of the action.</param>
        /// <param name="actionType">The action type.</param>
        public WindowButtonClickAction(ArtOfTest.WebAii.Silverlight.FrameworkElement target, WindowButtonClickActionType actionType)
            : base("radwindow", 
            typeof(IRadWindow), target)
        {
            // The "radwindow" tag and IRadWindow type passed to the base constructor decide how
            // ControlElement is located and cast at replay.
            this.actionType = actionType;
        }

        /// <summary>
        /// Gets or sets the window button action type.
        /// </summary>
        /// <value>The action type.</value>
        [DataDriven]
        [DataMember(Name = "ActionType")]
        [Category("Execution"), Description("The window button action type.")]
        public WindowButtonClickActionType ActionType
        {
            get { return actionType; }
            set
            {
                // Assigning the value before raising the change notification means listeners read
                // the new value.
                actionType = value;
                // The notification lets the designer and data binding pick up the new value,
                // because the property is marked DataDriven and can be bound to test data.
                base.OnPropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// Gets the description field value of this action.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            // The enum name forms the step text, for example "'Maximize' action.".
            get { return string.Format("'{0}' action.",
                this.ActionType.ToString()); }
        }

        /// <summary>
        /// Execute the action.
        /// </summary>
        /// <param name="appHost">The ArtOfTest.WebAii.Silverlight.IApplication instance.</param>
        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            // The window is looked up and cast fresh on each execution, so replay acts on the live
            // control.
            IRadWindow targetRadWindow = ControlElement.CastAs<IRadWindow>();

            // An ActionType outside these four cases does nothing when executed.
            switch (this.ActionType)
            {
                case WindowButtonClickActionType.Maximize:
                    targetRadWindow.Maximize();
                    break;

                case WindowButtonClickActionType.Minimize:
                    targetRadWindow.Minimize();
                    break;

                case WindowButtonClickActionType.Restore:
                    targetRadWindow.Restore();
                    break;

                case WindowButtonClickActionType.Close:
                    targetRadWindow.Close();
                    break;
            }
        }

        /// <summary>
        /// Generates the statement expected to represent this action in the generated test scripts.
        /// This is the method you need to override if you want more control on the generated output.
        /// </summary>
        public override void ToCode()
        {
            // The generated call uses the enum name as the method name, so every
            // WindowButtonClickActionType member must match an IRadWindow method name (Maximize,
            // Minimize, Restore, Close).
            this.ToCodeTargetInvokeMethod(this.ActionType.ToString());
        }
    }
}
