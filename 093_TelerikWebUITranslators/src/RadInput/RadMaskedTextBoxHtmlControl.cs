/*
 * Extends the RadInput wrapper with the masked text box's client-side state. Each property runs a
 * script method on the control through CallMethod. The properties read the multiline flag and the
 * value with literals, or with prompt and literals. They also read the flags
 * AllowEmptyEnumerations and HideOnBlur, which can be set as well.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadInput
{
    public class RadMaskedTextBoxHtmlControl : RadInputHtmlControl
    {
        public bool IsMultiline
        {
            get
            {
                // Calls isMultiLine, which has no get_ prefix, unlike the other getters.
                return this.CallMethod<bool>("isMultiLine()");
            }
        }

        /// <summary>
        /// The two value getters differ only in which client method they call, and neither changes
        /// the text on this side.
        /// </summary>
        public string ValueWithLiterals
        {
            get
            {
                return this.CallMethod<string>("get_valueWithLiterals()");
            }
        }

        public string ValueWithPromptAndLiterals
        {
            get
            {
                return this.CallMethod<string>("get_valueWithPromptAndLiterals()");
            }
        }

        public bool AllowEmptyEnumerations
        {
            get
            {
                return this.CallMethod<bool>("get_allowEmptyEnumerations()");
            }

            set
            {
                // The bool is sent as a script boolean literal, true or false.
                CallMethod<bool>(string.Format("set_allowEmptyEnumerations({0})", value ? "true" : "false"));
            }
        }

        public bool HideOnBlur
        {
            get
            {
                return this.CallMethod<bool>("get_hideOnBlur()");
            }

            set
            {
                // The same literal formatting applies here as for AllowEmptyEnumerations.
                CallMethod<bool>(string.Format("set_hideOnBlur({0})", value ? "true" : "false"));
            }
        }
    }
}
