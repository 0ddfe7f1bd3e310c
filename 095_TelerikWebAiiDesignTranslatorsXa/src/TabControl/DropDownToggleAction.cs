using System;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common.Design.Extensibility;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.TabControl
{
    /// <summary>
    /// Records actions made on drop down - Open or Close.
    /// </summary>
    [DataContract(Name = "RadTabControlDropDownToggleAction")]
    [Serializable]
    public class DropDownToggleAction : Common.RadControlActionDescriptor
    {
        /// <summary>
        /// Only used for the description and serialization, not for execution.
        /// </summary>
        OpenCloseActionType actionType;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DropDownToggleAction()
        {
        }

        /// <summary>
        /// Constructs an instance of the action with its properties.
        /// </summary>
        /// <param name="target">The target of the action</param>
        /// <param name="actionType">The action type - Open or Close</param>
        public DropDownToggleAction(FrameworkElement target, OpenCloseActionType actionType)
            : base("radtabcontrol", typeof(IRadTabControl), target)
        {
            this.actionType = actionType;
        }

        /// <summary>
        /// Gets or sets the type of the action - Open or Close.
        /// </summary>
        [DataMember(Name = "ActionType")]
        [Category("Execution")]
        [Description("The type of the action.")]
        [ReadOnly(true)]
        public OpenCloseActionType ActionType
        {
            get { return actionType; }
            set { actionType = value; }
        }

        /// <summary>
        /// Gets the description of the action.
        /// </summary>
        protected override string Description
        {
            // Example: an Open action reads "drop down 'Open' action.".
            get { return string.Format(@"drop down '{0}' action.", ActionType.ToString()); }
        }

        /// <summary>
        /// Executes the actions.
        /// </summary>
        /// <param name="appHost">Host Application</param>
        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            // ActionType is not consulted here: replay always toggles, so it only reproduces Open
            // or Close if the drop-down starts in the state it had when recorded.
            ControlElement.CastAs<IRadTabControl>().ToggleDropDown();
        }

        /// <summary>
        /// Converts the action to its string form.
        /// </summary>
        /// <returns>The action in string form.</returns>
        public override void ToCode()
        {
            // Like Execute, the generated code toggles regardless of ActionType.
            ToCodeTargetInvokeMethod("ToggleDropDown");
        }
    }
}
