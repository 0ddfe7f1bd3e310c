using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Telerik.Expressions;
using Telerik.Expressions.Engine;
using Telerik.Windows.Data;
using Telerik.Windows.Data.Expressions;
using Xunit;

namespace Telerik.Windows.Data.Tests
{
    public class Person
    {
        public string Name { get; set; }
        public int Age { get; set; }
        public Person Manager { get; set; }
    }

    public class QueryableCollectionViewTests
    {
        private static ObservableCollection<Person> People()
        {
            var boss = new Person { Name = "Zoe", Age = 50 };
            return new ObservableCollection<Person>
            {
                new Person { Name = "bob", Age = 30, Manager = boss },
                new Person { Name = "Alice", Age = 25, Manager = boss },
                new Person { Name = "Carol", Age = 30 },
                boss
            };
        }

        [Fact]
        public void FiltersAndSortsByDescriptors()
        {
            var view = new QueryableCollectionView(People());
            view.FilterDescriptors.Add(new FilterDescriptor("Age", FilterOperator.IsLessThan, 40));
            view.SortDescriptors.Add(new SortDescriptor { Member = "Age", SortDirection = ListSortDirection.Descending });
            view.SortDescriptors.Add(new SortDescriptor { Member = "Name" });

            Assert.Equal(new[] { "bob", "Carol", "Alice" }, view.Cast<Person>().Select(p => p.Name));
            Assert.Equal(typeof(Person), view.ElementType);
        }

        [Fact]
        public void FollowsSourceAndDescriptorChanges()
        {
            var people = People();
            var filter = new FilterDescriptor("Name", FilterOperator.StartsWith, "c");
            var view = new QueryableCollectionView(people);
            view.FilterDescriptors.Add(filter);
            Assert.Equal(1, view.Count);

            people.Add(new Person { Name = "Chris", Age = 40 });
            Assert.Equal(2, view.Count);

            filter.IsCaseSensitive = true;
            Assert.True(view.IsEmpty);
        }

        [Fact]
        public void GroupsByMember()
        {
            var view = new QueryableCollectionView(People());
            view.GroupDescriptors.Add(new GroupDescriptor { Member = "Age" });

            var groups = view.Groups.Cast<QueryableCollectionViewGroup>().ToList();
            Assert.Equal(new object[] { 25, 30, 50 }, groups.Select(g => g.Key));
            Assert.Equal(2, groups[1].ItemCount);
        }

        private class CountFunction : AggregateFunction
        {
            protected override object CalculateValue(System.Collections.IEnumerable items)
            {
                return items.Cast<object>().Count();
            }
        }

        [Fact]
        public void NestsGroupsByEachDescriptorWithAggregatesOverTheirItems()
        {
            var view = new QueryableCollectionView(People());
            var byAge = new GroupDescriptor { Member = "Age" };
            byAge.AggregateFunctions.Add(new CountFunction { FunctionName = "Count", ResultFormatString = "{0} people" });
            view.GroupDescriptors.Add(byAge);
            view.GroupDescriptors.Add(new GroupDescriptor { Member = "Name", SortDirection = ListSortDirection.Descending });

            var thirty = view.Groups.Cast<QueryableCollectionViewGroup>().Single(g => 30.Equals(g.Key));
            Assert.True(thirty.HasSubgroups);
            Assert.Equal(new object[] { "Carol", "bob" }, thirty.Subgroups.Select(g => g.Key));
            var carol = (QueryableCollectionViewGroup)thirty.Subgroups[0];
            Assert.Equal(2, carol.Level);
            Assert.Equal(new IGroup[] { thirty, carol }, carol.ParentsAndSelf());
            Assert.Equal("2 people", thirty.AggregateResults.Single().FormattedValue);
            Assert.Equal(new[] { "Carol", "bob" }, ((IGroup)thirty).Leaves().Cast<Person>().Select(p => p.Name));
        }

        [Fact]
        public void SuspendedDescriptorChangesRefreshTheViewOnceOnResume()
        {
            var view = new QueryableCollectionView(People());
            int resets = 0;
            view.CollectionChanged += (s, e) => resets++;

            view.FilterDescriptors.SuspendNotifications();
            view.FilterDescriptors.AddRange(new IFilterDescriptor[] { new FilterDescriptor("Age", FilterOperator.IsLessThan, 50), new FilterDescriptor("Name", FilterOperator.Contains, "o") });
            Assert.Equal(0, resets);
            view.FilterDescriptors.ResumeNotifications();

            Assert.Equal(1, resets);
            Assert.Equal(new[] { "bob", "Carol" }, view.Cast<Person>().Select(p => p.Name));

            ((FilterDescriptor)view.FilterDescriptors[1]).Value = "a";
            Assert.Equal(new[] { "Alice", "Carol" }, view.Cast<Person>().Select(p => p.Name));
        }

        [Fact]
        public void ClearedFilterNoLongerRefreshesTheView()
        {
            var view = new QueryableCollectionView(People());
            var filter = new FilterDescriptor("Age", FilterOperator.IsLessThan, 50);
            view.FilterDescriptors.Add(filter);
            view.FilterDescriptors.Clear();
            int resets = 0;
            view.CollectionChanged += (s, e) => resets++;

            filter.Value = 10;

            Assert.Equal(0, resets);
        }

        [Fact]
        public void CompositeFilterJoinsWithOr()
        {
            var composite = new CompositeFilterDescriptor { LogicalOperator = FilterCompositionLogicalOperator.Or };
            composite.FilterDescriptors.Add(new FilterDescriptor("Name", FilterOperator.IsEqualTo, "alice"));
            composite.FilterDescriptors.Add(new FilterDescriptor("Age", FilterOperator.IsGreaterThanOrEqualTo, "50"));
            var view = new QueryableCollectionView(People());
            view.FilterDescriptors.Add(composite);

            Assert.Equal(new[] { "Alice", "Zoe" }, view.Cast<Person>().Select(p => p.Name));
        }

        [Theory]
        [InlineData(FilterOperator.Contains, "ar", new[] { "Carol" })]
        [InlineData(FilterOperator.DoesNotContain, "o", new[] { "Alice" })]
        [InlineData(FilterOperator.IsNotEqualTo, "BOB", new[] { "Alice", "Carol", "Zoe" })]
        [InlineData(FilterOperator.IsContainedIn, "Carolina", new[] { "Carol" })]
        public void StringOperatorsIgnoreCaseByDefault(FilterOperator op, string value, string[] expected)
        {
            var view = new QueryableCollectionView(People());
            view.FilterDescriptors.Add(new FilterDescriptor("Name", op, value));

            Assert.Equal(expected, view.Cast<Person>().Select(p => p.Name).OrderBy(n => n));
        }

        [Fact]
        public void NullStepOfMemberPathIsLifted()
        {
            var view = new QueryableCollectionView(People());
            view.FilterDescriptors.Add(new FilterDescriptor("Manager.Name", FilterOperator.IsNull, null));

            Assert.Equal(new[] { "Carol", "Zoe" }, view.Cast<Person>().Select(p => p.Name));
        }
    }

    public class DataItemCollectionTests
    {
        // A control's items keep its filters and sorts when it is given a new source.
        [Fact]
        public void DescriptorsCarryOverToEachNewSource()
        {
            var items = new DataItemCollection();
            items.FilterDescriptors.Add(new FilterDescriptor("Age", FilterOperator.IsGreaterThan, 26));
            items.SortDescriptors.Add(new SortDescriptor { Member = "Name" });

            items.SetItemsSource(new List<Person> { new Person { Name = "Zoe", Age = 50 }, new Person { Name = "Al", Age = 20 }, new Person { Name = "Bo", Age = 30 } });
            Assert.Equal(new[] { "Bo", "Zoe" }, items.Cast<Person>().Select(p => p.Name));

            items.SetItemsSource(new List<Person> { new Person { Name = "Cy", Age = 40 }, new Person { Name = "Ann", Age = 60 } });
            Assert.Equal(new[] { "Ann", "Cy" }, items.Cast<Person>().Select(p => p.Name));
        }

        [Fact]
        public void CancelledNewItemLeavesTheSource()
        {
            var source = new List<Person> { new Person { Name = "Al" } };
            var items = new DataItemCollection();
            items.SetItemsSource(source);

            var added = (Person)items.AddNew();
            Assert.True(items.IsAddingNew);
            Assert.Same(added, source[1]);

            items.CancelNew();
            Assert.False(items.IsAddingNew);
            Assert.Single(source);
        }

        public abstract class Shape
        {
        }

        public class Circle : Shape
        {
        }

        // A control's new rows are made as the item type it names, when its source holds an abstract type.
        [Fact]
        public void NewItemsAreMadeAsTheNamedItemType()
        {
            var source = new List<Shape>();
            var items = new DataItemCollection();
            items.SetItemsSource(source);
            Assert.False(items.CanAddNew);

            items.ItemType = typeof(Circle);

            Assert.True(items.CanAddNew);
            Assert.IsType<Circle>(items.AddNew());
            Assert.IsType<Circle>(Assert.Single(source));
        }

        [Fact]
        public void CurrencyStaysWithinTheItems()
        {
            var items = new DataItemCollection();
            items.SetItemsSource(new List<Person> { new Person { Name = "Al" }, new Person { Name = "Bo" } });

            Assert.True(items.IsCurrentBeforeFirst);
            Assert.True(items.MoveCurrentToLast());
            Assert.Equal("Bo", ((Person)items.CurrentItem).Name);
            Assert.False(items.MoveCurrentToNext());
            Assert.True(items.IsCurrentAfterLast);
        }
    }

    public class ExpressionBuilderTests
    {
        [Fact]
        public void MemberAccessReadsPropertyPath()
        {
            var builder = ExpressionBuilderFactory.MemberAccess(typeof(Person), null, "Manager.Age");
            var getter = BindingToExpressionHelper.CreateUntypedMemberAccessFunc(builder.CreateLambdaExpression());

            Assert.Equal(50, getter(new Person { Manager = new Person { Age = 50 } }));
            Assert.Equal(0, getter(new Person()));
        }

        [Fact]
        public void DataRowViewFieldIsReadAsNullable()
        {
            var table = new DataTable();
            table.Columns.Add("Count", typeof(int));
            table.Rows.Add(DBNull.Value);
            table.Rows.Add(7);
            var builder = (DataRowViewFieldAccessExpressionBuilder)ExpressionBuilderFactory.MemberAccess(typeof(DataRowView), typeof(int), "Count");
            var getter = BindingToExpressionHelper.CreateUntypedMemberAccessFunc(builder.CreateLambdaExpression());

            Assert.Equal(typeof(int?), builder.ColumnDataType);
            Assert.Null(getter(table.DefaultView[0]));
            Assert.Equal(7, getter(table.DefaultView[1]));
        }

        [Theory]
        [InlineData("N2", "{0:N2}")]
        [InlineData("Total: {0}", "Total: {0}")]
        public void PrepareStringFormatWrapsBareFormats(string format, string expected)
        {
            Assert.Equal(expected, BindingToExpressionHelper.PrepareStringFormat(format));
        }

        [Fact]
        public void InvalidPropertyPathGivesNoItemProperty()
        {
            Assert.Null(ItemPropertyInfoHelper.GetItemProperty("Manager.Missing", typeof(Person)));
            Assert.Equal(typeof(int), ItemPropertyInfoHelper.GetItemProperty("Manager.Age", typeof(Person)).PropertyType);
        }
    }

    public class ExpressionEngineTests
    {
        [Fact]
        public void ParsingTextRaisesExpressionParsed()
        {
            var model = new ExpressionParserModel();
            ExpressionParsedEventArgs parsed = null;
            model.ExpressionParsed += (s, e) => parsed = e;

            model.ExpressionText = "Max(a.b, 2) * (3 + x) >= 10 && !done";

            Assert.False(parsed.HasErrors);
            Assert.Equal(ExpressionNodeKind.Binary, parsed.Expression.Kind);
            Assert.Equal("&&", parsed.Expression.Name);
        }

        [Theory]
        [InlineData("1 +")]
        [InlineData("(1")]
        [InlineData("\"open")]
        [InlineData("")]
        public void ErrorsAreReportedThroughTheModel(string text)
        {
            var model = new ExpressionParserModel();
            var spans = new List<SourceSpan>();
            model.ErrorReported += (s, e) => spans.Add(e.Span);

            model.ExpressionText = text;

            Assert.True(model.HasErrors);
            Assert.NotEmpty(spans);
        }

        [Fact]
        public void ScopeSeesParentDefinitions()
        {
            var engine = new ExpressionEngine();
            engine.Scope.Variables.Add(new VariableDefinition("x", typeof(int)));

            Assert.Contains(engine.Scope.EffectiveFunctions(), f => f.Name == "Max");
            Assert.Equal(new[] { "x" }, engine.Scope.EffectiveVariables().Select(v => v.Name));
            Assert.Empty(engine.Runtime.GlobalScope.Variables);
        }
    }
}
