/*
 * Measures the time between two DateTime values in the configured TimeUnit and can divide the
 * result by DivideBy. Input that is not two DateTimes gives 0.
 */
using System;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Wpf;


namespace ArtOfTest.WebAii.Design.UI
{
    public class TimeRangeToUnitsMultiConverter : SimpleMultiValueConverterExtensionBase
    {
        /// <summary>
        /// Unit passed to ToTimeUnits when the span is converted.
        /// </summary>
        public TimeUnit TimeUnit
        {
            get;
            set;
        }

        public double? DivideBy
        {
            get;
            set;
        }

        #region SimpleMultiValueConverterExtensionBase Members

        public override object Convert(object[] values)
        {
            if (!(values[0] is DateTime) || !(values[1] is DateTime))
            {
                return (double)0;
            }

            DateTime mostRecent = (DateTime)values[0];
            DateTime longestAgo = (DateTime)values[1];

            // Math.Abs makes the order of the two dates irrelevant, so the result is never
            // negative.
            double timeRange = Math.Abs((mostRecent - longestAgo).ToTimeUnits(TimeUnit));

            if (DivideBy.HasValue)
            {
                // For example, a 10-unit range with DivideBy 4 gives 2.5. This is double division,
                // so DivideBy 0 gives infinity, or NaN when the range is also 0.
                timeRange /= DivideBy.Value;
            }

            return timeRange;
        }

        #endregion
    }
}
