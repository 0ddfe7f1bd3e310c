using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Telerik.Windows.Data;
using Xunit;

namespace Telerik.Windows.Data.Tests
{
    public class Row : INotifyPropertyChanged
    {
        private string name;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get { return this.name; }
            set { this.name = value; this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Name")); }
        }

        public int Order { get; set; }

        public bool Visible { get; set; }
    }

    public class QueryableExtensionsTests
    {
        private static IQueryable Rows()
        {
            return new List<Row>
            {
                new Row { Name = "Width", Order = 1, Visible = true },
                new Row { Name = "Height", Order = 1, Visible = true },
                new Row { Name = "Hidden", Order = 0, Visible = false },
                new Row { Name = "Color", Order = 0, Visible = true },
            }.AsQueryable();
        }

        // The property grid orders its definitions by order index, then name, and keeps those that
        // pass the search text and a visibility expression.
        [Fact]
        public void SortsByDescriptorsAndFiltersByMemberAndExpression()
        {
            var sort = new SortDescriptorCollection { new SortDescriptor { Member = "Order" }, new SortDescriptor { Member = "Name" } };
            var filters = new CompositeFilterDescriptorCollection
            {
                new FilterDescriptor("Name", FilterOperator.Contains, "h"),
                new FilterDescriptor<Row> { FilteringExpression = r => r.Visible }
            };

            var result = Rows().Sort(sort).Where(filters).Cast<Row>().Select(r => r.Name);

            Assert.Equal(new[] { "Height", "Width" }, result);
        }

        [Fact]
        public void OrJoinsFiltersAndDescendingSortReverses()
        {
            var sort = new SortDescriptorCollection { new SortDescriptor { Member = "Name", SortDirection = ListSortDirection.Descending } };
            var filters = new CompositeFilterDescriptorCollection { LogicalOperator = FilterCompositionLogicalOperator.Or };
            filters.Add(new FilterDescriptor("Name", FilterOperator.IsEqualTo, "color"));
            filters.Add(new FilterDescriptor<Row> { FilteringExpression = r => !r.Visible });

            Assert.Equal(new[] { "Hidden", "Color" }, Rows().Sort(sort).Where(filters).Cast<Row>().Select(r => r.Name));
            Assert.Equal(4, Rows().Where(new CompositeFilterDescriptorCollection()).Cast<Row>().Count());
        }
    }

    public class ObservableItemCollectionTests
    {
        [Fact]
        public void ReportsPropertyChangesOfItsItemsOnly()
        {
            var kept = new Row { Name = "a" };
            var removed = new Row { Name = "b" };
            var collection = new ObservableItemCollection<Row> { kept, removed };
            var changes = new List<ItemChangedEventArgs<Row>>();
            collection.ItemChanged += (s, e) => changes.Add(e);

            collection.Remove(removed);
            removed.Name = "x";
            kept.Name = "y";

            Assert.Single(changes);
            Assert.Same(kept, changes[0].Item);
            Assert.Equal("Name", changes[0].PropertyName);
        }
    }

    public class WeakEventTests
    {
        private class Listener : IWeakEventListener<ItemChangedEventArgs<Row>>
        {
            public int Received;

            public void ReceiveWeakEvent(object sender, ItemChangedEventArgs<Row> args)
            {
                this.Received++;
            }
        }

        [Fact]
        public void ForwardsUntilUnsubscribed()
        {
            var row = new Row();
            var collection = new ObservableItemCollection<Row> { row };
            var listener = new Listener();
            var token = WeakEvent.Subscribe<ObservableItemCollection<Row>, ItemChangedEventArgs<Row>>("ItemChanged", collection, listener);

            row.Name = "one";
            token.Unsubscribe();
            row.Name = "two";

            Assert.Equal(1, listener.Received);
        }

        [Fact]
        public void UnknownEventIsRefused()
        {
            Assert.Throws<ArgumentException>(() => WeakEvent.Subscribe<ObservableItemCollection<Row>, EventArgs>("Missing", new ObservableItemCollection<Row>(), null));
        }
    }

    public class EnumDataSourceTests
    {
        public enum Shade
        {
            [Display(Name = "Light shade")]
            Light,
            [Description("Dark shade")]
            Dark,
            [Browsable(false)]
            Hidden,
            Plain
        }

        [Fact]
        public void ListsBrowsableMembersWithTheirDisplayNames()
        {
            var members = EnumDataSource.FromType(typeof(Shade?)).ToList();

            Assert.Equal(new[] { "Light shade", "Dark shade", "Plain" }, members.Select(m => m.DisplayName));
            Assert.Equal(Shade.Dark, members[1].Value);
            Assert.Throws<ArgumentException>(() => EnumDataSource.FromType(typeof(int)));
        }
    }
}
