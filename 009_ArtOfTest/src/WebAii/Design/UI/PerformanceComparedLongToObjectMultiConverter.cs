/*
 * Compares two longs and returns BadObject when the first is larger. It returns GoodObject when
 * the first is equal or smaller, and NeutralObject (or BadObject) for other input.
 */
using System;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Wpf;


namespace ArtOfTest.WebAii.Design.UI
{
    public class PerformanceComparedLongToObjectMultiConverter : PerformanceComparedItemToObjectMultiConverter
    {
        public override object Convert(object[] values)
        {
            // "is long" needs exactly boxed longs, so a boxed int in either slot takes the neutral
            // path.
            if (!(values[0] is long) || !(values[1] is long))
            {
                return NeutralObject ?? BadObject;
            }

            long contentValue = (long)System.Convert.ChangeType(values[0], typeof(long));
            long comparisonValue = (long)System.Convert.ChangeType(values[1], typeof(long));

            // For example, 120 against 100 gives BadObject, and 100 against 100 gives GoodObject.
            if (contentValue > comparisonValue)
            {
                return BadObject;
            }

            return GoodObject;
        }
    }
}
