using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// You can find all the DOM attributes in the Html DOM Specification
    /// documentation (See WebAii Documentation)
    /// </summary>
    public class HtmlInputButton : HtmlInputControl
    {
        /// <summary>
        /// Constructor used to create this control using an element.
        /// This constructor is used by the Find object, so users should 
        /// not use this constructor.
        /// </summary>
        /// <param name="element"></param>
        public HtmlInputButton(Element element)
            : base(element)
        {
        }

        /// <summary>
        /// Empty instance; no type check happens until an element is assigned.
        /// </summary>
        public HtmlInputButton()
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

            // Accepts only inputs whose type is button, checked after the base assignment so it
            // reads the new element.
            ValidateType(InputElementType.Button);
        }
    }
}
