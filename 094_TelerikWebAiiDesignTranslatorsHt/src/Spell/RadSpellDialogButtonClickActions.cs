/*
 * Records and replays a click on one button of a RadSpell dialog. SpellDialogTranslator creates it
 * with the button type, Execute maps that type to the matching dialog click method, and ToCode
 * emits a call to the method of the same name. The ButtonClickAction property lets the type be
 * edited or driven by data.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Spell
{
    [Serializable]
    [DataContract(Name = "RadSpellButtonClickActions",
                  Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSpell")]
    public class RadSpellDialogButtonClickActions : RadControlAction
    {
        /// <summary>
        /// Chooses which dialog button is clicked, both in Execute and in the generated code.
        /// </summary>
        DialogButtonType actionType;

        public RadSpellDialogButtonClickActions(
            Element spell,
            DialogButtonType action)
            : base(spell)
        {
            this.actionType = action;
            // Registers ControlName as HtmlButton, while Execute and ToCode treat the element as a
            // RadSpellDialog.
            TargetsCustomControlTypes.Add(ControlName, typeof(HtmlButton));
        }

        public RadSpellDialogButtonClickActions()
        {
        }

        [Category("Behavior")]
        [Description("Gets or sets the type of the button to click")]
        [DataDriven]
        [DataMember]
        public DialogButtonType ButtonClickAction
        {
            get { return actionType; }
            set { actionType = value; OnPropertyChanged("ButtonClickAction"); }
        }

        protected override string Description
        {
            get
            {
                // The description shows the enum name after an arrow, for example "click button
                // ->Change".
                return string.Format("click button ->{0}", actionType);
            }
        }

        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
            RadSpellDialog dialog = this.ControlElement.As<RadSpellDialog>();

            // Each enum member calls its own click method. Any other value falls to the default
            // case and clicks nothing.
            switch (this.actionType)
            {
                case DialogButtonType.Ignore:
                    dialog.IgnoreButtonClick();
                    break;
                case DialogButtonType.IgnoreAll:
                    dialog.IgnoreAllButtonClick();
                    break;
                case DialogButtonType.AddCustom:
                    dialog.AddCustomButtonClick();
                    break;
                case DialogButtonType.Change:
                    dialog.ChangeButtonClick();
                    break;
                case DialogButtonType.ChangeAll:
                    dialog.ChangeAllButtonClick();
                    break;
                case DialogButtonType.Close:
                    dialog.CloseButtonClick();
                    break;
                case DialogButtonType.Undo:
                    dialog.UndoButtonClick();
                    break;
                default:
                    break;
            }
        }

        public override void ToCode()
        {
            // Runs the base code generation before the method call is added.
            base.ToCode();            

            // Builds the method name from the enum name: Close gives "CloseButtonClick" and
            // IgnoreAll gives "IgnoreAllButtonClick". These are the same methods that Execute
            // calls, so renaming an enum member breaks the generated code.
            string methodName = this.actionType.ToString() + "ButtonClick";

            base.InvokeMethod(ControlName, typeof(RadSpellDialog), true, methodName);
        }
    }
}
