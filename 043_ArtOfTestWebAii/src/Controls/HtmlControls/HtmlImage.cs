using System;
using ArtOfTest.WebAii.ObjectModel;
using System.Globalization;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// You can find all the DOM attributes in the Html DOM Specification
    /// documentation (See WebAii Documentation)
    /// </summary>
    public class HtmlImage :HtmlControl
    {
       
        /// <summary>
        /// Constructor used to create this control using an element.
        /// This constructor is used by the Find object, so users should 
        /// not use this constructor.
        /// </summary>
        /// <param name="element"></param>
        public HtmlImage(Element element)
            : base(element)
        {
        }

        public HtmlImage()
            : base()
        { }

        /// <summary>
        /// Initializes this object with an element. This method is used by Find object and
        /// you should never have to use it. This method will also perform validation of the
        /// element before assignment.
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            // Validate and assign to base.
            base.AssignElement(e);

            // Checked after the base assignment, so the tag read is that of the element just
            // assigned.
            ValidateTag("img");
        }

        /// <summary>
        /// Attribute getters return the raw attribute text, so sizes such as height and width stay
        /// strings and are not parsed.
        /// </summary>
        public string Align
        {
            get
            {
                return GetAttributeAsString("align");
            }
        }

        public string Alt
        {
            get
            {
                return GetAttributeAsString("alt");
            }
        }

        public string Border
        {
            get
            {
                return GetAttributeAsString("border");
            }
        }

        public string Height
        {
            get
            {
                return GetAttributeAsString("height");
            }
        }

        public string Src
        {
            get
            {
                return GetAttributeAsString("src");
            }
        }

        public string Width
        {
            get
            {
                return GetAttributeAsString("width");
            }
        }

        /// <summary>
        /// This method checks to see if the image is done loading and returns true or false accordingly.
        /// </summary>
        /// <returns></returns>
        public bool IsLoaded()
        {
            // Width and height are checked too because complete will be true if the src is not found
            if (GetValue<String>("complete").ToLower(CultureInfo.InvariantCulture) == "false")
            {
                // Still loading; the comparison ignores case and culture, so "False" also counts.
                return false;
            }
            
            // If the width is 0 or the height is 0, then there was an issue loading the IMG.
            if (GetValue<String>("naturalWidth") == "0" || GetValue<String>("naturalHeight") == "0")
            {
                return false;
            }
            else
            {
                // Only reached when loading is complete and both natural dimensions are nonzero.
                return true;
            }
        }
    }
}
