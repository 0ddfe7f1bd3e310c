using System;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// The layout box that is selected now (an image or a floating block), or null.
    /// </summary>
    public class SelectedLayoutBoxChangedEventArgs : EventArgs
    {
        public SelectedLayoutBoxChangedEventArgs(LayoutBox selectedLayoutBox)
        {
            this.SelectedLayoutBox = selectedLayoutBox;
        }

        public LayoutBox SelectedLayoutBox { get; private set; }
    }
}
