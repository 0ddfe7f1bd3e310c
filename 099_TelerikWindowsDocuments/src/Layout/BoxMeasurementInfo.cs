using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// The measured size of a piece of text and the offset of its baseline from its top (lowered for
    /// subscript; the offset without the subscript shift is kept beside it).
    /// </summary>
    public class BoxMeasurementInfo
    {
        public static readonly BoxMeasurementInfo Empty = new BoxMeasurementInfo();

        public SizeF Size { get; set; }

        public float BaselineOffset { get; set; }

        public float BaselineOffsetWithoutSubscript { get; set; }
    }
}
