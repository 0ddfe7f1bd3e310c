using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Telerik.Windows.Data.Expressions;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// Filters joined by <see cref="LogicalOperator"/> (And unless set otherwise).
    /// </summary>
    public class CompositeFilterDescriptorCollection : FilterDescriptorCollection
    {
        public FilterCompositionLogicalOperator LogicalOperator { get; set; }
    }

    /// <summary>
    /// A filter given as an expression over the item.
    /// </summary>
    public class FilterDescriptor<T> : FilterDescriptorBase
    {
        private Expression<Func<T, bool>> filteringExpression;

        public Expression<Func<T, bool>> FilteringExpression
        {
            get { return this.filteringExpression; }
            set { this.filteringExpression = value; this.OnPropertyChanged("FilteringExpression"); }
        }

        public override Expression CreateFilterExpression(Expression instance)
        {
            if (this.FilteringExpression == null)
            {
                return Expression.Constant(true);
            }

            Expression item = instance.Type == typeof(T) ? instance : Expression.Convert(instance, typeof(T));
            return Expression.Invoke(this.FilteringExpression, item);
        }
    }

    /// <summary>
    /// Compares by reference, whatever the items' own equality.
    /// </summary>
    public class IdentityEqualityComparer<T> : IEqualityComparer<T> where T : class
    {
        public bool Equals(T x, T y)
        {
            return object.ReferenceEquals(x, y);
        }

        public int GetHashCode(T obj)
        {
            return RuntimeHelpers.GetHashCode(obj);
        }
    }

    /// <summary>
    /// Applies sort and filter descriptors to a query.
    /// </summary>
    public static class QueryableExtensions
    {
        /// <summary>
        /// The result of each aggregate function over the query's items.
        /// </summary>
        public static IEnumerable<AggregateResult> Aggregate(this IQueryable source, IEnumerable<AggregateFunction> aggregateFunctions)
        {
            var items = source.Cast<object>().ToList();
            return aggregateFunctions.Select(function => function.Calculate(items)).ToList();
        }

        /// <summary>
        /// Orders the query by each sort descriptor's member in turn.
        /// </summary>
        public static IQueryable Sort(this IQueryable source, SortDescriptorCollection sortDescriptors)
        {
            IQueryable result = source;
            bool first = true;
            foreach (SortDescriptor descriptor in sortDescriptors.OfType<SortDescriptor>())
            {
                LambdaExpression keySelector = ExpressionBuilderFactory.MemberAccess(source.ElementType, null, descriptor.Member).CreateLambdaExpression();
                string method = (first ? "OrderBy" : "ThenBy") + (descriptor.SortDirection == ListSortDirection.Descending ? "Descending" : string.Empty);
                result = result.Provider.CreateQuery(Expression.Call(typeof(Queryable), method, new[] { source.ElementType, keySelector.ReturnType }, result.Expression, Expression.Quote(keySelector)));
                first = false;
            }
            return result;
        }

        /// <summary>
        /// Keeps the items that pass the filters, joined by the collection's logical operator.
        /// </summary>
        public static IQueryable Where(this IQueryable source, CompositeFilterDescriptorCollection filterDescriptors)
        {
            if (filterDescriptors.Count == 0)
            {
                return source;
            }

            ParameterExpression item = Expression.Parameter(source.ElementType, "item");
            Expression body = null;
            foreach (IFilterDescriptor descriptor in filterDescriptors)
            {
                Expression next = descriptor.CreateFilterExpression(item);
                body = body == null ? next : (filterDescriptors.LogicalOperator == FilterCompositionLogicalOperator.And ? Expression.AndAlso(body, next) : Expression.OrElse(body, next));
            }

            LambdaExpression predicate = Expression.Lambda(body, item);
            return source.Provider.CreateQuery(Expression.Call(typeof(Queryable), "Where", new[] { source.ElementType }, source.Expression, Expression.Quote(predicate)));
        }
    }
}
