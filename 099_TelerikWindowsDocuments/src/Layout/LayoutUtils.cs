using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>
    /// Limits of the layout.
    /// </summary>
    internal static class LayoutUtils
    {
        /// <summary>
        /// The largest size a document is measured in (a million device-independent pixels each way), which stands in
        /// for an unlimited size.
        /// </summary>
        public static readonly SizeF MaxSize = new SizeF(1000000, 1000000);
    }
}
