using System.Linq;
using Microsoft.CodeAnalysis;
using Telerik.JustMock.CodeFixes;
using Xunit;

namespace Telerik.JustMock.Analyzers.Tests
{
	public class CodeFixTests
	{
		private const string Comment = "// This arrangement assumes existance of mock instance 'mockAccount' created with Mock.Create\n";

		[Fact]
		public void Mock_fix_previews_a_mock_creation_and_leaves_the_source_as_it_was()
		{
			using (var host = new Host(AnalyzerTests.Bank))
			{
				var diagnostic = host.Diagnostics().Where(d => d.Id == "JMC001").OrderBy(d => d.Location.SourceSpan.Start).First();
				var operations = host.Fix(new CreateClassMockCodeFixProvider(), diagnostic);

				Assert.Equal("var mockAccount = Mock.Create<Account>();", Host.Snippet(operations.Single()));
				host.Apply(operations);
				Assert.Equal(AnalyzerTests.Bank, host.CurrentText);
			}
		}

		[Theory]
		[InlineData(14, Comment + "Mock.Arrange(() => mockAccount.Deposit(10));")]
		[InlineData(15, Comment + "Mock.ArrangeSet(() => mockAccount.Balance = 0);")]
		[InlineData(16, Comment + "Mock.Arrange(() => mockAccount.Balance);")]
		[InlineData(17, "Mock.Arrange(() => Account.Open());")]
		public void Arrangement_fix_previews_an_arrangement_and_leaves_the_source_as_it_was(int line, string expected)
		{
			using (var host = new Host(AnalyzerTests.Bank))
			{
				var diagnostic = host.Diagnostics().Single(d => d.Id == "JMA001" && d.Location.GetLineSpan().StartLinePosition.Line + 1 == line);
				var operations = host.Fix(new CreateMethodMockArrangementFixProvider(), diagnostic);

				Assert.Equal(expected, Host.Snippet(operations.Single()));
				host.Apply(operations);
				Assert.Equal(AnalyzerTests.Bank, host.CurrentText);
			}
		}

		[Theory]
		// a bare property of the same class is arranged on the mock of that class
		[InlineData("public class C { public int P { get; set; } public int Q() { return P; } }", "Mock.Arrange(() => mockC.P);")]
		// a generic method call has no arrangement yet: the preview says so
		[InlineData("public class C { public T Get<T>() { return default(T); } public void Q() { Get<int>(); } }", "// This scenario is still not supported, please contact Telerik Support")]
		public void Arrangement_fix_for_names_without_a_receiver(string source, string expected)
		{
			using (var host = new Host(source))
			{
				var diagnostic = host.Diagnostics().Single(d => d.Id == "JMA001");
				var snippet = Host.Snippet(host.Fix(new CreateMethodMockArrangementFixProvider(), diagnostic).Single());

				Assert.EndsWith(expected, snippet);
			}
		}

		[Fact]
		public void Arrangement_fix_for_a_call_leaves_the_member_access_of_its_argument_in_the_argument()
		{
			using (var host = new Host("public class C { public int P { get; set; } public void D(int x) { } public void Q(C c) { D(c.P); } }"))
			{
				var diagnostic = host.Diagnostics().Single(d => d.Id == "JMA001" && d.GetMessage().Contains("method 'D'"));
				var snippet = Host.Snippet(host.Fix(new CreateMethodMockArrangementFixProvider(), diagnostic).Single());

				Assert.EndsWith("Mock.Arrange(() => mockC.D(c.P));", snippet);
			}
		}
	}
}
