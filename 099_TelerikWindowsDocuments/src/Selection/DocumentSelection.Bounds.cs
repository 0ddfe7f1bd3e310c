using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Selection
{
    /// <summary>
    /// Where the selection begins and ends in the document: the first start and the last end of its ranges, whatever
    /// direction they were made in; the caret when nothing is selected.
    /// </summary>
    public partial class DocumentSelection
    {
        public DocumentPosition StartPosition
        {
            get
            {
                DocumentPosition result = null;
                foreach (SelectionRange range in this.ranges)
                {
                    DocumentPosition start = range.StartPosition < range.EndPosition ? range.StartPosition : range.EndPosition;
                    if (result == null || start < result)
                    {
                        result = start;
                    }
                }

                return result ?? this.document.CaretPosition;
            }
        }

        public DocumentPosition EndPosition
        {
            get
            {
                DocumentPosition result = null;
                foreach (SelectionRange range in this.ranges)
                {
                    DocumentPosition end = range.StartPosition < range.EndPosition ? range.EndPosition : range.StartPosition;
                    if (result == null || end > result)
                    {
                        result = end;
                    }
                }

                return result ?? this.document.CaretPosition;
            }
        }
    }
}
