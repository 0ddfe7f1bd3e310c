/*
 * Checks named properties of a wrapped HtmlControl, read by reflection, against expected string,
 * int or decimal values. String and int checks go through the base class's compare helpers, while
 * decimals are compared here and then reported through Assert. The number and decimal checks
 * accept one level of nesting, written "Outer.Inner", which reads Inner from the value of Outer.
 */
using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.Common;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    public class KendoControlAssert : BaseControlAssert<HtmlControl>
    {
        public KendoControlAssert()
        {
        }

        public KendoControlAssert(HtmlControl control)
            : base(control)
        {
            this.Target = control;
        }

        /// <summary>
        /// To use the method : 
        /// XYZ_Menu = new KendoMenu(Find.ByExpression("class~=k-context-menu", "tagname=ul"));
        /// string ControlProperty = "ScrollWidth";
        /// string ValueToCompare = Convert.ToString(XYZ_Menu.ScrollWidth + 1);
        /// StringCompareType CompareType = StringCompareType.NOT_EQUALS;
        /// bool result = XYZ_Menu.ControlAssert.StringValue(ControlProperty, ValueToCompare, CompareType);
        /// </summary>
        public bool StringValue(string controlPropertyName, string expected, StringCompareType compareType)
        {
            // Looks the property up on the runtime type of the target and compares its ToString
            // text. An unknown name or a null value throws before any comparison.
            string actual = this.Target.GetType().GetProperty(controlPropertyName).GetValue(this.Target, null).ToString();
            return AssertString(expected, actual, compareType, true);
        }

        public bool NumberValue(string controlPropertyName, int expected, NumberCompareType compareType)
        {
            int actual;
            object temp;
            // Only the first dot splits the name, so "Size.Width" reads Size and then Width from
            // it.
            int dotIndex = controlPropertyName.IndexOf('.');
            string mainControlPropertyName = (dotIndex == -1) ? controlPropertyName : controlPropertyName.Substring(0, dotIndex);
            temp = this.Target.GetType().GetProperty(mainControlPropertyName).GetValue(this.Target, null);
            if (dotIndex > -1)
            {
                temp = temp.GetType().GetProperty(controlPropertyName.Substring(dotIndex + 1)).GetValue(temp, null);
            }

            // Text that does not parse as an int, such as "12.5", returns false without any
            // assert. Otherwise the base AssertNumber decides.
            return Int32.TryParse(temp.ToString(), out actual) ? AssertNumber(actual, expected, compareType, true) : false;
        }

        public bool DecimalValue(string controlPropertyName, decimal expected, NumberCompareType compareType)
        {
            decimal actual;
            object temp;
            int dotIndex = controlPropertyName.IndexOf('.');
            string mainControlPropertyName = (dotIndex == -1) ? controlPropertyName : controlPropertyName.Substring(0, dotIndex);
            temp = this.Target.GetType().GetProperty(mainControlPropertyName).GetValue(this.Target, null);
            if (dotIndex > -1)
            {
                temp = temp.GetType().GetProperty(controlPropertyName.Substring(dotIndex + 1)).GetValue(temp, null);
            }

            // decimal.TryParse uses the current culture, so whether "1,5" parses as one and a half
            // depends on the locale. Unparseable text returns false with no assert.
            if (decimal.TryParse(temp.ToString(), out actual))
            {
                bool result = false;
                // A compareType outside the six listed cases leaves result false, which is then
                // reported as a failed match.
                switch (compareType)
                {
                    case NumberCompareType.Equals:
                        result = expected == actual;
                        break;
                    case NumberCompareType.GreaterThan:
                        result = actual > expected;
                        break;
                    case NumberCompareType.GreaterThanOrEqual:
                        result = actual >= expected;
                        break;
                    case NumberCompareType.LessThan:
                        result = actual < expected;
                        break;
                    case NumberCompareType.LessThanOrEqual:
                        result = actual <= expected;
                        break;
                    case NumberCompareType.NotEqual:
                        result = actual != expected;
                        break;
                }
                // Reports the outcome, with both values as text, before returning it.
                Assert(result, "Decimal match failed", expected.ToString(), actual.ToString());
                return result;
            }

            return false;
        }
    }
}
