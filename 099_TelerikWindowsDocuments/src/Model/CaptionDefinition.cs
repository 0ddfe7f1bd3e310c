namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A caption label (Figure, Table...) and how its numbers are written: the number format and, when the numbers
    /// restart with each heading of a level, that level and the separator between the heading number and the
    /// caption number. The document keeps its definitions by label; the XAML format keeps them as a list.
    /// </summary>
    public class CaptionDefinition
    {
        public CaptionDefinition()
        {
        }

        public CaptionDefinition(string label, NumberingFormat numberingFormat)
        {
            this.Label = label;
            this.NumberingFormat = numberingFormat;
        }

        public string Label { get; set; }

        public NumberingFormat NumberingFormat { get; set; }

        public bool IsLinkedToHeading { get; set; }

        public int LinkedHeadingLevel { get; set; }

        public CaptionSeparatorType SeparatorType { get; set; }

        /// <summary>
        /// Whether the document made the definition itself (the Figure and Table labels).
        /// </summary>
        public bool IsDefault { get; set; }
    }
}
