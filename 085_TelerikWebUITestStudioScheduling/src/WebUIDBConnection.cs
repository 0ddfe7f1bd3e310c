/*
 * Defines the OpenAccess context for the scheduling data, with missing-XML-comment warnings turned
 * off for the file. Its constructors pass a connection, a backend configuration and mapping
 * metadata to OpenAccessContext, and they use the shared static values for whichever of these the
 * caller does not give. The metadata is loaded once from the WebUIDomainModel.rlinq assembly
 * resource, and the default backend comes once from GetBackendConfiguration. Each IQueryable
 * property returns GetAll for one entity type, giving a query that callers can filter further.
 * GetBackendConfiguration also serves DataBaseOperations, which alters the backend on its own
 * copy.
 */
#pragma warning disable 1591
using System.Linq;

namespace Telerik.WebUITestStudio.Scheduling.Data
{
    using Telerik.OpenAccess;
    using Telerik.OpenAccess.Metadata;
    using System.Linq.Expressions;

    public class WebUIDBConnection: OpenAccessContext
    {
        /// <summary>
        /// Passed as the connection argument by the constructors that take no connection of their
        /// own.
        /// </summary>
        private static string connectionStringName = "WebUIDBConnection";
        /// <summary>
        /// Static initializers run once per type, in textual order. This configuration goes to
        /// every constructor without a BackendConfiguration parameter, so those contexts all share
        /// this one instance.
        /// </summary>
        private static BackendConfiguration backend = GetBackendConfiguration();
        /// <summary>
        /// Shared by all constructors except the two that accept a MetadataSource.
        /// </summary>
        private static MetadataSource metadataSource = XmlMetadataSource.FromAssemblyResource("WebUIDomainModel.rlinq");

        public WebUIDBConnection()
            : base(connectionStringName, backend, metadataSource)
        {
        }

        public WebUIDBConnection(string connection)
            : base(connection, backend, metadataSource)
        {
        }

        public WebUIDBConnection(BackendConfiguration backendConfiguration)
            : base(connectionStringName, backendConfiguration, metadataSource)
        {
        }

        /// <summary>
        /// The parameter hides the static metadataSource field, so the caller's metadata is paired
        /// with the shared default backend.
        /// </summary>
        public WebUIDBConnection(string connection, MetadataSource metadataSource)
            : base(connection, backend, metadataSource)
        {
        }

        public WebUIDBConnection(string connection, BackendConfiguration backendConfiguration, MetadataSource metadataSource)
            : base(connection, backendConfiguration, metadataSource)
        {
        }

        /// <summary>
        /// Like each property below, it calls GetAll again on every read. Nothing is cached on the
        /// context, and callers get a fresh queryable each time.
        /// </summary>
        public IQueryable<RunResultDB> RunResultDBs
        {
            get
            {
                return this.GetAll<RunResultDB>();
            }
        }

        public IQueryable<TestResultDB> TestResultDBs
        {
            get
            {
                return this.GetAll<TestResultDB>();
            }
        }

        public IQueryable<RunResultDataDB> RunResultDataDBs
        {
            get
            {
                return this.GetAll<RunResultDataDB>();
            }
        }

        public IQueryable<AutomationStepResultDB> AutomationStepResultDBs
        {
            get
            {
                return this.GetAll<AutomationStepResultDB>();
            }
        }

        public IQueryable<DataIterationResultDB> DataIterationResultDBs
        {
            get
            {
                return this.GetAll<DataIterationResultDB>();
            }
        }

        public IQueryable<RunDB> RunDBs
        {
            get
            {
                return this.GetAll<RunDB>();
            }
        }

        public IQueryable<ProjectInfoDB> ProjectInfoDBs
        {
            get
            {
                return this.GetAll<ProjectInfoDB>();
            }
        }

        public IQueryable<MachineDB> MachineDBs
        {
            get
            {
                return this.GetAll<MachineDB>();
            }
        }

        public IQueryable<NotificationSettingsDB> NotificationSettingsDBs
        {
            get
            {
                return this.GetAll<NotificationSettingsDB>();
            }
        }

        public IQueryable<ScheduleDB> ScheduleDBs
        {
            get
            {
                return this.GetAll<ScheduleDB>();
            }
        }

        public IQueryable<BrowserInformationDB> BrowserInformationDBs
        {
            get
            {
                return this.GetAll<BrowserInformationDB>();
            }
        }

        public IQueryable<EmailDB> EmailDBs
        {
            get
            {
                return this.GetAll<EmailDB>();
            }
        }

        public IQueryable<SmtpSettingsDB> SmtpSettingsDBs
        {
            get
            {
                return this.GetAll<SmtpSettingsDB>();
            }
        }

        public IQueryable<NotRunStepDescriptionsDB> NotRunStepDescriptionsDBs
        {
            get
            {
                return this.GetAll<NotRunStepDescriptionsDB>();
            }
        }

        public IQueryable<LogicalStepResultDB> LogicalStepResultDBs
        {
            get
            {
                return this.GetAll<LogicalStepResultDB>();
            }
        }

        public IQueryable<TestAsStepResultDB> TestAsStepResultDBs
        {
            get
            {
                return this.GetAll<TestAsStepResultDB>();
            }
        }
        
        /// <summary>
        /// Builds a new configuration on every call, so a caller can change it without touching the
        /// static backend field, as CreateOrUpdateDataBase does when it sets Backend.
        /// </summary>
        public static BackendConfiguration GetBackendConfiguration()
        {
            BackendConfiguration config = new BackendConfiguration()
            {
                Backend = "mssql"
            };
            // Lets more than one thread work within one scope.
            config.Runtime.SupportConcurrentThreadsInScope = true;
            // Lock waits are limited to 100 milliseconds.
            config.Runtime.LockTimeoutMSec = 100;
            return config;
        }
    }
}
