namespace SynoNia.Automation.Peers
{
    using SynoNia.Xaml.Controls;

    /// <summary>
    /// Represents the automation peer of the <see cref="RadPdfViewer"/> class.
    /// </summary>
    public class RadPdfViewerAutomationPeer : FixedDocumentViewerBaseAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadPdfViewerAutomationPeer"/> class.
        /// </summary>
        public RadPdfViewerAutomationPeer(RadPdfViewer owner) : base(owner)
        {
        }
    }
}
