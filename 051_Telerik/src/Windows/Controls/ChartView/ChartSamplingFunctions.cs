using System.Collections.Generic;
using System.Linq.Expressions;

using Telerik.Windows.Data;
using Telerik.Windows.Data.Expressions;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Exposes only the non-generic enumeration of the wrapped sequence, hiding any other
    /// interfaces it implements.
    /// </summary>
    internal class IEnumerableProxy : System.Collections.IEnumerable
    {
        private System.Collections.IEnumerable other;

        public IEnumerableProxy(System.Collections.IEnumerable other)
        {
            if (other == null)
            {
                throw new System.ArgumentNullException("other");
            }

            this.other = other;
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return other.GetEnumerator();
        }
    }

    internal static class IGroupExtensions
    {
        /// <summary>
        /// Returns only the leaf groups, depth first in the original order; groups with subgroups
        /// are themselves not returned.
        /// </summary>
        public static IEnumerable<IGroup> Flatten(this IEnumerable<IGroup> groups)
        {
            foreach (var group in groups)
            {
                if (group.HasSubgroups)
                {
                    foreach (var subgroup in group.Subgroups.Flatten())
                    {
                        yield return subgroup;
                    }

                    continue;
                }

                yield return group;
            }
        }
    }

    /// <summary>
    /// Supplies a ready-made lambda as the member selector instead of one built from a member name.
    /// </summary>
    internal class LambdaEnumerableSelectorAggregateFunctionExpressionBuilder : EnumerableSelectorAggregateFunctionExpressionBuilderBase
    {
        private LambdaExpression memberAccessExpression;

        public LambdaEnumerableSelectorAggregateFunctionExpressionBuilder(Expression enumerableExpression, EnumerableSelectorAggregateFunction function, LambdaExpression memberAccessExpression)
            : base(enumerableExpression, function)
        {
            this.memberAccessExpression = memberAccessExpression;
        }

        protected override LambdaExpression CreateMemberSelectorExpression()
        {
            return this.memberAccessExpression;
        }
    }

    /// <summary>
    /// A base type for the AggregateFunction implementations in the ChartSamplingFunctions which work with the ChartAggregateDescriptor.
    /// Do not use them with the RadDataSource.
    /// </summary>
    public abstract class ChartAggregateFunction : EnumerableSelectorAggregateFunction
    {
        private DataPointBinding dataPointBinding;

        /// <summary>
        /// Requires SetDataPointBinding to have run first; otherwise dataPointBinding is null and
        /// this call throws.
        /// </summary>
        public override Expression CreateAggregateExpression(Expression enumerableExpression)
        {
            var builder = this.dataPointBinding.CreateExpressionBuilder(enumerableExpression, this);
            return builder.CreateAggregateExpression();
        }

        internal void SetDataPointBinding(DataPointBinding binding)
        {
            if (binding == null)
            {
                throw new System.ArgumentNullException("binding");
            }

            this.dataPointBinding = binding;
        }
    }

    /// <summary>
    /// An aggregate function that wraps the Average method of the ChartSamplingFunctions.
    /// Intended to be used with the ChartAggregateDescriptor.
    /// </summary>
    public class ChartAverageFunction : ChartAggregateFunction
    {
        protected internal override string AggregateMethodName
        {
            get
            {
                // Resolved by name on ExtensionMethodsType, so it must match a method of
                // ChartSamplingFunctions.
                return "Average";
            }
        }

        protected internal override System.Type ExtensionMethodsType
        {
            get
            {
                return typeof(ChartSamplingFunctions);
            }
        }
    }

    /// <summary>
    /// An aggregate function that wraps the Max method of the ChartSamplingFunctions.
    /// Intended to be used with the ChartAggregateDescriptor.
    /// </summary>
    public class ChartMaxFunction : ChartAggregateFunction
    {
        protected internal override string AggregateMethodName
        {
            get
            {
                return "Max";
            }
        }

        protected internal override System.Type ExtensionMethodsType
        {
            get
            {
                return typeof(ChartSamplingFunctions);
            }
        }
    }

    /// <summary>
    /// An aggregate function that wraps the Min method of the ChartSamplingFunctions.
    /// Intended to be used with the ChartAggregateDescriptor.
    /// </summary>
    public class ChartMinFunction : ChartAggregateFunction
    {
        protected internal override string AggregateMethodName
        {
            get
            {
                return "Min";
            }
        }

        protected internal override System.Type ExtensionMethodsType
        {
            get
            {
                return typeof(ChartSamplingFunctions);
            }
        }
    }
}
