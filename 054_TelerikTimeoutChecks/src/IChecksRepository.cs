/*
 * Storage contract for checks: read the list, add, remove, and Flush to persist changes.
 */
using System.Collections.Generic;
using Telerik.TimeoutChecks.Models;

namespace Telerik.TimeoutChecks
{
    public interface IChecksRepository<T> where T : Check
    {
        IList<T> GetChecks();

        void AddCheck(T check);

        void RemoveCheck(T check);

        void Flush();
    }
}
