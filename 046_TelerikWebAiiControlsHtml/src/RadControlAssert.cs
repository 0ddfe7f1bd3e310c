/*
 * Checks properties of a wrapped HtmlControl by name through reflection. Each value is converted
 * to text before it is compared with an expected string, integer or decimal. The integer and
 * decimal checks accept one level of dotted path: they read the first property, then a property of
 * its value. String and integer comparisons go to the base class assert helpers, while the decimal
 * check compares the values itself and reports through Assert.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Controls.Html
{
    public class RadControlAssert : BaseControlAssert<HtmlControl>
    {
        public RadControlAssert()
            : base()
        {
        }

        public RadControlAssert(HtmlControl control)
            : base(control)
        {
            // Target is the object every check reads its named property from.
            base.Target = control;
        }

        public bool StringValue(string controlPropertyName, string expected, StringCompareType compareType)
        {
            // The named property must exist on the control's runtime type and return a non-null
            // value, because the result is converted with ToString.
            var control = Target.GetType().GetProperty(controlPropertyName).GetValue(Target, null).ToString();
            return base.AssertString(expected, control, compareType, true);
        }

        public bool NumberValue(string controlPropertyName, int expected, NumberCompareType compareType)
        {
            int value;

            // Index of the first dot, or -1. E.g. "CaptchaInput.ID" reads CaptchaInput, then reads
            // ID on the object it returns. Everything after the first dot is looked up as a single
            // name.
            var hasSubProperty = controlPropertyName.IndexOf('.');
            var propertyName = hasSubProperty == -1 ? controlPropertyName : controlPropertyName.Substring(0, hasSubProperty);
            var control = Target.GetType().GetProperty(propertyName).GetValue(Target, null);

            if (hasSubProperty > -1)
                control = control.GetType().GetProperty(controlPropertyName.Substring(hasSubProperty + 1)).GetValue(control, null);

            // If the text is not an integer, the && short-circuits and false is returned without
            // calling AssertNumber.
            return int.TryParse(control.ToString(), out value) && AssertNumber(value, expected, compareType, true);
        }

        public bool DecimalValue(string controlPropertyName, decimal expected, NumberCompareType compareType)
        {
            decimal value;

            var hasSubProperty = controlPropertyName.IndexOf('.');
            var propertyName = hasSubProperty == -1 ? controlPropertyName : controlPropertyName.Substring(0, hasSubProperty);
            var control = Target.GetType().GetProperty(propertyName).GetValue(Target, null);

            if (hasSubProperty > -1)
                control = control.GetType().GetProperty(controlPropertyName.Substring(hasSubProperty + 1)).GetValue(control, null);

            // Text that does not parse as a decimal returns false without reporting an assertion.
            if (decimal.TryParse(control.ToString(), out value))
            {
                bool result = false;

                // A compare type not listed here leaves result false.
                switch (compareType)
                {
                    case NumberCompareType.Equals:
                        {
                            result = expected == value;
                            break;
                        }
                    case NumberCompareType.GreaterThan:
                        {
                            result = value > expected;
                            break;
                        }
                    case NumberCompareType.GreaterThanOrEqual:
                        {
                            result = value >= expected;
                            break;
                        }
                    case NumberCompareType.LessThan:
                        {
                            result = value < expected;
                            break;
                        }
                    case NumberCompareType.LessThanOrEqual:
                        {
                            result = value <= expected;
                            break;
                        }
                    case NumberCompareType.NotEqual:
                        {
                            result = value != expected;
                            break;
                        } 
                }

                // Reports the outcome, with the expected and actual values as text, before
                // returning it.
                this.Assert(result, "Decimal match failed", expected.ToString(), value.ToString());

                return result;
            }

            return false;
        }
    }
}
