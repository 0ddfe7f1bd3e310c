using System;
using System.Linq;
using Telerik.WebUITestStudio.Scheduling.Data;

namespace Telerik.WebUITestStudio.Scheduling.Data.DataProviders
{
    /// <summary>
    /// The default provider: keeps the data through one WebUIDBConnection context. Save and Delete
    /// write at once; MarkForSave and MarkForDelete wait for the next write or CommitAddedData.
    /// </summary>
    public class OpenAccessDataProvider : DataProviderBase
    {
        private WebUIDBConnection context;

        /// <summary>
        /// Uses the connection string named "WebUIDBConnection" from the application configuration.
        /// </summary>
        public OpenAccessDataProvider()
        {
            context = new WebUIDBConnection();
        }

        public OpenAccessDataProvider(string connectionString)
        {
            context = new WebUIDBConnection(connectionString);
        }

        public override RunResultDB CreateRunResult()
        {
            return new RunResultDB { ID = Guid.NewGuid() };
        }

        public override RunDB CreateRun()
        {
            return new RunDB { ID = Guid.NewGuid() };
        }

        public override void Save(object objToSave)
        {
            context.Add(objToSave);
            context.SaveChanges();
        }

        public override void MarkForSave(object objToSave)
        {
            context.Add(objToSave);
        }

        public override IQueryable<T> GetObjects<T>()
        {
            return context.GetAll<T>();
        }

        public override void Delete(object objToDelete)
        {
            context.Delete(objToDelete);
            context.SaveChanges();
        }

        public override void MarkForDelete(object objToDelete)
        {
            context.Delete(objToDelete);
        }

        public override void CommitAddedData()
        {
            context.SaveChanges();
        }

        public override void ClearUnSavedData()
        {
            context.ClearChanges();
        }

        /// <summary>
        /// DataManager looks a provider up by this key; "DefaultProvider" is the key its
        /// ProviderKey falls back to.
        /// </summary>
        public override string ProviderKey
        {
            get { return "DefaultProvider"; }
        }

        public override void Dispose()
        {
            context.Dispose();
        }
    }
}
