/*
 * Groups date-time values into time buckets for sampling. The key expression built by
 * CreateGroupKeyExpression passes each item's base group key, along with the current TimeUnit and
 * TimeUnitInterval, to ExtractKey. ExtractKey converts the date to an index within its year, or to
 * the year itself, and then divides that index by the interval.
 */
using System;
using System.Linq.Expressions;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ChartView
{
    internal class ChartDateTimeGroupDescriptor : GroupDescriptor, IChartDateTimeGroupDescriptor
    {
        public ChartDateTimeGroupDescriptor()
        {
            this.TimeUnitInterval = 1;
        }

        public SamplingTimeUnit TimeUnit
        {
            get;
            set;
        }

        public int TimeUnitInterval
        {
            get;
            set;
        }

        public override string ToString()
        {
            return string.Format("TimeUnit: {0}", this.TimeUnit.ToString());
        }

        /// <summary>
        /// With an interval of 3 and Month, May gives index 5 and key (5 - 1) / 3 = 1, so April to
        /// June share a key while January to March get 0; an interval of 1 or less returns the
        /// index unchanged.
        /// </summary>
        internal static long ExtractKey(DateTime dateTime, SamplingTimeUnit samplingUnit, int samplintUnitInterval)
        {
            var index = ExtractIntervalIndex(dateTime, samplingUnit);
            if (samplintUnitInterval > 1)
            {
                return (index - 1) / samplintUnitInterval;
            }
            else
            {
                return index;
            }
        }

        /// <summary>
        /// NONE and unknown units throw, so a TimeUnit must be set before grouping runs.
        /// </summary>
        internal static long ExtractIntervalIndex(DateTime dateTime, SamplingTimeUnit samplingUnit)
        {
            switch (samplingUnit)
            {
                case SamplingTimeUnit.NONE:
                    throw new InvalidOperationException("Cannot apply a ChartDateTimeGroupDescriptor without a specified SamplingUnit");
                case SamplingTimeUnit.Second:
                    return dateTime.GetSecondOfYear();
                case SamplingTimeUnit.Minute:
                    return dateTime.GetMinuteOfYear();
                case SamplingTimeUnit.Hour:
                    return dateTime.GetHourOfYear();
                case SamplingTimeUnit.Day:
                    // Day and Month use the 1-based DateTime values, and Year returns the calendar
                    // year, not a position within a year.
                    return dateTime.DayOfYear;
                case SamplingTimeUnit.Week:
                    return dateTime.GetWeekOfYear();
                case SamplingTimeUnit.Month:
                    return dateTime.Month;
                case SamplingTimeUnit.Quarter:
                    return dateTime.GetQuarterOfYear();
                case SamplingTimeUnit.Year:
                    return dateTime.Year;
                default:
                    throw new InvalidOperationException("Unknown SamplingUnit specified.");
            }
        }

        protected override Expression CreateGroupKeyExpression(ParameterExpression parameterExpression)
        {
            Expression groupKeyExpression = base.CreateGroupKeyExpression(parameterExpression);

            return Expression.Call(typeof(ChartDateTimeGroupDescriptor), "ExtractKey", null, groupKeyExpression, Expression.Constant(this.TimeUnit), Expression.Constant(this.TimeUnitInterval));
        }
    }
}
