// Stands in for the ORM's backend settings and schema handling (Telerik.OpenAccess.BackendConfiguration,
// Database, ISchemaHandler): the members part 085 calls to create a database and bring its tables up to the
// model. Every backend name is served by PostgreSQL, the one database server here; the connection string is
// Npgsql's ("Host=127.0.0.1;Port=...;Database=...;Username=...") or the name of one in the application
// configuration. A database is created through the server's "postgres" database with the same credentials.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using Npgsql;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess
{
    public class BackendConfiguration
    {
        public BackendConfiguration()
        {
            this.Runtime = new RuntimeSettings();
        }

        /// <summary>The backend's name ("mssql", "mysql"...); all are served by PostgreSQL here.</summary>
        public string Backend { get; set; }

        public RuntimeSettings Runtime { get; private set; }

        public class RuntimeSettings
        {
            /// <summary>Lets one context be used from several threads: its calls are then taken one at a time.</summary>
            public bool SupportConcurrentThreadsInScope { get; set; }

            /// <summary>How long a statement waits for a lock before it fails (PostgreSQL's lock_timeout); 0 waits on.</summary>
            public int LockTimeoutMSec { get; set; }
        }
    }

    /// <summary>Settings of a schema update script; none are needed here.</summary>
    public class SchemaUpdateSettings
    {
    }

    /// <summary>A database and the model kept in it.</summary>
    public class Database : IDisposable
    {
        private readonly Store store;

        private Database(Store store)
        {
            this.store = store;
        }

        public static Database Get(string connectionId, BackendConfiguration backendConfiguration, MetadataContainer model)
        {
            return new Database(new Store(connectionId, backendConfiguration, model));
        }

        public ISchemaHandler GetSchemaHandler()
        {
            return new SchemaHandler(this.store);
        }

        public void Dispose()
        {
        }
    }

    public interface ISchemaHandler : IDisposable
    {
        bool DatabaseExists();

        void CreateDatabase();

        /// <summary>The DDL that brings the database's tables up to the model's flagged types; empty when none is needed.</summary>
        string CreateUpdateDDLScript(SchemaUpdateSettings properties);

        void ExecuteDDLScript(string script);
    }

    internal class SchemaHandler : ISchemaHandler
    {
        private readonly Store store;

        internal SchemaHandler(Store store)
        {
            this.store = store;
        }

        public bool DatabaseExists()
        {
            using (NpgsqlConnection connection = this.store.OpenServerConnection())
            using (NpgsqlCommand command = new NpgsqlCommand("SELECT 1 FROM pg_database WHERE datname = @name", connection))
            {
                command.Parameters.AddWithValue("name", this.store.DatabaseName);
                return command.ExecuteScalar() != null;
            }
        }

        public void CreateDatabase()
        {
            // CREATE DATABASE takes no parameter for the name: it goes in as a quoted identifier.
            using (NpgsqlConnection connection = this.store.OpenServerConnection())
            using (NpgsqlCommand command = new NpgsqlCommand("CREATE DATABASE " + Store.Quote(this.store.DatabaseName), connection))
            {
                command.ExecuteNonQuery();
            }
        }

        public string CreateUpdateDDLScript(SchemaUpdateSettings properties)
        {
            Dictionary<string, HashSet<string>> existing = this.ReadColumns();
            StringBuilder script = new StringBuilder();
            foreach (IGrouping<MetaPersistentType, MetaPersistentType> table in this.store.Model.PersistentTypes.GroupBy(t => t.Root))
            {
                if (!table.Any(t => t.ShouldUpdateSchema))
                {
                    continue;
                }
                MetaPersistentType root = table.Key;
                List<KeyValuePair<string, string>> columns = new List<KeyValuePair<string, string>>();
                columns.Add(new KeyValuePair<string, string>(root.KeyColumn, "uuid"));
                columns.Add(new KeyValuePair<string, string>(MetadataBuilder.ClassColumn, "text"));
                foreach (MetaMember member in table.SelectMany(t => t.Members))
                {
                    string sqlType = member is MetaValueMember ? ((MetaValueMember)member).SqlType
                        : ((MetaNavigationMember)member).IsCollection ? null : "uuid";
                    if (sqlType != null && !columns.Any(c => c.Key == member.Name))
                    {
                        columns.Add(new KeyValuePair<string, string>(member.Name, sqlType));
                    }
                }
                AddTable(script, existing, root.TableName, columns, root.KeyColumn);
            }

            foreach (MetaNavigationMember member in this.store.Model.PersistentTypes.SelectMany(t => t.Members).OfType<MetaNavigationMember>())
            {
                MetaJoinTableAssociation join = member.Association as MetaJoinTableAssociation;
                if (join != null && join.ShouldUpdateSchema)
                {
                    AddTable(script, existing, join.TableName, new[]
                    {
                        new KeyValuePair<string, string>(Store.OwnerColumn, "uuid"),
                        new KeyValuePair<string, string>(Store.ItemColumn, "uuid"),
                        new KeyValuePair<string, string>(Store.PositionColumn, "integer"),
                    }, null);
                }
            }
            return script.ToString();
        }

        public void ExecuteDDLScript(string script)
        {
            using (NpgsqlConnection connection = this.store.OpenConnection())
            using (NpgsqlCommand command = new NpgsqlCommand(script, connection))
            {
                command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
        }

        private Dictionary<string, HashSet<string>> ReadColumns()
        {
            Dictionary<string, HashSet<string>> tables = new Dictionary<string, HashSet<string>>();
            using (NpgsqlConnection connection = this.store.OpenConnection())
            using (NpgsqlCommand command = new NpgsqlCommand(
                "SELECT table_name, column_name FROM information_schema.columns WHERE table_schema = current_schema()", connection))
            using (NpgsqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    HashSet<string> columns;
                    if (!tables.TryGetValue(reader.GetString(0), out columns))
                    {
                        tables[reader.GetString(0)] = columns = new HashSet<string>();
                    }
                    columns.Add(reader.GetString(1));
                }
            }
            return tables;
        }

        private static void AddTable(StringBuilder script, Dictionary<string, HashSet<string>> existing, string table,
            IEnumerable<KeyValuePair<string, string>> columns, string keyColumn)
        {
            HashSet<string> present;
            if (!existing.TryGetValue(table, out present))
            {
                script.Append("CREATE TABLE ").Append(Store.Quote(table)).Append(" (");
                script.Append(string.Join(", ", columns.Select(c => Store.Quote(c.Key) + " " + c.Value
                    + (c.Key == keyColumn ? " PRIMARY KEY" : string.Empty))));
                script.AppendLine(");");
                return;
            }
            foreach (KeyValuePair<string, string> column in columns.Where(c => !present.Contains(c.Key)))
            {
                script.Append("ALTER TABLE ").Append(Store.Quote(table)).Append(" ADD COLUMN ")
                    .Append(Store.Quote(column.Key)).Append(' ').Append(column.Value).AppendLine(";");
            }
        }
    }
}
