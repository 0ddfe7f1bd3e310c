/*
 * Abstract base for objects that read a value out of a data item through GetValue and build the
 * aggregation and date-time grouping pieces for that value; it also raises PropertyChanged.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using Telerik.Charting;
using Telerik.Windows.Data;
using Telerik.Windows.Data.Expressions;

namespace Telerik.Windows.Controls.ChartView
{
    public abstract class DataPointBinding : INotifyPropertyChanged
    {
        public abstract object GetValue(object instance);

        internal abstract EnumerableSelectorAggregateFunctionExpressionBuilderBase CreateExpressionBuilder(System.Linq.Expressions.Expression enumerableExpression, EnumerableSelectorAggregateFunction function);

        internal abstract AggregatedGroupDescriptorBase CreateDateTimeGroupDescriptor();

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first keeps the null check and the call on the same handler
            // list even if a subscriber detaches in between.
            PropertyChangedEventHandler eventHandler = this.PropertyChanged;

            if (eventHandler != null)
            {
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
