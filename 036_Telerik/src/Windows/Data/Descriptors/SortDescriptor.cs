using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using Telerik.Windows.Data.Expressions;

namespace Telerik.Windows.Data
{
    public interface ISortDescriptor : INotifyPropertyChanged
    {
        ListSortDirection SortDirection { get; set; }
    }

    public interface IGroupDescriptor : INotifyPropertyChanged
    {
        ListSortDirection? SortDirection { get; set; }
    }

    /// <summary>
    /// Base of the member-based sort and group descriptors: reads Member of an item.
    /// </summary>
    public abstract class MemberDescriptorBase : INotifyPropertyChanged
    {
        private string member;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Member
        {
            get { return this.member; }
            set { this.member = value; this.OnPropertyChanged("Member"); }
        }

        internal Func<object, object> CreateValueGetter(Type elementType)
        {
            var builder = ExpressionBuilderFactory.MemberAccess(elementType, null, this.Member);
            LambdaExpression lambda = builder.CreateLambdaExpression();
            return BindingToExpressionHelper.CreateUntypedMemberAccessFunc(lambda);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class SortDescriptor : MemberDescriptorBase, ISortDescriptor
    {
        private ListSortDirection sortDirection;

        public ListSortDirection SortDirection
        {
            get { return this.sortDirection; }
            set { this.sortDirection = value; this.OnPropertyChanged("SortDirection"); }
        }
    }

    public class GroupDescriptor : MemberDescriptorBase, IGroupDescriptor
    {
        private ListSortDirection? sortDirection = ListSortDirection.Ascending;

        public ListSortDirection? SortDirection
        {
            get { return this.sortDirection; }
            set { this.sortDirection = value; this.OnPropertyChanged("SortDirection"); }
        }
    }

    public class SortDescriptorCollection : ObservableCollection<ISortDescriptor>
    {
    }

    public class GroupDescriptorCollection : ObservableCollection<IGroupDescriptor>
    {
    }

    /// <summary>
    /// One group of a view: its key and the items that share it.
    /// </summary>
    public class QueryableCollectionViewGroup
    {
        internal QueryableCollectionViewGroup(object key, IList<object> items)
        {
            this.Key = key;
            this.Items = new ReadOnlyCollection<object>(items);
        }

        public object Key { get; private set; }

        public ReadOnlyCollection<object> Items { get; private set; }

        public int ItemCount
        {
            get { return this.Items.Count; }
        }
    }
}
