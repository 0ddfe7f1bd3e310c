using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using Telerik.Charting;
using Telerik.Windows.Data;
using Telerik.Windows.Data.Expressions;

namespace Telerik.Charting
{
    /// <summary>
    /// The one-based index of a time's unit within its year, as DayOfYear and Month are.
    /// </summary>
    internal static class SamplingDateTimeExtensions
    {
        public static long GetSecondOfYear(this DateTime dateTime)
        {
            return (dateTime.GetHourOfYear() - 1) * 3600L + dateTime.Minute * 60 + dateTime.Second + 1;
        }

        public static long GetMinuteOfYear(this DateTime dateTime)
        {
            return (dateTime.GetHourOfYear() - 1) * 60L + dateTime.Minute + 1;
        }

        public static long GetHourOfYear(this DateTime dateTime)
        {
            return (dateTime.DayOfYear - 1) * 24L + dateTime.Hour + 1;
        }

        /// <summary>
        /// The week by the current culture's calendar, week rule and first day of the week.
        /// </summary>
        public static int GetWeekOfYear(this DateTime dateTime)
        {
            DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
            return format.Calendar.GetWeekOfYear(dateTime, format.CalendarWeekRule, format.FirstDayOfWeek);
        }

        public static int GetQuarterOfYear(this DateTime dateTime)
        {
            return (dateTime.Month - 1) / 3 + 1;
        }
    }
}

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// The calendar unit that sampling by time unit puts the points of one group in; NONE when
    /// sampling goes by a threshold of points instead.
    /// </summary>
    public enum SamplingTimeUnit
    {
        NONE,
        Second,
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Quarter,
        Year
    }

    /// <summary>
    /// A group descriptor that sampling adds; the innermost one gives the aggregate functions of a point.
    /// </summary>
    internal interface IChartGroupDescriptor
    {
    }

    /// <summary>
    /// A sampling group descriptor that groups by calendar unit.
    /// </summary>
    internal interface IChartDateTimeGroupDescriptor : IChartGroupDescriptor
    {
        SamplingTimeUnit TimeUnit { get; set; }

        int TimeUnitInterval { get; set; }
    }

    /// <summary>
    /// The aggregates that the chart's sampling functions call on the items of a group: the
    /// values the selector gives, nulls left out; null when no value is left.
    /// </summary>
    public static class ChartSamplingFunctions
    {
        public static double? Average<TSource>(IEnumerable<TSource> source, Func<TSource, double?> selector)
        {
            List<double> values = Values(source, selector);
            return values.Count > 0 ? values.Average() : (double?)null;
        }

        public static double? Max<TSource>(IEnumerable<TSource> source, Func<TSource, double?> selector)
        {
            List<double> values = Values(source, selector);
            return values.Count > 0 ? values.Max() : (double?)null;
        }

        public static double? Min<TSource>(IEnumerable<TSource> source, Func<TSource, double?> selector)
        {
            List<double> values = Values(source, selector);
            return values.Count > 0 ? values.Min() : (double?)null;
        }

        /// <summary>
        /// The member of the first item (a group's category or open), whatever its type.
        /// </summary>
        public static object First<TSource>(IEnumerable<TSource> source, Func<TSource, object> selector)
        {
            return source.Select(selector).FirstOrDefault();
        }

        /// <summary>
        /// The member of the last item (a group's close).
        /// </summary>
        public static object Last<TSource>(IEnumerable<TSource> source, Func<TSource, object> selector)
        {
            return source.Select(selector).LastOrDefault();
        }

        private static List<double> Values<TSource>(IEnumerable<TSource> source, Func<TSource, double?> selector)
        {
            return source.Select(selector).Where(value => value.HasValue).Select(value => value.Value).ToList();
        }
    }

    /// <summary>
    /// Reads the value at a property path ("Price", "Order.Total") of a data item.
    /// </summary>
    public class PropertyNameDataPointBinding : DataPointBinding
    {
        private string propertyName;
        private readonly Dictionary<Type, Func<object, object>> getters = new Dictionary<Type, Func<object, object>>();

        public PropertyNameDataPointBinding()
        {
        }

        public PropertyNameDataPointBinding(string propertyName)
        {
            this.propertyName = propertyName;
        }

        public string PropertyName
        {
            get
            {
                return this.propertyName;
            }
            set
            {
                if (this.propertyName != value)
                {
                    this.propertyName = value;
                    this.getters.Clear();
                    this.OnPropertyChanged("PropertyName");
                }
            }
        }

        public override object GetValue(object instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }

            Func<object, object> getter;
            Type type = instance.GetType();
            if (!this.getters.TryGetValue(type, out getter))
            {
                getter = BindingToExpressionHelper.CreateUntypedMemberAccessFunc(ExpressionBuilderFactory.MemberAccess(type, null, this.propertyName).CreateLambdaExpression());
                this.getters[type] = getter;
            }

            return getter(instance);
        }

        /// <summary>
        /// The selector gives the value at the path as a number (null for a missing value); for the member
        /// functions, the value itself.
        /// </summary>
        internal override EnumerableSelectorAggregateFunctionExpressionBuilderBase CreateExpressionBuilder(Expression enumerableExpression, EnumerableSelectorAggregateFunction function)
        {
            Type itemType = enumerableExpression.Type.GetGenericArguments().FirstOrDefault() ?? typeof(object);
            ParameterExpression item = Expression.Parameter(itemType, "item");
            var builder = ExpressionBuilderFactory.MemberAccess(itemType, null, this.propertyName);
            builder.ParameterExpression = item;
            Expression member = Expression.Convert(builder.CreateMemberAccessExpression(), typeof(object));
            Expression value = function is MemberFirstFunction || function is MemberLastFunction ? member : Expression.Call(typeof(PropertyNameDataPointBinding), "ToNumber", null, member);
            return new LambdaEnumerableSelectorAggregateFunctionExpressionBuilder(enumerableExpression, function, Expression.Lambda(value, item));
        }

        internal override AggregatedGroupDescriptorBase CreateDateTimeGroupDescriptor()
        {
            return new ChartDateTimeGroupDescriptor { Member = this.propertyName };
        }

        internal static double? ToNumber(object value)
        {
            return value == null ? (double?)null : Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// An aggregate function that takes the member of a group's first item (the category of a sampled
    /// group, the open of a financial point).
    /// </summary>
    public class MemberFirstFunction : ChartAggregateFunction
    {
        protected internal override string AggregateMethodName
        {
            get
            {
                return "First";
            }
        }

        protected internal override Type ExtensionMethodsType
        {
            get
            {
                return typeof(ChartSamplingFunctions);
            }
        }
    }

    /// <summary>
    /// An aggregate function that takes the member of a group's last item (the close of a financial point).
    /// </summary>
    public class MemberLastFunction : ChartAggregateFunction
    {
        protected internal override string AggregateMethodName
        {
            get
            {
                return "Last";
            }
        }

        protected internal override Type ExtensionMethodsType
        {
            get
            {
                return typeof(ChartSamplingFunctions);
            }
        }
    }
}
