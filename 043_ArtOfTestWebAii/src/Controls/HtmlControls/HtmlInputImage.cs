using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Object Model for <c>'input'</c> HTML control of type='image'."/> 
    /// </summary>
    /// <seealso cref="ArtOfTest.WebAii.Controls.HtmlControls.HtmlInputControl"/>
    public class HtmlInputImage : HtmlInputControl
    {
        public HtmlInputImage(Element element) : base(element)
        {
            // This constructor checks the type at once; the other subclasses check it only when
            // AssignElement runs.
            ValidateType(InputElementType.Image);
        }

        public HtmlInputImage() { }

        /// <summary>Assigns the element to this control object.</summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            // The base tag check runs first, so the type check only ever sees input elements.
            base.AssignElement(e);

            // This must always be an image
            ValidateType(InputElementType.Image);
        }

        /// <summary>Gets the "align" attribute value.</summary>
        public string Align
        {
            get { return GetAttributeAsString("align"); }
        }

        /// <summary>Gets the "alt" attribute value.</summary>
        public string Alt
        {
            get { return GetAttributeAsString("alt"); }
        }

        /// <summary>Gets the "border" attribute value.</summary>
        public string Border
        {
            get { return GetAttributeAsString("border"); }
        }

        /// <summary>Gets the "height" attribute value.</summary>
        public string Height
        {
            get { return GetAttributeAsString("height"); }
        }

        /// <summary>Gets the "src" attribute value.</summary>
        public string Src
        {
            get { return GetAttributeAsString("src"); }
        }

        /// <summary>Gets the "width" attribute value.</summary>
        public string Width
        {
            get { return GetAttributeAsString("width"); }
        }
    }
}
