using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System.Diagnostics;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Object Model for <c>'Option'</c> HTML control. This is a '<c>'option'</c>' that is defined
    /// within a HTML <c>'select'</c> element.
    /// </summary>
    public class HtmlOption : HtmlControl
    {
        /// <summary>
        /// Initializes a new instance of the <c>HtmlOption</c> class.
        /// </summary>
        /// <param name="element">The <see cref="Element"/> to associate with this control.</param>
        public HtmlOption(Element element) : base(element) { }

        /// <summary>
        /// Initializes a new instance of the <c>HtmlOption</c> class.
        /// </summary>
        public HtmlOption() { }

        /// <summary>
        /// Assigns the element to this control object.
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            // Base assignment first, then the tag check, so the element is in place when the check
            // runs.
            base.AssignElement(e);

            // This must always be an option element control
            ValidateTag("option");

            
        }

        /// <summary>
        /// Gets the text within this <c>HtmlOption</c>.
        /// </summary>
        public string Text
        {
            get{return _element.TextContent;}
        }

        /// <summary>
        /// Gets the value of this <c>HtmlOption</c> as found in the 'value' attribute.
        /// </summary>
        public string Value
        {
            get {return GetAttributeAsString("value");}
        }

        /// <summary>
        /// Gets or sets whether this <c>HtmlOption</c> is selected.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool Selected
        {
            get
            {
                // Compares the live "selected" property as text without regard to case, so "True"
                // and "true" both count; a null value throws here.
                if (_element.GetValue<string>("selected").ToLower(System.Globalization.CultureInfo.InvariantCulture) == "true")
                    return true;
                else
                    return false;
            }
            set
            {
                // Writes the property on the element, so the browser page changes at once.
                this.SetValue("selected", value);
            }
        }


    }
}
