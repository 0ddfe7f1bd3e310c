using System.Linq;
using Xunit;

namespace Telerik.JustMock.Analyzers.Tests
{
	public class AnalyzerTests
	{
		internal const string Bank = @"namespace Bank
{
	public class Account
	{
		public decimal Balance { get; set; }
		public void Deposit(decimal amount) { }
		public static Account Open() { return new Account(); }
	}

	public class Teller
	{
		public void Pay(Account account)
		{
			account.Deposit(10);
			account.Balance = 0;
			var balance = account.Balance;
			var opened = Account.Open();
		}
	}

	[Fw.TestClass]
	public class TellerTests
	{
		[Fw.TestMethod]
		public void Pays() { new Teller().Pay(Account.Open()); }
	}
}";

		[Fact]
		public void Bank_source_raises_a_mock_offer_per_type_and_an_arrangement_offer_per_public_member_use()
		{
			using (var host = new Host(Bank))
			{
				Assert.Equal(new[]
				{
					"JMC001 3: Create a mock for type name 'Account'",
					"JMC001 10: Create a mock for type name 'Teller'",
					"JMA001 14: Create a mock arrangement for method 'Deposit'",
					"JMA001 15: Create a mock arrangement for property 'Balance'",
					"JMA001 16: Create a mock arrangement for property 'Balance'",
					"JMA001 17: Create a mock arrangement for method 'Open'",
				}, host.Report());
			}
		}

		[Fact]
		public void Test_code_and_value_types_raise_nothing()
		{
			const string source = @"namespace Bank
{
	public struct Money { public decimal Amount; }

	[Fw.TestClass]
	public class MoneyTests
	{
		[Fw.TestMethod]
		public void Adds() { var total = System.Math.Max(new Money().Amount, 1m); }
	}
}";
			using (var host = new Host(source))
			{
				Assert.Empty(host.Report());
			}
		}

		[Theory]
		[InlineData("public class Box<T> { }", "")]
		[InlineData("public interface IStore { }", "IStore")]
		[InlineData("public partial class P { } public partial class P { }", "P")]
		[InlineData("public class T1 { [Fw.Fact] public void F() { } }", "")]
		[InlineData("public class T2 { [Fw.SetUp] public void S() { } }", "")]
		[InlineData("public class T4 { [Fw.Theory] public void F() { } }", "T4")]
		public void Mock_offer_goes_to_non_generic_reference_types_that_are_not_test_classes(string source, string expected)
		{
			using (var host = new Host(source))
			{
				Assert.Equal(expected, string.Join(",", host.Diagnostics().Select(d => d.GetMessage().Split('\'')[1])));
			}
		}

		[Theory]
		// private members, fields and attribute arguments get no offer
		[InlineData("public class C { void P() { } public void Q() { P(); } }", "")]
		[InlineData("public class C { public int f; public void Q() { f = 1; } }", "")]
		[InlineData("public class C { public const string N = \"n\"; public static string S => N; [System.Obsolete(nameof(S))] public void Q() { } }", "")]
		// inside a test method nothing is offered; a helper of the same class still gets it
		[InlineData("public class C { public static int N => 1; [Fw.Fact] public void F() { var x = N; } public int H() { return N; } }", "property 'N'")]
		// a generic method is named with its declared type parameters
		[InlineData("public class C { public T Get<T, U>() { return default(T); } public void Q() { Get<int, string>(); } }", "generic method 'Get<T, U>'")]
		public void Arrangement_offer_goes_to_public_methods_and_properties_outside_tests_and_attributes(string source, string expected)
		{
			using (var host = new Host(source))
			{
				Assert.Equal(expected, string.Join(",", host.Diagnostics().Where(d => d.Id == "JMA001").Select(d => d.GetMessage().Substring("Create a mock arrangement for ".Length))));
			}
		}
	}
}
