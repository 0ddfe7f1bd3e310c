using System.Collections.Generic;

namespace Telerik.Windows.Documents.Lists
{
    /// <summary>
    /// Hands out the identifiers of a document's list styles and lists: each new one is one above the
    /// highest in use; an identifier that comes with a loaded style or list is kept if it is free.
    /// </summary>
    internal class ListIdGenerator
    {
        private readonly HashSet<int> listStyleIds = new HashSet<int>();
        private readonly HashSet<int> documentListIds = new HashSet<int>();

        public int GetNextListStyleID()
        {
            return ListIdGenerator.Take(this.listStyleIds);
        }

        public int GetNextDocumentListID()
        {
            return ListIdGenerator.Take(this.documentListIds);
        }

        /// <summary>
        /// The given identifier, now taken, or a new one if it is in use already.
        /// </summary>
        public int VerifyListStyleID(int id)
        {
            return ListIdGenerator.Verify(this.listStyleIds, id);
        }

        public int VerifyDocumentListID(int id)
        {
            return ListIdGenerator.Verify(this.documentListIds, id);
        }

        public void RemoveListStyleId(int id)
        {
            this.listStyleIds.Remove(id);
        }

        public void RemoveDocumentListId(int id)
        {
            this.documentListIds.Remove(id);
        }

        private static int Verify(HashSet<int> ids, int id)
        {
            return ids.Add(id) ? id : ListIdGenerator.Take(ids);
        }

        private static int Take(HashSet<int> ids)
        {
            int next = 1;
            foreach (int id in ids)
            {
                if (id >= next)
                {
                    next = id + 1;
                }
            }

            ids.Add(next);
            return next;
        }
    }
}
