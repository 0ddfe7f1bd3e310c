using System;

namespace Telerik.Windows.Documents.UI
{
    [Flags]
    public enum EditingContextTypes
    {
        Text = 1,
        Table = 2,
        HeaderFooter = 4
    }
}
