using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Charting
{
    /// <summary>
    /// An axis of dates on a continuous time line: a date is placed by its time between the earliest and the latest
    /// date of the points (a single date in the middle), its tick and label where the date stands.
    /// </summary>
    internal class DateTimeContinuousAxisModel : CategoricalAxisModel
    {
        private DateTime minimum;
        private DateTime maximum;

        /// <summary>
        /// Takes the dates of the points, in ascending order.
        /// </summary>
        internal override void Update(IEnumerable<object> dataCategories)
        {
            List<object> dates = dataCategories.OfType<DateTime>().Distinct().OrderBy(date => date).Cast<object>().ToList();
            base.Update(dates);
            if (dates.Count == 0)
            {
                return;
            }

            this.minimum = (DateTime)dates[0];
            this.maximum = (DateTime)dates[dates.Count - 1];

            this.ticks.Clear();
            this.labels.Clear();
            foreach (DateTime date in dates)
            {
                decimal position = (decimal)this.GetNormalizedPosition(date);
                this.ticks.Add(new AxisTickModel(date, position));
                this.labels.Add(new AxisLabelModel(date, position));
            }

            this.UpdateShownLabels();
        }

        /// <summary>
        /// The share of the time line before the date; NaN for a value that is no date.
        /// </summary>
        internal override double GetNormalizedPosition(object value)
        {
            if (!(value is DateTime) || this.categories.Count == 0)
            {
                return double.NaN;
            }

            long span = (this.maximum - this.minimum).Ticks;
            return span == 0 ? 0.5 : (double)(((DateTime)value) - this.minimum).Ticks / span;
        }

        /// <summary>
        /// The date at the place of the time line; null outside the axis or when it has no dates.
        /// </summary>
        internal override object GetValueAt(double normalizedPosition)
        {
            if (this.categories.Count == 0 || normalizedPosition < 0 || normalizedPosition > 1)
            {
                return null;
            }

            return this.minimum.AddTicks((long)((this.maximum - this.minimum).Ticks * normalizedPosition));
        }
    }
}
