using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// A group descriptor whose groups report the results of its aggregate functions; sorted
    /// ascending by the group key unless set otherwise.
    /// </summary>
    public abstract class AggregatedGroupDescriptorBase : MemberDescriptorBase, IGroupDescriptor
    {
        private ListSortDirection? sortDirection = ListSortDirection.Ascending;
        private AggregateFunctionCollection aggregateFunctions;

        /// <summary>
        /// The functions whose results each group of this descriptor reports.
        /// </summary>
        public AggregateFunctionCollection AggregateFunctions
        {
            get
            {
                if (this.aggregateFunctions == null)
                {
                    this.aggregateFunctions = new AggregateFunctionCollection();
                }
                return this.aggregateFunctions;
            }
        }

        public ListSortDirection? SortDirection
        {
            get { return this.sortDirection; }
            set { this.sortDirection = value; this.OnPropertyChanged("SortDirection"); }
        }

        Expression IGroupDescriptor.CreateGroupKeyExpression(ParameterExpression itemExpression)
        {
            return this.CreateGroupKeyExpression(itemExpression);
        }

        protected abstract Expression CreateGroupKeyExpression(ParameterExpression parameterExpression);
    }

    /// <summary>
    /// Groups by the key that GroupingExpression gives for an item.
    /// </summary>
    public class GroupDescriptor<TElement, TKey, TSortingKey> : AggregatedGroupDescriptorBase
    {
        public Expression<Func<TElement, TKey>> GroupingExpression { get; set; }

        protected override Expression CreateGroupKeyExpression(ParameterExpression parameterExpression)
        {
            Expression item = parameterExpression.Type == typeof(TElement) ? (Expression)parameterExpression : Expression.Convert(parameterExpression, typeof(TElement));
            return Expression.Invoke(this.GroupingExpression, item);
        }
    }

    /// <summary>
    /// A group that works out the results of any aggregate functions over its items (the items of
    /// all its subgroups).
    /// </summary>
    public abstract class AggregateFunctionsGroup
    {
        /// <summary>
        /// The group's items (its subgroups when it has them).
        /// </summary>
        public IEnumerable Items
        {
            get { return ((IGroup)this).Items; }
        }

        public AggregateResultCollection GetAggregateResults(IEnumerable<AggregateFunction> aggregateFunctions)
        {
            var results = new AggregateResultCollection();
            List<object> leaves = ((IGroup)this).Leaves().Cast<object>().ToList();
            foreach (AggregateFunction function in aggregateFunctions)
            {
                results.Add(function.Calculate(leaves));
            }
            return results;
        }
    }

    public static class AggregatedGroupDescriptorExtensions
    {
        /// <summary>
        /// The aggregate functions of the descriptor; none for a descriptor that has none.
        /// </summary>
        public static IEnumerable<AggregateFunction> GetAggregateFunctions(this IGroupDescriptor descriptor)
        {
            var aggregated = descriptor as AggregatedGroupDescriptorBase;
            return aggregated != null ? (IEnumerable<AggregateFunction>)aggregated.AggregateFunctions : Enumerable.Empty<AggregateFunction>();
        }
    }

    /// <summary>
    /// An aggregate function that calls a method (AggregateMethodName of ExtensionMethodsType) on
    /// the items with a selector of their values, such as Enumerable.Sum(items, item => item.Price).
    /// </summary>
    public abstract class EnumerableSelectorAggregateFunction : AggregateFunction
    {
        protected internal abstract string AggregateMethodName { get; }

        protected internal virtual Type ExtensionMethodsType
        {
            get { return typeof(Enumerable); }
        }

        /// <summary>
        /// The call of the aggregate method on the sequence the expression gives.
        /// </summary>
        public abstract Expression CreateAggregateExpression(Expression enumerableExpression);

        /// <summary>
        /// The items, typed as their common item type (the first item's type when they share it,
        /// else object), go through the aggregate expression.
        /// </summary>
        protected override object CalculateValue(IEnumerable items)
        {
            List<object> list = items.Cast<object>().ToList();
            Type itemType = list.Count > 0 && list[0] != null && list.All(i => i != null && i.GetType() == list[0].GetType()) ? list[0].GetType() : typeof(object);
            object typedItems = typeof(Enumerable).GetMethod("Cast").MakeGenericMethod(itemType).Invoke(null, new object[] { list });
            ParameterExpression parameter = Expression.Parameter(typeof(IEnumerable<>).MakeGenericType(itemType), "items");
            Expression body = this.CreateAggregateExpression(parameter);
            return Expression.Lambda(Expression.Convert(body, typeof(object)), parameter).Compile().DynamicInvoke(typedItems);
        }
    }

    /// <summary>
    /// Builds the call of a selector aggregate function: the function's method, for the item type
    /// of the sequence, with the selector the subclass gives.
    /// </summary>
    public abstract class EnumerableSelectorAggregateFunctionExpressionBuilderBase
    {
        protected EnumerableSelectorAggregateFunctionExpressionBuilderBase(Expression enumerableExpression, EnumerableSelectorAggregateFunction function)
        {
            this.EnumerableExpression = enumerableExpression;
            this.Function = function;
        }

        public Expression EnumerableExpression { get; private set; }

        public EnumerableSelectorAggregateFunction Function { get; private set; }

        /// <summary>
        /// The item type of the sequence.
        /// </summary>
        protected Type ItemType
        {
            get
            {
                Type type = this.EnumerableExpression.Type;
                Type enumerable = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                    ? type
                    : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
                return enumerable != null ? enumerable.GetGenericArguments()[0] : typeof(object);
            }
        }

        public Expression CreateAggregateExpression()
        {
            return Expression.Call(this.Function.ExtensionMethodsType, this.Function.AggregateMethodName, new[] { this.ItemType }, this.EnumerableExpression, this.CreateMemberSelectorExpression());
        }

        protected abstract LambdaExpression CreateMemberSelectorExpression();
    }
}
