/*
 * Brings a database's schema in line with the domain model. CreateOrUpdateDataBase takes a fresh
 * backend configuration from WebUIDBConnection, replaces its backend name with the one SetDbType
 * maps from the DataBases value, and reads the model metadata from a new WebUIDBConnection. It
 * then flags every persistent type and every join-table association for schema update. It opens an
 * OpenAccess Database for the given connection string, creates the database if it is missing, and
 * finally builds and runs an update DDL script. The flags are set before Database.Get so that the
 * database and its schema handler are built from the flagged model.
 */
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;

namespace Telerik.WebUITestStudio.Scheduling.Data
{
    /// <summary>
    /// Operations with database, such as create or update database
    /// </summary>
    public sealed class DataBaseOperations
    {
        /// <summary>
        /// Backend names that SetDbType returns, which are assigned to
        /// BackendConfiguration.Backend.
        /// </summary>
        private const string backend_mssql = "mssql";
        private const string backend_oracle = "oracle";
        private const string backend_mysql = "mysql";
        private const string backend_sqlanywhere = "sqlanywhere";
        private const string backend_firebird = "firebird";
        private const string backend_azure = "azure";
        private const string backend_sqlce = "sqlce";
        private const string backend_vistadb = "vistadb";
        private const string backend_sqlite = "sqlite"; 

        /// <summary>
        /// Create or update database by specified connection string and database type
        /// </summary>
        /// <param name="connectionString">Connection string to database</param>
        /// <param name="dbType">Database type</param>
        public static void CreateOrUpdateDataBase(string connectionString, DataBases dbType)
        {
            // setup the backend configuration
            BackendConfiguration backendConfiguration =
                WebUIDBConnection.GetBackendConfiguration();

            // Replaces the "mssql" that GetBackendConfiguration sets. For example, DataBases.MySQL
            // gives "mysql" and DataBases.MSSQL keeps "mssql".
            backendConfiguration.Backend = SetDbType(dbType);

            // get the model
            MetadataContainer model = new WebUIDBConnection().Metadata;

            // Every persistent type in the model is marked, so the update script is generated for
            // the whole model rather than a subset.
            foreach (MetaPersistentType type in model.PersistentTypes)
            {
                // update schema
                type.ShouldUpdateSchema = true;

                // Join-table associations carry their own ShouldUpdateSchema flag, separate from
                // the type's. Only navigation members whose association is a join table are
                // touched, and other members are left as they are.
                foreach (MetaMember meta in type.Members)
                {
                    if (meta is MetaNavigationMember)
                    {
                        MetaNavigationMember memberTobeMapping =
                            meta as MetaNavigationMember;
                        if (memberTobeMapping.Association is
                                MetaJoinTableAssociation)
                        {
                            MetaJoinTableAssociation relationTowBeMapping =
                                memberTobeMapping.Association as
                                MetaJoinTableAssociation;

                            relationTowBeMapping.ShouldUpdateSchema = true;
                        }
                    }
                }
            }

            using (Telerik.OpenAccess.Database db =
                Database.Get(connectionString,
                             backendConfiguration, model))
            {
                using (ISchemaHandler schemaHandler = db.GetSchemaHandler())
                {
                    // check if DB exists and create if needed:
                    if (!schemaHandler.DatabaseExists())
                    {
                        // Runs only when the database is missing, so an existing database is kept
                        // and changed only by the script below.
                        schemaHandler.CreateDatabase();
                    }

                    // generate the script:
                    string updateSchemaDdlScript =
                        db.GetSchemaHandler().CreateUpdateDDLScript(
                        null);

                    // A null or empty script means there is nothing to apply, so no DDL is
                    // executed.
                    if (!string.IsNullOrEmpty(updateSchemaDdlScript))
                    {
                        db.GetSchemaHandler().ExecuteDDLScript(
                            updateSchemaDdlScript);
                    }
                }
            }
        }

        private static string SetDbType(DataBases db)
        {
            switch (db)
            {
                case DataBases.MSSQL:
                    return backend_mssql;
                case DataBases.Azure:
                    return backend_azure;
                case DataBases.Firebird:
                    return backend_firebird;
                case DataBases.MySQL:
                    return backend_mysql;
                case DataBases.Oracle:
                    return backend_oracle;
                case DataBases.SqlAnywhere:
                    return backend_sqlanywhere;
                case DataBases.SqlCe:
                    return backend_sqlce;
                case DataBases.SQLite:
                    return backend_sqlite;
                case DataBases.VistaBd:
                    return backend_vistadb;
                // Any value not named above falls back to "mssql", the same backend
                // GetBackendConfiguration starts with.
                default:
                    return backend_mssql;
            }
        }
    }
}
