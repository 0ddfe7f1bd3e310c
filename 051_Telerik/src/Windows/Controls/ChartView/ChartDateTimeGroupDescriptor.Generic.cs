/*
 * Generic form of the date-time group descriptor. It carries the same TimeUnit and
 * TimeUnitInterval settings and builds its group key by passing the base key through the
 * non-generic type's ExtractKey.
 */
using System.Linq.Expressions;

using Telerik.Windows.Data;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Controls.ChartView
{
    internal class ChartDateTimeGroupDescriptor<TElement, TKey, TSortingKey> : Telerik.Windows.Data.GroupDescriptor<TElement, TKey, TSortingKey>, IChartDateTimeGroupDescriptor
    {
        public ChartDateTimeGroupDescriptor()
        {
            // An interval of 1 makes ExtractKey return the plain interval index.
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

        protected override Expression CreateGroupKeyExpression(ParameterExpression parameterExpression)
        {
            Expression groupKeyExpression = base.CreateGroupKeyExpression(parameterExpression);

            // The settings are built in as constants, so changes made after the key expression is
            // built do not reach it.
            return Expression.Call(typeof(ChartDateTimeGroupDescriptor), "ExtractKey", null, groupKeyExpression, Expression.Constant(this.TimeUnit), Expression.Constant(this.TimeUnitInterval));
        }
    }
}
