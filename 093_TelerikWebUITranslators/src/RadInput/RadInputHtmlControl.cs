/*
 * Wraps a RadInput wrapper element and drives the input through its client-side object.
 * AssignElement derives the client ID from the wrapper's id, finds the matching hidden input, and
 * asks the browser for the client object's type name to set InputType. ClientSideLocator builds a
 * $find call from that ID. Every value property and action then builds a script call such as
 * get_value() or enable() and passes it to CallMethod, escaping string arguments so they fit
 * inside single quotes.
 */
using System;
using System.Windows.Forms;
using System.Security.Permissions;

using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadInput
{
    public class RadInputHtmlControl : HtmlContainerControl
    {
        /// <summary>
        /// Built by InitializeInputLocator in both constructors. It matches elements whose class
        /// contains RadInput_, with no tag name restriction.
        /// </summary>
        private FindParam inputLocator;
        private Element hiddenInput;
        private string hiddenInputId;
        /// <summary>
        /// Set only through InitializeInputType or by code in this assembly via the internal
        /// setter. An unrecognised client type leaves it unchanged.
        /// </summary>
        private RadInputControlType inputType;

        public RadInputHtmlControl()
            : base()
        {
            InitializeInputLocator();
        }

        public RadInputHtmlControl(Element element)
            : base(element)
        {
            InitializeInputLocator();
        }

        public override FindParam Locator
        {
            get { return inputLocator; }
        }

        public override string ClientSideLocator
        {
            get { return string.Format("$find('{0}')", hiddenInputId); }
        }

        public string ClientId 
        {
            get { return hiddenInputId; }
        }

        public RadInputControlType InputType
        {
            get { return inputType; }
            internal set { inputType = value; }
        }

        public string InputValue
        {
            // Supplies string.Empty as the extra CallMethod argument, as CaretPosition does with
            // -1.
            get { return CallMethod<string>("get_value()", string.Empty); }
            set { CallMethod<string>(string.Format("set_value('{0}');", EscapeScriptString(value))); }
        }

        public string EditValue
        {
            get { return CallMethod<string>("get_editValue()"); }
        }

        public string DisplayValue
        {
            get { return CallMethod<string>("get_displayValue()"); }
        }

        public string TextBoxValue
        {
            get { return CallMethod<string>("get_textBoxValue()"); }
        }

        public string EmptyMessage
        {
            get { return CallMethod<string>("get_emptyMessage()"); }
            set { CallMethod<string>(string.Format("set_emptyMessage('{0}');", EscapeScriptString(value))); }
        }
 
        public bool Enabled
        {
            get { return CallMethod<bool>("get_enabled()"); }
        }

        public bool IsEmpty
        {
            get { return CallMethod<bool>("isEmpty()"); }
        }

        public bool IsReadOnly
        {
            get { return CallMethod<bool>("isReadOnly()"); }
        }

        public int CaretPosition
        {
            get { return CallMethod<int>("get_caretPosition()", -1); }
            set { CallMethod<int>(string.Format("set_caretPosition('{0}')", value)); }
        }

        public bool AutoPostBack
        {
            get { return CallMethod<bool>("get_autoPostBack()"); }
            // The literal is written out by hand because bool.ToString yields True or False, which
            // script would read as undefined names.
            set { CallMethod<bool>(string.Format("set_autoPostBack({0})", value ? "true" : "false")); }
        }

        /// <summary>
        /// Returns a reference to the hidden input field of
        /// the RadInput client-side control.
        /// </summary>
        protected Element HiddenInput
        {
            get { return hiddenInput; }
        }

        public RadAssertString AssertString()
        {
            return new RadAssertString(this);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                // The client ID is the wrapper id with _wrapper removed; for example,
                // RadInput1_wrapper gives RadInput1. Replace drops every occurrence, not only a
                // trailing one.
                hiddenInputId = e.IdAttributeValue.Replace("_wrapper", string.Empty);
                hiddenInput = Find.ById(hiddenInputId);

                // Must run after hiddenInputId is set, since the script it builds uses that ID.
                InitializeInputType();
            }
        }

        public void SelectAllText()
        {
            CallMethod<string>("selectAllText()");
        }

        public void SelectText(int start, int end)
        {
            // Both positions are written as quoted strings, for example selectText('2','5').
            CallMethod<string>(string.Format("selectText('{0}','{1}')", start, end));
        }

        public void Enable()
        {
            CallMethod<string>("enable()");
        }

        public void Disable()
        {
            CallMethod<string>("disable()");
        }

        public void Focus()
        {
            CallMethod<string>("focus()");
        }

        public void Blur()
        {
            CallMethod<string>("blur()");
        }

        public void Clear()
        {
            CallMethod<string>("clear()");
        }

        #region Helpers

        private void InitializeInputType()
        {
            // Asks the browser for the type name of the client object. The four recognised names
            // map to InputType values, and any other name leaves InputType unchanged.
            string script = string.Format(@"Object.getType($find(""{0}"")).getName()", hiddenInputId);
            string clientType = this.OwnerBrowser.Actions.InvokeScript(script);
            switch (clientType)
            {
                case "Telerik.Web.UI.RadTextBox":
                    InputType = RadInputControlType.TextBox;
                    break;
                case "Telerik.Web.UI.RadNumericTextBox":
                    InputType = RadInputControlType.NumericTextBox;
                    break;
                case "Telerik.Web.UI.RadDateInput":
                    InputType = RadInputControlType.DateInput;
                    break;
                case "Telerik.Web.UI.RadMaskedTextBox":
                    InputType = RadInputControlType.MaskedTextBox;
                    break;
            }
        }

        private void InitializeInputLocator()
        {
            inputLocator = new FindParam("class=~RadInput_");
        }

        private static string EscapeScriptString(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            // Backslashes are doubled before single quotes, carriage returns and line feeds are
            // escaped, so the added backslashes are not doubled again. Null gives an empty string.
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        #endregion

    }
}
