/*
 * Wraps an HtmlControl so that any public property, looked up by name through reflection, is
 * turned into a string and checked against an expected value with the base class string assertion.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

namespace Telerik.Web.UI.Translators.Common
{
    public class RadAssertString : BaseControlAssert<HtmlControl>
    {
        #region Ctor

        public RadAssertString() { }

        public RadAssertString(HtmlControl control)
            : base(control)
        {
            base.Target = control;
        }

        #endregion

        #region Methods

        public bool StringValue(string controlPropertyName, string expected, StringCompareType compareType)
        {
            // If no public property has that name, or its value is null, this line throws before
            // any comparison is made.
            string actual = base.Target.GetType().GetProperty(controlPropertyName).GetValue(base.Target, null).ToString();
            return base.AssertString(expected, actual, compareType);
        }

        #endregion
    }
}
