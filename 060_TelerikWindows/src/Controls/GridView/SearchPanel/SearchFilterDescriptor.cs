/*
 * Builds a search filter for one search value that is checked against every given column. It wraps
 * a CompositeFilterDescriptor holding one FilterDescriptor per column. A positive search ORs
 * Contains for string columns and IsEqualTo for the rest, so a row passes when any column matches.
 * A negative search ANDs DoesNotContain and IsNotEqualTo, so a row passes only when no column
 * matches. Setting FilterValue converts the text to each column's data type, and an empty value
 * yields a constant true expression that lets every row through.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView.SearchPanel
{
    internal class SearchFilterDescriptor : FilterDescriptorBase
    {
        private static readonly ConstantExpression TrueExpression = Expression.Constant(true);

        private CompositeFilterDescriptor compositeFilterDescriptor;
        private string filterValue;

        public SearchFilterDescriptor(IEnumerable<GridViewBoundColumnBase> columns, FilterOpeatorType filterOperatorType)
        {
            // The composite is built while filterValue is still null, so each column filter starts
            // with a null value. An object initializer that sets FilterValue then fills in the
            // converted values.
            this.CreateCompositeFilterDescriptor(columns, filterOperatorType);
        }

        private void CreateCompositeFilterDescriptor(IEnumerable<GridViewBoundColumnBase> columns, FilterOpeatorType filterOperatorType)
        {
            this.compositeFilterDescriptor = new CompositeFilterDescriptor();
            this.compositeFilterDescriptor.LogicalOperator = filterOperatorType == FilterOpeatorType.Positive ?
                FilterCompositionLogicalOperator.Or : FilterCompositionLogicalOperator.And;

            // An empty column sequence leaves the composite with no child descriptors.
            foreach (var column in columns)
            {
                this.compositeFilterDescriptor.FilterDescriptors.Add(this.CreateFilterForColumn(column, filterOperatorType));
            }
        }

        public string FilterValue
        {
            get
            {
                return this.filterValue;
            }

            set
            {
                // Only a changed value triggers reconversion and the change notification.
                if (this.filterValue != value)
                {
                    this.filterValue = value;
                    this.UpdateCompositeFilterValues();
                    this.OnPropertyChanged("FilterValue");
                }
            }
        }

        public override Expression CreateFilterExpression(Expression parameterExpression)
        {
            if (string.IsNullOrEmpty(this.FilterValue))
            {
                // Null or empty text matches every row instead of building the per-column checks.
                return SearchFilterDescriptor.TrueExpression;
            }

            return this.compositeFilterDescriptor.CreateFilterExpression(parameterExpression);
        }

        private IFilterDescriptor CreateFilterForColumn(GridViewBoundColumnBase column, FilterOpeatorType filterOperatorType)
        {
            Type dataType = column.DataType;
            FilterOperator filterOperator = GetFilterOperatorForType(dataType, filterOperatorType);
            // A null value is kept. A non-null string is kept when string is assignable from the
            // column's data type, which holds for string columns, and any other column gets
            // UnsetValue. For example, text "abc" on an int column gives UnsetValue.
            object filterValue = this.filterValue != null && this.filterValue.GetType().IsAssignableFrom(column.DataType) || this.filterValue == null ?
                this.filterValue : OperatorValueFilterDescriptorBase.UnsetValue;
            string filterDescriptorMember = GetFilterDescriptorMember(column);

            return new FilterDescriptor(filterDescriptorMember, filterOperator, filterValue)
            {
                MemberType = column.DataType
            };
        }

        private static FilterOperator GetFilterOperatorForType(Type dataType, FilterOpeatorType filterOperatorType)
        {
            if (filterOperatorType == FilterOpeatorType.Positive)
            {
                return dataType == typeof(string) ? FilterOperator.Contains : FilterOperator.IsEqualTo;
            }

            return dataType == typeof(string) ? FilterOperator.DoesNotContain : FilterOperator.IsNotEqualTo;
        }

        private static string GetFilterDescriptorMember(GridViewBoundColumnBase column)
        {
            if (column != null)
            {
                // Uses the binding path when the column has a DataMemberBinding, otherwise its
                // UniqueName.
                return column.DataMemberBinding == null ? column.UniqueName : column.DataMemberBinding.Path.Path;
            }
            return string.Empty;
        }

        internal void UpdateCompositeFilterDescriptor(IEnumerable<GridViewBoundColumnBase> columns, bool isPositiveFilterOperator)
        {
            // Rebuilds every column filter for the given columns and operator type, replacing the
            // previous composite.
            this.CreateCompositeFilterDescriptor(columns, isPositiveFilterOperator ? FilterOpeatorType.Positive : FilterOpeatorType.Negative);
        }

        private void UpdateCompositeFilterValues()
        {
            // Each child is a FilterDescriptor, since CreateCompositeFilterDescriptor adds only
            // those.
            foreach (FilterDescriptor filterDescriptor in this.compositeFilterDescriptor.FilterDescriptors)
            {
                Type dataType = filterDescriptor.MemberType;

                // Starts from the type's default value (0 for int, null for reference types)
                // before attempting the conversion below.
                object value = DefaultValue(dataType);

                if (dataType != null)
                {
                    try
                    {
                        // A nullable type converts to its underlying type, so an int? column
                        // converts "42" as an int.
                        Type type = Nullable.GetUnderlyingType(dataType) ?? dataType;
                        // Conversion uses the invariant culture. On an int column, "42" gives 42,
                        // "abc" throws FormatException and "99999999999" throws OverflowException;
                        // each failure below sets UnsetValue.
                        value = Convert.ChangeType(this.FilterValue, type, CultureInfo.InvariantCulture);
                        // A successful conversion is recorded in SearchTextParser under this text
                        // and type. The manager clears these records when the search becomes
                        // empty.
                        SearchTextParser.SaveParsedValueForDataType(this.FilterValue, type, value);
                    }
                    catch (InvalidCastException)
                    {
                        value = OperatorValueFilterDescriptorBase.UnsetValue;
                    }
                    catch (FormatException)
                    {
                        value = OperatorValueFilterDescriptorBase.UnsetValue;
                    }
                    catch (OverflowException)
                    {
                        value = OperatorValueFilterDescriptorBase.UnsetValue;
                    }

                    // For members assignable from DateTime, a current-culture DateTime.TryParse
                    // overrides the invariant result when it succeeds, so locally formatted dates
                    // still match.
                    if (filterDescriptor.MemberType.IsAssignableFrom(typeof(DateTime)))
                    {
                        DateTime date;
                        if (DateTime.TryParse(this.FilterValue, out date))
                        {
                            value = date;
                        }
                    }
                }
                else
                {
                    // A descriptor with no member type gets UnsetValue.
                    value = OperatorValueFilterDescriptorBase.UnsetValue;
                }

                filterDescriptor.Value = value;
            }
        }

        private static object DefaultValue(Type type)
        {
            // Activator.CreateInstance yields the zero-initialized default of a value type.
            if (type != null && type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }

            return null;
        }
    }
}
