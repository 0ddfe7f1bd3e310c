using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    /// <summary>
    /// Static class to give Asserts implementation to lower level Html controls.
    /// </summary>
    public static class HtmlControlsAssertExtensions
    {
        /// <summary>
        /// One shared instance per assert type. Each call re-targets it, so a reference kept from
        /// an earlier call now points at the latest control, and concurrent use from several
        /// threads mixes up the targets.
        /// </summary>
        static AssertContent contentAssert = new AssertContent();
        /// <summary>
        /// Implements assert for text node inside the Control.
        /// </summary>
        /// <param name="control">The control where <see cref="AssertContent"/> needs to be applied.</param>
        /// <returns>Returns instance of <see cref="AssertContent"/> class.</returns>        
        public static AssertContent AssertContent(this HtmlControl control)
        {
            contentAssert.Target = control;
            return contentAssert;
        }


        static AssertStyle styleAssert = new AssertStyle();

        
        /// <summary>
        /// Implements all the asserts related to style.
        /// </summary>
        /// <param name="control">The control to which the asserts need to be applied.</param>
        /// <returns>The instance of <see cref="AssertStyle"/>class.</returns>
        public static AssertStyle AssertStyle(this HtmlControl control)
        {
            styleAssert.Target = control;
             
            return styleAssert;
        }


        /// <summary>
        /// Implements all asserts related to style using which you can specify whether you want to<br />
        /// let the steps continue execution even if assert fails.
        /// </summary>
        /// <param name="control">The control to which the assert is applied</param>
        /// <param name="throwOnFailure">Specify whether steps need to be stopped on assert failure.</param>
        /// <returns>Returns instance of <see cref="AssertStyle"/>class.</returns>
        public static AssertStyle AssertStyle(this HtmlControl control, bool throwOnFailure)
        {
            // The overloads that take throwOnFailure build a new instance each time, so they do
            // not share or change the static one.
            return new AssertStyle(throwOnFailure){Target = control};
        }

        
        static AssertAttribute attributeAssert = new AssertAttribute();
        /// <summary>
        /// Implments assert method for attribute on the given control.
        /// </summary>
        /// <param name="control">The control to which the asserts need to be applied.</param>
        /// <returns>Instance of <see cref="AssertAttribute"/> class</returns>
        public static AssertAttribute AssertAttribute(this HtmlControl control)
        {
            attributeAssert.Target = control;
            return attributeAssert;
        }


        /// <summary>
        /// Assert further asserts specifying if you want to halt if assert fails.
        /// </summary>
        /// <param name="control">The control to which the assert need to be applied.</param>
        /// <param name="throwOnFailure">Whether to halt the steps on assert failure.</param>
        /// <returns>Instance of <see cref="AssertAttribute"/> class.</returns>
        public static AssertAttribute AssertAttribute(this HtmlControl control, bool throwOnFailure)
        {
            // Uses the constructor that takes the control, where the style overload sets Target
            // after construction instead.
            return new AssertAttribute(control, throwOnFailure);
        }
    }
}
