using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Styles.Spans
{
    /// <summary>
    /// A field whose fragments a span style command restyles, found by its start's index, and copies of its code,
    /// display-name and result fragments from before the change, for undo.
    /// </summary>
    internal class FieldStyleInfo
    {
        public FieldStyleInfo(HierarchicalIndex fieldStartIndex)
        {
            this.FieldStartIndex = fieldStartIndex;
        }

        public HierarchicalIndex FieldStartIndex { get; private set; }

        public DocumentFragment OldCodeFragment { get; private set; }

        public DocumentFragment OldDisplayNameFragment { get; private set; }

        public DocumentFragment OldResultFragment { get; private set; }

        public void PreserveStyleInfo(FieldRangeStart fieldRangeStart)
        {
            this.OldCodeFragment = fieldRangeStart.Field.CodeFragment.CreateDeepCopy();
            this.OldDisplayNameFragment = fieldRangeStart.Field.DisplayNameFragment.CreateDeepCopy();
            this.OldResultFragment = fieldRangeStart.Field.ResultFragment.CreateDeepCopy();
        }
    }
}
