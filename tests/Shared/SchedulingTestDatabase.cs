using System;
using Npgsql;

namespace Tests.Shared
{
    // A scheduling database of a test run's own on the PostgreSQL server that SCHEDULING_DB_CONNECTION names: its
    // connection string, and its drop at the end.
    public static class SchedulingTestDatabase
    {
        public const string Setting = "SCHEDULING_DB_CONNECTION";

        // The connection string of a new database named by the prefix and a new guid (not created here).
        public static string NewConnectionString(string prefix)
        {
            string server = Environment.GetEnvironmentVariable(Setting);
            if (string.IsNullOrEmpty(server))
            {
                throw new InvalidOperationException(Setting + " is not set: these tests need a PostgreSQL server on this machine. "
                    + "Start one as the README says and set " + Setting + "=\"Host=127.0.0.1;Port=55432;Username=postgres\".");
            }
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder(server);
            builder.Database = prefix + Guid.NewGuid().ToString("N");
            return builder.ConnectionString;
        }

        // Drops the database, after ending the sessions that other processes still hold on it where asked.
        public static void Drop(string connectionString, bool endSessions)
        {
            NpgsqlConnection.ClearAllPools();
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder(connectionString);
            string name = builder.Database;
            builder.Database = "postgres";
            using (NpgsqlConnection connection = new NpgsqlConnection(builder.ConnectionString))
            {
                connection.Open();
                if (endSessions)
                {
                    using (NpgsqlCommand terminate = new NpgsqlCommand("SELECT pg_terminate_backend(pid) FROM pg_stat_activity WHERE datname = @name", connection))
                    {
                        terminate.Parameters.AddWithValue("name", name);
                        terminate.ExecuteNonQuery();
                    }
                }
                using (NpgsqlCommand command = new NpgsqlCommand("DROP DATABASE IF EXISTS \"" + name + "\"", connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
