// Stands in for the ORM's storage layer: the SQL that a context (Context.cs) and the schema handler
// (Schema.cs) run on PostgreSQL through Npgsql. Every value goes in as a parameter; only table and column
// names, which come from the model, are written into the SQL, as quoted identifiers. A class's table holds its
// key, its class name ("class_name") and one column for each value or reference; a list is kept in a join table
// of owner key, item key and position.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using Npgsql;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess
{
    internal class Store
    {
        internal const string OwnerColumn = "owner_id";
        internal const string ItemColumn = "item_id";
        internal const string PositionColumn = "position";

        private readonly string connectionString;
        private readonly BackendConfiguration backendConfiguration;

        internal Store(string connectionId, BackendConfiguration backendConfiguration, MetadataContainer model)
        {
            ConnectionStringSettings named = ConfigurationManager.ConnectionStrings[connectionId];
            this.connectionString = named != null ? named.ConnectionString : connectionId;
            this.backendConfiguration = backendConfiguration;
            this.Model = model;
        }

        internal MetadataContainer Model { get; private set; }

        /// <summary>The database the connection string names; without one, PostgreSQL takes the user's name.</summary>
        internal string DatabaseName
        {
            get
            {
                NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder(this.connectionString);
                return builder.Database ?? builder.Username;
            }
        }

        internal static string Quote(string identifier)
        {
            return "\"" + identifier.Replace("\"", "\"\"") + "\"";
        }

        internal MetaPersistentType MetaFor(Type type)
        {
            MetaPersistentType meta = this.Model.Find(type);
            if (meta == null)
            {
                throw new InvalidOperationException("The type " + type.FullName + " is not persistent.");
            }
            return meta;
        }

        internal NpgsqlConnection OpenConnection()
        {
            // A context writes in its own transaction at SaveChanges and takes no part in an ambient System.Transactions
            // one (Mono's WCF client leaves one open on a pool thread whose call failed, as on the service's timer).
            NpgsqlConnection connection = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(this.connectionString) { Enlist = false }.ConnectionString);
            connection.Open();
            int lockTimeout = this.backendConfiguration.Runtime.LockTimeoutMSec;
            if (lockTimeout > 0)
            {
                using (NpgsqlCommand command = new NpgsqlCommand("SELECT set_config('lock_timeout', @value, false)", connection))
                {
                    command.Parameters.AddWithValue("value", lockTimeout.ToString());
                    command.ExecuteNonQuery();
                }
            }
            return connection;
        }

        /// <summary>A connection to the server's "postgres" database, for creating the database itself.</summary>
        internal NpgsqlConnection OpenServerConnection()
        {
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder(this.connectionString);
            builder.Database = "postgres";
            builder.Enlist = false;
            NpgsqlConnection connection = new NpgsqlConnection(builder.ConnectionString);
            connection.Open();
            return connection;
        }

        internal List<Dictionary<string, object>> Select(NpgsqlConnection connection, MetaPersistentType root, string where, string parameter, object value)
        {
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            using (NpgsqlCommand command = new NpgsqlCommand("SELECT * FROM " + Quote(root.TableName) + " WHERE " + where, connection))
            {
                command.Parameters.AddWithValue(parameter, value);
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Dictionary<string, object> row = new Dictionary<string, object>();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        }
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        internal List<Guid> SelectItems(NpgsqlConnection connection, MetaJoinTableAssociation join, Guid owner)
        {
            List<Guid> items = new List<Guid>();
            using (NpgsqlCommand command = new NpgsqlCommand("SELECT " + Quote(ItemColumn) + " FROM " + Quote(join.TableName)
                + " WHERE " + Quote(OwnerColumn) + " = @owner ORDER BY " + Quote(PositionColumn), connection))
            {
                command.Parameters.AddWithValue("owner", owner);
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        items.Add(reader.GetGuid(0));
                    }
                }
            }
            return items;
        }

        /// <summary>Inserts the object's row, or updates the row stored under its key.</summary>
        internal void Upsert(NpgsqlConnection connection, MetaPersistentType meta, Snapshot snapshot)
        {
            List<string> columns = new List<string> { meta.Root.KeyColumn, MetadataBuilder.ClassColumn };
            List<object> values = new List<object> { snapshot.Key, snapshot.Class };
            for (int i = 0; i < meta.Members.Count; i++)
            {
                MetaNavigationMember navigation = meta.Members[i] as MetaNavigationMember;
                if ((meta.KeyProperty == null || meta.Members[i].Name != meta.KeyProperty.Name) && (navigation == null || !navigation.IsCollection))
                {
                    columns.Add(meta.Members[i].Name);
                    values.Add(snapshot.Row[i]);
                }
            }
            StringBuilder sql = new StringBuilder("INSERT INTO ").Append(Quote(meta.TableName)).Append(" (")
                .Append(string.Join(", ", columns.Select(Quote))).Append(") VALUES (")
                .Append(string.Join(", ", columns.Select((c, i) => "@p" + i))).Append(") ON CONFLICT (")
                .Append(Quote(meta.Root.KeyColumn)).Append(") DO UPDATE SET ")
                .Append(string.Join(", ", columns.Skip(1).Select(c => Quote(c) + " = EXCLUDED." + Quote(c))));
            using (NpgsqlCommand command = new NpgsqlCommand(sql.ToString(), connection))
            {
                for (int i = 0; i < values.Count; i++)
                {
                    command.Parameters.AddWithValue("p" + i, ToColumn(values[i]));
                }
                command.ExecuteNonQuery();
            }
        }

        /// <summary>Replaces the stored entries of one list of one owner.</summary>
        internal void WriteItems(NpgsqlConnection connection, MetaJoinTableAssociation join, Guid owner, Guid[] items)
        {
            using (NpgsqlCommand command = new NpgsqlCommand("DELETE FROM " + Quote(join.TableName) + " WHERE " + Quote(OwnerColumn) + " = @owner", connection))
            {
                command.Parameters.AddWithValue("owner", owner);
                command.ExecuteNonQuery();
            }
            for (int i = 0; i < items.Length; i++)
            {
                using (NpgsqlCommand command = new NpgsqlCommand("INSERT INTO " + Quote(join.TableName) + " ("
                    + Quote(OwnerColumn) + ", " + Quote(ItemColumn) + ", " + Quote(PositionColumn) + ") VALUES (@owner, @item, @position)", connection))
                {
                    command.Parameters.AddWithValue("owner", owner);
                    command.Parameters.AddWithValue("item", items[i]);
                    command.Parameters.AddWithValue("position", i);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>Deletes the object's row and every list entry it owns or is in.</summary>
        internal void DeleteRow(NpgsqlConnection connection, MetaPersistentType meta, Guid key)
        {
            using (NpgsqlCommand command = new NpgsqlCommand("DELETE FROM " + Quote(meta.TableName) + " WHERE " + Quote(meta.Root.KeyColumn) + " = @key", connection))
            {
                command.Parameters.AddWithValue("key", key);
                command.ExecuteNonQuery();
            }
            foreach (MetaJoinTableAssociation join in this.Model.PersistentTypes.SelectMany(t => t.Members).OfType<MetaNavigationMember>()
                .Select(n => n.Association).OfType<MetaJoinTableAssociation>().GroupBy(j => j.TableName).Select(g => g.First()))
            {
                using (NpgsqlCommand command = new NpgsqlCommand("DELETE FROM " + Quote(join.TableName) + " WHERE "
                    + Quote(OwnerColumn) + " = @key OR " + Quote(ItemColumn) + " = @key", connection))
                {
                    command.Parameters.AddWithValue("key", key);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>A property value as the column takes it.</summary>
        internal static object ToColumn(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }
            if (value is Enum)
            {
                return Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
            }
            if (value is DateTime)
            {
                // The column is a timestamp without time zone; the time is kept as given.
                return DateTime.SpecifyKind((DateTime)value, DateTimeKind.Unspecified);
            }
            return value;
        }

        /// <summary>A column value as the property takes it.</summary>
        internal static object FromColumn(object value, Type propertyType)
        {
            if (value == null)
            {
                return null;
            }
            Type type = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
            if (type.IsEnum)
            {
                return Enum.ToObject(type, value);
            }
            return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
        }
    }
}
