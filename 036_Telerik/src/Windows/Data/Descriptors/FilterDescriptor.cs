using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Telerik.Windows.Data.Expressions;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// A filter that turns into a boolean expression over an item.
    /// </summary>
    public interface IFilterDescriptor : INotifyPropertyChanged
    {
        Expression CreateFilterExpression(Expression instance);
    }

    public enum FilterOperator
    {
        IsLessThan,
        IsLessThanOrEqualTo,
        IsEqualTo,
        IsNotEqualTo,
        IsGreaterThanOrEqualTo,
        IsGreaterThan,
        StartsWith,
        EndsWith,
        Contains,
        DoesNotContain,
        IsContainedIn,
        IsNotContainedIn,
        IsNull,
        IsNotNull,
        IsEmpty,
        IsNotEmpty
    }

    public enum FilterCompositionLogicalOperator
    {
        And,
        Or
    }

    public abstract class FilterDescriptorBase : IFilterDescriptor
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public abstract Expression CreateFilterExpression(Expression instance);

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class FilterDescriptorCollection : RadObservableCollection<IFilterDescriptor>
    {
    }

    /// <summary>
    /// A filter that compares a value by an operator; <see cref="UnsetValue"/> stands for a value
    /// not given, which lets every item pass.
    /// </summary>
    public abstract class OperatorValueFilterDescriptorBase : FilterDescriptorBase
    {
        public static object UnsetValue
        {
            get { return DBNull.Value; }
        }
    }

    /// <summary>
    /// Compares the value of an item's member with Value by Operator. Strings compare without case
    /// unless IsCaseSensitive is set; the value is converted to the member's type.
    /// </summary>
    public class FilterDescriptor : OperatorValueFilterDescriptorBase
    {
        private static readonly MethodInfo MatchesMethod = typeof(FilterDescriptor).GetMethod("MatchesText", BindingFlags.NonPublic | BindingFlags.Static);

        private string member;
        private FilterOperator filterOperator;
        private object value;
        private bool isCaseSensitive;

        public FilterDescriptor()
        {
        }

        public FilterDescriptor(string member, FilterOperator filterOperator, object filterValue)
            : this(member, filterOperator, filterValue, false)
        {
        }

        public FilterDescriptor(string member, FilterOperator filterOperator, object filterValue, bool isCaseSensitive)
        {
            this.member = member;
            this.filterOperator = filterOperator;
            this.value = filterValue;
            this.isCaseSensitive = isCaseSensitive;
        }

        public string Member
        {
            get { return this.member; }
            set { this.member = value; this.OnPropertyChanged("Member"); }
        }

        public Type MemberType { get; set; }

        public FilterOperator Operator
        {
            get { return this.filterOperator; }
            set { this.filterOperator = value; this.OnPropertyChanged("Operator"); }
        }

        public object Value
        {
            get { return this.value; }
            set { this.value = value; this.OnPropertyChanged("Value"); }
        }

        public bool IsCaseSensitive
        {
            get { return this.isCaseSensitive; }
            set { this.isCaseSensitive = value; this.OnPropertyChanged("IsCaseSensitive"); }
        }

        public override Expression CreateFilterExpression(Expression instance)
        {
            if (this.Value == UnsetValue)
            {
                return Expression.Constant(true);
            }

            var builder = ExpressionBuilderFactory.MemberAccess(instance.Type, this.MemberType, this.Member);
            builder.ParameterExpression = (ParameterExpression)instance;
            Expression memberValue = Expression.Convert(builder.CreateMemberAccessExpression(), typeof(object));
            return Expression.Call(MatchesMethod, memberValue, Expression.Constant(this.Operator), Expression.Constant(this.Value, typeof(object)), Expression.Constant(this.IsCaseSensitive));
        }

        private static bool MatchesText(object memberValue, FilterOperator op, object filterValue, bool caseSensitive)
        {
            switch (op)
            {
                case FilterOperator.IsNull: return memberValue == null;
                case FilterOperator.IsNotNull: return memberValue != null;
                case FilterOperator.IsEmpty: return memberValue is string && ((string)memberValue).Length == 0;
                case FilterOperator.IsNotEmpty: return !(memberValue is string) || ((string)memberValue).Length != 0;
            }

            var comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            string text = memberValue != null ? Convert.ToString(memberValue, System.Globalization.CultureInfo.CurrentCulture) : null;
            string filterText = filterValue != null ? Convert.ToString(filterValue, System.Globalization.CultureInfo.CurrentCulture) : null;
            switch (op)
            {
                case FilterOperator.StartsWith: return text != null && filterText != null && text.StartsWith(filterText, comparison);
                case FilterOperator.EndsWith: return text != null && filterText != null && text.EndsWith(filterText, comparison);
                case FilterOperator.Contains: return text != null && filterText != null && text.IndexOf(filterText, comparison) >= 0;
                case FilterOperator.DoesNotContain: return text == null || filterText == null || text.IndexOf(filterText, comparison) < 0;
                case FilterOperator.IsContainedIn: return text != null && filterText != null && filterText.IndexOf(text, comparison) >= 0;
                case FilterOperator.IsNotContainedIn: return text == null || filterText == null || filterText.IndexOf(text, comparison) < 0;
            }

            int? order = CompareValues(memberValue, filterValue, caseSensitive);
            switch (op)
            {
                case FilterOperator.IsEqualTo: return order == 0;
                case FilterOperator.IsNotEqualTo: return order != 0;
                case FilterOperator.IsLessThan: return order < 0;
                case FilterOperator.IsLessThanOrEqualTo: return order <= 0;
                case FilterOperator.IsGreaterThan: return order > 0;
                case FilterOperator.IsGreaterThanOrEqualTo: return order >= 0;
            }
            return false;
        }

        /// <summary>
        /// Orders two values after converting the filter value to the member value's type; null
        /// when they can't be compared (one is null and the other not, or no conversion).
        /// </summary>
        internal static int? CompareValues(object memberValue, object filterValue, bool caseSensitive)
        {
            if (memberValue == null || filterValue == null)
            {
                return memberValue == filterValue ? 0 : (int?)null;
            }

            if (memberValue is string)
            {
                return string.Compare((string)memberValue, Convert.ToString(filterValue, System.Globalization.CultureInfo.CurrentCulture), caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);
            }

            object converted = filterValue;
            if (filterValue.GetType() != memberValue.GetType())
            {
                try
                {
                    converted = memberValue.GetType().IsEnum
                        ? Enum.Parse(memberValue.GetType(), filterValue.ToString())
                        : Convert.ChangeType(filterValue, memberValue.GetType(), System.Globalization.CultureInfo.CurrentCulture);
                }
                catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException || e is ArgumentException)
                {
                    return null;
                }
            }

            IComparable comparable = memberValue as IComparable;
            if (comparable != null)
            {
                return comparable.CompareTo(converted);
            }
            return object.Equals(memberValue, converted) ? 0 : (int?)null;
        }
    }

    /// <summary>
    /// Joins its child filters with And or Or; with no children it lets every item pass.
    /// </summary>
    public class CompositeFilterDescriptor : FilterDescriptorBase
    {
        private FilterCompositionLogicalOperator logicalOperator;

        public CompositeFilterDescriptor()
        {
            this.FilterDescriptors = new FilterDescriptorCollection();
        }

        public FilterCompositionLogicalOperator LogicalOperator
        {
            get { return this.logicalOperator; }
            set { this.logicalOperator = value; this.OnPropertyChanged("LogicalOperator"); }
        }

        public FilterDescriptorCollection FilterDescriptors { get; private set; }

        public override Expression CreateFilterExpression(Expression instance)
        {
            Expression result = null;
            foreach (IFilterDescriptor descriptor in this.FilterDescriptors)
            {
                Expression next = descriptor.CreateFilterExpression(instance);
                result = result == null ? next : (this.LogicalOperator == FilterCompositionLogicalOperator.And ? Expression.AndAlso(result, next) : Expression.OrElse(result, next));
            }
            return result ?? Expression.Constant(true);
        }
    }
}
