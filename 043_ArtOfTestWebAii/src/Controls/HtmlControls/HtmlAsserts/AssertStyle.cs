using System;
using System.Collections.Generic;
using System.Reflection;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts
{
    /// <summary>
    /// Encapsulates the HTML Style control specific according to its attributes
    /// </summary>
    public class AssertStyle : BaseControlAssert<HtmlControl>
    {
        /// <summary>
        /// Left at the enum's default until DefaultStyleType is set; the two-argument overloads
        /// read it.
        /// </summary>
        private HtmlStyleType _defaultStyleType;
        /// <summary>
        /// Whether a mismatch throws, in every overload; the ones without a compare type compare
        /// exactly, ignoring case.
        /// </summary>
        bool _throwOnFailure = true;

        /// <summary>
        /// No parameter constructor
        /// </summary>
        public AssertStyle()
        { }

        /// <summary>
        /// Calls the baseclass's contructor and passes the control
        /// </summary>
        /// <param name="control">HtmlControl</param>
        public AssertStyle(HtmlControl control) : base(control)
        {}

        /// <summary>
        /// Cslls the Base constructor and initialises 
        /// the attributes specific for the style element
        /// </summary>
        /// <param name="throwOnFailure"></param>
        public AssertStyle(bool throwOnFailure)
            : this()
        {
            // Chains to the no-argument constructor, so no control is passed to the base here.
            _throwOnFailure = throwOnFailure;
        }

        /// <summary>
        /// Gets or the default the style type for the styles such as 
        /// Font, Display, List, ColorAndBackground, Text and Box
        /// </summary>
        public HtmlStyleType DefaultStyleType
        {
            get { return _defaultStyleType; }
            set { _defaultStyleType = value; }
        }

        /// <summary>
        /// Verifies the Font style against the expected value and
        /// apply the specified style type and check
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="expectedValue"></param>
        /// <param name="styleType"></param>
        /// <returns></returns>
        public bool Font(HtmlStyleFont styleName, string expectedValue, HtmlStyleType styleType)
        {
            return CommonStyleAssert(styleName, expectedValue, styleType);
        }

        /// <summary>
        /// Verifies the Font style against the expected value
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="expectedValue"></param>
        /// <returns></returns>
        public bool Font(HtmlStyleFont styleName, string expectedValue)
        {
            // Uses DefaultStyleType and an exact comparison that ignores case.
            return CommonStyleAssert(styleName, expectedValue, _defaultStyleType);
        }

        /// <summary>
        /// Verifies the Font style against the expected value and
        /// apply the specified style type and string compare
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="expectedValue"></param>
        /// <param name="styleType"></param>
        /// <param name="compareType"></param>
        /// <returns></returns>
        public bool Font(HtmlStyleFont styleName, string expectedValue, HtmlStyleType styleType, StringCompareType compareType)
        {
            return CommonStyleAssert(styleName, expectedValue, styleType, compareType);
        }

        /// <summary>
        /// Verifies the ColorAndBackground style against the expected value and
        /// apply the specified style type and check
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="expectedValue"></param>
        /// <param name="styleType"></param>
        /// <returns></returns>
        public bool ColorAndBackground(HtmlStyleColorAndBackground styleName, string expectedValue, HtmlStyleType styleType)
        {
            return CommonStyleAssert(styleName, expectedValue, styleType);
        }

        /// <summary>
        /// Verifies the ColorAndBackground style against the expected value
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="expectedValue"></param>
        /// <returns></returns>
        public bool ColorAndBackground(HtmlStyleColorAndBackground styleName, string expectedValue)
        {
            return CommonStyleAssert(styleName, expectedValue, _defaultStyleType);
        }

        /// <summary>
        /// Verifies the ColorAndBackground style against the expected value and
        /// apply the specified style type and string compare
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="expectedValue"></param>
        /// <param name="styleType"></param>
        /// <param name="compareType"></param>
        /// <returns></returns>
        public bool ColorAndBackground(HtmlStyleColorAndBackground styleName, string expectedValue, HtmlStyleType styleType, StringCompareType compareType)
        {
            return CommonStyleAssert(styleName, expectedValue, styleType, compareType);
        }

        /// <summary>
        /// Verifies the Text style against the expected value and
        /// apply the specified style type and check
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="expectedValue"></param>
        /// <param name="styleType"></param>
        /// <returns></returns>
        public bool Text(HtmlStyleText styleName, string expectedValue, HtmlStyleType styleType)
        {
            return CommonStyleAssert(styleName, expectedValue, styleType);
        }

        /// <summary>
        /// Verifies the Text style against the expected value
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="expectedValue"></param>
        /// <returns></returns>
        public bool Text(HtmlStyleText styleName, string expectedValue)
        {
            return CommonStyleAssert(styleName, expectedValue, _defaultStyleType);
        }

        /// <summary>
        /// Verifies the Text style against the expected value and
        /// apply the specified style type and string compare
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="expectedValue"></param>
        /// <param name="styleType"></param>
        /// <param name="compareType"></param>
        /// <returns></returns>
        public bool Text(HtmlStyleText styleName, string expectedValue, HtmlStyleType styleType, StringCompareType compareType)
        {
            return CommonStyleAssert(styleName, expectedValue, styleType, compareType);
        }

        /// <summary>
        /// Verifies the Display style against the expected value and
        /// apply the specified style type and check
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="expectedValue"></param>
        /// <param name="styleType"></param>
        /// <returns></returns>
        public bool Display(HtmlStyleDisplay styleName, string expectedValue, HtmlStyleType styleType)
        {
            return CommonStyleAssert(styleName, expectedValue, styleType);
        }

        /// <summary>
        /// Verifies the Display style against the expected value
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="expectedValue"></param>
        /// <returns></returns>
        public bool Display(HtmlStyleDisplay styleName, string expectedValue)
        {
            return CommonStyleAssert(styleName, expectedValue, _defaultStyleType);
        }

        /// <summary>
        /// Verifies the Display style against the expected value and
        /// apply the specified style type and string compare
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="expectedValue"></param>
        /// <param name="styleType"></param>
        /// <param name="compareType"></param>
        /// <returns></returns>
        public bool Display(HtmlStyleDisplay styleName, string expectedValue, HtmlStyleType styleType, StringCompareType compareType)
        {
            return CommonStyleAssert(styleName, expectedValue, styleType, compareType);
        }

        /// <summary>
        /// Verifies the Box style against the expected value and
        /// apply the specified style type and check
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="expectedValue"></param>
        /// <param name="styleType"></param>
        /// <returns></returns>
        public bool Box(HtmlStyleBox styleName, string expectedValue, HtmlStyleType styleType)
        {
            return CommonStyleAssert(styleName, expectedValue, styleType);
        }

        /// <summary>
        /// Verifies the Box style against the expected value
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="expectedValue"></param>
        /// <returns></returns>
        public bool Box(HtmlStyleBox styleName, string expectedValue)
        {
            return CommonStyleAssert(styleName, expectedValue, _defaultStyleType);
        }

        /// <summary>
        /// Verifies the Box style against the expected value and
        /// apply the specified style type and string compare
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="expectedValue"></param>
        /// <param name="styleType"></param>
        /// <param name="compareType"></param>
        /// <returns></returns>
        public bool Box(HtmlStyleBox styleName, string expectedValue, HtmlStyleType styleType, StringCompareType compareType)
        {
            return CommonStyleAssert(styleName, expectedValue, styleType, compareType);
        }

        /// <summary>
        /// Verifies the List style against the expected value and
        /// apply the specified style type and check
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="expectedValue"></param>
        /// <param name="styleType"></param>
        /// <returns></returns>
        public bool List(HtmlStyleList styleName, string expectedValue, HtmlStyleType styleType)
        {
            return CommonStyleAssert(styleName, expectedValue, styleType);
        }

        /// <summary>
        /// Verifies the List style against the expected value
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="expectedValue"></param>
        /// <returns></returns>
        public bool List(HtmlStyleList styleName, string expectedValue)
        {
            return CommonStyleAssert(styleName, expectedValue, _defaultStyleType);
        }

        /// <summary>
        /// Verifies the List style against the expected value and
        /// apply the specified style type and string compare
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="expectedValue"></param>
        /// <param name="styleType"></param>
        /// <param name="compareType"></param>
        /// <returns></returns>
        public bool List(HtmlStyleList styleName, string expectedValue, HtmlStyleType styleType, StringCompareType compareType)
        {
            return CommonStyleAssert(styleName, expectedValue, styleType, compareType);
        }

        /// <summary>
        /// Expected colour values are normalised through HtmlStyle so "red" and a hex or rgb form
        /// can match the normalised actual value.
        /// </summary>
        private bool CommonStyleAssert(object style, string expectedValue, HtmlStyleType styleType, StringCompareType compareType)
        {
            bool isColor;

            string styleValue = GetStyleValue(Target, style, styleType, out isColor);

            if (isColor)
            {
                // The expected value is wrapped as a "Color" style only to reuse the colour
                // parsing; if it is not a colour it is compared as written.
                HtmlStyle s = new HtmlStyle("Color", expectedValue);

                if (s.IsColor())
                {
                    expectedValue = HtmlStyle.ToHtmlColor(s.ToColor());
                }
            }

            // Goes through AssertString, so a mismatch is reported and throws when _throwOnFailure
            // is true.
            return AssertString(expectedValue, styleValue, compareType, _throwOnFailure);
        }

        /// <summary>
        /// Same normalisation as the overload above, but ends in an exact string compare that
        /// ignores case.
        /// </summary>
        private bool CommonStyleAssert(object style, string expectedValue, HtmlStyleType styleType)
        {
            bool isColor;

            string styleValue = GetStyleValue(Target, style, styleType, out isColor);

            if (isColor)
            {
                HtmlStyle s = new HtmlStyle("Color", expectedValue);

                if (s.IsColor())
                {
                    expectedValue = HtmlStyle.ToHtmlColor(s.ToColor());
                }
            }

            return AssertString(expectedValue, styleValue, StringCompareType.Same, _throwOnFailure);
        }

        internal static string GetStyleValue(HtmlControl control, object styleEnum, HtmlStyleType styleType, out bool isColor)
        {
            // isColor comes from the CssStyle attribute on the enum field, not from the value read
            // from the page.
            string styleLiteral = GetStyleLiteral(styleEnum, out isColor);

            string result = string.Empty;

            HtmlStyle s = null;

            // Only Inline and Computed are handled; for any other style type s stays null.
            if (styleType == HtmlStyleType.Inline)
            {
                s = control.GetStyle(styleLiteral);
            }
            else if (styleType == HtmlStyleType.Computed)
            {
                s = control.GetComputedStyle(styleLiteral);
            }

            // Dereferences s, so a style type other than Inline or Computed ends in a null
            // reference here.
            if (isColor && s.IsColor())
            {
                // Colour values are converted to one HTML colour form so they compare against the
                // normalised expected value.
                result = HtmlStyle.ToHtmlColor(s.ToColor());
            }
            else
            {
                result = s.Value;
            }

            return result;
        }

        /// <summary>
        /// Maps an enum value to its CSS property name through the CssStyle attribute on its field.
        /// </summary>
        internal static string GetStyleLiteral(object styleEnum, out bool isColor)
        {
            // GetField looks up the field named by the value's ToString; a value with no named
            // field, such as a cast number or combined flags, finds nothing.
            FieldInfo fi = styleEnum.GetType().GetField(styleEnum.ToString());

            isColor = false;
            if (fi == null)
            {
                // An undefined enum value is rejected rather than treated as an empty property
                // name.
                throw new ArgumentException(string.Format("Undefined style enum value: '{0}'!", styleEnum));
            }

            object[] attrs = fi.GetCustomAttributes(typeof(CssStyleAttribute), false);

            // A field without the attribute yields an empty literal and isColor false.
            if (attrs.Length > 0)
            {
                CssStyleAttribute csa = attrs[0] as CssStyleAttribute;

                isColor = csa.IsColor;

                // Only the first CssStyle attribute is used.
                return csa.CssLiteral;
            }

            return string.Empty;
        }
    }
}
