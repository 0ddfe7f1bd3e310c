using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadColorPicker
{
    /// <summary>
    /// The ShowHidePaletteAction is used to invoke the ShowPalette and HidePalette methods on a specified color picker.<br/>
    /// The ShowHidePaletteAction may be serialized to be used in code generation.<br/> 
    /// </summary>
    /// <example>
    /// //Add a action to click on the color picker icon to show/hide the palette.
    /// ShowHidePaletteAction iconActionToShowPalette= 
    /// new ShowHidePaletteAction(Manager.Current.ActiveBrowser.Find.ByCustom&lt;RadColorPickerIconHtmlControl&gt;("PickerIcon"), ShowHidePaletteActionType.Show);
    ///      <br/><br/>
    /// </example>
    [Serializable]
    [DataContract(Name = "ShowHidePaletteAction")]
    [RuleEditor("Show or Hide Palette", typeof(ShowHidePaletteAction))]
    public class ShowHidePaletteAction : RadControlAction
    {
        /// <summary>
        /// Selects which icon method runs, ShowPalette or HidePalette.
        /// </summary>
        private ShowHidePaletteActionType actionType;

        #region Constructors

        public ShowHidePaletteAction(Element colorPicker, ShowHidePaletteActionType action)
            : base(colorPicker)
        {
            this.actionType = action;
            // Maps the control name to the icon wrapper, since the action works on the icon and
            // not on the palette.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadColorPickerIconHtmlControl));
        }

        /// <summary>
        /// Do not Remove this Default constructor.
        /// Serialization Automation calls this constructor
        /// </summary>
        public ShowHidePaletteAction()
            : base()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the action type.
        /// </summary>
        [DataMember]
        [Category("Behavior")]
        [Description("The action type, either 'show' or 'hide'.")]
        [ReadOnly(true)]
        public ShowHidePaletteActionType ActionType
        {
            get { return actionType; }
            set
            {
                actionType = value;
                OnPropertyChanged("ActionType");
            }
        }
        #endregion

        #region Core Members Overrides

        protected override string Description
        {
            get
            {
                return string.Format("Icon Action -> '{0}'", this.ActionType.ToString());
            }
        }

        public override void Execute(Browser browser)
        {
            RadColorPickerIconHtmlControl icon =
                ControlElement.As<RadColorPickerIconHtmlControl>();

            // A value other than Show or Hide falls through and does nothing, without failing.
            switch (ActionType)
            {
                case ShowHidePaletteActionType.Show:
                    icon.ShowPalette();
                    break;
                case ShowHidePaletteActionType.Hide:
                    icon.HidePalette();
                    break;
                default:
                    break;
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            // This stays empty for any value other than Show or Hide, so InvokeMethod then
            // receives an empty method name.
            string methodName = string.Empty;
            switch (ActionType)
            {
                case ShowHidePaletteActionType.Show:
                    methodName = "ShowPalette";
                    break;
                case ShowHidePaletteActionType.Hide:
                    methodName = "HidePalette";
                    break;
                default:
                    break;
            }

            // Generates the same icon call that Execute makes, and passes no arguments.
            InvokeMethod(ControlName, typeof(RadColorPickerIconHtmlControl), true, methodName);
        }

        #endregion
    }
}
