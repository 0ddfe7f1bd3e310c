/*
 * Records and replays commands on a RadWindow: close, reload, maximize, minimize, restore,
 * toggling the pin, and moving to given coordinates. Action selects the command. Left and Top are
 * read only for DragDrop, both in Execute and in ToCode. Execute resolves the window as
 * RadWindowHtmlControl and calls the matching method. ToCode emits MoveTo with the coordinates for
 * DragDrop and, for any other command, a call to a method named after the enum member.
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using System.CodeDom;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators;

namespace Telerik.Web.UI.Translators.RadWindow
{
    /// <summary>
    /// Descriptor for Window Action 
    /// </summary>
    [Serializable]
    [DataContract(Name = "WindowAction")]
    [RuleEditorAttribute("Window Action", typeof(WindowAction))]
    public class WindowAction : RadControlAction
    {
        /// <summary>
        /// Command to run, serialized through Action.
        /// </summary>
        private RadWindowTypeCommand currentAction;
        /// <summary>
        /// Target coordinates for DragDrop. They stay 0 when the two-argument constructor is used.
        /// </summary>
        private int left;
        private int top;

        /// <summary>
        /// Create a new Window Action.
        /// </summary>
        /// <param name="windowDiv">The div element representing the window.</param>
        /// <param name="currentCommand">The action.</param>
        /// 
        public WindowAction(Element windowDiv, RadWindowTypeCommand currentCommand)
            : base(windowDiv)
        {
            // Leaves left and top at 0, so a DragDrop action built this way would move the window
            // to 0, 0.
            this.currentAction = currentCommand;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadWindowHtmlControl));
        }

        /// <summary>
        /// Create a new Window Action.
        /// </summary>
        /// <param name="windowDiv">The div element representing the window.</param>
        /// <param name="currentCommand">The action.</param>
        /// <param name="left">The left window coordinate.</param>
        /// <param name="top">The top window coordinate.</param>      
        public WindowAction(Element windowDiv, RadWindowTypeCommand currentCommand, int left, int top)
            : base(windowDiv)
        {
            // Stores the coordinates that DragDrop passes to MoveTo.
            this.currentAction = currentCommand;
            this.left = left;
            this.top = top;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadWindowHtmlControl));
        }


        /// <summary>
        /// IMPORTANT: This constructor is here for serialization and should not be used to create 
        /// an instance of this class in your code. This constructor is required by the
        /// design-time for serializing the descriptor. Use another constructor to create a new 
        /// descriptor to execute the command.
        /// </summary>
        public WindowAction()
        {
        }

        #region properties

        /// <summary>
        /// Serialized and marked DataDriven. Only the DragDrop command reads it.
        /// </summary>
        [System.ComponentModel.Description("The Left of the window.")]
        [System.ComponentModel.Category("Behavior")]
        [DataMember()]
        [DataDriven()]
        public int Left
        {
            get
            {
                return this.left;
            }

            set
            {
                this.left = value;
                OnPropertyChanged("Left");
            }
        }

        [System.ComponentModel.Description("The Top of the window.")]
        [System.ComponentModel.Category("Behavior")]
        [DataMember()]
        [DataDriven()]
        public int Top
        {
            get
            {
                return this.top;
            }

            set
            {
                this.top = value;
                OnPropertyChanged("Top");
            }
        }

        /// <summary>
        /// Serialized but, unlike the coordinates, not marked DataDriven.
        /// </summary>
        [System.ComponentModel.Description("Window Action.")]
        [System.ComponentModel.Category("Behavior")]
        [DataMember()]
        public RadWindowTypeCommand Action
        {
            get
            {
                return this.currentAction;
            }

            set
            {
                this.currentAction = value;
                OnPropertyChanged("Action");
            }
        }

        /// <summary>
        /// For example, Maximize gives "Command -&gt; 'Maximize'".
        /// </summary>
        protected override string Description
        {
            get { return string.Format("Command -> '{0}'", currentAction.ToString()); }
        }

        #endregion

        #region Execution

        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
            RadWindowHtmlControl currentElement =
                this.ControlElement.As<RadWindowHtmlControl>();

            // An enum value with no case here does nothing.
            switch (this.currentAction)
            {
                case RadWindowTypeCommand.Close:
                    currentElement.Close();
                    break;

                case RadWindowTypeCommand.DragDrop:
                    // Moves the window to the stored coordinates, for example MoveTo(100, 50).
                    currentElement.MoveTo(left, top);
                    break;

                case RadWindowTypeCommand.Reload:
                    currentElement.Reload();
                    break;

                case RadWindowTypeCommand.Maximize:
                    currentElement.Maximize();
                    break;

                case RadWindowTypeCommand.Minimize:
                    currentElement.Minimize();
                    break;

                case RadWindowTypeCommand.Restore:
                    currentElement.Restore();
                    break;

                case RadWindowTypeCommand.TogglePin:
                    currentElement.TogglePin();
                    break;
                default:
                    break;
            }
        }

        public override void ToCode()
        {
            base.ToCode();

            // DragDrop is the only command that needs arguments, so it gets its own branch.
            if (this.currentAction == RadWindowTypeCommand.DragDrop)
            {
                InvokeMethod(ControlName, typeof(RadWindowHtmlControl), true, "MoveTo", left, top);
            }
            else
            {
                // The method name is the enum member's name, so TogglePin emits TogglePin(). This
                // relies on each member name matching a RadWindowHtmlControl method that takes no
                // parameters.
                InvokeMethod(ControlName, typeof(RadWindowHtmlControl), true, currentAction.ToString());
            }
        }

        #endregion
    }
}
