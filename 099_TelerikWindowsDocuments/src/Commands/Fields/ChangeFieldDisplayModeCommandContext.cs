using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Fields
{
    /// <summary>
    /// The context of a change of a field's display mode: the field start (by its index, which outlasts
    /// layout changes), and the new mode.
    /// </summary>
    internal class ChangeFieldDisplayModeCommandContext : InsertCommandBaseContext
    {
        public ChangeFieldDisplayModeCommandContext(RadDocument document, FieldRangeStart fieldStart, FieldDisplayMode newFieldDisplayMode)
            : base(document)
        {
            this.FieldStartIndex = HierarchicalIndex.GetHierarchicalIndexByBox(fieldStart.FirstLayoutBox, 0);
            this.NewFieldDisplayMode = newFieldDisplayMode;
        }

        public HierarchicalIndex FieldStartIndex { get; private set; }

        public FieldDisplayMode NewFieldDisplayMode { get; private set; }

        /// <summary>
        /// The display mode the field had before the first execution, which undo gives it back.
        /// </summary>
        public FieldDisplayMode OldFieldDisplayMode { get; set; }
    }
}
