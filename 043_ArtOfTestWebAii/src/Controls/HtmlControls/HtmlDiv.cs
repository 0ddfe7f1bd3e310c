using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Typed wrapper for a div element; the tag is checked when an element is assigned, not when
    /// the wrapper is built empty.
    /// </summary>
    public class HtmlDiv : HtmlContainerControl
    {
        /// <summary>
        /// Constructor used to create this control using an element.
        /// This constructor is used by the Find object, so users should 
        /// not use this constructor.
        /// </summary>
        /// <param name="e"></param>
        public HtmlDiv(Element e)
            : base(e)
        {
        }

        public HtmlDiv()
            : base()
        {
        }
        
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

            // Runs after the base assignment so the check reads the tag of the element just
            // assigned.
            ValidateTag("div");
        }
    }
}
