using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Expression = System.Linq.Expressions.Expression;
using System.Windows;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Sorts the items by a column: by the column's sort member.
    /// </summary>
    public class ColumnSortDescriptor : DependencyObject, ISortDescriptor
    {
        public static readonly DependencyProperty ColumnProperty =
            DependencyProperty.Register("Column", typeof(GridViewColumn), typeof(ColumnSortDescriptor), new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty SortDirectionProperty =
            DependencyProperty.Register("SortDirection", typeof(ListSortDirection), typeof(ColumnSortDescriptor), new PropertyMetadata(ListSortDirection.Ascending, OnPropertyChanged));

        public event PropertyChangedEventHandler PropertyChanged;

        public GridViewColumn Column
        {
            get { return (GridViewColumn)this.GetValue(ColumnProperty); }
            set { this.SetValue(ColumnProperty, value); }
        }

        public ListSortDirection SortDirection
        {
            get { return (ListSortDirection)this.GetValue(SortDirectionProperty); }
            set { this.SetValue(SortDirectionProperty, value); }
        }

        public Expression CreateSortKeyExpression(ParameterExpression itemExpression)
        {
            string member = this.Column != null ? this.Column.EffectiveSortMemberPath : null;
            return new SortDescriptor { Member = member }.CreateSortKeyExpression(itemExpression);
        }

        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var handler = ((ColumnSortDescriptor)d).PropertyChanged;
            if (handler != null)
            {
                handler(d, new PropertyChangedEventArgs(e.Property.Name));
            }
        }
    }

    /// <summary>
    /// Groups the items by a column: by the column's group member, headed with its group header
    /// format.
    /// </summary>
    public class ColumnGroupDescriptor : DependencyObject, IGroupDescriptor
    {
        public static readonly DependencyProperty ColumnProperty =
            DependencyProperty.Register("Column", typeof(GridViewColumn), typeof(ColumnGroupDescriptor), new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty SortDirectionProperty =
            DependencyProperty.Register("SortDirection", typeof(ListSortDirection?), typeof(ColumnGroupDescriptor), new PropertyMetadata(ListSortDirection.Ascending, OnPropertyChanged));

        public event PropertyChangedEventHandler PropertyChanged;

        public GridViewColumn Column
        {
            get { return (GridViewColumn)this.GetValue(ColumnProperty); }
            set { this.SetValue(ColumnProperty, value); }
        }

        public ListSortDirection? SortDirection
        {
            get { return (ListSortDirection?)this.GetValue(SortDirectionProperty); }
            set { this.SetValue(SortDirectionProperty, value); }
        }

        public string EffectiveGroupHeaderFormatString
        {
            get { return this.Column != null ? this.Column.EffectiveGroupHeaderFormatString : "{0}"; }
        }

        public Expression CreateGroupKeyExpression(ParameterExpression itemExpression)
        {
            string member = this.Column != null ? this.Column.EffectiveGroupMemberPath : null;
            return ((IGroupDescriptor)new GroupDescriptor { Member = member }).CreateGroupKeyExpression(itemExpression);
        }

        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var handler = ((ColumnGroupDescriptor)d).PropertyChanged;
            if (handler != null)
            {
                handler(d, new PropertyChangedEventArgs(e.Property.Name));
            }
        }
    }

    public static class SortingStateExtensions
    {
        /// <summary>
        /// A column sort descriptor in the state's direction; none for the unsorted state.
        /// </summary>
        public static ColumnSortDescriptor CreateSortDescriptor(this SortingState state)
        {
            if (state == SortingState.None)
            {
                return null;
            }

            return new ColumnSortDescriptor { SortDirection = state == SortingState.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending };
        }
    }
}
