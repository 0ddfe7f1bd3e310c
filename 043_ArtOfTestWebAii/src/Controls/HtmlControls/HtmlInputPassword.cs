using System;


using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    ///  Represents an HTML input of type password
    /// </summary>
    public class HtmlInputPassword : HtmlInputControl
    {
        #region Constructors
        public HtmlInputPassword(Element element) : base(element) { }
        public HtmlInputPassword() : base() { }

        /// <summary>
        /// Binds the element, then requires the input type "password".
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateType(InputElementType.Password);
        }
        #endregion

        #region Public Wrapper Properties
        /// <summary>
        /// Gets or sets the text of this password element
        /// </summary>
        public string Text
        {
            get
            {
                // A null Value becomes an empty string, so callers never get null.
                return (this.Value == null ? string.Empty : this.Value);
            }
            set
            {
                _browser.Actions.SetText(BaseElement, value);
            }
        }

        /// <summary>
        /// Determines if this control is disabled according to its definition in the html.
        /// </summary>
        public bool Disabled
        {
            get
            {
                // Only the exact text "-1" counts as disabled; other forms of the attribute return
                // false.
                if (this.GetAttributeAsString("disabled") == "-1")
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets the tab order.
        /// </summary>
        public int TabIndex
        {
            get
            {
                // Empty means the attribute is absent, giving -1. Non-numeric text makes
                // Convert.ToInt32 throw.
                if (this.GetAttributeAsString("tabindex") != string.Empty)
                {
                    return Convert.ToInt32(this.GetAttributeAsString("tabindex"));
                }
                return -1;
            }
        }

        /// <summary>
        /// Gets the password size allowed. Returns -1 if not specified.
        /// </summary>
        public int Size
        {
            get
            {
                // The attribute is read twice; absent gives -1, and non-numeric text throws.
                if (this.GetAttributeAsString("size") == string.Empty)
                    return -1;

                return Convert.ToInt32(this.GetAttributeAsString("size"));
            }
        }
        #endregion
    }
}
