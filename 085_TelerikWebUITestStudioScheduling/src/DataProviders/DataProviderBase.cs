/*
 * Declares the persistence operations a data provider must supply: creating RunResultDB and RunDB
 * objects, saving and marking for save, deleting and marking for delete, LINQ queries by type,
 * committing or clearing pending data, a provider key, and disposal.
 */
using System.Linq;
using Telerik.OpenAccess;
using Telerik.WebUITestStudio.Scheduling.Data;

namespace Telerik.WebUITestStudio.Scheduling.Data.DataProviders
{
    public abstract class DataProviderBase
    {
        public abstract RunResultDB CreateRunResult();

        public abstract RunDB CreateRun();

        public abstract void Save(object objToSave);

        public abstract void MarkForSave(object objToSave);

        public abstract IQueryable<T> GetObjects<T>();

        public abstract void Delete(object objToDelete);

        public abstract void MarkForDelete(object objToDelete);

        public abstract void CommitAddedData();

        public abstract void ClearUnSavedData();

        public abstract string ProviderKey { get; }

        public abstract void Dispose();
    }
}
