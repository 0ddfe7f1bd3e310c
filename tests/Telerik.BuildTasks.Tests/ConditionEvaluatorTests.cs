using System;
using Xunit;

namespace Telerik.BuildTasks.Tests
{
    public class ConditionEvaluatorTests
    {
        [Theory]
        [InlineData("A", "A", true)]
        [InlineData("A", "", false)]
        [InlineData("!A", "", true)]
        [InlineData("A and B", "A", false)]
        [InlineData("A or B", "B", true)]
        [InlineData("A or B and C", "A", true)]
        [InlineData("(A or B) and C", "A", false)]
        [InlineData("!(A or B)", "", true)]
        [InlineData("A == B", "", true)]
        [InlineData("A != B", "A", true)]
        [InlineData("true and !false", "", true)]
        [InlineData("true", "true", true)]
        [InlineData("false", "false", false)]
        public void EvaluatesAgainstTheDefinedSymbols(string condition, string defined, bool expected)
        {
            var evaluator = new ConditionEvaluator(defined.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));

            Assert.Equal(expected, evaluator.Evaluate(condition));
        }

        [Fact]
        public void OnlyUnreservedNamesOfAFalseConditionAreMismatched()
        {
            var evaluator = new ConditionEvaluator(new[] { "Known" });

            evaluator.Evaluate("Known or Missing");
            evaluator.Evaluate("Silverlight and Absent");

            Assert.Equal(new[] { "Absent" }, evaluator.MismatchedSymbols);
        }

        [Theory]
        [InlineData("(A", "Parentheses mismatched.")]
        [InlineData("A)", "Parentheses mismatched at position '2'")]
        [InlineData("A B", "Missing operators.")]
        [InlineData("A & B", "Unexpected token at position 2")]
        public void MalformedConditionsThrow(string condition, string message)
        {
            var error = Assert.ThrowsAny<Exception>(() => new ConditionEvaluator().Evaluate(condition));

            Assert.Equal(message, error.Message);
        }
    }
}
