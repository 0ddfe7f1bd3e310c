using System.Collections.Generic;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands
{
    /// <summary>
    /// Gives the context's watermark to every header of every section (null means no watermark: default settings); undo
    /// gives each header its earlier watermark back.
    /// </summary>
    internal class ChangeWatermarkCommand : UndoableDocumentCommandBase<ChangeWatermarkCommandContext>
    {
        protected override void PreserveStateBeforeExecute(ChangeWatermarkCommandContext context)
        {
            context.OldWatermarkSettings.Clear();
            foreach (Header header in GetHeaders(context.Document))
            {
                context.OldWatermarkSettings[header] = header.WatermarkSettings;
            }
        }

        protected override void ExecuteOverride(ChangeWatermarkCommandContext context)
        {
            DocumentWatermarkSettings settings = context.WatermarkSettings ?? new DocumentWatermarkSettings();
            foreach (Header header in GetHeaders(context.Document))
            {
                header.WatermarkSettings = settings;
            }
        }

        protected override void UndoOverride(ChangeWatermarkCommandContext context)
        {
            foreach (KeyValuePair<Header, DocumentWatermarkSettings> oldSettings in context.OldWatermarkSettings)
            {
                oldSettings.Key.WatermarkSettings = oldSettings.Value;
            }
        }

        private static IEnumerable<Header> GetHeaders(RadDocument document)
        {
            foreach (Section section in document.Sections)
            {
                foreach (Header header in section.Headers.All)
                {
                    if (header != null)
                    {
                        yield return header;
                    }
                }
            }
        }
    }
}
