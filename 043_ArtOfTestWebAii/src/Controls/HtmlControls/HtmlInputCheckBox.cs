using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// You can find all the DOM attributes in the Html DOM Specification
    /// documentation (See WebAii Documentation)
    /// </summary>
    public static class HtmlInputCheckBoxExtensions
    {
        /// <summary>
        /// One shared assert object serves every check box, so each call overwrites Target.
        /// </summary>
        private static AssertCheck checkAssert;

        static HtmlInputCheckBoxExtensions()
        {
            checkAssert = new AssertCheck();
        }

        /// <summary>
        /// Assert if the current check box is checked or unchecked.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static AssertCheck AssertCheck(this HtmlInputCheckBox control)
        {
            // The returned object points at the last control passed in; keeping it and calling
            // this for another check box retargets the earlier reference too.
            checkAssert.Target = control;
            return checkAssert;            
        }
    }

    /// <summary>
    /// Typed wrapper for a check box input; type validation happens on assignment.
    /// </summary>
    public class HtmlInputCheckBox :HtmlRadioCheckboxControl
    {
        /// <summary>
        /// Constructor used to create this control using an element.
        /// This constructor is used by the Find object, so users should 
        /// not use this constructor.
        /// </summary>
        /// <param name="element"></param>
        public HtmlInputCheckBox(Element element)
            : base(element)
        {
        }

        public HtmlInputCheckBox()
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

            // Runs after the base assignment so the type check reads the element just assigned,
            // and rejects inputs of any other type.
            ValidateType(InputElementType.CheckBox);
        }
    }
}
