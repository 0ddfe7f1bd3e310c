/*
 * Checks property values of a wrapped HtmlControl while a test runs. Each method finds a public
 * property by name through reflection, turns its value into text and compares that with an
 * expected value. StringValue and NumberValue pass the comparison to the base class asserts, while
 * DecimalValue compares in place and reports through Assert. The comparer descriptors use
 * ControlAssert().StringValue and ControlAssert().NumberValue as their MethodName.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;

namespace Telerik.TestStudio.Translators.Common.Asserts
{
	public class CommonControlAsserts : BaseControlAssert<HtmlControl>
	{
		public CommonControlAsserts()
			: base ()
		{ }

		public CommonControlAsserts(HtmlControl control)
			: base(control)
		{
            // Target is set here as well as in the base call, and every method reads the control
            // from Target.
            this.Target = control;
		}

        public bool StringValue(string controlPropertyName, string expected, StringCompareType compareType)
        {
            // The property is read by exact name from the control's runtime type, and its ToString
            // text is the value that gets compared.
            string actual = this.Target.GetType().GetProperty(controlPropertyName).GetValue(this.Target, null).ToString();
            return this.AssertString(expected, actual, compareType, true);
        }

        public bool NumberValue(string controlPropertyName, int expected, NumberCompareType compareType)
        {
            int actual;
            // Only the first dot splits the name: "Size.Width" reads Size from the control and
            // then Width from that value. Anything after the first dot is looked up as one
            // property name.
            var propNameIndex = controlPropertyName.IndexOf('.');
            var preProp = propNameIndex == -1 ? controlPropertyName : controlPropertyName.Substring(0, propNameIndex);
            var value = this.Target.GetType().GetProperty(preProp).GetValue(this.Target, null);
            if (propNameIndex > -1)
            {
                value = value.GetType().GetProperty(controlPropertyName.Substring(propNameIndex + 1)).GetValue(value, null);
            }
            // Parsing comes before the assert, so text that is not an integer, such as "12.5",
            // returns false without calling AssertNumber.
            return int.TryParse(value.ToString(), out actual) && this.AssertNumber(actual, expected, compareType, true);
        }

        public bool DecimalValue(string controlPropertyName, decimal expected, NumberCompareType compareType)
        {
            decimal actual;
            var propNameIndex = controlPropertyName.IndexOf('.');
            var preProp = propNameIndex == -1 ? controlPropertyName : controlPropertyName.Substring(0, propNameIndex);
            var value = this.Target.GetType().GetProperty(preProp).GetValue(this.Target, null);
            if (propNameIndex > -1)
            {
                value = value.GetType().GetProperty(controlPropertyName.Substring(propNameIndex + 1)).GetValue(value, null);
            }
            // Parsing uses the current culture, and text that does not parse skips both the switch
            // and Assert and returns false.
            if (decimal.TryParse(value.ToString(), out actual))
            {
                var ret = false;
                // A compare type not listed below leaves ret false.
                switch (compareType)
                {
                    case NumberCompareType.Equals:
                        ret = expected == actual;
                        break;
                    case NumberCompareType.GreaterThan:
                        ret = actual > expected;
                        break;
                    case NumberCompareType.GreaterThanOrEqual:
                        ret = actual >= expected;
                        break;
                    case NumberCompareType.LessThan:
                        ret = actual < expected;
                        break;
                    case NumberCompareType.LessThanOrEqual:
                        ret = actual <= expected;
                        break;
                    case NumberCompareType.NotEqual:
                        ret = actual != expected;
                        break;
                }
                this.Assert(ret, "Decimal match failed", expected.ToString(), actual.ToString());
                return ret;
            }
            return false;
        }
	}
}
