using System;
using Npgsql;
using Telerik.WebUITestStudio.Scheduling.Data;
using Xunit;

namespace Telerik.WebUITestStudio.Scheduling.Data.Tests
{
    /// <summary>
    /// A scheduling database of its own for one test run, on the PostgreSQL server that
    /// SCHEDULING_DB_CONNECTION names; created through DataBaseOperations, dropped at the end.
    /// </summary>
    public sealed class SchedulingDatabase : IDisposable
    {
        public const string Setting = "SCHEDULING_DB_CONNECTION";

        public SchedulingDatabase()
        {
            string server = Environment.GetEnvironmentVariable(Setting);
            if (string.IsNullOrEmpty(server))
            {
                throw new InvalidOperationException(Setting + " is not set: these tests need a PostgreSQL server on this machine. "
                    + "Start one as the README says and set " + Setting + "=\"Host=127.0.0.1;Port=55432;Username=postgres\".");
            }
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder(server);
            builder.Database = "scheduling_test_" + Guid.NewGuid().ToString("N");
            this.ConnectionString = builder.ConnectionString;
            // Every backend kind is served by the ORM stand-in's PostgreSQL; SQL Server is the kind
            // the service names first.
            DataBaseOperations.CreateOrUpdateDataBase(this.ConnectionString, DataBases.MSSQL);
        }

        public string ConnectionString { get; private set; }

        /// <summary>A new manager, as the service makes after creating the database.</summary>
        public DataManager NewManager()
        {
            return new DataManager(this.ConnectionString);
        }

        public void Dispose()
        {
            NpgsqlConnection.ClearAllPools();
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder(this.ConnectionString);
            string name = builder.Database;
            builder.Database = "postgres";
            using (NpgsqlConnection connection = new NpgsqlConnection(builder.ConnectionString))
            {
                connection.Open();
                using (NpgsqlCommand command = new NpgsqlCommand("DROP DATABASE IF EXISTS \"" + name + "\"", connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }
    }

    [CollectionDefinition("scheduling database")]
    public class SchedulingDatabaseCollection : ICollectionFixture<SchedulingDatabase>
    {
    }
}
