/*
 * Describes a replayable RadWindow action as one action type plus two integers whose meaning
 * depends on that type. Execute performs the action on the live RadWindow by calling the method of
 * the same name. ToCode emits that same call as code and passes the two integers only for MoveTo
 * and Resize. The properties are data members so the action survives serialization, and each
 * setter raises PropertyChanged with its own name.
 */
using System;
using System.ComponentModel;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Design;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Design.Translators.Html.Window
{
    #region WindowAction
    [Serializable]
    [DataContract(Name = "WindowAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadWindow")]
    public class WindowAction : RadControlAction
    {
        #region Fields

        /// <summary>
        /// Both integers below are read only for MoveTo (left, top) and Resize (width, height);
        /// every other action ignores them.
        /// </summary>
        WindowActionType currentAction;
        int leftOrWidth;
        int topOrHeight;

        #endregion

        #region Constructors

        /// <summary>
        /// For actions without coordinates; leftOrWidth and topOrHeight stay 0.
        /// </summary>
        public WindowAction(Element windowDiv, WindowActionType currentCommand)
            : base(windowDiv)
        {
            this.currentAction = currentCommand;

            // Add our control type information and let our base handle the rest
            this.TargetsCustomControlTypes.Add(ControlName,
                typeof(RadWindow));
        }

        /// <summary>
        /// Argument order is left then top for MoveTo and width then height for Resize, matching
        /// the order Execute passes to RadWindow.MoveTo and Resize.
        /// </summary>
        public WindowAction(Element windowDiv, WindowActionType currentCommand, int leftOrWidth, int topOrHeight)
            : base(windowDiv)
        {
            this.currentAction = currentCommand;
            this.leftOrWidth = leftOrWidth;
            this.topOrHeight = topOrHeight;

            // Add our control type information and let our base handle the rest
            this.TargetsCustomControlTypes.Add(ControlName,
                typeof(RadWindow));
        }

        /// <summary>
        ///  Needed for any serialization of actions to work
        ///  Serialization uses this constructor and the Deserialization
        ///  constructor to do its work.
        /// </summary>
        public WindowAction() : base() { }

        #endregion

        #region Public Properties

        [DataMember]
        [Category("Behavior")]
        [DataDriven]
        [Description("The 'Left' offset or the width of the window.")]
        public int LeftOrWidth
        {
            get { return this.leftOrWidth; }
            set
            {
                this.leftOrWidth = value;
                this.OnPropertyChanged("LeftOrWidth");
            }
        }

        [DataMember]
        [Category("Behavior")]
        [DataDriven]
        [Description("The Top ot teh height of the window.")]
        public int TopOrHeight
        {
            get { return this.topOrHeight; }
            set
            {
                this.topOrHeight = value;
                this.OnPropertyChanged("TopOrHeight");
            }
        }

        [DataMember]
        [Category("Behavior")]
        [DataDriven]
        [Description("The Window action.")]
        public WindowActionType Action
        {
            get { return this.currentAction; }
            set
            {
                this.currentAction = value;
                this.OnPropertyChanged("Action");
            }
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// MoveTo prints top before left: left 100 and top 50 give "moved to [top,left] offset:
        /// ['50','100']."; Resize 400 by 300 gives "resize to [width,height] : ['400','300']."; any
        /// other action gives, e.g., "'Close' action."
        /// </summary>
        protected override string Description
        {
            get
            {
                string desc = string.Empty;

                switch (this.Action)
                {
                    case WindowActionType.MoveTo:
                        desc = string.Format("moved to [top,left] offset: ['{0}','{1}'].", this.TopOrHeight, this.LeftOrWidth);
                        break;
                    case WindowActionType.Resize:
                        desc = string.Format("resize to [width,height] : ['{0}','{1}'].", this.LeftOrWidth, this.TopOrHeight);
                        break;
                    default:
                        desc = string.Format("'{0}' action.", this.currentAction);
                        break;
                }
                return desc;
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Show is never produced by WindowTranslator.TranslateCommand and reaches this switch only
        /// through the Action property; a value with no case does nothing.
        /// </summary>
        public override void Execute(Browser browser)
        {
            RadWindow rw = this.ControlElement.As<RadWindow>();
            switch (this.currentAction)
            {
                case WindowActionType.Close:
                    rw.Close();
                    break;
                case WindowActionType.MoveTo:
                    rw.MoveTo(this.leftOrWidth, this.topOrHeight);
                    break;
                case WindowActionType.Reload:
                    rw.Reload();
                    break;
                case WindowActionType.Maximize:
                    rw.Maximize();
                    break;
                case WindowActionType.Minimize:
                    rw.Minimize();
                    break;
                case WindowActionType.Restore:
                    rw.Restore();
                    break;
                case WindowActionType.TogglePin:
                    rw.TogglePin();
                    break;
                case WindowActionType.Resize:
                    rw.Resize(this.leftOrWidth, this.topOrHeight);
                    break;
                case WindowActionType.Show:
                    rw.Show();
                    break;
            }
        }

        /// <summary>
        /// The method name in the generated call is the enum member name, so each WindowActionType
        /// name must match a RadWindow method, as Execute's calls do; base.ToCode runs before the
        /// call is added.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            // Only MoveTo and Resize pass the two integers, in the same left/width then top/height
            // order that Execute uses.
            if (this.currentAction == WindowActionType.MoveTo ||
                this.currentAction == WindowActionType.Resize)
            {
                this.InvokeMethod(this.ControlName,
                    typeof(RadWindow), true, this.currentAction.ToString(),
                    this.leftOrWidth, this.topOrHeight);
            }
            else
            {
                this.InvokeMethod(this.ControlName,
                    typeof(RadWindow), true, this.currentAction.ToString());
            }
        }

        #endregion
    }
    #endregion // WindowAction
}
