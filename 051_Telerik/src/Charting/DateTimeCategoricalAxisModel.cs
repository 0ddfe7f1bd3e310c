using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Charting
{
    /// <summary>
    /// The part of a date that a date-time categorical axis groups its categories by.
    /// </summary>
    public enum DateTimeComponent
    {
        Ticks,
        Year,
        Quarter,
        Month,
        Day,
        DayOfWeek,
        Date,
        Hour,
        Minute,
        Second
    }

    /// <summary>
    /// A categorical axis of dates: dates that share the chosen component (the same month, the same year...) share a
    /// category; the categories are in ascending order.
    /// </summary>
    internal class DateTimeCategoricalAxisModel : CategoricalAxisModel
    {
        /// <summary>
        /// The component the dates are grouped by; with Ticks, each date is a category of its own.
        /// </summary>
        internal DateTimeComponent DateTimeComponent { get; set; }

        /// <summary>
        /// The category of a value: the component of a date; other values are categories as they are.
        /// </summary>
        internal object GetCategoryKey(object value)
        {
            if (!(value is DateTime))
            {
                return value;
            }

            DateTime date = (DateTime)value;
            switch (this.DateTimeComponent)
            {
                case DateTimeComponent.Year:
                    return date.Year;
                case DateTimeComponent.Quarter:
                    return (date.Month - 1) / 3 + 1;
                case DateTimeComponent.Month:
                    return date.Month;
                case DateTimeComponent.Day:
                    return date.Day;
                case DateTimeComponent.DayOfWeek:
                    return date.DayOfWeek;
                case DateTimeComponent.Date:
                    return date.Date;
                case DateTimeComponent.Hour:
                    return date.Hour;
                case DateTimeComponent.Minute:
                    return date.Minute;
                case DateTimeComponent.Second:
                    return date.Second;
                default:
                    return date;
            }
        }

        /// <summary>
        /// Takes the categories of the points (grouped by the component), in ascending order.
        /// </summary>
        internal override void Update(IEnumerable<object> dataCategories)
        {
            List<object> keys = dataCategories.Where(category => category != null).Select(this.GetCategoryKey).Distinct().ToList();
            keys.Sort(Comparer<object>.Default);
            base.Update(keys);
        }

        internal override double GetNormalizedPosition(object value)
        {
            return base.GetNormalizedPosition(this.GetCategoryKey(value));
        }
    }
}
