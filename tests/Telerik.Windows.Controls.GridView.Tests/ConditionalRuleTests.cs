using System;
using System.Linq.Expressions;
using Telerik.Windows.Data;
using Xunit;

namespace Telerik.Windows.Controls.GridView.Tests
{
    public class ConditionalRuleTests
    {
        public enum Status
        {
            Active,
            Retired
        }

        public class Product
        {
            public string Name { get; set; }

            public int Stock { get; set; }

            public decimal UnitPrice { get; set; }

            public Status Status { get; set; }

            public double? Discount { get; set; }
        }

        public class Note
        {
            public string Name { get; set; }
        }

        // The grid's style and template rules compile their Condition through FuncCache, once
        // for each item type (RuleBase.IsRuleSatisfiedForItem). Mono's WindowsBase does not run
        // dependency property callbacks, so the rules are followed here from their cache.
        private static bool Satisfies(Expression condition, object item)
        {
            Func<object, bool> predicate = new FuncCache<bool>(condition).GetFunc(item.GetType());
            return predicate != null && predicate(item);
        }

        private static Expression Parse(string condition)
        {
            return (Expression)new ExpressionTypeConverter().ConvertFrom(condition);
        }

        [Theory]
        [InlineData("UnitPrice > 50 && Name != \"Tea\"", true)]
        [InlineData("UnitPrice > 50 && Name != \"Chai\"", false)]
        [InlineData("Stock < 10.5", true)]
        [InlineData("Stock * 2 == 20", true)]
        [InlineData("Status == \"Retired\" || Discount == null", true)]
        [InlineData("Discount > 0.1", false)]
        [InlineData("Abs(0 - UnitPrice) >= 60", true)]
        [InlineData("Name.Length = 4", true)]
        public void ConditionWrittenAsTextIsBoundToTheItemsMembers(string condition, bool expected)
        {
            var item = new Product { Name = "Chai", Stock = 10, UnitPrice = 60m, Status = Status.Active };

            Assert.Equal(expected, Satisfies(Parse(condition), item));
        }

        [Fact]
        public void EachItemTypeIsCompiledOnceAndTypesWithoutTheMembersGetNoPredicate()
        {
            var cache = new FuncCache<bool>(Parse("UnitPrice > 50"));

            Assert.True(cache.GetFunc(typeof(Product))(new Product { UnitPrice = 51 }));
            Assert.Same(cache.GetFunc(typeof(Product)), cache.GetFunc(typeof(Product)));
            Assert.Null(cache.GetFunc(typeof(Note)));
            Assert.Null(new FuncCache<bool>(null).GetFunc(typeof(Product)));
        }

        [Fact]
        public void TypedConditionAppliesOnlyToItemsOfItsType()
        {
            Expression<Func<Product, bool>> condition = p => p.Stock == 0;

            Assert.True(Satisfies(condition, new Product()));
            Assert.False(Satisfies(condition, new Note()));
        }

        [Theory]
        [InlineData("UnitPrice >")]
        [InlineData("(Stock")]
        public void TextThatDoesNotParseIsRefused(string condition)
        {
            Assert.Throws<FormatException>(() => new ExpressionTypeConverter().ConvertFrom(condition));
        }
    }
}
