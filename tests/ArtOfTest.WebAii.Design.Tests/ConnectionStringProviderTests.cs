using System;
using System.Reflection;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The connection strings that the scheduling database builder (DbConnectionStringBuilder) makes through its providers
    /// (internal to the design assembly, reached by reflection): integrated security leaves the user and password out.
    /// </summary>
    public class ConnectionStringProviderTests
    {
        private static string Build(string provider, string integratedSecurity)
        {
            Type type = typeof(ArtOfTest.WebAii.Design.ProjectModel.FileBasedNode).Assembly
                .GetType("ArtOfTest.WebAii.Design.UI.Scheduling." + provider, true);
            object instance = Activator.CreateInstance(type, true);
            return (string)type.GetMethod("GetConnectionString", BindingFlags.Public | BindingFlags.Instance)
                .Invoke(instance, new object[] { @"host\SQL", "Results", "sa", "pw", integratedSecurity, string.Empty });
        }

        [Theory]
        [InlineData("AdoConnectionStringProvider", "True", @"Data Source=host\SQL;Initial Catalog=Results;Integrated Security=True;")]
        [InlineData("AdoConnectionStringProvider", "False", @"Data Source=host\SQL;Initial Catalog=Results;User ID=sa;Password=pw;")]
        [InlineData("OracleConnectionStringProvider", "False", @"Data Source=host\SQL;User Id=sa;Password=pw;")]
        [InlineData("SqlCeConnectionStringProvider", "True", @"Data Source=host\SQL;Persist Security Info=False;")]
        public void The_builder_gets_the_form_of_the_chosen_database_and_security(string provider, string integratedSecurity, string expected)
        {
            Assert.Equal(expected, Build(provider, integratedSecurity));
        }
    }
}
