/*
 * Groups items into consecutive runs of GroupSize by reading a counter that advances on every key
 * evaluation.
 */
using System.Linq.Expressions;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ChartView
{
    internal class ChartSamplingGroupDescriptor : GroupDescriptor, IChartGroupDescriptor
    {
        public ChartSamplingGroupDescriptor()
        {
        }

        public ChartSamplingGroupDescriptor(int groupSize)
        {
            this.GroupSize = groupSize;
        }

        public int GroupSize
        {
            get;
            set;
        }

        public int Index
        {
            get;
            set;
        }

        public int SamplingKey
        {
            get
            {
                // Each read advances Index, so with a GroupSize of 3 successive reads give 0, 0,
                // 0, 1, 1, 1.
                return this.Index++ / this.GroupSize;
            }
        }

        protected override Expression CreateGroupKeyExpression(ParameterExpression parameterExpression)
        {
            // Resetting Index restarts the numbering at 0 for the next grouping.
            this.Index = 0;
            return Expression.Property(Expression.Constant(this), "SamplingKey");
        }
    }
}
