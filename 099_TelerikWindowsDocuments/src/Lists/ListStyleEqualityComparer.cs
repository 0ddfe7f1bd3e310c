/*
 * Treats two document lists as equal when their Style objects are Equal, so lists with different
 * IDs but matching formatting count as one in hashed collections and Distinct.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Lists
{
    public class ListStyleEqualityComparer : IEqualityComparer<DocumentList>
    {
        public ListStyleEqualityComparer()
            : base()
        { }

        #region IEqualityComparer<DocumentList> Members

        /// <summary>
        /// Both arguments and their Style must be non-null.
        /// </summary>
        public bool Equals(DocumentList x, DocumentList y)
        {
            return x.Style.Equals(y.Style);
        }

        public int GetHashCode(DocumentList obj)
        {
            return obj.Style.GetHashCode();
        }

        #endregion
    }
}
