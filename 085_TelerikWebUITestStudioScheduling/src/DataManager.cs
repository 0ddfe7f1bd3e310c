using System.Collections.Generic;
using Telerik.WebUITestStudio.Scheduling.Data.DataProviders;

namespace Telerik.WebUITestStudio.Scheduling.Data
{
    /// <summary>
    /// This calis provides centralized access to available DataProvider instances.
    /// </summary>
    public class DataManager
    {
        /// <summary>
        /// Providers are keyed by their own ProviderKey; adding a second provider with an existing
        /// key throws from Dictionary.Add.
        /// </summary>
        private Dictionary<string, DataProviderBase> providers;
        private string inUseProviderKey;

        /// <summary>
        /// Get available data providers.
        /// </summary>
        public Dictionary<string, DataProviderBase> Providers
        {
            get
            {
                // Created on first access so constructors can add to Providers before any other
                // setup.
                if (providers == null)
                {
                    providers = new Dictionary<string, DataProviderBase>();
                }
                return providers;
            }
        }

        /// <summary>
        /// Get or set the key to select currently active DataProvider.
        /// </summary>
        public string ProviderKey
        {
            get 
            {
                // A null or empty key is replaced by "DefaultProvider" and that value is kept, so
                // setting null or empty later resets to it.
                if (string.IsNullOrEmpty(inUseProviderKey))
                {
                    inUseProviderKey = "DefaultProvider";
                }
                return inUseProviderKey; 
            }
            set { inUseProviderKey = value; }
        }

        /// <summary>
        /// Current active provider
        /// </summary>
        public DataProviderBase CurrentProvider
        {
            // Throws KeyNotFoundException when no provider was registered under ProviderKey, for
            // instance when a custom provider uses another key and ProviderKey was not set to it.
            get { return Providers[ProviderKey]; }
        }

        /// <summary>
        /// Create a new instance of the <see cref="DataManager"/>. 
        /// Use the default OpenAccess DataProvider.
        /// </summary>
        public DataManager()
        {
            OpenAccessDataProvider OADP = new OpenAccessDataProvider();
            Providers.Add(OADP.ProviderKey, OADP);
        }

        /// <summary>
        /// Create a new instance of the <see cref="DataManager"/>. 
        /// Use the default OpenAccess DataProvider.
        /// </summary>
        /// <param name="connectionString">Defines connection string for this provider.</param>
        public DataManager(string connectionString)
        {
            OpenAccessDataProvider OADP = new OpenAccessDataProvider(connectionString);
            Providers.Add(OADP.ProviderKey, OADP);
        }
        

        /// <summary>
        /// Create a new instance of the <see cref="DataManager"/>. 
        /// </summary>
        /// <param name="provider">Provider to be used as a default DataProvider.</param>
        public DataManager(DataProviderBase provider)
        {
            // The provider is registered under its own key; ProviderKey must match that key for
            // CurrentProvider to return it.
            Providers.Add(provider.ProviderKey, provider);
            ProviderKey = provider.ProviderKey;
        }
    }
}
