using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// A view that filters, sorts and groups by descriptors.
    /// </summary>
    public interface IQueryableCollectionView
    {
        CompositeFilterDescriptorCollection FilterDescriptors { get; }

        SortDescriptorCollection SortDescriptors { get; }

        GroupDescriptorCollection GroupDescriptors { get; }
    }

    /// <summary>
    /// A source that gives its items as a query.
    /// </summary>
    public interface IQueryableSource
    {
        IQueryable Queryable { get; }
    }

    /// <summary>
    /// The base of the item types made at run time for dynamic queries.
    /// </summary>
    public abstract class DynamicClass
    {
    }

    /// <summary>
    /// A view whose items are loaded by index. This view reads its source at once, so every
    /// index of it is loaded.
    /// </summary>
    public class VirtualQueryableCollectionView : QueryableCollectionView
    {
        public VirtualQueryableCollectionView(IEnumerable sourceCollection)
            : base(sourceCollection)
        {
        }

        public IEnumerable<int> LoadedIndexes
        {
            get { return Enumerable.Range(0, this.Count); }
        }
    }

    internal static class SortDescriptionExtensions
    {
        /// <summary>
        /// The sort descriptor of a collection view's sort description.
        /// </summary>
        public static ISortDescriptor AsSortDescriptor(this SortDescription sortDescription)
        {
            return new SortDescriptor { Member = sortDescription.PropertyName, SortDirection = sortDescription.Direction };
        }
    }

    internal static class QueryProviderExtensions
    {
        /// <summary>
        /// The provider runs the query over objects in memory.
        /// </summary>
        public static bool IsLinqToObjectsProvider(this IQueryProvider provider)
        {
            return provider != null && provider.GetType().IsGenericType && provider.GetType().GetGenericTypeDefinition() == typeof(EnumerableQuery<>);
        }
    }

    internal static class DataSetExtensions
    {
        /// <summary>
        /// The table the member names, else the first table.
        /// </summary>
        public static DataTable GetDefaultTable(this DataSet dataSet, string dataMember)
        {
            if (!string.IsNullOrEmpty(dataMember) && dataSet.Tables.Contains(dataMember))
            {
                return dataSet.Tables[dataMember];
            }

            return dataSet.Tables.Count > 0 ? dataSet.Tables[0] : null;
        }

        /// <summary>
        /// The rows of the table as row views, which bindings and the view read by column.
        /// </summary>
        public static IEnumerable ToEnumerableCollection(this DataTable dataTable)
        {
            return dataTable.DefaultView;
        }
    }

    internal static class CollectionExtensions
    {
        public static ReadOnlyCollection<T> ToReadOnlyCollection<T>(this IEnumerable<T> source)
        {
            return new ReadOnlyCollection<T>(source.ToList());
        }

        public static void AddRange<T>(this IList<T> list, IEnumerable<T> items)
        {
            foreach (T item in items.ToList())
            {
                list.Add(item);
            }
        }
    }
}
