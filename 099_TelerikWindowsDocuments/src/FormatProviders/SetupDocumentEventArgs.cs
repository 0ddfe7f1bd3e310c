using System;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders
{
    /// <summary>
    /// A document that a data provider has read, before it is given to the rich-text box, for handlers to set up.
    /// </summary>
    public class SetupDocumentEventArgs : EventArgs
    {
        public SetupDocumentEventArgs(RadDocument document)
        {
            this.Document = document;
        }

        public RadDocument Document { get; private set; }
    }
}
