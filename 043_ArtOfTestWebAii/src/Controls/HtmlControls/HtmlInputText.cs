using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using System.Xml;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Object Model for <c>'input'</c> HTML control of type='text'."/> 
    /// </summary>
    /// <seealso cref="ArtOfTest.WebAii.Controls.HtmlControls.HtmlInputControl"/>
    public class HtmlInputText : HtmlInputControl
    {
        public HtmlInputText(Element element) : base(element) { }

        public HtmlInputText() { }

        /// <summary>Assigns the element to this control object.</summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // This must always be a text
            ValidateType(ValidationType);
        }

        /// <summary>
        /// Gets the input type validation for this control implementation.  By default this value
        /// is <see cref="InputElementType.Text"/>.  To support <c>HtmlInputPassword</c> derived control
        /// this must be overriden since its defining type is <see cref="InputElementType.Password"/>.
        /// </summary>
        protected virtual InputElementType ValidationType
        {
            get { return InputElementType.Text; }
        }

        /// <summary>
        /// Gets or sets the text value of this html 'input' element.
        /// </summary>
        public string Text
        {
            // Never returns null, so callers can compare with an empty string safely.
            get { return this.Value == null ? string.Empty : this.Value; }
            // Setting text goes through the browser actions instead of writing "value", so the
            // browser acts as if the text were typed.
            set { this._browser.Actions.SetText(this.BaseElement, value); }
        }
        
        /// <summary>Gets whether the "disabled" attribute value is "-1".</summary>
        public bool Disabled
        {
            get
            {
                string disabled = GetAttributeAsString("disabled");
                // Only the exact string "-1" counts as disabled; "disabled" or "true" read as
                // false.
                if (disabled == "-1") return true;
                else return false;
            }
        }

        /// <summary>Gets the "tabindex" attribute value, or -1 when it is empty.</summary>
        public int TabIndex
        {
            get 
            {
                // An empty attribute gives -1; a value that is not a number makes Convert throw a
                // FormatException.
                if (GetAttributeAsString("tabindex") != string.Empty)
                    return Convert.ToInt32(GetAttributeAsString("tabindex"));
                else
                    return -1;
            }
        }

        /// <summary>Gets the "size" attribute value, or -1 when it is empty.</summary>
        public int Size
        {
            get
            {
                // Same rule as TabIndex: an empty attribute gives -1 and text that is not a number
                // throws.
                if (GetAttributeAsString("size") == string.Empty)
                    return -1;
                else
                    return Convert.ToInt32(GetAttributeAsString("size"));
            }
        }


    }
}
