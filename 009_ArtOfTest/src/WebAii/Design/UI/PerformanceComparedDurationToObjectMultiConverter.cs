/*
 * Returns BadObject when the best TimeSpan in values[0] is longer than the duration built from
 * values[1] in TimeUnit.s, and GoodObject otherwise.
 */
using System;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Wpf;


namespace ArtOfTest.WebAii.Design.UI
{
    public class PerformanceComparedDurationToObjectMultiConverter : PerformanceComparedItemToObjectMultiConverter
    {
        public override object Convert(object[] values)
        {
            // Both slots must hold exactly a boxed TimeSpan and a boxed double. Otherwise
            // NeutralObject is returned, or BadObject when NeutralObject is not set.
            if (!(values[0] is TimeSpan) || !(values[1] is double))
            {
                return NeutralObject ?? BadObject;
            }

            TimeSpan bestValue = (TimeSpan)values[0];
            
            double currentValuePercent = (double)values[1];

            // Only a strictly longer best value counts as bad; equal durations fall through to
            // GoodObject.
            if (bestValue > TimeUnitUtilities.TimeUnitsToTimeSpan(currentValuePercent, TimeUnit.s))
            {
                return BadObject;
            }

            return GoodObject;
        }
    }
}
