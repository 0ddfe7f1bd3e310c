namespace ArtOfTest.WebAiiVSIP
{
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio.Shell;
    using ArtOfTest.WebAii.Design.UI;

    /// <summary>
    /// Tool window pane (a document-well window, ProvideToolWindow with MDI style) that shows test results in the
    /// design's results viewer.
    /// </summary>
    [Guid("3b0ad9e1-6c4f-4a0e-b0d5-7d2f1d6c9a52")]
    class WebAiiTestResultViewWindow : ToolWindowPane
    {
        public WebAiiTestResultViewWindow()
            : base(null)
        {
            this.Caption = Resources_VS2010.ToolWindowTitle;
            this.BitmapResourceID = 300;
            this.BitmapIndex = 0;

            this.Content = new ResultsViewerControl();
        }
    }
}
