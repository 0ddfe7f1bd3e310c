/*
 * Serializable action step that presses one of a RadListBox's built-in buttons. The chosen
 * ButtonActionType is the step's primary property. Execute resolves the element as the list-box
 * wrapper and calls the matching method, while ToCode first emits the base code and then an
 * InvokeMethod call naming the same method. The two switch statements must list the same cases;
 * otherwise playback and generated code would do different things.
 */
using System;
using System.ComponentModel;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using Control = Telerik.WebAii.Controls.Html.RadListBox;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ListBox
{
    /// <summary>
    /// An Action Descriptor for executing built-in buttons of the RadListBox control.
    /// </summary>
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ButtonAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadListBox")]
    public class ButtonAction : RadControlAction
    {
        #region Members

        /// <summary>
        /// Backing field for ActionType; it selects which button the step presses.
        /// </summary>
        private ButtonActionType actionType;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Recording constructor. It stores the button kind and maps ControlName to the RadListBox
        /// wrapper.
        /// </summary>
        public ButtonAction(Element listBox, ButtonActionType actionType)
            : base(listBox)
        {
            this.actionType = actionType;
            TargetsCustomControlTypes.Add(ControlName, typeof(Control));
        }

        /// <summary>
        /// Leaves actionType at the enum's default value until ActionType is set.
        /// </summary>
        public ButtonAction()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The action type of the button.
        /// </summary>
        [Category("Behavior"), PrimaryProperty()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        [Description("The action type of the button.")]
        public ButtonActionType ActionType
        {
            get { return actionType; }
            set
            {
                actionType = value;
                // Notifies listeners so that a changed button kind is seen outside the step.
                OnPropertyChanged("ActionType");
            }
        }

        #endregion

        #region Protected Members

        protected override string Description
        {
            // Uses the enum member name, so MoveUp shows as: button action -> 'MoveUp'.
            get { return string.Format("button action -> '{0}'", ActionType.ToString()); }
        }

        #endregion

        #region Public Methods

        public override void Execute(Browser browser)
        {
            // The wrapper is resolved from the stored element on each run rather than cached.
            Control list = ControlElement.As<Control>();
            // Each enum member maps to the list-box method of the same name.
            switch (ActionType)
            {
                case ButtonActionType.Delete:
                    list.Delete();
                    break;
                case ButtonActionType.MoveDown:
                    list.MoveDown();
                    break;
                case ButtonActionType.MoveUp:
                    list.MoveUp();
                    break;
                case ButtonActionType.TransferAllFrom:
                    list.TransferAllFrom();
                    break;
                case ButtonActionType.TransferAllTo:
                    list.TransferAllTo();
                    break;
                case ButtonActionType.TransferFrom:
                    list.TransferFrom();
                    break;
                case ButtonActionType.TransferTo:
                    list.TransferTo();
                    break;
                // Any other value is ignored: the step completes without touching the control and
                // without an error.
                default:
                    break;
            }
        }

        public override void ToCode()
        {
            // The base output comes first, followed by one invocation for the chosen button.
            base.ToCode();
            switch (ActionType)
            {
                case ButtonActionType.Delete:
                    // The arguments are the control name "RadListBox", the wrapper type, the flag
                    // true and the method name; the cases differ only in that name.
                    this.InvokeMethod("RadListBox", typeof(Control), true, "Delete");
                    break;
                case ButtonActionType.MoveDown:
                    this.InvokeMethod("RadListBox", typeof(Control), true, "MoveDown");
                    break;
                case ButtonActionType.MoveUp:
                    this.InvokeMethod("RadListBox", typeof(Control), true, "MoveUp");
                    break;
                case ButtonActionType.TransferAllFrom:
                    this.InvokeMethod("RadListBox", typeof(Control), true, "TransferAllFrom");
                    break;
                case ButtonActionType.TransferAllTo:
                    this.InvokeMethod("RadListBox", typeof(Control), true, "TransferAllTo");
                    break;
                case ButtonActionType.TransferFrom:
                    this.InvokeMethod("RadListBox", typeof(Control), true, "TransferFrom");
                    break;
                case ButtonActionType.TransferTo:
                    this.InvokeMethod("RadListBox", typeof(Control), true, "TransferTo");
                    break;
                // Unknown values produce only the base code, which matches Execute doing nothing
                // for them.
                default:
                    break;
            }
        }

        #endregion

    }
}
