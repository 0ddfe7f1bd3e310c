using System.Collections.Generic;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// The watermark given to every header of the document (null removes it) and, for undo, each header's earlier one.
    /// </summary>
    internal class ChangeWatermarkCommandContext : DocumentCommandContextBase
    {
        public ChangeWatermarkCommandContext(RadDocument document, DocumentWatermarkSettings watermarkSettings)
            : base(document)
        {
            this.WatermarkSettings = watermarkSettings;
            this.OldWatermarkSettings = new Dictionary<Header, DocumentWatermarkSettings>();
        }

        public DocumentWatermarkSettings WatermarkSettings { get; private set; }

        public Dictionary<Header, DocumentWatermarkSettings> OldWatermarkSettings { get; private set; }
    }
}
