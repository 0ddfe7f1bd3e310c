namespace Telerik.TestStudio.Scheduling.WindowsService
{
    using System;
    using System.Data.SqlClient;
    using Telerik.WebUITestStudio.Scheduling.Data;
    using System.Configuration;
    
    /// <summary>
    /// Class is responsible for operations with on DB's, db connectionstrings etc.
    /// </summary>
    internal class DataHandler
    {
        static DataManager dataManager;
        
        /// <summary>
        /// Initializes DataManager for OA connection string.
        /// </summary>
        internal static DataManager GetDataManager
        {
            get
            {
                if(dataManager == null)
                {
                    InitializeDataManager();
                }
                return dataManager;
            }
        }
        
        /// <summary>
        /// Creates or updates a db.
        /// </summary>
        /// <param name="connectionString">The string that will be used to establish connection with operational data base.</param>
        /// <param name="dataBase">Database type.</param>
        /// <param name="error">Returns an error message if operation fails.</param>
        /// <returns>True if the operation succeeds.</returns>
        internal static bool UpdateCreateDB(string connectionString, DataBases dataBase, out string error)
        {
            // error is cleared up front so callers always get a non-null message, empty on
            // success.
            error = string.Empty;
            try
            {
                // The open provider is released before the database is created or updated, so no
                // pooled connection stays bound to the old connection string.
                if(dataManager != null)
                {
                    dataManager.CurrentProvider.Dispose();
                    dataManager = null;
                }
                TestStudioSchedulingService.ServiceLog.WriteEntry("Initiate DB Creation", System.Diagnostics.EventLogEntryType.Information);
                DataBaseOperations.CreateOrUpdateDataBase(connectionString, dataBase);
                // The string is saved before the manager is rebuilt, because InitializeDataManager
                // reads it back from the exe config rather than taking the argument.
                SaveConnectionString(connectionString, dataBase.ToString());
                // The machine is marked unregistered after the database changes, so registration
                // has to happen again against the new store.
                ScheduleManager.SetCurrentMachineRegistered(false);
                InitializeDataManager();
                return true;
            }
            catch(Exception exc)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("DB Creation Failed: " + exc.Message, System.Diagnostics.EventLogEntryType.Error);
                error = exc.Message;
                return false;
            }
        }
        /// <summary>
        /// Initializes DataManager for OA connection string.
        /// </summary>
        private static void InitializeDataManager()
        {
            // Outside the server context dataManager stays null, so GetDataManager can return null
            // and every caller must allow for it.
            if(!ScheduleManager.GetIsServerContext())
            {
                return;
            }
            var op = GetConnectionString();
            // An empty or missing saved string falls back to the parameterless DataManager rather
            // than passing an empty string on.
            if (string.IsNullOrEmpty(op))
            {
                dataManager = new DataManager();
                return;
            }
            dataManager = new DataManager(op);
        }
        /// <summary>
        /// Saves  new connection string for operational data base.
        /// </summary>
        /// <param name="connectionString">Sql connection string.</param>
        /// <param name="dbType">Db type</param>
        private static void SaveConnectionString(string connectionString, string dbType)
        {
            try
            {
                // ConfigurationUserLevel.None opens the service's own exe config, so Save writes
                // that file and needs write access to it.
                var serviceConfiguration = System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                var op = serviceConfiguration.ConnectionStrings.ConnectionStrings["OAConnectionString"];
                // This throws if no OAConnectionString entry exists; the catch logs and rethrows it, so
                // UpdateCreateDB returns false with nothing saved.
                op.ProviderName = dbType;
                op.ConnectionString = connectionString;
                serviceConfiguration.Save();
            }
            catch(Exception exc)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Saving OA Connection String Failed: " + exc.Message, System.Diagnostics.EventLogEntryType.Error);
                throw;
            }
        }
        /// <summary>
        /// Gets OA connectionstring.
        /// </summary>
        private static string GetConnectionString()
        {
            var serviceConfiguration = System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var op = serviceConfiguration.ConnectionStrings.ConnectionStrings["OAConnectionString"];
            // If the OAConnectionString entry is missing this throws, and the error reaches the
            // caller of GetDataManager.
            return op.ConnectionString;
        }
        /// <summary>
        /// Releases OA db connection.
        /// </summary>
        internal static void Dispose()
        {
            if(dataManager != null)
            {
                dataManager.CurrentProvider.Dispose();
                dataManager = null;
            }
        }
    }
}
