/*
 * Serializable recorded action that clicks a text box's built-in button. During playback, Execute
 * calls ButtonClick on the wrapped text box control. ToCode emits a call to the same method.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadInput
{
    [Serializable()]
    [DataContract(Name = "TextBoxButtonClickAction")]
    public class TextBoxButtonClickAction : RadControlAction
    {
        public TextBoxButtonClickAction(Element input)
            :
            base("RadTextBox", input)
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadTextBoxHtmlControl));
        }

        /// <summary>
        /// Registers no custom control type, unlike the element-taking constructor.
        /// </summary>
        public TextBoxButtonClickAction() { }

        protected override string Description
        {
            get
            {
                return "built-in button click action.";
            }
        }


        public override void Execute(Browser browser)
        {
            RadTextBoxHtmlControl radInput = ControlElement.As<RadTextBoxHtmlControl>();

            // Wraps the element as the text box control first, because ButtonClick belongs to that
            // control type.
            radInput.ButtonClick();
        }

        public override void ToCode()
        {
            base.ToCode();

            // The method name is passed as a string and must match the ButtonClick method that
            // Execute calls.
            InvokeMethod(ControlName, typeof(RadTextBoxHtmlControl), true, "ButtonClick");
        }
    }
}
