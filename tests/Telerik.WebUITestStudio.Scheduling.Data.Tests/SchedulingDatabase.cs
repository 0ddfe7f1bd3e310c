using System;
using Telerik.WebUITestStudio.Scheduling.Data;
using Tests.Shared;
using Xunit;

namespace Telerik.WebUITestStudio.Scheduling.Data.Tests
{
    /// <summary>
    /// A scheduling database of its own for one test run, on the PostgreSQL server that
    /// SCHEDULING_DB_CONNECTION names; created through DataBaseOperations, dropped at the end.
    /// </summary>
    public sealed class SchedulingDatabase : IDisposable
    {
        public SchedulingDatabase()
        {
            this.ConnectionString = SchedulingTestDatabase.NewConnectionString("scheduling_test_");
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
            SchedulingTestDatabase.Drop(this.ConnectionString, false);
        }
    }

    [CollectionDefinition("scheduling database")]
    public class SchedulingDatabaseCollection : ICollectionFixture<SchedulingDatabase>
    {
    }
}
