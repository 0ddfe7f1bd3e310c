using System;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a category axis that supports only <c>DateTime</c> categories.
    /// </summary>
    public class DateTimeCategoricalAxis : CategoricalAxis
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeCategoricalAxis"/> class.
        /// </summary>
        public DateTimeCategoricalAxis()
        {
        }

        /// <summary>
        /// Gets or sets the <see cref="DateTimeComponent"/> that will be used for grouping.
        /// </summary>
        public DateTimeComponent DateTimeComponent
        {
            get
            {
                // The value is stored only on the model, not in a dependency property, so it
                // cannot be bound or styled. The cast relies on CreateModel returning a
                // DateTimeCategoricalAxisModel.
                return ((DateTimeCategoricalAxisModel)this.model).DateTimeComponent;
            }
            set
            {
                ((DateTimeCategoricalAxisModel)this.model).DateTimeComponent = value;
            }
        }

        internal override AxisModel CreateModel()
        {
            return new DateTimeCategoricalAxisModel();
        }
    }
}
